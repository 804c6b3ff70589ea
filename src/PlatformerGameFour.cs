/*
 * Runs one level-based game screen: it loads a numbered level file, updates it, and draws a HUD
 * and a status overlay on top. LoadContent loads fonts, overlay textures and audio cues, then
 * calls LoadNextLevel. HandleInput turns gamepad and keyboard state into player movement, firing,
 * vibration and level changes. Update simulates the level only once a two-step intro is done:
 * pressing A or Z sets startOverlayOne, and any movement after that sets startOverlayTwo. Draw
 * renders the level first and then the HUD, which picks one overlay from the level's state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.IO;

namespace Flash_Cards
{
  class PlatformerGameFour : GameScreen
  {
    #region Fields

    /// <summary>
    /// Gameplay music cue, started in LoadContent; Update pauses it whenever play stops and resumes
    /// it when play runs again.
    /// </summary>
    private Cue cueMusic;
    /// <summary>
    /// Engine loop cue; HandleInput resumes it when the player moves enough and pauses it
    /// otherwise.
    /// </summary>
    private Cue ufoMove;

    /// <summary>
    /// Guards the one-time creation of the engine cue.
    /// </summary>
    bool checkSoundOnce = true;

    private SpriteFont hudFont;
    private SpriteFont letterFont;

    private Texture2D winOverlay;
    private Texture2D loseOverlay;
    private Texture2D diedOverlay;
    private Texture2D startOverlay;
    private Texture2D startOverlayNext;
    private Texture2D overlayAnimationAbutton;

    /// <summary>
    /// Records which thumbstick drives movement; it is chosen once, while checkOnce is still true.
    /// </summary>
    private bool rightStickItIs;
    private bool startOverlayOne = false;
    private bool startOverlayTwo = false;
    private bool checkOnce = true;

    /// <summary>
    /// Sprite sheet for the animated A-button prompt: one row of 5 frames, each 483x243, advancing
    /// every 100 ms.
    /// </summary>
    Point frameSize = new Point(483, 243);
    Point currentFrame = new Point(0, 0);
    Point sheetSize = new Point(5, 1);
    int timeSinceLastFrame = 0;
    int millisecondsPerFrame = 100;

    private LevelGameFour level;

    /// <summary>
    /// Button states from the previous HandleInput call, used to act only on a fresh press.
    /// </summary>
    private bool wasContinuePressed;
    private bool wasExitPressed;

    /// <summary>
    /// When less than this much time is left, the HUD timer blinks red.
    /// </summary>
    static readonly TimeSpan WarningTime = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Starts at -1 so that the pre-increment in the first LoadNextLevel call yields level 0.
    /// </summary>
    private int levelIndex = -1;

    #endregion

    #region constructor
    /// <summary>
    /// Constructs a new screen.
    /// </summary>
    public PlatformerGameFour()
    {
      this.TransitionOnTime = TimeSpan.FromSeconds(1.0);
      this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
    }
    #endregion

    #region Initialization, overrides and methods

    public void Initialize()
    {
    }


    public override void LoadContent()
    {
      ContentManager content = ScreenManager.Game.Content;

      hudFont = content.Load<SpriteFont>(@"Fonts\Hud");
      letterFont = content.Load<SpriteFont>(@"Fonts\Letter");

      winOverlay = content.Load<Texture2D>(@"Images\Overlays\space_you_win");
      loseOverlay = content.Load<Texture2D>(@"Images\Overlays\space_you_lose");
      diedOverlay = content.Load<Texture2D>(@"Images\Overlays\space_you_died");
      startOverlay = content.Load<Texture2D>(@"Images\Overlays\spaceShapeOverlay");
      startOverlayNext = content.Load<Texture2D>(@"Images\Overlays\spaceSecondOverlay");

      overlayAnimationAbutton = content.Load<Texture2D>(@"Images\Overlays\overlay_animated_aButton");


      // once the load has finished, we use ResetElapsedTime to tell the game's
      // timing mechanism that we have just finished a very long frame, and that
      // it should not try to catch up.
      this.ScreenManager.Game.ResetElapsedTime();

      // Audio starts only if the screen is active when content loads.
      if (IsActive)
      {
        cueMusic = AudioManager.GetCue("Gameplay_Music_Numbers");
        cueMusic.Play();

        if (checkSoundOnce)
        {
          ufoMove = AudioManager.GetCue("AlienShipEngineLoop");
          ufoMove.Play();
          // Play followed by Pause leaves the cue paused, so HandleInput's IsPaused check can
          // Resume it later.
          ufoMove.Pause();
          checkSoundOnce = false;
        }
      }

      LoadNextLevel();
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
    {
      base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

      // Until the intro is finished the level is drawn but not simulated.
      if (IsActive && startOverlayTwo)
      {
        level.Update(gameTime);
      }

      // When the screen is inactive, time has run out or the player is dead, vibration stops and
      // both cues pause. The next condition is the exact negation and resumes only the music; the
      // engine cue is left to HandleInput.
      if (!(IsActive && level.TimeRemaining != TimeSpan.Zero && level.Player.IsAlive))
      {
        GamePad.SetVibration(ControllingPlayer.Value, 0.0f, 0.0f);

        if (cueMusic.IsPlaying)
          cueMusic.Pause();

        if (ufoMove.IsPlaying)
          ufoMove.Pause();
      }

      if (IsActive && level.TimeRemaining != TimeSpan.Zero && level.Player.IsAlive)
      {
        if (cueMusic.IsPaused)
          cueMusic.Resume();
      }

      // The A-button animation runs only while the first intro overlay shows. For example, at 16
      // ms per update the counter passes 100 after 7 updates (112), 12 carries over, and X wraps
      // from 4 back to 0.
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
            {
              currentFrame.Y = 0;
            }
          }
        }
      }
    }



    public override void HandleInput(InputState input)
    {
      if (input == null)
        throw new ArgumentNullException("input");

      // Requires a controlling player; its index selects this player's keyboard and gamepad state.
      int playerIndex = (int)ControllingPlayer.Value;

      var keyboardState = input.CurrentKeyboardStates[playerIndex];
      var gamePadState = input.CurrentGamePadStates[playerIndex];

      // Counts as a disconnect only when the pad was connected before and is not now.
      bool gamePadDisconnected = !gamePadState.IsConnected &&
                input.GamePadWasConnected[playerIndex];

      if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
      {
        ScreenManager.AddScreen(new MiniPauseMenuScreen(), ControllingPlayer);
      }

      bool continuePressed =
          input.ContinuePressed(ControllingPlayer);

      bool exitPressed =
          input.ExitPressed(ControllingPlayer);

      // Acts only on the transition from released to pressed, and continue wins over exit in the
      // same call. A dead player gets a new life; when time is up, reaching the exit loads the
      // next level, and otherwise the same level reloads.
      if (!wasContinuePressed && continuePressed)
      {
        if (!level.Player.IsAlive)
        {
          level.StartNewLife();
        }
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
        // Exit does something only when the player is dead or time is up; both cases return to the
        // mini-game main menu through the loading screen.
        if (!level.Player.IsAlive)
        {
          MiniLoadingScreen.Load(ScreenManager, false, null,
                                                  new BackgroundScreen(),
                                                  new MiniGameMainMenuScreen());
        }
        else if (level.TimeRemaining == TimeSpan.Zero)
        {
          MiniLoadingScreen.Load(ScreenManager, false, null,
                                                  new BackgroundScreen(),
                                                  new MiniGameMainMenuScreen());
        }
      }

      // Saved after handling so that the next call compares against this call's state.
      this.wasExitPressed = exitPressed;
      this.wasContinuePressed = continuePressed;

      // Once the round is over, movement is zeroed so the player stops.
      if (!level.Player.IsAlive || level.ReachedExit
                                  || level.TimeRemaining == TimeSpan.Zero)
      {
        level.Player.movement.X = 0;
        level.Player.movement.Y = 0;
      }
      else
      {
        // The first call in which a stick has both axes nonzero picks that stick, checking left
        // first; until then rightStickItIs stays false and the left stick is used.
        if (checkOnce)
        {
          if (gamePadState.ThumbSticks.Left.X != 0 && gamePadState.ThumbSticks.Left.Y != 0)
          {
            rightStickItIs = false;
            checkOnce = false;
          }
          else if (gamePadState.ThumbSticks.Right.X != 0 && gamePadState.ThumbSticks.Right.Y != 0)
          {
            rightStickItIs = true;
            checkOnce = false;
          }
        }

        // Stick Y is subtracted because stick-up is positive while screen Y grows downward.
        if (startOverlayOne)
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

          // A dead zone of 0.15 per axis; the D-pad then adds a full unit on top.
          if (Math.Abs(level.Player.movement.X) < 0.15) level.Player.movement.X = 0;
          if (Math.Abs(level.Player.movement.Y) < 0.15) level.Player.movement.Y = 0;

          if (gamePadState.IsButtonDown(Buttons.DPadLeft)) level.Player.movement.X -= 1;
          else if (gamePadState.IsButtonDown(Buttons.DPadRight)) level.Player.movement.X += 1;

          if (gamePadState.IsButtonDown(Buttons.DPadUp)) level.Player.movement.Y -= 1;
          else if (gamePadState.IsButtonDown(Buttons.DPadDown)) level.Player.movement.Y += 1;

          if (level.Player.IsAlive)
          {
            if (gamePadState.IsButtonDown(Buttons.A))
            {
              level.Player.isFiring = true;
            }
            else if (gamePadState.IsButtonUp(Buttons.A))
            {
              level.Player.isFiring = false;
            }
          }
        }


        // Caps speed at length 1: for example, stick (0.8, 0) plus D-pad right gives (1.8, 0),
        // which is normalized to (1, 0), and (1, 1) becomes about (0.707, 0.707).
        if (level.Player.movement.Length() > 1f)
          level.Player.movement.Normalize();

        // Second intro step: movement only reaches this point after startOverlayOne is set, so the
        // first nonzero movement completes the intro.
        if (!startOverlayTwo)
        {
          if (gamePadState.IsButtonDown(Buttons.A) || keyboardState.IsKeyDown(Keys.Z))
            startOverlayOne = true;

          if (level.Player.movement.Length() > 0f && startOverlayOne)
            startOverlayTwo = true;
        }

        // The right-motor call comes last, so when both flags are set only the right motor
        // vibrates, at 0.3.
        if (level.leftMotor == true)
        {
          GamePad.SetVibration(ControllingPlayer.Value, 0.15f, 0.0f);
        }
        if (level.rightMotor == true)
        {
          GamePad.SetVibration(ControllingPlayer.Value, 0.0f, 0.3f);
        }
        else if (level.rightMotor == false && level.leftMotor == false)
        {
          GamePad.SetVibration(ControllingPlayer.Value, 0.0f, 0.0f);
        }


        // The engine sound plays when |Y| > 0.5 or |X| > 0.25; for example, (0.3, 0.4) resumes it
        // because X exceeds 0.25.
        if (Math.Abs(level.Player.movement.Y) - 0.5f > 0.0f || Math.Abs(level.Player.movement.X) - 0.25f > 0.0f)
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




    /// <summary>
    /// Steps levelIndex until a level file exists; trial mode reads from the Demo folder. If a file
    /// is missing after index 0, the index wraps to -1 so the next pass tries 0 again, and a
    /// missing 0 throws. The old level is disposed before its replacement is built.
    /// </summary>
    private void LoadNextLevel()
    {
      string levelPath;

      while (true)
      {
        // Tries to add the episode. Demo has it's own specific episode.
        if (Guide.IsTrialMode)
          levelPath = string.Format(@"GamesScreens/LevelData/GameFour/Levels/Demo/{0}.txt", ++levelIndex);
        else
          levelPath = string.Format(@"GamesScreens/LevelData/GameFour/Levels/{0}.txt", ++levelIndex);

        levelPath = Path.Combine(AppContext.BaseDirectory, levelPath);
        if (File.Exists(levelPath))
          break;

        if (levelIndex == 0)
          throw new Exception("No Levels Found?");

        levelIndex = -1;
      }

      if (level != null)
        level.Dispose();
      level = new LevelGameFour(ScreenManager.Game.Services, levelPath);
    }

    private void ReloadCurrentLevel()
    {
      // The decrement cancels LoadNextLevel's pre-increment, so the same index loads again.
      levelIndex--;
      LoadNextLevel();
    }

    #endregion

    #region Draw

    /// <summary>
    /// Draws the gameplay screen.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {
      // This game has a blue background. Why? Because!
      ScreenManager.GraphicsDevice.Clear(
          ClearOptions.Target, Color.CornflowerBlue, 0, 0);

      SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

      // The level is drawn first so the HUD appears on top of it.
      level.Draw(gameTime, spriteBatch);

      DrawHud();
    }


    private void DrawHud()
    {
      SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

      spriteBatch.Begin();

      // The HUD's top-left corner and the overlay's center both come from the title-safe area.
      Rectangle titleSafeArea = ScreenManager.GraphicsDevice.Viewport.TitleSafeArea;
      Vector2 hudLocation = new Vector2(titleSafeArea.X, titleSafeArea.Y);
      Vector2 center = new Vector2(titleSafeArea.X + titleSafeArea.Width / 2.0f,
                                   titleSafeArea.Y + titleSafeArea.Height / 2.0f);

      // Draw time remaining. Uses modulo division to cause blinking when the
      // player is running out of time.
      string timeString = "TIME: " + level.TimeRemaining.Minutes.ToString("0") +
                                                        ":" + level.TimeRemaining.Seconds.ToString("00");

      // Yellow when more than 30 s remain, once the exit is reached, or on even seconds; otherwise
      // red. For example, 17 s gives red and 16 s gives yellow, so the timer blinks once per
      // second.
      Color timeColor;
      if (level.TimeRemaining > WarningTime ||
          level.ReachedExit ||
          (int)level.TimeRemaining.TotalSeconds % 2 == 0)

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
      // Placed 1.2 times the timer text's height below the timer.
      DrawShadowedString(hudFont, "SCORE: " + level.Score.ToString(""), hudLocation + new Vector2(0.0f, timeHeight * 1.2f),
                                                                                              Color.Yellow);

      // Later checks override earlier ones: the intro overlays show only while alive and before
      // the intro ends, but a zero timer gives win or lose, and a death shows the died overlay.
      Texture2D status = null;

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
      else if (!level.Player.IsAlive)
      {
        status = diedOverlay;
      }

      if (status != null)
      {
        Vector2 statusSize = new Vector2(status.Width, status.Height);
        spriteBatch.Draw(status, center - statusSize / 2, Color.White);

        // The current animation frame is drawn at the overlay's top-left; frame 3, for example,
        // uses source x = 3 × 483 = 1449.
        if (!startOverlayOne)
          spriteBatch.Draw(overlayAnimationAbutton, center - statusSize / 2, new Rectangle(currentFrame.X * frameSize.X,
                          currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White);
      }

      spriteBatch.End();
    }


    private void DrawShadowedString(SpriteFont font, string value, Vector2 position, Color color)
    {
      SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

      // A black copy offset by one pixel, drawn first, forms the shadow under the colored text.
      spriteBatch.DrawString(font, value, position + new Vector2(1f, 1f), Color.Black);
      spriteBatch.DrawString(font, value, position, color);
    }

    #endregion

  }
}
