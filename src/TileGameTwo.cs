using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
    /// <summary>
    /// One map cell of fixed 64 by 64 size, the size of the tile textures it is drawn with.
    /// </summary>
    struct TileGameTwo
    {
        public Texture2D Texture;
        public TileCollisionGameTwo Collision;

        public const int Width = 64;
        public const int Height = 64;

        /// <summary>
        /// Width and Height as a vector, for scaling grid coordinates to pixels.
        /// </summary>
        public static readonly Vector2 Size = new Vector2(Width, Height);

        public TileGameTwo(Texture2D texture, TileCollisionGameTwo collision)
        {
            Texture = texture;
            Collision = collision;
        }
    }
}
