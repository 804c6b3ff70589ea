using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{

    /// <summary>
    /// Thank-you popup. Accept goes to the main menu if the game is bought, or to the upgrade
    /// screen in trial mode; cancel exits the game.
    /// </summary>
    class LiveThanksActive : GameScreen
    {

        Texture2D overlayPopup;
        Vector2 overlayCenter;  //Center point of sprite, used for transforms
        float overlayAngle;     //Amount of clockwise rotation currently

        #region Events

        /// <summary>
        /// Event raised when the user selects ok on the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;


        /// <summary>
        /// Event raised when the user selects cancel on the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructs the thank-you popup screen.
        /// </summary>
        public LiveThanksActive()
        {


            // As a popup, the screens below it stay visible behind the overlay.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.8);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        /// <summary>
        /// Loads the overlay texture.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            overlayPopup = content.Load<Texture2D>("Images//overlayThanks");


        }

        #endregion
        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // If user has purchased the app, take him to the main menu screen,
                // otherwise, show the trial screen.
                if (!Guide.IsTrialMode)
                {
                    // Loading replaces every current screen with a fresh background and main menu.
                    MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
                }
                else
                {
                    // In trial mode the upgrade screen is stacked on top, and this popup stays
                    // underneath it.
                    ScreenManager.AddScreen(new LiveIsActive(), playerIndex);
                }

            }
            else if (input.IsBoxCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the game.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                // exit on cancel
                ScreenManager.Game.Exit();
            }
        }


        #endregion

        public override void Draw(GameTime gameTime)
        {


            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportCenter = new Vector2(viewport.Width / 2, viewport.Height / 2);
            // The centre of the texture is the draw origin, so the overlay lands centred on the
            // viewport.
            overlayCenter = new Vector2(overlayPopup.Width / 2, overlayPopup.Height / 2);

            overlayAngle = 0;
            // tintColor is built from the transition alpha, so the overlay fades in and out.
            Color tintColor = Color.White * (TransitionAlpha / 255f);

            spriteBatch.Begin();

            spriteBatch.Draw(overlayPopup, viewportCenter, null, tintColor, overlayAngle, overlayCenter, 1f, SpriteEffects.None, 0);
            spriteBatch.End();
        }

    }
}
