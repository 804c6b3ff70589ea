/*
 * Shows a timed sequence of eleven colour flashcards over background music, each card a tinted,
 * slightly rotated and bobbing copy of one texture with a spoken clip. Update advances two timers
 * while the screen is active. Draw picks the card from those timers and fires its clip.
 * HandleInput reads the sound and pause settings once and returns to the main menu when the
 * sequence ends. In pause mode, Draw sets waitForInput at each new card, which freezes the timers
 * in Update until the A button is pressed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using System.Threading;

namespace Flash_Cards
{
    class ColorsScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Created lazily in LoadContent and unloaded in UnloadContent; it owns every texture and
        /// clip this screen loads.
        /// </summary>
        ContentManager content;
        SpriteFont gameFont;
        Texture2D flashcardTexture;
        Texture2D redColor;
        Texture2D backgroundTexture;
        Vector2 flashcardCenter;
        bool gameOver;
        /// <summary>
        /// Seconds of active, unpaused time, starting at -2 so the first card appears after two
        /// seconds; card n (counting from 0) shows while the value is strictly between 4n and 4n+4.
        /// </summary>
        float cardTimer = -2;
        /// <summary>
        /// Advances in step with cardTimer from the same start; card n's clip may fire only while
        /// this is strictly between 4n+1 and 4n+3, e.g. 5 to 7 for the second card.
        /// </summary>
        float soundTimer = -2;
        /// <summary>
        /// Set from the input state on the first HandleInput call; when true the voice clips are
        /// skipped but the cards still advance.
        /// </summary>
        bool soundOff;
        Texture2D pauseCardsTexture;
        /// <summary>
        /// Pause mode: each new card halts the timers until A is pressed, and a prompt texture is
        /// drawn.
        /// </summary>
        bool pauseCards = false;
        /// <summary>
        /// While true, Update stops advancing both timers; Draw sets it and HandleInput clears it
        /// on A.
        /// </summary>
        bool waitForInput = false;
        bool runOnceCheck = true;
        /// <summary>
        /// Lets pause mode freeze each card only once: Draw clears it when it sets waitForInput and
        /// sets it again when the card's clip window is reached, so the next card can freeze.
        /// </summary>
        bool doubleCheck = true;
        /// <summary>
        /// Used to make the texture on the screen bounce with a sine wave motion.
        /// </summary>
        float bounce = 0;
        /// <summary>
        /// Sets the origin of the texture to be revolved around.
        /// </summary>
        Vector2 origin;
        /// <summary>
        /// The music that will play in the background.
        /// </summary>
        Cue cueMusic;
        /// <summary>
        /// Index of the next card whose clip may play; it only advances inside that card's clip
        /// window, so each clip fires once, and a card whose window is skipped leaves every later
        /// card silent.
        /// </summary>
        int isSoundStarted = 0;
        /// <summary>
        /// The sounds for each of the colors.
        /// </summary>
        SoundEffect oneSound, twoSound, threeSound, fourSound, fiveSound, sixSound, sevenSound, eightSound, nineSound, tenSound,
            elevenSound, twelveSound, thirteenSound, fourteenSound, fifteenSound, sixteenSound, seventeenSound, eighteenSound,
            nineteenSound, twentySound;
        #endregion Fields

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorsScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Sets the game variables back to the default.
        /// </summary>
        public void Initialize()
        {
            // Only gameOver is reset; the timers, counters and flags keep their current values.
            gameOver = false;
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("Images//gamefont");
            flashcardTexture = content.Load<Texture2D>("Images//flashcardTexture");
            redColor = content.Load<Texture2D>("Images//redColor");
            backgroundTexture = content.Load<Texture2D>("Images//GameBackground");
            pauseCardsTexture = content.Load<Texture2D>("Images//pauseCardsTexture");
            oneSound = content.Load<SoundEffect>("Audio//Waves//red_female");
            twoSound = content.Load<SoundEffect>("Audio//Waves//green_female");
            threeSound = content.Load<SoundEffect>("Audio//Waves//blue_female");
            fourSound = content.Load<SoundEffect>("Audio//Waves//yellow_female");
            fiveSound = content.Load<SoundEffect>("Audio//Waves//white_female");
            sixSound = content.Load<SoundEffect>("Audio//Waves//black_female");
            sevenSound = content.Load<SoundEffect>("Audio//Waves//purple_female");
            eightSound = content.Load<SoundEffect>("Audio//Waves//brown_female");
            nineSound = content.Load<SoundEffect>("Audio//Waves//orange_female");
            tenSound = content.Load<SoundEffect>("Audio//Waves//gray_female");
            elevenSound = content.Load<SoundEffect>("Audio//Waves//pink_female");
            twelveSound = content.Load<SoundEffect>("Audio//Waves//12_female");
            thirteenSound = content.Load<SoundEffect>("Audio//Waves//13_female");
            fourteenSound = content.Load<SoundEffect>("Audio//Waves//14_female");
            fifteenSound = content.Load<SoundEffect>("Audio//Waves//15_female");
            sixteenSound = content.Load<SoundEffect>("Audio//Waves//16_female");
            seventeenSound = content.Load<SoundEffect>("Audio//Waves//17_female");
            eighteenSound = content.Load<SoundEffect>("Audio//Waves//18_female");
            nineteenSound = content.Load<SoundEffect>("Audio//Waves//19_female");
            twentySound = content.Load<SoundEffect>("Audio//Waves//20_female");

            // The two-second sleep blocks the game thread; ResetElapsedTime then tells the game
            // timer not to run catch-up updates for that long frame.
            Thread.Sleep(2000);
            ScreenManager.Game.ResetElapsedTime();

            // The cue is created only if the screen is already active here; it is started and
            // paused at once so Update can resume it.
            if (IsActive)
            {
                cueMusic = AudioManager.GetCue("Gameplay_Music_Colors");
                cueMusic.Play();
                cueMusic.Pause();
            }
        }

        public override void UnloadContent()
        {
            // Releases all assets loaded through this screen's own content manager.
            content.Unload();
        }

        #endregion Initialization

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Once the sequence has ended, the timers stop and the music is no longer paused or
            // resumed here.
            if (!gameOver)
            {
                if (IsActive)
                {
                    // Both timers get the same frame time, so they stay equal.
                    if (!waitForInput) 
                    {
                    cardTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    soundTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                //Pause the music if this screen is not the active one.
                if (!IsActive)
                {
                    if (cueMusic.IsPlaying)
                    {
                        cueMusic.Pause();
                    }
                }

                //Play the music if this screen is the active one.
                if (IsActive)
                {
                    // Resumes the cue whether it was paused at load or by the branch above.
                    if (cueMusic.IsPaused)
                    {
                        cueMusic.Resume();
                    }
                }
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer must have a value; its index selects this player's pad in the
            // per-player state arrays.
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            // Counts as a disconnect only when the pad was connected before and is not now, so a
            // pad that was never connected does not open the pause menu.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                             input.GamePadWasConnected[playerIndex];

            if ((input.IsPauseGame(ControllingPlayer)) || (gamePadDisconnected))
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }

            // Have the program respond to the sound on/off commands.
            if (runOnceCheck)
            {
                if (input.pauseSound == true)
                    pauseCards = true;
                runOnceCheck = false;

                // When soundIsNowOff is true, the clips are muted; when it is false, the
                // background cue is stopped and released if it is playing.
                if (input.soundIsNowOff == true)
                    soundOff = true;
                else if (input.soundIsNowOff == false)
                {
                    soundOff = false;
                    if (cueMusic.IsPlaying)
                    {
                        cueMusic.Stop(AudioStopOptions.Immediate);
                        cueMusic.Dispose();
                    }
                }
            }

            //Wait for input to move on.
            if (pauseCards)
            {
                // Clears the wait; Draw does not set it again for the same card because
                // doubleCheck stays false until that card's clip window.
                if (gamePadState.IsButtonDown(Buttons.A))
                {
                    waitForInput = false;
                }
            }

            // Reached once Draw has set gameOver, either after the last card or early in trial
            // mode.
            if (gameOver)
            {
                // Stop the music before ending.
                if (cueMusic.IsPlaying)
                {
                    cueMusic.Stop(AudioStopOptions.Immediate);
                    cueMusic.Dispose();
                }

                // Return to the main menu.
                MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        /// <summary>
        /// The variable that will be updated by the draw class to control its position.
        /// </summary>
        public Vector2 Position { get { return new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2) + new Vector2(0f, bounce); } }

        /// <summary>
        /// Draw also drives the sequence: it picks the card, fires clips, sets waitForInput and
        /// ends the game, so these steps happen only on frames that are drawn.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            flashcardCenter = new Vector2(redColor.Width / 2, redColor.Height / 2);

            //Rotate the shape being drawn onto the screen.
            origin = new Vector2(redColor.Width / 2, redColor.Height / 2);

            //Calculate the bounce.
            double time = gameTime.TotalGameTime.TotalSeconds * 2;
            // Position.X depends only on the viewport width, so it just shifts the phase; the
            // swing is 2% of the texture height, e.g. ±8 pixels for a 400-pixel texture, and one
            // cycle takes π seconds.
            bounce = (float)Math.Sin(time + Position.X * -0.75f) * 0.02f * redColor.Height;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // The background is drawn in its own batch, tinted by TransitionAlpha so it fades with
            // the screen transition.
            spriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            spriteBatch.End();

            spriteBatch.Begin();

            // The prompt stays up for the whole sequence once the first card is due, not only
            // while waiting.
            if (pauseCards)
            {
                if (cardTimer > 0)
                {                    
                    spriteBatch.Draw(pauseCardsTexture, new Vector2(350f, 625f), Color.White);

                }
            }

            // The bounds are strict, so at an exact boundary such as 4.0 no card is drawn that
            // frame; every card rotates the same texture by -0.1, 0 or 0.1 radians about its
            // centre.
            if (cardTimer > 0 && cardTimer < 4)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(202, 10, 20), -0.1f, origin, 1.0f, SpriteEffects.None, 0f);
                    
                    if (isSoundStarted == 0)
                    {
                        // In pause mode, entering a card freezes the timers near the card's start,
                        // before its clip window, so the card stays silent until A is pressed.
                        if (pauseCards && doubleCheck)
                        {
                            waitForInput = true;
                            doubleCheck = false;
                        }
                        // This runs every frame inside the window, but advancing the counter makes
                        // the clip play only once.
                        if (soundTimer > 1 && soundTimer < 3)
                        {
                            isSoundStarted += 1;

                            if (!soundOff)
                                oneSound.Play();
                            doubleCheck = true;
                        }
                    }
            }

            else if (cardTimer > 4 && cardTimer < 8)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(36, 121, 42), 0, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 1)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 5 && soundTimer < 7)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            twoSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 8 && cardTimer < 12)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(19, 13, 198), 0.1f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 2)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 9 && soundTimer < 11)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            threeSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            // Starts a second if-chain, so the third card above is still drawn during this second;
            // in trial mode the sequence ends here, after three cards.
            if (cardTimer > 11 && cardTimer < 12)
            {
                if (Guide.IsTrialMode)
                    gameOver = true;
            }

            else if (cardTimer > 12 && cardTimer < 16)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(235, 225, 14), -0.1f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 3)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 13 && soundTimer < 15)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            fourSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 16 && cardTimer < 20)
            {
                spriteBatch.Draw(redColor, Position, null, Color.White, 0f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 4)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 17 && soundTimer < 19)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            fiveSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 20 && cardTimer < 24)
            {
                spriteBatch.Draw(redColor, Position, null, Color.Black, 0.1f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 5)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 21 && soundTimer < 23)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            sixSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 24 && cardTimer < 28)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(118, 14, 220), -0.1f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 6)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 25 && soundTimer < 27)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            sevenSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 28 && cardTimer < 32)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(95, 61, 32), 0, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 7)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 29 && soundTimer < 31)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            eightSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 32 && cardTimer < 36)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(222, 93, 12), 0.1f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 8)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 33 && soundTimer < 35)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            nineSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 36 && cardTimer < 40)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(137, 135, 125), -0.1f, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 9)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 37 && soundTimer < 39)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            tenSound.Play();
                        doubleCheck = true;
                    }
                }
            }

            else if (cardTimer > 40 && cardTimer < 44)
            {
                spriteBatch.Draw(redColor, Position, null, new Color(241, 66, 191), 0, origin, 1.0f, SpriteEffects.None, 0f);

                if (isSoundStarted == 10)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 41 && soundTimer < 43)
                    {
                        isSoundStarted += 1;

                        if (!soundOff)
                            elevenSound.Play();
                        doubleCheck = true;
                    }
                }
            }

        // After the eleventh card, which runs from 40 to 44, the sequence ends within the next two
        // seconds; gameOver then stops the timers in Update.
        if (cardTimer > 44 && cardTimer < 46)
            {
                gameOver = true;
            }

            // The fade below darkens the finished frame by 255 - TransitionAlpha, so at alpha 255
            // nothing is darkened.
            spriteBatch.End();

            // Fade the screen to black to transition to the next screen.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion Update and Draw
    }
}
