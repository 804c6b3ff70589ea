using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A Sprite class to represent an animated enemy. It never kills; touching it is handled by
    /// the level, which shakes the ship and takes points.
    /// </summary>
    class EnemyGameFour
    {
        public LevelGameFour Level
        {
            get { return level; }
        }
        LevelGameFour level;

        /// <summary>
        /// Gets the position of the enemy in world space.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        Vector2 position;

        /// <summary>
        /// Gets a rectangle which bounds this enemy in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                // The box is placed relative to the sprite's origin, so it stays lined up with
                // what is drawn at Position. Rounding keeps it on whole pixels.
                int left = (int)System.Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)System.Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        // Constructors
        public EnemyGameFour(LevelGameFour level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            // Loading runs in the constructor, so Level and its Content must already be usable
            // when an enemy is created.
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // Get the sprite set folder
            spriteSet = "Images/Sprites/" + spriteSet + "/";

            // Load the animated texture.
            idleAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Idle"), 0.15f, true);

            // Calculate bounds within texture size.            
            sprite.PlayAnimation(idleAnimation);
            // The hit box is half the frame width, centred horizontally. For example, a 64-pixel
            // frame gives width 32 and left 16.
            int width = (int)(idleAnimation.FrameWidth * 0.50);
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameWidth * 0.70);
            // The box sits against the bottom of the frame, so its top is the frame height minus
            // the box height.
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// called every frame to update the sprite
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // The enemy stays where the map put it and only plays its animation.
            sprite.PlayAnimation(idleAnimation);
        }

        /// <summary>
        /// called once a frame to draw this sprite
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The animation player advances the frames as it draws.
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }

        #region sprite vars

        /// <summary>
        /// variable to hold the animated sprite objects
        /// </summary>
        private Animation idleAnimation;
        AnimationPlayer sprite;
        private Rectangle localBounds;

        #endregion
    }
}
