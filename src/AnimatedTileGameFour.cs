using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
    /// <summary>
    /// A Sprite class to represent the animated sprite that helps dictate the tile colors
    /// </summary>
    class AnimatedTileGameFour
    {
        public LevelGameFour Level
        {
            get { return level; }
        }
        LevelGameFour level;

        /// <summary>
        /// Gets the position of this animated tile in world space.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        Vector2 position;

        /// <summary>
        /// Gets a rectangle which bounds this animated tile in world space.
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
        public AnimatedTileGameFour(LevelGameFour level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            // Loading runs in the constructor, so Level and its Content must already be usable
            // when a tile is created.
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // Get the sprite set folder
            spriteSet = "Images/Sprites/" + spriteSet + "/";

            // Load animated textures.
            runAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "animationGrassOne"), 0.3f, true);
            // The idle and game-over animations load the same texture. They are separate objects,
            // so either can be given different art without touching the other.
            idleAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "idleGrass"), 0.5f, true);
            gameOverAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "idleGrass"), 0.5f, true);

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
        /// called every frame to update all the sprites
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
        }

        /// <summary>
        /// called once a frame to draw this sprite
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Any end-of-round condition switches the tile to the idle look: the player is dead,
            // the exit is reached, or the time has run out. Otherwise it keeps the running look.
            if (!Level.Player.IsAlive ||
                Level.ReachedExit ||
                Level.TimeRemaining == TimeSpan.Zero)
            {
                sprite.PlayAnimation(gameOverAnimation);
            }
            else
            {
                sprite.PlayAnimation(runAnimation);
            }

            // The animation is chosen on every draw call, so the tile follows the level state with
            // no separate update step.
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }

        #region sprite vars

        /// <summary>
        /// variable to hold the animated sprite objects
        /// </summary>
        private Animation runAnimation;
        private Animation idleAnimation;
        private Animation gameOverAnimation;
        AnimationPlayer sprite;
        private Rectangle localBounds;

        #endregion
    }
}
