/*
 * Popup screen that dims whatever is under it and centers an upgrade overlay. HandleInput reads
 * select and cancel from the controlling player. It either opens the marketplace or reloads the
 * background and main menu screens through MiniLoadingScreen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// The upgrade screen, over the thank-you popup while the game is still a trial: A offers
    /// the marketplace to a signed-in player allowed to buy; B goes back to the main menu.
    /// </summary>
    class LiveIsActive : GameScreen
    {
        Texture2D overlayPopup;

        public LiveIsActive()
        {
            // Marked as a popup so the screens beneath it stay drawn and are only darkened in
            // Draw.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.8);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            overlayPopup = content.Load<Texture2D>("Images//overlayUpgrade");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // ControllingPlayer must be set here, since .Value is read; the null check covers
                // a slot with no signed-in gamer.
                SignedInGamer gamer = Gamer.SignedInGamers[ControllingPlayer.Value];

                if (gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowPurchaseContent)
                {
                    // This screen is not exited here, so it remains open once the marketplace is
                    // shown.
                    Guide.ShowMarketplace(ControllingPlayer.Value);
                }
                else
                {
                    MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }
            }
            else if (input.IsBoxCancel(ControllingPlayer, out playerIndex))
            {
                MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darkens the screens underneath by two thirds of the transition alpha.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Integer halves of the viewport; with the overlay's own center as origin, a 1280 by
            // 720 viewport puts the overlay's middle at (640, 360).
            Vector2 center = new Vector2(viewport.Width / 2, viewport.Height / 2);
            Vector2 overlayCenter = new Vector2(overlayPopup.Width / 2, overlayPopup.Height / 2);

            spriteBatch.Begin();
            spriteBatch.Draw(overlayPopup, center, null, Color.White, 0f, overlayCenter, 1.0f, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
