/*
 * Shows the numbers 1 through 20 as flash cards on a bobbing blimp, one every four seconds, and
 * plays a spoken clip for each before returning to the main menu. Update advances two clocks,
 * cardTimer and soundTimer, which start at -2 and move together, and it pauses or resumes the
 * music cue. Draw reads those clocks to pick the card, plays its clip, and sets the waitForInput
 * and gameOver flags. HandleInput reacts to those flags: in card-pausing mode it clears
 * waitForInput when A is pressed, and once gameOver is set it stops the music and loads the main
 * menu. LoadContent must run first, because Update, Draw and HandleInput all use the assets and
 * the cue it creates.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;


namespace Flash_Cards
{
    /// <summary>
    /// A GameScreen whose Draw method holds the card schedule as well as rendering it. Draw must
    /// run every frame for the clips to play and for the game to end.
    /// </summary>
    class NumbersScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created on the first LoadContent call and owned by this screen. UnloadContent frees
        /// everything it loaded.
        /// </summary>
        ContentManager content;
       
      
        SpriteFont gameFont;
      
        
        Texture2D blimpTexture;
        Texture2D backgroundTexture;
        Vector2 flashcardCenter;
        /// <summary>
        /// Seconds of active, unpaused play, offset by -2. Card n is shown while this value lies
        /// strictly between 4(n-1) and 4n.
        /// </summary>
        float cardTimer = -2;
        /// <summary>
        /// Advanced in lockstep with cardTimer and used only to time each card's clip window.
        /// </summary>
        float soundTimer = -2;
        /// <summary>
        /// Set from Draw at the end of the deck or at the trial cutoff. Update reads it to freeze
        /// the clocks, and HandleInput reads it to leave the screen.
        /// </summary>
        bool gameOver;
        /// <summary>
        /// Mirrors input.soundIsNowOff. When true, Draw skips the number clips but still advances
        /// the clip count.
        /// </summary>
        bool soundOff;
        /// <summary>
        /// Card-pausing mode. It is set once from input.pauseSound on the first HandleInput call
        /// and is never cleared in this class.
        /// </summary>
        bool pauseCards = false;
        /// <summary>
        /// While true, Update advances neither timer. Draw sets it at the start of a card, and
        /// HandleInput clears it when A is pressed.
        /// </summary>
        bool waitForInput = false;
        /// <summary>
        /// True until the first HandleInput call has read the pause-cards option.
        /// </summary>
        bool runOnceCheck = true;
        /// <summary>
        /// Makes each card arm waitForInput only once. It is cleared when the wait is armed and set
        /// again after the card's clip step runs.
        /// </summary>
        bool doubleCheck = true;
        /// <summary>
        /// Number of card clips played so far, from 0 to 20. Draw compares it with n-1 so that card
        /// n's clip plays once and in order.
        /// </summary>
        int isSoundStarted = 0;
        Texture2D pauseCardsTexture;
        /// <summary>
        /// Vertical offset of the blimp. It is recomputed on each Draw and read by Position.
        /// </summary>
        float bounce;
        /// <summary>
        /// Always given the same value as bounce, so the number text moves in step with the blimp.
        /// </summary>
        float bounceLetter;
        /// <summary>
        /// Center of the blimp texture, used as its draw origin.
        /// </summary>
        Vector2 origin;
        /// <summary>
        /// Gameplay music from AudioManager. LoadContent starts and pauses it, Update resumes and
        /// pauses it, and HandleInput stops and disposes it.
        /// </summary>
        Cue cueMusic;
        /// <summary>
        /// One clip per card, loaded in LoadContent. Draw plays card n's clip from the nth field.
        /// </summary>
        SoundEffect oneSound;
        SoundEffect twoSound;
        SoundEffect threeSound;
        SoundEffect fourSound;
        SoundEffect fiveSound;
        SoundEffect sixSound;
        SoundEffect sevenSound;
        SoundEffect eightSound;
        SoundEffect nineSound;
        SoundEffect tenSound;
        SoundEffect elevenSound;
        SoundEffect twelveSound;
        SoundEffect thirteenSound;
        SoundEffect fourteenSound;
        SoundEffect fifteenSound;
        SoundEffect sixteenSound;
        SoundEffect seventeenSound;
        SoundEffect eighteenSound;
        SoundEffect nineteenSound;
        SoundEffect twentySound;
        #endregion
        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public NumbersScreen()
        {
            // Draw uses the TransitionAlpha produced by these durations to darken the background
            // and fade the back buffer.
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            
        }
        #endregion
        /// <summary>
        /// Resets the game over state.
        /// </summary>
     
        public void Initialize()
        {
            // Only gameOver is cleared. The timers, isSoundStarted and the pause flags keep their
            // current values.
            gameOver = false;
            
        }


        /// <summary>
        /// Loads the graphics and sound content for this screen.
        /// </summary>
        public override void LoadContent()
        {

            // The manager is created once and reused if LoadContent runs again.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            
            // This font is used both to measure and to draw the numbers, so its glyph size sets
            // where each card's text sits.
            gameFont = content.Load<SpriteFont>("Images//numberfont");
           
            //Blimp
            blimpTexture = content.Load<Texture2D>("Images//blimpTexture");
            //Background
            backgroundTexture = content.Load<Texture2D>("Images//GameBackground");
            pauseCardsTexture = content.Load<Texture2D>("Images//pauseCardsTexture");
            //Load in sounds
            oneSound = content.Load<SoundEffect>("Audio//Waves//1_female");
            twoSound = content.Load<SoundEffect>("Audio//Waves//2_female");
            threeSound = content.Load<SoundEffect>("Audio//Waves//3_female");
            fourSound = content.Load<SoundEffect>("Audio//Waves//4_female");
            fiveSound = content.Load<SoundEffect>("Audio//Waves//5_female");
            sixSound = content.Load<SoundEffect>("Audio//Waves//6_female");
            sevenSound = content.Load<SoundEffect>("Audio//Waves//7_female");
            eightSound = content.Load<SoundEffect>("Audio//Waves//8_female");
            nineSound = content.Load<SoundEffect>("Audio//Waves//9_female");
            tenSound = content.Load<SoundEffect>("Audio//Waves//10_female");
            elevenSound = content.Load<SoundEffect>("Audio//Waves//11_female");
            twelveSound = content.Load<SoundEffect>("Audio//Waves//12_female");
            thirteenSound = content.Load<SoundEffect>("Audio//Waves//13_female");
            fourteenSound = content.Load<SoundEffect>("Audio//Waves//14_female");
            fifteenSound = content.Load<SoundEffect>("Audio//Waves//15_female");
            sixteenSound = content.Load<SoundEffect>("Audio//Waves//16_female");
            seventeenSound = content.Load<SoundEffect>("Audio//Waves//17_female");
            eighteenSound = content.Load<SoundEffect>("Audio//Waves//18_female");
            nineteenSound = content.Load<SoundEffect>("Audio//Waves//19_female");
            twentySound = content.Load<SoundEffect>("Audio//Waves//20_female");

            
                // Blocks the calling thread for two seconds after the assets are loaded.
                System.Threading.Thread.Sleep(2000);

               
            // This keeps the sleep and load time from arriving as one large ElapsedGameTime in the
            // next Update, which would push cardTimer forward by about that much.
            ScreenManager.Game.ResetElapsedTime();

            // cueMusic is assigned only on this branch.
            if (IsActive)
            {
                // The cue is started and paused at once. Update resumes it on the first active
                // frame.
                cueMusic = AudioManager.GetCue("Gameplay_Music_Numbers");
                cueMusic.Play();

                cueMusic.Pause();
            }
        }


        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through content, including the font, textures and clips.
            // The music cue comes from AudioManager, not from this manager.
            content.Unload();
        }


        #region Update and Draw


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {

            // Runs the base screen's update before this screen's own logic.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Once gameOver is set, the timers freeze and this method stops touching the music.
            // HandleInput then stops the cue and leaves the screen.
            if (!gameOver)
            {
                // Advance the card timers while active and not waiting for input.
                if (IsActive)
                {
                    if (!waitForInput)
                    {
                        // Both timers get the same delta from the same start of -2, so they always
                        // hold equal values. For example, after 3.5 s of active play both read
                        // 1.5, which falls inside card 1's clip window (1, 3). While waitForInput
                        // is true, neither timer moves, so the current card stays on screen.
                        cardTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        soundTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    
                    }
                    
                }

                // Pausing while inactive and resuming on the first active frame keeps the music
                // silent while another screen, such as the pause menu, has focus.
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

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null state is rejected before any of the per-player lookups below.
            if (input == null)
                throw new ArgumentNullException("input");





            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // The index comes from ControllingPlayer.Value, which throws if the screen has no
            // controlling player. The same index selects this gamepad's state and its
            // was-connected flag.
            var gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];


            ///
            /// When user presses start button or unplugs gamepad it displays pause menu
            /// 
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                // While the pause menu is up, IsActive is false here, so Update freezes the card
                // clocks and pauses the music.
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);


            }
            ///
            /// Takes in input from pause menu to see if they want display cards on screen until 
            /// they press a button
            /// 
            if (runOnceCheck)
            {
                // runOnceCheck makes this a one-time read on the first input pass. pauseCards
                // latches to true if input.pauseSound is set then, and later changes to pauseSound
                // are ignored.
                if (input.pauseSound == true)
                    pauseCards = true;

                runOnceCheck = false;
            }



            ///
            /// Used to be able to turn sounds off from pause menu
            /// 
            if (input.soundIsNowOff)
            {
                // soundOff copies input.soundIsNowOff on every call, and it only gates the number
                // clips in Draw.
                soundOff = true;
            }

            if (!input.soundIsNowOff)
            {
                soundOff = false;
                // Whenever soundIsNowOff is false, a playing cue is stopped at once and disposed.
                if (cueMusic.IsPlaying)
                {
                    cueMusic.Stop(AudioStopOptions.Immediate);
                    cueMusic.Dispose();
                }
            }




            ///
            /// When pause button is pressed while on pause screen screen to view cards until
            /// a button is pressed
            /// 
            if (pauseCards)
            {


                // IsButtonDown is checked on every call, not only on a new press. Holding A
                // therefore clears each wait that Draw sets, and the cards run on without
                // stopping.
                if (gamePadState.IsButtonDown(Buttons.A))
                {
                    waitForInput = false;
                }
            }



            ///
            /// When all cards are done we go back to the main menu
            /// 
            if (gameOver)
            {
                // The cue is stopped and disposed before leaving, so the music does not continue
                // into the menu.
                if (cueMusic.IsPlaying)
                {
                    cueMusic.Stop(AudioStopOptions.Immediate);
                    cueMusic.Dispose();
                }

                // Replaces this screen with a background and the main menu by way of the loading
                // screen.
                MiniLoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new MainMenuScreen());


            }

        }


        /// <summary>
        /// Gets the position to draw the blimp, which bobs up and down.
        /// </summary>     
        public Vector2 Position
        {
            get
            {

                // Viewport width and height are ints, so the halves truncate; a 1279x720 viewport
                // gives (639, 360). Bounce shifts only Y. Because Draw uses the texture center as
                // origin, the blimp is centered on this point.
                return new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, ScreenManager.GraphicsDevice.Viewport.Height / 2) + new Vector2(0, bounce);


            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // viewportSize is the float form used to center each number's measured text.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            flashcardCenter = new Vector2(blimpTexture.Width / 2, blimpTexture.Height / 2);
            // With the texture's center as origin, the middle of the blimp lands at Position
            // rather than its top-left corner.
            origin = new Vector2(blimpTexture.Width / 2, blimpTexture.Height / 2);

            // Doubling game time gives the sine a period of pi, about 3.14 s. The X term only adds
            // a fixed phase for a given viewport width; for example, X = 640 adds -480 radians.
            double time = gameTime.TotalGameTime.TotalSeconds * 2 + (Position.X * -0.75f);

            // The amplitude is 2% of the blimp's height, so a 300-pixel-tall texture bobs 6 pixels
            // up and down.
            bounce = (float)Math.Sin(time) * 0.02f * blimpTexture.Height;
            bounceLetter = (float)Math.Sin(time) * 0.02f * blimpTexture.Height;

            Rectangle screen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            // TransitionAlpha is used for each of R, G and B on the background, so the background
            // shows darker while the screen fades in or out.
            byte fade = TransitionAlpha;



            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            ///
            /// Each number is centered horizontally on screen with the bounce added to it
            /// 
            Vector2 letter1 = gameFont.MeasureString("1");
            // Subtracting the text size before halving centers the string, and the extra -30 lifts
            // it 30 pixels above center. For example, a 1280x720 viewport with a 40x60 string
            // gives (620, 330), which becomes (620, 300 + bounceLetter).
            Vector2 postionLetter1 = ((viewportSize - letter1) / 2) + new Vector2(0, bounceLetter - 30);

            Vector2 letter2 = gameFont.MeasureString("2");
            Vector2 postionLetter2 = (viewportSize - letter2) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter3 = gameFont.MeasureString("3");
            Vector2 postionLetter3 = (viewportSize - letter3) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter4 = gameFont.MeasureString("4");
            Vector2 postionLetter4 = (viewportSize - letter4) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter5 = gameFont.MeasureString("5");
            Vector2 postionLetter5 = (viewportSize - letter5) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter6 = gameFont.MeasureString("6");
            Vector2 postionLetter6 = (viewportSize - letter6) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter7 = gameFont.MeasureString("7");
            Vector2 postionLetter7 = (viewportSize - letter7) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter8 = gameFont.MeasureString("8");
            Vector2 postionLetter8 = (viewportSize - letter8) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter9 = gameFont.MeasureString("9");
            Vector2 postionLetter9 = (viewportSize - letter9) / 2 + new Vector2(0, bounceLetter - 30);

            // Two-digit strings are measured on their own, so their wider text is still centered.
            Vector2 letter10 = gameFont.MeasureString("10");
            Vector2 postionLetter10 = (viewportSize - letter10) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter11 = gameFont.MeasureString("11");
            Vector2 postionLetter11 = (viewportSize - letter11) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter12 = gameFont.MeasureString("12");
            Vector2 postionLetter12 = (viewportSize - letter12) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter13 = gameFont.MeasureString("13");
            Vector2 postionLetter13 = (viewportSize - letter13) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter14 = gameFont.MeasureString("14");
            Vector2 postionLetter14 = (viewportSize - letter14) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter15 = gameFont.MeasureString("15");
            Vector2 postionLetter15 = (viewportSize - letter15) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter16 = gameFont.MeasureString("16");
            Vector2 postionLetter16 = (viewportSize - letter16) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter17 = gameFont.MeasureString("17");
            Vector2 postionLetter17 = (viewportSize - letter17) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter18 = gameFont.MeasureString("18");
            Vector2 postionLetter18 = (viewportSize - letter18) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter19 = gameFont.MeasureString("19");
            Vector2 postionLetter19 = (viewportSize - letter19) / 2 + new Vector2(0, bounceLetter - 30);

            Vector2 letter20 = gameFont.MeasureString("20");
            Vector2 postionLetter20 = (viewportSize - letter20) / 2 + new Vector2(0, bounceLetter - 30);





            // The background is drawn first, in its own batch, stretched over the whole viewport
            // rectangle.
            spriteBatch.Begin();
            spriteBatch.Draw(backgroundTexture, screen, new Color(fade, fade, fade));
            spriteBatch.End();

            spriteBatch.Begin();

            // The timers start at -2, so the blimp appears about 1.05 s after the clocks start, a
            // little under a second before card 1.
            if (cardTimer > -.95f)
            {
                spriteBatch.Draw(blimpTexture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0);
            }
            // The hint texture sits at a fixed pixel spot, (350, 625), and is not scaled to the
            // viewport.
            if (pauseCards && cardTimer > 0)
            {
                spriteBatch.Draw(pauseCardsTexture, (new Vector2(350, 625)), Color.White);

            }
            

            // Card n (1 to 20) is drawn only while cardTimer is strictly between 4(n-1) and 4n.
            // The strict bounds leave a frame that lands exactly on a boundary with no number.
            if (cardTimer > 0f && cardTimer < 4)
            {
                spriteBatch.DrawString(gameFont, "1", postionLetter1, Color.DarkBlue);

                // isSoundStarted counts the clips already played, so card n runs its sound step
                // only while the count is n-1. This limits each clip to one play and keeps the
                // clips in card order.
                if (isSoundStarted == 0)
                {
                    // In card-pausing mode, the first frame of each card sets waitForInput, which
                    // freezes both clocks in Update until HandleInput sees A. doubleCheck stops
                    // the wait from re-arming on later frames of the same card.
                    if (pauseCards && doubleCheck )
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    // The clip plays in the window from 1 to 3 s into the card. With the clocks
                    // equal, card 1's clip fires on the first Draw after soundTimer passes 1, for
                    // example at 1.02.
                    if (soundTimer > 1 && soundTimer < 3)
                    {
                        // The count goes up even when soundOff is set, so muting skips clips
                        // without stalling the sequence.
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            oneSound.Play();
                        }
                        // doubleCheck is re-armed for the next card. The raised count keeps this
                        // block from running again for the current card.
                        doubleCheck = true;
                    }
                }
            }



            // Card 2 repeats the pattern shifted by 4 s: it is shown in (4, 8) and its clip plays
            // in (5, 7) when the count is 1.
            if (cardTimer > 4 && cardTimer < 8)
            {
                spriteBatch.DrawString(gameFont, "2", postionLetter2, Color.DarkBlue);

                if (isSoundStarted == 1) //2nd sound
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 8 && cardTimer < 12)
            {
                spriteBatch.DrawString(gameFont, "3", postionLetter3, Color.DarkBlue);

                if (isSoundStarted == 2)
                {
                    if (pauseCards && doubleCheck)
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

            // This window lies inside card 3's span (8, 12), after its clip window (9, 11).
            // Setting gameOver here freezes the clocks, and HandleInput then returns to the menu.
            if (cardTimer > 11 && cardTimer < 12)
            {
                //in trial mode the game ends after the third card
                if (Guide.IsTrialMode)
                    gameOver = true;
            }

            // From card 4 on, each block follows card 1's pattern with offset 4(n-1). Card 4 is
            // shown in (12, 16) and its clip plays in (13, 15) when the count is 3.
            if (cardTimer > 12 && cardTimer < 16)
            {
                spriteBatch.DrawString(gameFont, "4", postionLetter4, Color.DarkBlue);

                if (isSoundStarted == 3)
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 16 && cardTimer < 20)
            {
                spriteBatch.DrawString(gameFont, "5", postionLetter5, Color.DarkBlue);

                if (isSoundStarted == 4)
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 20 && cardTimer < 24)
            {
                spriteBatch.DrawString(gameFont, "6", postionLetter6, Color.DarkBlue);

                if (isSoundStarted == 5) //6th sound
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 24 && cardTimer < 28)
            {
                spriteBatch.DrawString(gameFont, "7", postionLetter7, Color.DarkBlue);

                if (isSoundStarted == 6)
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 28 && cardTimer < 32)
            {
                spriteBatch.DrawString(gameFont, "8", postionLetter8, Color.DarkBlue);

                if (isSoundStarted == 7)
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 32 && cardTimer < 36)
            {
                spriteBatch.DrawString(gameFont, "9", postionLetter9, Color.DarkBlue);

                if (isSoundStarted == 8)
                {
                    if (pauseCards && doubleCheck)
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
            // Card 10 is shown in (36, 40), and its clip plays in (37, 39) when the count is 9.
            if (cardTimer > 36 && cardTimer < 40)
            {
                spriteBatch.DrawString(gameFont, "10", postionLetter10, Color.DarkBlue);

                if (isSoundStarted == 9)
                {
                    if (pauseCards && doubleCheck)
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


            if (cardTimer > 40 && cardTimer < 44)
            {
                spriteBatch.DrawString(gameFont, "11", postionLetter11, Color.DarkBlue);

                if (isSoundStarted == 10)
                {
                    if (pauseCards && doubleCheck)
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

            if (cardTimer > 44 && cardTimer < 48)
            {
                spriteBatch.DrawString(gameFont, "12", postionLetter12, Color.DarkBlue);

                if (isSoundStarted == 11)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 45 && soundTimer < 47)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            twelveSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            if (cardTimer > 48 && cardTimer < 52)
            {
                spriteBatch.DrawString(gameFont, "13", postionLetter13, Color.DarkBlue);

                if (isSoundStarted == 12)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 49 && soundTimer < 51)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            thirteenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            if (cardTimer > 52 && cardTimer < 56)
            {
                spriteBatch.DrawString(gameFont, "14", postionLetter14, Color.DarkBlue);

                if (isSoundStarted == 13)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 53 && soundTimer < 55)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            fourteenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            if (cardTimer > 56 && cardTimer < 60)
            {
                spriteBatch.DrawString(gameFont, "15", postionLetter15, Color.DarkBlue);

                if (isSoundStarted == 14)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 57 && soundTimer < 59)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            fifteenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            if (cardTimer > 60 && cardTimer < 64)
            {
                spriteBatch.DrawString(gameFont, "16", postionLetter16, Color.DarkBlue);

                if (isSoundStarted == 15)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 61 && soundTimer < 63)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            sixteenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }

            if (cardTimer > 64 && cardTimer < 68)
            {
                spriteBatch.DrawString(gameFont, "17", postionLetter17, Color.DarkBlue);

                if (isSoundStarted == 16)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 65 && soundTimer < 67)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            seventeenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            if (cardTimer > 68 && cardTimer < 72)
            {
                spriteBatch.DrawString(gameFont, "18", postionLetter18, Color.DarkBlue);

                if (isSoundStarted == 17)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 69 && soundTimer < 71)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            eighteenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            if (cardTimer > 72 && cardTimer < 76)
            {
                spriteBatch.DrawString(gameFont, "19", postionLetter19, Color.DarkBlue);

                if (isSoundStarted == 18)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 73 && soundTimer < 75)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            nineteenSound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }


            // Card 20 is the last card. It is shown in (76, 80), and its clip plays in (77, 79)
            // when the count is 19, which leaves the count at 20.
            if (cardTimer > 76 && cardTimer < 80)
            {
                spriteBatch.DrawString(gameFont, "20", postionLetter20, Color.DarkBlue);

                if (isSoundStarted == 19)
                {
                    if (pauseCards && doubleCheck)
                    {
                        waitForInput = true;
                        doubleCheck = false;
                    }
                    if (soundTimer > 77 && soundTimer < 79)
                    {
                        isSoundStarted++;
                        if (!soundOff)
                        {

                            twentySound.Play();
                        }
                        doubleCheck = true;
                    }
                }
            }
            // After card 20 ends at 80, the blimp shows alone for two seconds. gameOver is then
            // set in (82, 83), after which Update stops the clocks and HandleInput returns to the
            // main menu.
            if (cardTimer > 82 && cardTimer < 83)
            {

                gameOver = true;
            }

            // The batch is ended before the fade, so the fade covers everything drawn this frame.
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

        }
        #endregion


    }
}
