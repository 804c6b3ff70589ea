/*
 * Runs one gameplay screen for a level-based game: it loads numbered level text files into a
 * LevelGameThree, feeds it gamepad and keyboard input, controls music, engine sound and rumble,
 * and draws a HUD. LoadContent loads fonts and overlays, starts the music and engine cues, then
 * calls LoadNextLevel. Play begins in two steps. Pressing A or Z sets startOverlayOne, which
 * enables steering and firing. Moving after that sets startOverlayTwo, which Update needs before
 * it calls level.Update. Continue and exit act only on the frame a press begins, judged against
 * the previous frame's state.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
    class PlatformerGameThree : GameScreen
    {
        #region Fields
        
        /// <summary>
        /// DrawHud blinks the clock once time is at or below this value: it is yellow on even whole
        /// seconds and red on odd ones, unless the exit has been reached.
        /// </summary>
        private static readonly TimeSpan WarningTime = TimeSpan.FromSeconds(30.0);// Time left at which the clock starts blinking
        /// <summary>
        /// Makes LoadContent fetch and prime the engine cue only once, even if it runs again.
        /// </summary>
        bool checkSoundOnce = true; // Check to Play Sound
        Cue cueMusic;   // Music can be paused and resumed
        Cue ufoMove;    // Sound can be paused and resumed
      
        /// <summary>
        /// Cell size and 5x1 grid of the animated A-button sheet. At 100 ms per frame, the five
        /// cells cycle about every 500 ms while startOverlayOne is false.
        /// </summary>
        Point frameSize = new Point(483, 243);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        /// <summary>
        /// Start sequence flags. The shown code only sets them to true and never resets them, so
        /// the start overlays appear only until play first begins.
        /// </summary>
        bool startOverlayOne = false;
        bool startOverlayTwo = false;

        /// <summary>
        /// The first frame with a non-zero stick decides which stick steers for the rest of the
        /// screen. If both sticks move on that frame, the left stick wins.
        /// </summary>
        bool checkOnce = true;
        bool rightStickItIs;

        /// <summary>
        /// Starts at -1 so the first pre-increment in LoadNextLevel loads level 0.
        /// </summary>
        int levelIndex = -1;

        // Resources for drawing.       
        SpriteFont hudFont;
        SpriteFont letterFont;     
        Texture2D winOverlay;
        Texture2D loseOverlay;
        Texture2D diedOverlay;
        Texture2D startOverlay;
        Texture2D startOverlayNext;
        Texture2D overlayAnimationAbutton;       

        LevelGameThree level;

        // If we're pressing either continue button
        bool wasContinuePressed;
        bool wasExitPressed;
        #endregion

        #region Update and Draw

        /// <summary>
        /// Sets how long the screen manager fades this screen in and out.
        /// </summary>
        public PlatformerGameThree()
        {         
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);           
        }
                
        public void Initialize()
        {

        }
      
        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Uses the game-wide ContentManager, so these assets are shared with other screens
            // that load the same names.
            ContentManager content = ScreenManager.Game.Content;
            hudFont = content.Load<SpriteFont>(@"Fonts\Hud");
            letterFont = content.Load<SpriteFont>(@"Fonts\Letter");
            winOverlay = content.Load<Texture2D>(@"Images\Overlays\space_you_win");
            loseOverlay = content.Load<Texture2D>(@"Images\Overlays\space_you_lose");
            diedOverlay = content.Load<Texture2D>(@"Images\Overlays\space_you_died");
            startOverlay = content.Load<Texture2D>(@"Images\Overlays\spaceSlimeOverlay");
            startOverlayNext = content.Load<Texture2D>(@"Images\Overlays\spaceSecondOverlay");
            overlayAnimationAbutton = content.Load<Texture2D>(@"Images\Overlays\overlay_animated_aButton");
            // Keeps the time spent loading from arriving as one large elapsed step on the first
            // update.
            ScreenManager.Game.ResetElapsedTime();

            // Cues are created only if the screen is active when content loads; Update and
            // HandleInput then read them every frame.
            if (this.IsActive)
            {
                // Start up the music (doesn't repeat, handled in code)
                cueMusic = AudioManager.GetCue("Gameplay_Music_Numbers");
                cueMusic.Play();

                if (checkSoundOnce)
                {
                    ufoMove = AudioManager.GetCue("AlienShipEngineLoop");

                    // Playing and then pausing at once leaves the engine loop ready, so
                    // HandleInput can Resume it when the ship moves fast enough.
                    ufoMove.Play();
                    ufoMove.Pause();
                    checkSoundOnce = false;
                }
            }
            LoadNextLevel();
        }
        
        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, 
            bool coveredByOtherScreen)
        {
            // Lets GameScreen run its transition logic and update IsActive before the checks below
            // read it.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The level stays frozen, with no timer, physics or letters, until the second start
            // step completes.
            if (IsActive && startOverlayTwo)
            {
                level.Update(gameTime);
            }
            // Pauses Music when player is not active, alive and times runs out
            if (!IsActive || level.TimeRemaining == TimeSpan.Zero ||
                   level.Player.IsAlive == false)
            {
                // Stops rumble whenever play halts, because HandleInput sets vibration only while
                // play continues.
                GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);

                if (cueMusic.IsPlaying)
                    cueMusic.Pause();

                if (ufoMove.IsPlaying)
                    ufoMove.Pause();
            }
            // Resume Music when player is active, alive and times running
            if ((IsActive && level.TimeRemaining != TimeSpan.Zero && level.Player.IsAlive == true))
            {
                // Music resumes only when all three pause conditions above are false. The engine
                // loop is left for HandleInput to resume.
                if (cueMusic.IsPaused)
                    cueMusic.Resume();
            }

            // The A-button animation advances only before startOverlayOne. Leftover time carries
            // over: with 16 ms frames, the seventh frame reaches 112 ms, moves one cell and keeps
            // 12 ms.
            if (!startOverlayOne)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        if (currentFrame.Y >= sheetSize.Y)
                            currentFrame.Y = 0;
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

             //Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // True only when a pad that was connected has now dropped, so unplugging it opens the
            // pause menu.
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            // Pause Menu Create When Input, Start Up With Start Button
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                this.ScreenManager.AddScreen(new MiniPauseMenuScreen(), ControllingPlayer);
            }

            bool continuePressed = input.ContinuePressed(ControllingPlayer);
            bool exitPressed = input.ExitPressed(ControllingPlayer);
            

            // Continue after death restarts the life. Once time is zero, it loads the next level
            // if the exit was reached and otherwise replays this one. While alive with time left,
            // continue does nothing.
            if (!wasContinuePressed && continuePressed)
            {
                if (!level.Player.IsAlive)
                {
                    level.StartNewLife();

                }
                // Load Next Level When Player Reaches Exit and Continues
                else if (level.TimeRemaining == TimeSpan.Zero)
                {

                    if (level.ReachedExit)
                        LoadNextLevel();
                    else
                        ReloadCurrentLevel();
                }               
            }
            else if (!wasExitPressed && exitPressed)
            {
                // Exit leaves for the mini-game main menu only after death or when time is up.
                // During play it is ignored.
                if (!level.Player.IsAlive)
                {
                    MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MiniGameMainMenuScreen());
                   
                }
                else if (level.TimeRemaining == TimeSpan.Zero)
                {
                    MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MiniGameMainMenuScreen());
                }
            }


            // Stored after the checks above, so the next frame can compare against this frame's
            // presses.
            wasExitPressed = exitPressed;
            wasContinuePressed = continuePressed;

            // Once the level is over in any way, movement is cleared each frame, so the ship stops
            // and the engine check below pauses its sound.
            if (!level.Player.IsAlive || level.ReachedExit || level.TimeRemaining == TimeSpan.Zero)
            {
                level.Player.movement.X = 0;
                level.Player.movement.Y = 0;
            }
            else
            {
                if (checkOnce)
                {
                    // The left stick is checked first, which is why it wins a tie.
                    if (gamePadState.ThumbSticks.Left.X != 0 || gamePadState.ThumbSticks.Left.Y != 0)
                    {
                        rightStickItIs = false;
                        checkOnce = false;
                    }
                    else if (gamePadState.ThumbSticks.Right.X != 0 || gamePadState.ThumbSticks.Right.Y != 0)
                    {
                        rightStickItIs = true;
                        checkOnce = false;
                    }
                }
                
                // Before the first start step, no stick, D-pad or fire input reaches the player.
                // Stick Y is subtracted because stick up is positive while screen Y grows
                // downward.
                if(startOverlayOne)
                {
                    if (rightStickItIs)
                    {
                        level.Player.movement.X += gamePadState.ThumbSticks.Right.X;
                        level.Player.movement.Y -= gamePadState.ThumbSticks.Right.Y;
                    }
                    else
                    {
                        level.Player.movement.X += gamePadState.ThumbSticks.Left.X;
                        level.Player.movement.Y -= gamePadState.ThumbSticks.Left.Y;
                    }
                    // Per-axis dead zone: a value of 0.1 on an axis is dropped to zero, while 0.2
                    // is kept.
                    if (Math.Abs(level.Player.movement.X) < 0.15)
                        level.Player.movement.X = 0;
                    if (Math.Abs(level.Player.movement.Y) < 0.15)
                        level.Player.movement.Y = 0;
                
                // Default Key Assignment                
                if (gamePadState.IsButtonDown(Buttons.DPadLeft))
                    level.Player.movement.X -= 1;
                else if (gamePadState.IsButtonDown(Buttons.DPadRight))
                    level.Player.movement.X += 1;

                // D-pad adds a full unit on top of the stick. Left takes priority over right, and
                // up over down.
                if (gamePadState.IsButtonDown(Buttons.DPadUp))
                    level.Player.movement.Y -= 1;
                else if (gamePadState.IsButtonDown(Buttons.DPadDown))
                    level.Player.movement.Y += 1;

                if (level.Player.IsAlive)
                {
                    // Fire Laser With A Button
                    if (gamePadState.IsButtonDown(Buttons.A))
                    {
                        // Firing lasts exactly as long as A is held.
                        level.Player.isFiring = true;
                    }
                    else if (gamePadState.IsButtonUp(Buttons.A))
                    {
                        level.Player.isFiring = false;
                    }
                }
                }

                // Keep the movement from exceeding unit length
                if (level.Player.movement.Length() > 1.0f)
                    level.Player.movement.Normalize();
                

                // The A press that sets startOverlayOne also enables movement on the same frame.
                // Any remaining movement after the dead zone then completes the start with
                // startOverlayTwo.
                if (!startOverlayTwo)
                {
                    if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Z))
                        startOverlayOne = true;

                    if (level.Player.movement.Length() > 0f && startOverlayOne)
                        startOverlayTwo = true;
                }
                
                // Calls run in order and the last one wins. Right motor alone sets (0, 0.30), left
                // alone sets (0.15, 0), and with both set the right call leaves the left motor at
                // 0.
                if (level.leftMotor)
                    GamePad.SetVibration(ControllingPlayer.Value, .15f, 0f);

                if (level.rightMotor)
                    GamePad.SetVibration(ControllingPlayer.Value, 0f, .30f);

                else if (!level.rightMotor && !level.leftMotor)
                    GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);

                // The engine loop plays while |Y| > 0.5 or |X| > 0.25 and pauses otherwise;
                // movement (0.2, 0.4) stays silent.
                if (Math.Abs(level.Player.movement.Y) - 0.5f > 0f || Math.Abs(level.Player.movement.X) - 0.25f > 0f)
                {
                    if (ufoMove.IsPaused)
                        ufoMove.Resume();
                }
                else
                {
                    if (ufoMove.IsPlaying)
                        ufoMove.Pause();
                }
            }

        }
        // Load Level Content
        private void LoadNextLevel()
        {
            // Find the path of the next level
            string levelPath;    

            // Each pass pre-increments levelIndex and tests that file, using the Demo folder in
            // trial mode. A missing file above index 0 resets the index to -1, so the next pass
            // wraps to 0.txt. A missing 0.txt throws.
            while (true)
            {
                if (Guide.IsTrialMode == true)
                {
                    // Try to find the next level. They are sequentially numbered txt files.                 
                    levelPath = string.Format(@"GamesScreens/LevelData/GameThree/Levels/Demo/{0}.txt", ++levelIndex);
                    // Resolves the path against the application's base directory, not the current
                    // working directory.
                    levelPath = System.IO.Path.Combine(AppContext.BaseDirectory, levelPath);
                }
                else
                {
                    levelPath = string.Format(@"GamesScreens/LevelData/GameThree/Levels/{0}.txt", ++levelIndex);
                    levelPath = System.IO.Path.Combine(AppContext.BaseDirectory, levelPath);
                }
                
                if (File.Exists(levelPath))
                    break;

                // If there isn't even a level 0, there is nothing to load
                if (levelIndex == 0)
                    throw new Exception("No Levels Found?");

                // Allows The level to Loop
                levelIndex = -1;
                
            }

            // Unloads the content for the current level before loading the next one.
            if (level != null)
                level.Dispose();

            // Load the level.
            level = new LevelGameThree(ScreenManager.Game.Services, levelPath);
            
        }
        // Level Unloaded and Reloaded
        private void ReloadCurrentLevel()
        {
            // Steps back one so LoadNextLevel's pre-increment lands on the same index and rebuilds
            // this level.
            --levelIndex;
            LoadNextLevel();
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This game has a blue background.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // The level draws first and DrawHud opens its own SpriteBatch Begin/End, so the HUD
            // lays on top.
            level.Draw(gameTime, spriteBatch);

            DrawHud();
        }

        private void DrawHud()
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // Places the HUD inside the title-safe area, and the overlays around its center.
            Rectangle titleSafeArea = ScreenManager.GraphicsDevice.Viewport.TitleSafeArea;
            Vector2 hudLocation = new Vector2(titleSafeArea.X, titleSafeArea.Y);
            Vector2 center = new Vector2(titleSafeArea.X + titleSafeArea.Width / 2.0f,
                                            titleSafeArea.Y + titleSafeArea.Height / 2.0f);

            // Draw time remaining. Uses modulo division to cause blinking when the
            // player is running out of time.
            string timeString = "TIME: " + level.TimeRemaining.Minutes.ToString("0") + ":" + level.TimeRemaining.Seconds.ToString("00");
            Color timeColor;
            // Example: with 25.4 s left, the integer part is 25, which is odd, so the time is red.
            // At 24.x s it is yellow.
            if (level.TimeRemaining > WarningTime || level.ReachedExit || (int)level.TimeRemaining.TotalSeconds % 2 == 0)
            {
                timeColor = Color.Yellow;
            }
            else
            {
                timeColor = Color.Red;
            }

            DrawShadowedString(hudFont, timeString, hudLocation, timeColor);

            // Draw score
            float timeHeight = hudFont.MeasureString(timeString).Y;
            // Score sits 1.2 times the time text height below the clock.
            DrawShadowedString(hudFont, "SCORE: " + level.Score.ToString(),
                               hudLocation + new Vector2(0.0f, timeHeight * 1.2f),
                               Color.Yellow);

            // Determine the status overlay message to show.
            Texture2D status = null;
            // Start overlays are picked first. The checks below then replace them with the win or
            // lose overlay when time is zero, or the died overlay when the player is dead.
            if (level.Player.IsAlive && !startOverlayTwo)
            {
                if (!startOverlayOne && !startOverlayTwo)
                    status = startOverlay;

                if (startOverlayOne && !startOverlayTwo)
                    status = startOverlayNext;

            }

            if (level.TimeRemaining == TimeSpan.Zero)
            {
                if (level.ReachedExit)
                {
                    status = winOverlay;
                }
                else
                {
                    status = loseOverlay;                  
   
                }
            }
            else
            {
                if (!level.Player.IsAlive)
                {
                    status = diedOverlay;
                }
            }
            
            if (status != null)
            {       
                Vector2 statusSize = new Vector2(status.Width, status.Height);

                // Top-left is the center minus half the texture size, which centers the overlay.
                spriteBatch.Draw(status, center - statusSize / 2, Color.White);
                // The A-button cell is drawn at the same top-left as the overlay, and only before
                // the first start step.
                if (!startOverlayOne)
                spriteBatch.Draw(overlayAnimationAbutton, center - statusSize / 2, new Rectangle(currentFrame.X * frameSize.X,
                   currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White);
                    
            }
            

            spriteBatch.End();
        }

        private void DrawShadowedString(SpriteFont font, string value, Vector2 position, Color color)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // The black copy offset by one pixel is drawn first, so it shows as a drop shadow
            // under the colored text.
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }
        #endregion
    }
}
