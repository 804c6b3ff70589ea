using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Flash_Cards
{
    /// <summary>
    /// Pop-up shown over the current screen. Accepted and Cancelled fire before it acts on the
    /// choice, so their handlers run ahead of any menu load.
    /// </summary>
    class LiveNotActive : GameScreen
    {
        Texture2D overlayPopup;

        //center of entire game
        Vector2 overlayCenter;
        float overlayAngle;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        public LiveNotActive()
        {
            IsPopup = true;
            // Fades in slowly over 0.8 s but leaves in 0.2 s.
            TransitionOnTime = TimeSpan.FromSeconds(0.8);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            overlayPopup = content.Load<Texture2D>("Images//oppsOverlayGame");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Pressing A / X adds continue and loads main menu.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raised before the marketplace check, so a handler runs whichever branch follows.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                //if xbox is logged on and the privelages have been set to true (is it a trial), then display Guide when entered
                if (Gamer.SignedInGamers[ControllingPlayer.Value] != null && Gamer.SignedInGamers[ControllingPlayer.Value].IsSignedInToLive && Gamer.SignedInGamers[ControllingPlayer.Value].Privileges.AllowPurchaseContent)
                {
                    // Offered only when the controlling player is signed in, on Live and allowed
                    // to buy content. If any check fails, the game falls through to the main menu.
                    Guide.ShowMarketplace(ControllingPlayer.Value);
                }
                //otherwise just run the game
                else
                {
                    MiniLoadingScreen.Load(ScreenManager, false, null,
                               new BackgroundScreen(),
                               new MainMenuScreen());
                }
            }
            else if (input.IsBoxCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                // Cancel always returns to the main menu, whatever the sign-in state.
                MiniLoadingScreen.Load(ScreenManager, false, null,
                               new BackgroundScreen(),
                               new MainMenuScreen());
            }
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darkens the screens underneath by two thirds of the transition alpha. This is
            // integer math, so full alpha of 255 gives 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            //set viewport
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            //devide the x and y in half, set center of screen
            Vector2 overallcenter = new Vector2(viewport.Width / 2, viewport.Height / 2);

            //full spectrum of white, TransitionAlpha dictates fadeincoming and out
            Color fullmenuColor = Color.White * (TransitionAlpha / 255f);

            // Half the texture size, by integer division, so the pop-up is drawn centred on the
            // screen centre. A 301-wide texture gives 150.
            overlayCenter = new Vector2(overlayPopup.Width / 2, overlayPopup.Height / 2);
            overlayAngle = 0.0f;

            //SPRITE DRAWING
            spriteBatch.Begin();
            spriteBatch.Draw(overlayPopup, overallcenter, null, fullmenuColor, overlayAngle, overlayCenter, 1.0f, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
