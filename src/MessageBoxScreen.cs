using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        Texture2D overlayPopup;
        Vector2 overlayCenter;
        float overlayAngle;

        #region Events


        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        #endregion


        #region Initialization


        /// <summary>
        /// Constructs the popup message box.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true)
        { }

        /// <summary>
        /// Constructs the popup message box and sets its transition times.
        /// </summary>
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            // Because this is a popup, the screens underneath stay visible and are dimmed in Draw.
            IsPopup = true;

            // The box fades in slowly over 0.8 s and closes quickly in 0.2 s.
            TransitionOnTime = TimeSpan.FromSeconds(0.8);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            overlayPopup = content.Load<Texture2D>("Images//overlayPopup");
        }

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The null check is needed because an event with no subscribers is null, and
                // invoking it would throw.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Handlers run before the screen begins exiting, so they see the box still active.
                ExitScreen();
            }
            else if (input.IsBoxCancel(ControllingPlayer, out playerIndex))
            {
                // Cancel mirrors accept: notify the subscribers, then close the box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // This darkens the screens underneath to two thirds of the transition alpha. At a full
            // alpha of 255 the fade is 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 popupLocation = new Vector2(viewport.Width / 2, viewport.Height / 2);

            // Half the texture size is used as the origin, which centres the overlay on the
            // viewport centre.
            overlayCenter = new Vector2(overlayPopup.Width / 2, overlayPopup.Height / 2);
            overlayAngle = 0.0f;
            Color popupColor = Color.White * (TransitionAlpha / 255f);

            spriteBatch.Begin();
            spriteBatch.Draw(overlayPopup, popupLocation, null, popupColor, overlayAngle, overlayCenter, 1.0f, SpriteEffects.None, 0);
            spriteBatch.End();
        }


        #endregion
    }
}
