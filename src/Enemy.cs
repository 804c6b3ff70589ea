using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A sea monster that floats in place and plays its animation. It never harms the submarine:
    /// the level only turns on the left motor while the two touch.
    /// </summary>
    class Enemy
    {
        public Level Level
        {
            get { return level; }
        }
        Level level;

        /// <summary>
        /// Gets the position of the monster in world space: the bottom centre of its tile.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        Vector2 position;

        /// <summary>
        /// Gets a rectangle which bounds this monster in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                // The box is placed relative to the sprite's origin, so it stays lined up with
                // what is drawn at Position. Rounding keeps it on whole pixels.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        // Constructors
        public Enemy(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            // Loading runs in the constructor, so Level and its Content must already be usable
            // when a monster is created.
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // Get the sprite set folder, MonsterA to MonsterD
            spriteSet = "Images/Sprites/" + spriteSet + "/";

            // Load animated textures.
            idleAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Idle"), 0.15f, true);

            // Calculate bounds within texture size.
            sprite.PlayAnimation(idleAnimation);
            // The hit box is half the frame width, centred horizontally, and stands on the
            // bottom of the frame, as the grass's. For example, a 64-pixel frame gives 32x44.
            int width = (int)(idleAnimation.FrameWidth * 0.50);
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameWidth * 0.70);
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// called every frame by the level; the monster stays where it was placed
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
        }

        /// <summary>
        /// called once a frame to draw this monster; the animation advances as it is drawn
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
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
