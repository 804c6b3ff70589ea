using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// Helper class represents a single entry in a MiniMenuPauseScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MiniPauseMenuEntry
    {
        #region Fields

        string text;

        /// <summary>
        /// The button texture.
        /// </summary>
        public Texture2D button;

        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// </summary>
        /// <remarks>
        /// The entries transition out of the selection effect when they are deselected.
        /// </remarks>
        float selectionFade;


        /// <summary>
        /// Position of PauseMenuEntries.
        /// </summary>
        public Vector2 buttonPosition = new Vector2( 125f, 65f);


        /// <summary>
        /// Constructs a new MiniPauseMenuEntry holding a button texture.
        /// </summary>
        /// <param name="loadedTexture">Texture that has been loaded and passed to MiniPauseMenuEntry</param>
        public MiniPauseMenuEntry(Texture2D loadedTexture)
        {
            // This constructor leaves text null, so Text must be set before Draw is called.
            button = loadedTexture;
        }

        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        #endregion

        #region Events


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // An event with no subscribers is null, so the check avoids a NullReferenceException.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new MiniPauseMenuEntry with the specified text.
        /// </summary>
        public MiniPauseMenuEntry(string text)
        {
            // This constructor leaves button null.
            this.text = text;
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MiniMenuPauseScreen screen, bool isSelected,
                                                         GameTime gameTime)
        {

            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // At 4 per second, fading fully in or out takes 0.25 s. At 60 frames per second each
            // frame moves it by about 0.067. The result is clamped to the range 0 to 1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MiniMenuPauseScreen screen, Vector2 position,
                                               bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in white, otherwise dark blue.
            Color color = isSelected ? Color.White : Color.DarkBlue;

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;

            // Adding 1 keeps the value between 0 and 2, so the entry only grows above its normal
            // size.
            float pulsate = (float)Math.Sin(time * 3) + 1;

            // The scale ranges from 1 to 1.05 at full fade. It is exactly 1 when the fade is 0, so
            // only the selected entry visibly pulses.
            float scale = 1 + pulsate * 0.025f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.PauseScreenFont;

            // Draw text, centered on the middle of each line.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            // An origin X of 0 left-aligns the text. Its Y of half the line spacing, using integer
            // division (25 gives 12), centres the line vertically on the position. The text is
            // drawn at layer depth 0.1.
            spriteBatch.DrawString(font, text, position, color, 0,
                                 origin, scale, 0, 0.1f);
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MiniMenuPauseScreen screen)
        {
            // This is the unscaled line spacing, so the pulsing scale does not change the reported
            // height.
            return screen.ScreenManager.PauseScreenFont.LineSpacing;
        }

        #endregion

    }
}
