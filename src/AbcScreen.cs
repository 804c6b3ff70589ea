/*
 * Plays an alphabet flash-card sequence: a bouncing card is drawn at the center of the screen, and
 * the letters A to Z appear on it one after another, each for four seconds, each with its own
 * recorded sound. Update only advances two timers and pauses or resumes the music cue as focus
 * changes. Draw reads those timers to choose the letter, starts each letter's sound, and in pause
 * mode sets waitForInput to freeze the timers until HandleInput sees the A button. HandleInput
 * reads the sound and pause options once on its first call and opens the pause menu on request or
 * when a pad is disconnected. After Draw sets gameOver, at the end of Z or at the trial cutoff,
 * HandleInput stops the music and loads the main menu. LoadContent must run first, because the
 * other methods use the assets and the music cue it creates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// Screen whose progress lives entirely in the fields below; that progress moves forward only
    /// through Update's timers and the window checks inside Draw.
    /// </summary>
    class AbcScreen : GameScreen
    {
        /// <summary>
        /// Seconds on the letter schedule. Letter number k (A is 0) shows while this is strictly
        /// between 4k and 4k+4. Starting at -2 gives a two-second lead-in, and the card itself
        /// appears once this passes -0.95, about 1.05 seconds in.
        /// </summary>
        float letterTimer = -2f;
        /// <summary>
        /// Starts at the same value as letterTimer and is advanced by the same amount in the same
        /// place, so the two stay equal. Draw runs letter k's sound step when this is strictly
        /// between 4k+1 and 4k+3, one to three seconds into that letter's window.
        /// </summary>
        float soundTimer = -2f;

        ContentManager content;
        SpriteFont gameFont;
        Texture2D flashcardTexture;
        Texture2D backgroundTexture;

        Vector2 flashcardCenter;
        /// <summary>
        /// Set by Draw at the trial cutoff or after Z. Once it is true, Update stops advancing the
        /// timers and HandleInput leaves for the main menu.
        /// </summary>
        bool gameOver;
        /// <summary>
        /// When true the letter sounds are not played, but Draw still advances isSoundStarted, so
        /// the letter sequence stays in step.
        /// </summary>
        bool soundOff;

        Texture2D pauseCardsTexture;
        /// <summary>
        /// Pause mode, copied once from input.pauseSound. It makes Draw stop at each new letter
        /// until the A button is pressed, and it shows pauseCardsTexture under the card.
        /// </summary>
        bool pauseCards = false;
        /// <summary>
        /// While true, Update adds no time to either timer, which freezes the current letter on
        /// screen. Draw sets it, and HandleInput clears it on the A button.
        /// </summary>
        bool waitForInput = false;
        /// <summary>
        /// Makes HandleInput read the sound and pause options only on its first call.
        /// </summary>
        bool runOnceCheck = true;

        /// <summary>
        /// Lets each letter set waitForInput only once. Draw clears it when it freezes a letter and
        /// sets it back after that letter's sound step, so the next letter can freeze in turn.
        /// </summary>
        bool doubleCheck = true;
        /// <summary>
        /// Index of the next letter whose sound step is due, from 0 for A up to 26 after Z. Each
        /// letter block acts only when this equals its own index, so each sound step runs at most
        /// once and strictly in alphabet order.
        /// </summary>
        int isSoundStarted = 0; // added to avoid multiple letter sounds being played out


        /// <summary>
        /// Music cue, created and left paused in LoadContent. Update and HandleInput use it without
        /// a null check, so they need LoadContent to have assigned it.
        /// </summary>
        Cue cueMusic;
        /// <summary>
        /// One sound per letter, loaded in LoadContent and started by the matching letter block in
        /// Draw.
        /// </summary>
        SoundEffect aSound;
        SoundEffect bSound;
        SoundEffect cSound;
        SoundEffect dSound;
        SoundEffect eSound;
        SoundEffect fSound;
        SoundEffect gSound;
        SoundEffect hSound;
        SoundEffect iSound;
        SoundEffect jSound;
        SoundEffect kSound;
        SoundEffect lSound;
        SoundEffect mSound;
        SoundEffect nSound;
        SoundEffect oSound;
        SoundEffect pSound;
        SoundEffect qSound;
        SoundEffect rSound;
        SoundEffect sSound;
        SoundEffect tSound;
        SoundEffect uSound;
        SoundEffect vSound;
        SoundEffect wSound;
        SoundEffect xSound;
        SoundEffect ySound;
        SoundEffect zSound;

        public AbcScreen()
        {
            // Transition lengths: 1.0 seconds coming on and 0.5 seconds going off. Draw reads the
            // resulting TransitionAlpha and TransitionPosition.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public void Initialize()
        {
            // Only gameOver is reset here; the timers, counter and flags keep whatever values they
            // already hold.
            gameOver = false;
        }

        public override void LoadContent()
        {
            // The content manager is created once and reused if LoadContent runs again;
            // UnloadContent releases everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("Images//gamefont");

            flashcardTexture = content.Load<Texture2D>("Images//flashcardTexture");
            backgroundTexture = content.Load<Texture2D>("Images//GameBackground");

            pauseCardsTexture = content.Load<Texture2D>("Images//pauseCardsTexture");

            // All 26 letter sounds are loaded up front, so Draw only has to play them.
            aSound = content.Load<SoundEffect>("Audio//Waves//A_female");
            bSound = content.Load<SoundEffect>("Audio//Waves//B_female");
            cSound = content.Load<SoundEffect>("Audio//Waves//C_female");
            dSound = content.Load<SoundEffect>("Audio//Waves//D_female");
            eSound = content.Load<SoundEffect>("Audio//Waves//E_female");
            fSound = content.Load<SoundEffect>("Audio//Waves//F_female");
            gSound = content.Load<SoundEffect>("Audio//Waves//G_female");
            hSound = content.Load<SoundEffect>("Audio//Waves//H_female");
            iSound = content.Load<SoundEffect>("Audio//Waves//I_female");
            jSound = content.Load<SoundEffect>("Audio//Waves//J_female");
            kSound = content.Load<SoundEffect>("Audio//Waves//K_female");
            lSound = content.Load<SoundEffect>("Audio//Waves//L_female");
            mSound = content.Load<SoundEffect>("Audio//Waves//M_female");
            nSound = content.Load<SoundEffect>("Audio//Waves//N_female");
            oSound = content.Load<SoundEffect>("Audio//Waves//O_female");
            pSound = content.Load<SoundEffect>("Audio//Waves//P_female");
            qSound = content.Load<SoundEffect>("Audio//Waves//Q_female");
            rSound = content.Load<SoundEffect>("Audio//Waves//R_female");
            sSound = content.Load<SoundEffect>("Audio//Waves//S_female");
            tSound = content.Load<SoundEffect>("Audio//Waves//T_female");
            uSound = content.Load<SoundEffect>("Audio//Waves//U_female");
            vSound = content.Load<SoundEffect>("Audio//Waves//V_female");
            wSound = content.Load<SoundEffect>("Audio//Waves//W_female");
            xSound = content.Load<SoundEffect>("Audio//Waves//X_female");
            ySound = content.Load<SoundEffect>("Audio//Waves//Y_female");
            zSound = content.Load<SoundEffect>("Audio//Waves//Z_female");

            System.Threading.Thread.Sleep(2000);

            // Resets the game clock after the loads and the two-second sleep, so the time spent
            // there is not reported as elapsed time on the next frame.
            ScreenManager.Game.ResetElapsedTime();

            // The cue is created only if the screen is already active. It is started and paused at
            // once, so it is ready but silent until Update sees IsActive and resumes it.
            if (IsActive)
            {
                cueMusic = AudioManager.GetCue("Gameplay_Music_Letters");
                cueMusic.Play();
                cueMusic.Pause();
            }
        }

        public override void UnloadContent()
        {
            // Releases every font, texture and sound loaded through content.
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Nothing here runs after gameOver, so the timers stop and the music is left as it is
            // for HandleInput to stop.
            if (gameOver == false)
            {
                if (IsActive == true)
                {
                    // Frame time is added only while the screen is active and not frozen for
                    // input, and both timers get the same amount. For example, a 1/60-second frame
                    // moves both from 3.98 to about 3.997.
                    if (waitForInput == false)
                    {
                        letterTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        soundTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }
                }

                // Music follows focus: it is paused whenever the screen is inactive and resumed
                // once the screen is active again. The resume step is also what first starts the
                // cue that LoadContent left paused.
                if (IsActive == false)
                {
                    if (cueMusic.IsPlaying == true)
                    {
                        cueMusic.Pause();
                    }
                }

                if (IsActive == true)
                {
                    if (cueMusic.IsPaused == true)
                    {
                        cueMusic.Resume();
                    }
                }

            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must hold a value here; it is cast to an index into InputState's
            // per-player gamepad arrays.
            int playerIndex = (int)ControllingPlayer.Value;
            var gamePadState = input.CurrentGamePadStates[playerIndex];
            // A pad counts as disconnected only when it is not connected now and
            // GamePadWasConnected holds for this player. A player who never had a pad connected is
            // therefore not sent to the pause menu.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                     input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) ||
                gamePadDisconnected)
            {
                // The pause menu is added for the same player, and this screen keeps all of its
                // state. Update advances the timers only while IsActive is true.
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }

            // First call only: the pause and sound options are copied from InputState into this
            // screen, so later changes to them do not affect the current run.
            if (runOnceCheck == true)
            {
                if (input.pauseSound == true)
                    pauseCards = true;

                runOnceCheck = false;

                // With sound on, the music cue is stopped and disposed at once if it is playing,
                // while the letter sounds still play. With sound off, soundOff mutes the letter
                // sounds and the cue is left untouched.
                if (input.soundIsNowOff == true)
                    soundOff = true;

                else
                {
                    soundOff = false;
                    if (cueMusic.IsPlaying == true)
                    {
                        cueMusic.Stop(AudioStopOptions.Immediate);
                        cueMusic.Dispose();
                    }
                }
            }

            // In pause mode the A button on the controlling player's pad releases a frozen letter.
            // The button is checked on every call, so while A is held each new freeze is released
            // on the next input pass.
            if (pauseCards == true)
            {
                if (gamePadState.IsButtonDown(Buttons.A) == true)
                {
                    waitForInput = false;
                }
            }

            // This runs on every input pass after gameOver is set. MiniLoadingScreen.Load is expected
            // to remove this screen so that it happens once.
            if (gameOver == true)
            {
                if (cueMusic.IsPlaying == true)
                {
                    cueMusic.Stop(AudioStopOptions.Immediate);
                    cueMusic.Dispose();
                }
                MiniLoadingScreen.Load(ScreenManager, true, null, new BackgroundScreen(), new MainMenuScreen());
            }
            
        }

        /// <summary>
        /// Center of the viewport plus the current vertical bounce, using integer division. A
        /// 1280x720 viewport gives (640, 360 + bounce). Draw uses this for the card, and uses its X
        /// for the bounce phase.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                return new Vector2(this.ScreenManager.GraphicsDevice.Viewport.Width / 2,
                    this.ScreenManager.GraphicsDevice.Viewport.Height / 2) +
                    new Vector2(0.0f, this.bounce);
            }
        }

        /// <summary>
        /// Vertical offsets in pixels, recomputed on every Draw. bounce moves the card through
        /// Position and bounceLetter moves the letter; both get the same value, so the card and
        /// letter move together.
        /// </summary>
        private float bounce;
        private float bounceLetter;
        /// <summary>
        /// Texture center, used as the draw origin so the card is centered on Position rather than
        /// hanging from its top-left corner.
        /// </summary>
        private Vector2 origin;

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 screenSize = new Vector2(viewport.Width, viewport.Height);
            flashcardCenter = new Vector2(flashcardTexture.Width / 2, flashcardTexture.Height / 2);

            origin = new Vector2(flashcardTexture.Width / 2,flashcardTexture.Height / 2);

            //make flashcard bounce
            double time = gameTime.TotalGameTime.TotalSeconds * 2.0 + (this.Position.X * -0.75f);
            // The sine of twice the game time repeats every pi seconds, about 3.14. The X term
            // only shifts the phase, because Position.X does not depend on bounce. The amplitude
            // is 2% of the card height, so a 400-pixel card moves 8 pixels up and down.
            bounce = (float)Math.Sin(time) * 0.02f * flashcardTexture.Height;
            bounceLetter = (float)Math.Sin(time) * 0.02f * flashcardTexture.Height;

            // Destination for the background, stretched to cover the whole viewport.
            Rectangle fullscreen = new Rectangle(0, 0,viewport.Width, viewport.Height);

            // The background is tinted with fade, so it brightens from black to full brightness
            // while the screen transitions on.
            byte fade = TransitionAlpha;
            
            
            // Each letter is centered by subtracting its measured size from the screen size and
            // halving. With a 1280x720 viewport and a glyph measuring 60x80, this gives (610,
            // 320), and then the bounce is added to Y.
            Vector2 lettersizeA = gameFont.MeasureString("A");
            Vector2 space1 = (screenSize - lettersizeA) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeB = gameFont.MeasureString("B");
            Vector2 space2 = (screenSize - lettersizeB) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeC = gameFont.MeasureString("C");
            Vector2 space3 = (screenSize - lettersizeC) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeD = gameFont.MeasureString("D");
            Vector2 space4 = (screenSize - lettersizeD) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeE = gameFont.MeasureString("E");
            Vector2 space5 = (screenSize - lettersizeE) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeF = gameFont.MeasureString("F");
            Vector2 space6 = (screenSize - lettersizeF) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeG = gameFont.MeasureString("G");
            Vector2 space7 = (screenSize - lettersizeG) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeH = gameFont.MeasureString("H");
            Vector2 space8 = (screenSize - lettersizeH) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeI = gameFont.MeasureString("I");
            Vector2 space9 = (screenSize - lettersizeI) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeJ = gameFont.MeasureString("J");
            Vector2 space10 = (screenSize - lettersizeJ) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeK = gameFont.MeasureString("K");
            Vector2 space11 = (screenSize - lettersizeK) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeL = gameFont.MeasureString("L");
            Vector2 space12 = (screenSize - lettersizeL) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeM = gameFont.MeasureString("M");
            Vector2 space13 = (screenSize - lettersizeM) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeN = gameFont.MeasureString("N");
            Vector2 space14 = (screenSize - lettersizeN) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeO = gameFont.MeasureString("O");
            Vector2 space15 = (screenSize - lettersizeO) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeP = gameFont.MeasureString("P");
            Vector2 space16 = (screenSize - lettersizeP) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeQ = gameFont.MeasureString("Q");
            Vector2 space17 = (screenSize - lettersizeQ) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeR = gameFont.MeasureString("R");
            Vector2 space18 = (screenSize - lettersizeR) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeS = gameFont.MeasureString("S");
            Vector2 space19 = (screenSize - lettersizeS) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeT = gameFont.MeasureString("T");
            Vector2 space20 = (screenSize - lettersizeT) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeU = gameFont.MeasureString("U");
            Vector2 space21 = (screenSize - lettersizeU) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeV = gameFont.MeasureString("V");
            Vector2 space22 = (screenSize - lettersizeV) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeW = gameFont.MeasureString("W");
            Vector2 space23 = (screenSize - lettersizeW) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeX = gameFont.MeasureString("X");
            Vector2 space24 = (screenSize - lettersizeX) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeY = gameFont.MeasureString("Y");
            Vector2 space25 = (screenSize - lettersizeY) / 2 + new Vector2(0.0f, this.bounceLetter);

            Vector2 lettersizeZ = gameFont.MeasureString("Z");
            Vector2 space26 = (screenSize - lettersizeZ) / 2 + new Vector2(0.0f, this.bounceLetter);

            // The ScreenManager's shared SpriteBatch, used for both passes below.
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

            // Draw the background
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
            // The background is drawn in its own Begin/End pass, so it lies under everything drawn
            // in the second pass.
            spriteBatch.Draw(backgroundTexture, fullscreen,
            new Color(fade, fade, fade));
            spriteBatch.End();

            // Write text onto the screen in synchronization with the timing
            // of the letter sounds
            spriteBatch.Begin();

            // Lets wait 1 second before we show the flashcards
            if (letterTimer > -0.95f)
            {
                // The card is drawn at scale 1 with no rotation, centered at Position because its
                // origin is the texture center.
                spriteBatch.Draw(flashcardTexture, this.Position, null, Color.White, 0f, this.origin, 1f, SpriteEffects.None, 0f);

                // The pause hint appears only in pause mode, and only once the first letter's
                // window has started.
                if (pauseCards == true && letterTimer > 0f)
                    spriteBatch.Draw(pauseCardsTexture, new Vector2(350, 625), Color.White);
            }



            // Each letter block checks a four-second letterTimer window and draws its letter. In
            // pause mode, its first pass in the window freezes the timers; after that, its sound
            // step runs once in the two-second middle of the window. The bounds are strict, so at
            // exactly 4.0, 8.0 and so on no letter is drawn for that frame.
            if (letterTimer > 0.0f && letterTimer < 4.0f)
            {
                spriteBatch.DrawString(gameFont, "A", space1, Color.DarkBlue);

                // Sound steps are driven from Draw. The isSoundStarted gate keeps the many Draw
                // calls inside A's window from playing A again.
                if (isSoundStarted == 0)
                {
                    // Freezes on A's first frame in pause mode. Clearing doubleCheck stops this
                    // from freezing again after the A button releases it.
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    // Runs once soundTimer is between 1 and 3. Advancing the counter here moves
                    // the gate on to B even when sound is off.
                    if (soundTimer > 1.0f && soundTimer < 3.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            aSound.Play();
                        }

                        // Re-arms the freeze so the next letter can stop and wait as well.
                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 4.0f && letterTimer < 8.0f)
            {
                // B follows the same pattern with index 1: window 4 to 8, sound step between 5 and
                // 7.
                spriteBatch.DrawString(gameFont, "B", space2, Color.DarkBlue);

                if (isSoundStarted == 1)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 5.0f && soundTimer < 7.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            bSound.Play();
                        }

                        doubleCheck = true;
                    }
                }                
            }

            else if (letterTimer > 8.0f && letterTimer < 12.0f)
            {
                // C has index 2: window 8 to 12, sound step between 9 and 11. In trial mode, the
                // cutoff check below ends the run during this window.
                spriteBatch.DrawString(gameFont, "C", space3, Color.DarkBlue);

                if (isSoundStarted == 2)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 9.0f && soundTimer < 11.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            cSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            // Trial cutoff: in trial mode the run ends at the first frame past 11 seconds, so only
            // A to C are shown. This is a separate if, and the D to Z blocks hang off its else.
            // Its window lies entirely before D's, so play outside trial mode continues to D
            // unchanged.
            if (letterTimer > 11.0f && letterTimer < 12.0f)
            {
                if (Guide.IsTrialMode == true)
                    gameOver = true;
            }

            else if (letterTimer > 12.0f && letterTimer < 16.0f)
            {
                // D has index 3: window 12 to 16, sound step between 13 and 15.
                spriteBatch.DrawString(gameFont, "D", space4, Color.DarkBlue);

                if (isSoundStarted == 3)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 13.0f && soundTimer < 15.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            dSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 16.0f && letterTimer < 20.0f)
            {
                spriteBatch.DrawString(gameFont, "E", space5, Color.DarkBlue);

                if (isSoundStarted == 4)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 17.0f && soundTimer < 19.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            eSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 20.0f && letterTimer < 24.0f)
            {

                spriteBatch.DrawString(gameFont, "F", space6, Color.DarkBlue);

                if (isSoundStarted == 5)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 21.0f && soundTimer < 23.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            fSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 24.0f && letterTimer < 28.0f)
            {

                spriteBatch.DrawString(gameFont, "G", space7, Color.DarkBlue);

                if (isSoundStarted == 6)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 25.0f && soundTimer < 27.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            gSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 28.0f && letterTimer < 32.0f)
            {
                spriteBatch.DrawString(gameFont, "H", space8, Color.DarkBlue);

                if (isSoundStarted == 7)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 29.0f && soundTimer < 31.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            hSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 32.0f && letterTimer < 36.0f)
            {
                spriteBatch.DrawString(gameFont, "I", space9, Color.DarkBlue);

                if (isSoundStarted == 8)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 33.0f && soundTimer < 35.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            iSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 36.0f && letterTimer < 40.0f)
            {
                // J has index 9: window 36 to 40, sound step between 37 and 39.
                spriteBatch.DrawString(gameFont, "J", space10, Color.DarkBlue);

                if (isSoundStarted == 9)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 37.0f && soundTimer < 39.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            jSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 40.0f && letterTimer < 44.0f)
            {
                spriteBatch.DrawString(gameFont, "K", space11, Color.DarkBlue);

                if (isSoundStarted == 10)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 41.0f && soundTimer < 43.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            kSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 44.0f && letterTimer < 48.0f)
            {
                spriteBatch.DrawString(gameFont, "L", space12, Color.DarkBlue);

                if (isSoundStarted == 11)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 45.0f && soundTimer < 47.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            lSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 48.0f && letterTimer < 52.0f)
            {
                spriteBatch.DrawString(gameFont, "M", space13, Color.DarkBlue);

                if (isSoundStarted == 12)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 49.0f && soundTimer < 51.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            mSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 52.0f && letterTimer < 56.0f)
            {
                spriteBatch.DrawString(gameFont, "N", space14, Color.DarkBlue);

                if (isSoundStarted == 13)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 53.0f && soundTimer < 55.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            nSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 56.0f && letterTimer < 60.0f)
            {
                spriteBatch.DrawString(gameFont, "O", space15, Color.DarkBlue);

                if (isSoundStarted == 14)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 57.0f && soundTimer < 59.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            oSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 60.0f && letterTimer < 64.0f)
            {
                spriteBatch.DrawString(gameFont, "P", space16, Color.DarkBlue);

                if (isSoundStarted == 15)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 61.0f && soundTimer < 63.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            pSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 64.0f && letterTimer < 68.0f)
            {
                spriteBatch.DrawString(gameFont, "Q", space17, Color.DarkBlue);

                if (isSoundStarted == 16)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 65.0f && soundTimer < 67.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            qSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 68.0f && letterTimer < 72.0f)
            {
                // R has index 17: window 68 to 72, sound step between 69 and 71.
                spriteBatch.DrawString(gameFont, "R", space18, Color.DarkBlue);

                if (isSoundStarted == 17)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 69.0f && soundTimer < 71.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            rSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 72.0f && letterTimer < 76.0f)
            {
                spriteBatch.DrawString(gameFont, "S", space19, Color.DarkBlue);

                if (isSoundStarted == 18)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 73.0f && soundTimer < 75.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            sSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 76.0f && letterTimer < 80.0f)
            {
                spriteBatch.DrawString(gameFont, "T", space20, Color.DarkBlue);

                if (isSoundStarted == 19)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 77.0f && soundTimer < 79.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            tSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 80.0f && letterTimer < 84.0f)
            {
                spriteBatch.DrawString(gameFont, "U", space21, Color.DarkBlue);

                if (isSoundStarted == 20)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 81.0f && soundTimer < 83.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            uSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 84.0f && letterTimer < 88.0f)
            {
                spriteBatch.DrawString(gameFont, "V", space22, Color.DarkBlue);

                if (isSoundStarted == 21)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 85.0f && soundTimer < 87.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            vSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 88.0f && letterTimer < 92.0f)
            {
                spriteBatch.DrawString(gameFont, "W", space23, Color.DarkBlue);

                if (isSoundStarted == 22)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 89.0f && soundTimer < 91.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            wSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 92.0f && letterTimer < 96.0f)
            {
                spriteBatch.DrawString(gameFont, "X", space24, Color.DarkBlue);

                if (isSoundStarted == 23)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 93.0f && soundTimer < 95.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            xSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 96.0f && letterTimer < 100.0f)
            {
                // Y has index 24: window 96 to 100, sound step between 97 and 99.
                spriteBatch.DrawString(gameFont, "Y", space25, Color.DarkBlue);

                if (isSoundStarted == 24)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 97.0f && soundTimer < 99.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            ySound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            else if (letterTimer > 100.0f && letterTimer < 104.0f)
            {
                // Z is the last block, with index 25. After its sound step, isSoundStarted is 26
                // and no block matches it again.
                spriteBatch.DrawString(gameFont, "Z", space26, Color.DarkBlue);

                if (isSoundStarted == 25)
                {
                    if (pauseCards == true && doubleCheck == true)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }

                    if (soundTimer > 101.0f && soundTimer < 103.0f)
                    {
                        isSoundStarted += 1;

                        if (soundOff == false)
                        {
                            zSound.Play();
                        }

                        doubleCheck = true;
                    }
                }
            }

            // The run ends in the second after Z's window closes. Update then stops the timers,
            // leaving letterTimer just above 104, and the next input pass leaves for the main
            // menu.
            if (letterTimer > 104.0f && letterTimer < 105.0f)
            {
                gameOver = true;
            }

            // Closes the pass that drew the card, the pause hint and the letter.
            spriteBatch.End();

            // While the screen is transitioning, the back buffer is darkened by 255 minus
            // TransitionAlpha; for example, an alpha of 200 passes 55.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
