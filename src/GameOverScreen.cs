using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Pop-up shown when a trial player leaves the main menu: buy the game, or quit. Buying
    /// goes through LIVE: a signed-in player allowed to purchase gets the marketplace and then
    /// the thank-you popup; anyone else gets the not-signed-in popup.
    /// </summary>
    class GameOverScreen : GameScreen
    {
        Texture2D overlayPopup;

        public GameOverScreen()
        {
            IsPopup = true;
            // Fades in slowly over 0.8 s but leaves in 0.2 s.
            TransitionOnTime = TimeSpan.FromSeconds(0.8);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            overlayPopup = content.Load<Texture2D>("Images//overlayGameOver");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                SignedInGamer gamer = Gamer.SignedInGamers[ControllingPlayer.Value];

                if (gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowPurchaseContent)
                {
                    Guide.ShowMarketplace(ControllingPlayer.Value);
                    ScreenManager.AddScreen(new LiveThanksActive(), ControllingPlayer);
                }
                else
                {
                    ScreenManager.AddScreen(new LiveNotActive(), ControllingPlayer);
                }

                ExitScreen();
            }
            else if (input.IsBoxCancel(ControllingPlayer, out playerIndex))
            {
                // The only way out of the game in trial mode.
                ScreenManager.Game.Exit();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darkens the screens underneath by two thirds of the transition alpha.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 center = new Vector2(viewport.Width / 2, viewport.Height / 2);
            Vector2 overlayCenter = new Vector2(overlayPopup.Width / 2, overlayPopup.Height / 2);
            Color color = Color.White * (TransitionAlpha / 255f);

            spriteBatch.Begin();
            spriteBatch.Draw(overlayPopup, center, null, color, 0f, overlayCenter, 1.0f, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
