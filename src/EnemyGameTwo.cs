using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A sea monster that animates in place. Touching it only starts the left rumble motor, which
    /// the level handles; it never harms the submarine.
    /// </summary>
    class EnemyGameTwo
    {
        public LevelGameTwo Level
        {
            get { return level; }
        }
        LevelGameTwo level;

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
        public EnemyGameTwo(LevelGameTwo level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            // Loading runs in the constructor, so Level and its Content must already be usable
            // when a monster is created.
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // Get the sprite set folder, "MonsterA" to "MonsterD".
            spriteSet = "Images/Sprites/" + spriteSet + "/";

            idleAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Idle"), 0.15f, true);
            sprite.PlayAnimation(idleAnimation);

            // Calculate bounds within texture size: half the frame wide, centred, and 70% of it
            // high against the bottom of the frame.
            int width = (int)(idleAnimation.FrameWidth * 0.50);
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameWidth * 0.70);
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Called every frame while play runs. The monster stays on its tile and its frames
        /// advance in Draw, so there is nothing to move here.
        /// </summary>
        public void Update(GameTime gameTime)
        {
        }

        /// <summary>
        /// Called once a frame to draw this monster.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }

        #region sprite vars

        private Animation idleAnimation;
        AnimationPlayer sprite;
        private Rectangle localBounds;

        #endregion
    }
}
