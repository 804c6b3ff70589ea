/*
 * Collectible bubble that bobs on a sine wave and steps through an eight-frame sprite sheet,
 * playing a sound when collected. The constructor stores the level and base position, then loads
 * the content at once, so the level's content manager must be ready at construction. Update
 * recomputes the bounce offset read by Position and BoundingCircle, and advances the frame that
 * Draw cuts from the sheet.
 */
using System;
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
    /// A valuable item the player can collect.
    /// </summary>
    class GemGameTwo
    {
        public readonly Color Color = Color.White;

        public const int PointValue = 30;


        private Vector2 origin;
        /// <summary>
        /// One row of eight 35 by 35 cells, so the whole sheet is meant to be 280 pixels wide.
        /// </summary>
        private Point frameSize = new Point(35, 35);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(8, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 275;
        private SoundEffect collectedSound;

        public LevelGameTwo Level
        {
            get { return level; }
        }

        private Texture2D bubbleAnimation;
        Vector2 basePosition;
        float bounce;
        LevelGameTwo level;

        public Vector2 Position { get { return basePosition + new Vector2(0.0f, bounce); } }

        /// <summary>
        /// The circle follows the bouncing position, so the hit area moves with the bob; its radius
        /// is a third of a tile width, divided as a float.
        /// </summary>
        public Circle BoundingCircle { get { return new Circle(Position, TileGameTwo.Width / 3.0f); } }

        public GemGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // level is assigned first because LoadContent reads it through the Level property.
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // Integer division takes one cell's size before halving, centring the origin on a
            // single frame: a 280 by 35 sheet gives 280/8 = 35, then 17.5 on both axes.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(@"Audio/Waves/kissy poo");
        }

        /// <summary>
        /// Bounces up and down in the air to entice players to collect them.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Bounce control constants
            const float BounceHeight = 0.18f;
            const float BounceRate = 3.0f;
            const float BounceSync = -0.75f;

            double time = gameTime.TotalGameTime.TotalSeconds;

            // Position.X carries no bounce, so the phase depends only on time and base X, which
            // puts bubbles at different columns out of step with each other.
            double cycle = time * BounceRate + Position.X * BounceSync;
            // The amplitude scales with the texture height: a 35-pixel sheet gives 0.18 × 35 = 6.3
            // pixels up and down.
            bounce = (float)Math.Sin(cycle) * BounceHeight * bubbleAnimation.Height;

            // The bob keeps running when the player is dead; only the frame stepping stops.
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // Subtracting instead of zeroing keeps the leftover time. At most one frame
                    // advances per call, and exactly 275 ms is not enough, because the test is
                    // strict.
                    timeSinceLastFrame -= millisecondsPerFrame;

                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        // With a single-row sheet Y always wraps straight back to 0.
                        if (currentFrame.Y >= sheetSize.Y)
                            currentFrame.Y = 0;
                    }
                }

            }
        }

        public void OnCollected(PlayerGameTwo collectedBy)
        {
            
            // No collected flag is kept, so every call plays the sound again.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
