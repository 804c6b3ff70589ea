using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Instructions/About: a page whose art tells the controls. Select or cancel goes back to
    /// the main menu, which was closed when this page loaded.
    /// </summary>
    class AboutScreen : GameScreen
    {
        #region Fields

        Texture2D pageTexture;

        #endregion

        #region Initialization

        public AboutScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            pageTexture = content.Load<Texture2D>("Images/aboutScreen");
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Select or cancel returns to the main menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex) ||
                input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                AudioManager.PlayCue("Menu_SFX_Back");
                MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            spriteBatch.Begin();
            spriteBatch.Draw(pageTexture, new Rectangle(0, 0, viewport.Width, viewport.Height),
                             Color.White * (TransitionAlpha / 255f));
            spriteBatch.End();
        }

        #endregion
    }
}
