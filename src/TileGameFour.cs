using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Represents a tile in the game level.
    /// </summary>
    struct TileGameFour
    {
        // The default size of a Tile
        public const int Width = 64;
        public const int Height = 64;

        /// <summary>
        /// The default size of a Tile as a 2D float vector.
        /// </summary>
        public static readonly Vector2 Size = new Vector2(Width, Height);

        /// <summary>
        /// Because this is a struct, a default TileGameFour has a null Texture and the default
        /// TileCollisionGameFour value.
        /// </summary>
        public Texture2D Texture;
        public TileCollisionGameFour Collision;

        /// Constructs a new tile.
        public TileGameFour(Texture2D texture, TileCollisionGameFour collision)
        {
            Texture = texture;
            Collision = collision;
        }
    }
}
