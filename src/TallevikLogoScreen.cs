using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// The logo splash shown over the background when the game starts. After a few
    /// seconds, or at a press of select, it gives way to the main menu.
    /// </summary>
    class TallevikLogoScreen : GameScreen
    {
        #region Fields

        Texture2D logoTexture;

        /// <summary>
        /// How long the logo stays up before the main menu opens by itself.
        /// </summary>
        static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(3);

        TimeSpan shownFor = TimeSpan.Zero;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public TallevikLogoScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads the logo and plays the splash sound.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            logoTexture = content.Load<Texture2D>("Images/tallevikLogo");

            AudioManager.PlayCue("Intro_SFX_SplashScreen");
        }

        #endregion

        #region Update and Input

        /// <summary>
        /// Counts the time the logo has been shown and opens the main menu when it is up.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive && !IsExiting)
            {
                shownFor += gameTime.ElapsedGameTime;

                if (shownFor >= ShowTime)
                    ShowMainMenu();
            }
        }

        /// <summary>
        /// Select skips the logo.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (!IsExiting && input.IsMenuSelect(ControllingPlayer, out playerIndex))
                ShowMainMenu();
        }

        /// <summary>
        /// The logo fades away and the main menu opens over the background.
        /// </summary>
        void ShowMainMenu()
        {
            ExitScreen();
            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the logo in the centre of the screen, fading with the transition.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 center = new Vector2(viewport.Width / 2, viewport.Height / 2);
            Vector2 origin = new Vector2(logoTexture.Width / 2, logoTexture.Height / 2);

            spriteBatch.Begin();
            spriteBatch.Draw(logoTexture, center, null, Color.White * (TransitionAlpha / 255f),
                             0f, origin, 1f, SpriteEffects.None, 0);
            spriteBatch.End();
        }

        #endregion
    }
}
