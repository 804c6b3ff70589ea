/*
 * Runs a timed flashcard sequence of eleven shape pictures, each shown for four seconds in the
 * middle of the screen with a gentle bob and a spoken name. Update advances cardTimer and
 * soundTimer while the screen is active and not waiting for a button. Draw reads the timers to
 * pick the card and to play each clip once, tracking progress in isSoundStarted. HandleInput reads
 * the sound and pause preferences once, resumes a paused card on A, and calls the loading screen
 * toward the main menu once Draw sets gameOver. Background music is a cue created at load and
 * paused or resumed to follow the screen's activity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace Flash_Cards
{
    class ObjectsScreen : GameScreen
    {

        #region Fields

        ContentManager content;
        SpriteFont gameFont;
        Texture2D flashcardTexture, backgroundTexture;
        /// <summary>
        /// Textures and clips pair up by order: Draw shows the nth texture as the nth card and
        /// plays the nth sound as its spoken name.
        /// </summary>
        Texture2D objSquare, objTriangle, objCircle, objRectangle, objStar, objOval, objPentagon,
            objHexagon, objHeptagon, objOctagon, objSpiral;

        Vector2 flashcardCenter;
        /// <summary>
        /// Both timers start at -2, which gives two seconds with no card before the first shape
        /// appears at 0. They are advanced together and changed nowhere else, so they always hold
        /// the same value.
        /// </summary>
        float cardTimer = -2;
        float soundTimer = -2;
        /// <summary>
        /// Draw sets this when the sequence ends or a trial stops early. Once it is true, Update
        /// stops the timers and HandleInput calls the loading screen.
        /// </summary>
        bool gameOver;
        /// <summary>
        /// When true, the card clips are skipped but the music cue is left alone.
        /// </summary>
        bool soundOff;
        /// <summary>
        /// pauseCards is the player's choice to stop on every card. waitForInput is the current
        /// freeze: Draw sets it at each card and A clears it in HandleInput.
        /// </summary>
        bool pauseCards = false;
        bool waitForInput = false;
        Texture2D pauseCardsTexture;
        /// <summary>
        /// runOnceCheck makes HandleInput read the sound settings on its first call only.
        /// doubleCheck lets Draw arm waitForInput once per card: it is cleared when the wait is
        /// armed and set again after that card's clip.
        /// </summary>
        bool runOnceCheck = true;
        bool doubleCheck = true;
        Cue cueMusic;

        float bounce;
        /// <summary>
        /// This counts the clips already played. Draw handles a card's clip only when this count
        /// equals the card's index, so each clip plays at most once and only in order.
        /// </summary>
        int isSoundStarted = 0;
        SoundEffect oneSound, twoSound, threeSound, fourSound, fiveSound, sixSound,
            sevenSound, eightSound, nineSound, tenSound, elevenSound;

        #endregion

        #region Initialization

        public ObjectsScreen()
        {
            // These durations drive the TransitionAlpha and TransitionPosition values that Draw
            // uses for its fades.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Only gameOver is reset here; the timers and the per-card flags keep whatever values they
        /// hold.
        /// </summary>
        public void Initialize()
        {
            gameOver = false;
        }

        #endregion

        #region Load/Unload Content

        public override void LoadContent()
        {
            // The screen owns this ContentManager, so UnloadContent releases only the assets this
            // screen loaded.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            gameFont = content.Load<SpriteFont>(@"Images//gamefont");
            flashcardTexture = content.Load<Texture2D>(@"Images//flashcardTexture");

            objSquare = content.Load<Texture2D>(@"Images//objSquare");
            objTriangle = content.Load<Texture2D>(@"Images//objTriangle");
            objCircle = content.Load<Texture2D>(@"Images//objCircle");
            objRectangle = content.Load<Texture2D>(@"Images//objRectangle");
            objStar = content.Load<Texture2D>(@"Images//objStar");
            objOval = content.Load<Texture2D>(@"Images//objOval");
            objPentagon = content.Load<Texture2D>(@"Images//objPentagon");
            objHexagon = content.Load<Texture2D>(@"Images//objHexagon");
            objHeptagon = content.Load<Texture2D>(@"Images//objHeptagon");
            objOctagon = content.Load<Texture2D>(@"Images//objOctagon");
            objSpiral = content.Load<Texture2D>(@"Images//objSpiral");

            backgroundTexture = content.Load<Texture2D>(@"Images//GameBackground");
            pauseCardsTexture = content.Load<Texture2D>(@"Images//pauseCardsTexture");
            oneSound = content.Load<SoundEffect>("Audio//Waves//square_female");
            twoSound = content.Load<SoundEffect>("Audio//Waves//triangle_female");
            threeSound = content.Load<SoundEffect>("Audio//Waves//circle_female");
            fourSound = content.Load<SoundEffect>("Audio//Waves//rectangle_female");
            fiveSound = content.Load<SoundEffect>("Audio//Waves//star_female");
            sixSound = content.Load<SoundEffect>("Audio//Waves//oval_female");
            sevenSound = content.Load<SoundEffect>("Audio//Waves//pentagon_female");
            eightSound = content.Load<SoundEffect>("Audio//Waves//hexagon_female");
            nineSound = content.Load<SoundEffect>("Audio//Waves//heptagon_female");
            tenSound = content.Load<SoundEffect>("Audio//Waves//octagon_female");
            elevenSound = content.Load<SoundEffect>("Audio//Waves//spiral_female");

            // After the two-second sleep the game clock is reset, so the sleep is not counted as
            // elapsed game time and the card timers do not jump forward on the first Update.
            Thread.Sleep(2000);
            ScreenManager.Game.ResetElapsedTime();

            if (IsActive)
            {
                // The cue is started and immediately paused, and Update resumes it once the screen
                // is active. If the screen is not active at this point, cueMusic keeps its default
                // null.
                cueMusic = AudioManager.GetCue("Gameplay_Music_Shapes");
                cueMusic.Play();
                cueMusic.Pause();
            }
        }


        public override void UnloadContent()
        {

            // Unloading the manager releases every texture, font and sound loaded in LoadContent.
            content.Unload();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (!gameOver)
            {
                if (IsActive)
                {
                    // While waiting for A, both timers stand still, so the current card and its
                    // clip window stay where they are.
                    if (!waitForInput) {
                        cardTimer += (float) gameTime.ElapsedGameTime.TotalSeconds;
                        soundTimer += (float) gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                // The music follows focus: it pauses while another screen, such as the pause menu,
                // is active and resumes when this screen is active again.
                if (!IsActive)
                {
                    if (cueMusic.IsPlaying)
                    {
                        cueMusic.Pause();
                    }
                }
                if (IsActive)
                {
                    if (cueMusic.IsPaused)
                    {
                        cueMusic.Resume();
                    }
                }
            }
        }

        #endregion

        #region Handle Input

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must have a value; its index selects this player's entries in the
            // input state arrays.
            int playerIndex = (int) ControllingPlayer.Value;

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // A pad counts as disconnected when it is not connected now but GamePadWasConnected
            // reports that it was. This opens the pause menu just as the pause button does.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }

            // The preferences are read on the first input pass only. pauseSound turns on per-card
            // stops and soundIsNowOff mutes the clips. When sound is not off, the music cue is
            // stopped and disposed instead, so the spoken names play without music.
            if (runOnceCheck)
            {
                if (input.pauseSound)
                    pauseCards = true;
                runOnceCheck = false;
                if (input.soundIsNowOff)
                    soundOff = true;
                else
                    if (input.soundIsNowOff == false)
                    {
                        soundOff = false;
                        if (cueMusic.IsPlaying) {
                            cueMusic.Stop(AudioStopOptions.Immediate);
                            cueMusic.Dispose();
                        }
                    }
            }
            // Only A ends a wait, and it is checked every frame. Holding A therefore clears each
            // stop as soon as Draw arms it, and the cards run on.
            if (pauseCards)
            {
                if (gamePadState.IsButtonDown(Buttons.A))
                {
                    waitForInput = false;
                }
            }
            // Once Draw sets gameOver, any playing music is stopped and MiniLoadingScreen.Load is
            // called with a background screen and the main menu screen.
            if (gameOver) {
                if (cueMusic.IsPlaying) {
                    cueMusic.Stop(AudioStopOptions.Immediate);
                    cueMusic.Dispose();
                }
                MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
            
            
        }

        #endregion

        #region
        public Vector2 Position
        {
            // This is the screen centre plus the vertical bob, with integer division on the
            // viewport size; for example, a 1280x720 viewport gives (640, 360 + bounce).
            get
            {
                return new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2,
                ScreenManager.GraphicsDevice.Viewport.Height / 2) + new Vector2(0, bounce);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            flashcardCenter = new Vector2(viewport.Width / 2, viewport.Height / 2);

            // The bob phase uses the fixed centre X, so it varies only with time. The amplitude is
            // 2% of the oval texture's height, e.g. ±8 px for a 400 px texture, and every card
            // shares it.
            double time = gameTime.TotalGameTime.TotalSeconds * 1.5f + Position.X * -0.75f;
            bounce = (float)Math.Sin(time) * 0.02f * objOval.Height;

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            byte fade = TransitionAlpha;

            spriteBatch.Begin();
            // The background is tinted by TransitionAlpha, so it fades in and out along with the
            // screen.
            spriteBatch.Draw(backgroundTexture, fullscreen, new Color(fade, fade, fade));
            spriteBatch.End();

            spriteBatch.Begin();
            // The pause hint appears only once the first card is due, at a fixed pixel position.
            if (pauseCards && cardTimer > 0)
                spriteBatch.Draw(pauseCardsTexture, new Vector2(350, 625), Color.White);

            // Each card owns a 4-second window of cardTimer: card n (counting from 0) is drawn
            // while n*4 < t < n*4+4. For example, t = 9.3 shows card 2, the circle. The bounds are
            // strict, so a frame landing exactly on a boundary draws no card.
            if (cardTimer > 0 && cardTimer < 4)
            {
                spriteBatch.Draw(objSquare, Position, null, Color.White, 0.0f,
                    new Vector2(objSquare.Width / 2, objSquare.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 0)
                {
                    // On entering the card with pauseCards on, the timers freeze until A is
                    // pressed. doubleCheck stops the wait from re-arming on every later frame of
                    // the same card.
                    if (pauseCards && doubleCheck == true) {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    // The clip plays once, between 1 and 3 seconds into the card. isSoundStarted++
                    // closes this branch for later frames and lets the next card's branch run, and
                    // doubleCheck is re-armed for that card.
                    if (soundTimer > 1 && soundTimer < 3)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        { 
                            oneSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else
            if (cardTimer > 4 && cardTimer < 8)
            {
                // This follows the first card's pattern shifted by 4 seconds; isSoundStarted must
                // equal 1 here for the clip to play.
                spriteBatch.Draw(objTriangle, Position, null, Color.White, 0.0f,
                    new Vector2(objTriangle.Width / 2, objTriangle.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 1)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 5 && soundTimer < 7)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        { 
                            twoSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 8 && cardTimer < 12)
            {
                spriteBatch.Draw(objCircle, Position, null, Color.White, 0.0f,
                    new Vector2(objCircle.Width / 2, objCircle.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 2)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 9 && soundTimer < 11)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            threeSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            // This starts a new if chain, so it runs alongside the card chain above. Between 11
            // and 12 seconds, during the third card, trial mode ends the sequence, and only its
            // else branch draws the cards from the fourth onward.
            if (cardTimer > 11 && cardTimer < 12)
            {
                if(Guide.IsTrialMode)
                    gameOver = true;
            }
            else
            if (cardTimer > 12 && cardTimer < 16)
            {
                // From here the windows keep stepping by 4 seconds, and each clip window sits 1 to
                // 3 seconds into its card.
                spriteBatch.Draw(objRectangle, Position, null, Color.White, 0.0f,
                new Vector2(objRectangle.Width / 2, objRectangle.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 3)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 13 && soundTimer < 15)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            fourSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
                
            }
            else if (cardTimer > 16 && cardTimer < 20)
            {
                spriteBatch.Draw(objStar, Position, null, Color.White, 0.0f,
                new Vector2(objStar.Width / 2, objStar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 4)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 17 && soundTimer < 19)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            fiveSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 20 && cardTimer < 24)
            {
                spriteBatch.Draw(objOval, Position, null, Color.White, 0.0f,
                new Vector2(objOval.Width / 2, objOval.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 5)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 21 && soundTimer < 23)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            sixSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 24 && cardTimer < 28)
            {
                spriteBatch.Draw(objPentagon, Position, null, Color.White, 0.0f,
                new Vector2(objPentagon.Width / 2, objPentagon.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 6)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 25 && soundTimer < 27)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            sevenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 28 && cardTimer < 32)
            {
                spriteBatch.Draw(objHexagon, Position, null, Color.White, 0.0f,
                new Vector2(objHexagon.Width / 2, objHexagon.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 7)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 29 && soundTimer < 31)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            eightSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 32 && cardTimer < 36)
            {
                spriteBatch.Draw(objHeptagon, Position, null, Color.White, 0.0f,
                new Vector2(objHeptagon.Width / 2, objHeptagon.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 8)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 33 && soundTimer < 35)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            nineSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 36 && cardTimer < 40)
            {
                spriteBatch.Draw(objOctagon, Position, null, Color.White, 0.0f,
                new Vector2(objOctagon.Width / 2, objOctagon.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                if (isSoundStarted == 9)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 37 && soundTimer < 39)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            tenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            else if (cardTimer > 40 && cardTimer < 44)
            {
                spriteBatch.Draw(objSpiral, Position, null, Color.White, 0.0f,
                new Vector2(objSpiral.Width / 2, objSpiral.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                // After this clip, isSoundStarted reaches 11 and no branch plays audio any more.
                if (isSoundStarted == 10)
                {
                    if (pauseCards && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 41 && soundTimer < 43)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {
                            elevenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            // After the last card, between 44 and 46 seconds, the music stops and gameOver is set,
            // so Update no longer advances the timers.
            if (cardTimer > 44 && cardTimer < 46)
            {
                if (cueMusic.IsPlaying) {
                    cueMusic.Stop(AudioStopOptions.Immediate);
                    cueMusic.Dispose();
                }
                gameOver = true;
            }
            spriteBatch.End();

            // During a transition the whole back buffer is darkened by the inverse of
            // TransitionAlpha, on top of the background tint.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
        #endregion
    } //ObjectsScreen
} //Flash_Cards
