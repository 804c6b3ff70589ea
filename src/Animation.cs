/*
 * Holds a sprite-sheet texture laid out as one horizontal strip of frames, along with the seconds
 * each frame shows and whether playback repeats. The frame count and frame size are derived from
 * the texture's dimensions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class Animation
    {
        #region Fields
        Texture2D texture;
        float frameTime;
        bool isLooping;
        #endregion Fields

        #region Properties

        public Texture2D Texture
        {
            get { return texture; }
        }


        public float FrameTime
        {
            get { return frameTime; }
        }


        public bool IsLooping
        {
            get { return isLooping; }
        }


        public int FrameCount
        {
            // Integer division by the height-sized frame width: a 512×64 strip gives 512 / 64 = 8
            // frames, and leftover columns narrower than a frame are dropped.
            get { return Texture.Width / FrameWidth; }
        }


        public int FrameWidth
        {
            // Assume square frames.
            get { return Texture.Height; }
        }


        public int FrameHeight
        {
            get { return Texture.Height; }
        }

        #endregion Properties


        #region Initialization


        /// <summary>
        /// Constructs a new animation.
        /// </summary>
        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            this.texture = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
        }
        #endregion Initialization
    }
}
