using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Flash_Cards
{
    /// <summary>
    /// One parallax background layer made of three tiles that repeat side by side.
    /// </summary>
    class LayerGameFour
    {
        #region Properties

        /// <summary>
        /// The layer image.
        /// </summary>
        public Texture2D[] Textures { get; private set; }

        public RenderTarget2D[] RenderTextures { get; private set; }

        /// <summary>
        /// The rate (0-1) at which this layer should scroll.
        /// </summary>
        public float ScrollRate { get; private set; }
        #endregion


        #region Constructors
        /// <summary>
        /// Constructs a new layer.
        /// </summary>
        public LayerGameFour(ContentManager content, string basePath, float scrollRate)
        {
            Textures = new Texture2D[3];

            // Expects content named basePath_0 to basePath_2; a missing one throws on load.
            for (int i = 0; i < 3; i++)
                Textures[i] = content.Load<Texture2D>(basePath + "_" + i);

            // ScrollRate 0 pins the layer to the screen; 1 moves it with the camera.
            ScrollRate = scrollRate;
        }



        #endregion


        #region Draw

        /// <summary>
        /// Draws this layer.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float cameraPositionX, float cameraPositionY)
        {
            // Assume each background is the same width.
            int width = Textures[0].Width;

            // Calculate the position of this background relative
            // to the camera and based on the scroll rate.
            float x = cameraPositionX * ScrollRate;
            // Vertical offset uses the same rate but is not tiled; it is drawn at -y.
            float y = cameraPositionY * ScrollRate;

            // The background image we're drawing is always the
            // size of the screen. But we actually want to draw
            // two images the size of the screen. The second image will be
            // to the immediate right of the first. If the first image
            // for example is at X=0, the second will be at X=800.
            int leftIndex = (int)Math.Floor(x / width);
            // Both indices wrap through the three tiles with %. For example, width 800 and x 1900
            // give tiles 2 and 0, and the offset becomes (2.375 - 2) * -800 = -300.
            int rightIndex = leftIndex + 1;

            // The offset is how much we need to shift the images
            // to the left so that the location X=0 in world space
            // is lined up with location X=0 on the screen.
            x = (x / width - leftIndex) * -width;

            // Draw the two background images that are currently visible.
            spriteBatch.Draw(Textures[leftIndex % Textures.Length], new Vector2(x, -y), Color.White);
            spriteBatch.Draw(Textures[rightIndex % Textures.Length], new Vector2(x + width, -y), Color.White);

        }

        #endregion
    }
}
