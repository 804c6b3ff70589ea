using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Instructions/About: a page that tells the controls. Select or cancel goes back to
    /// the main menu, which was closed when this page loaded.
    /// </summary>
    class AboutScreen : GameScreen
    {
        #region Fields

        Texture2D pageTexture;

        /// <summary>
        /// The controls, as InputState maps them.
        /// </summary>
        static readonly string[] Lines =
        {
            "Menus: Up / Down or the D-pad to choose",
            "Enter, Space, A or Start: play the cards",
            "S or X: cards with music, voices off",
            "P or Y: each card waits for the A button",
            "M or B: cards wait for A, voices off",
            "Escape, Back or Start: pause the cards",
            "Mini games: steer with the stick or D-pad",
            "A fires in space; Z or A starts a level",
            "A, Z or Enter: continue   B, X: exit",
        };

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
            SpriteFont font = ScreenManager.ScreenFont;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            float fade = TransitionAlpha / 255f;

            spriteBatch.Begin();
            spriteBatch.Draw(pageTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White * fade);

            // The lines are laid out 40 px apart, as the menu entries are.
            Vector2 position = new Vector2(150, 150);
            foreach (string line in Lines)
            {
                spriteBatch.DrawString(font, line, position, Color.White * fade);
                position.Y += 40f;
            }
            spriteBatch.End();
        }

        #endregion
    }
}
