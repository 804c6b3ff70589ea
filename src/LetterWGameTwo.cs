/*
 * Models a collectible bubble for LevelGameTwo labelled "20" that bobs up and down and loops an
 * eight-frame sprite sheet. The constructor loads content from the owning level, Update advances
 * the bob and the frame each tick, Draw renders the frame with "20" centred over it, and
 * OnCollected plays the sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    class LetterWGameTwo
    {
        public const int PointValue = 30;
        private Vector2 origin;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubbleAnimation;
        public readonly Color Color = Color.Yellow;
        private LevelGameTwo level;
        public LevelGameTwo Level { get { return level; } }
        private Vector2 basePosition;
        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        /// <summary>
        /// Radius is a third of TileGameTwo.Width around the bobbed Position, so the hit area moves
        /// with the bob.
        /// </summary>
        public Circle BoundingCircle { get { return new Circle(Position, TileGameTwo.Width / 3.0f); } }
        private float bounce;

        private Point frameSize = new Point(35, 35);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(8, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 275;


        public LetterWGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // Width is divided by the eight columns before halving, e.g. a 280-pixel-wide sheet
            // gives 17.5.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2f, bubbleAnimation.Height / 2f);
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/20_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }


        public void Update(GameTime gameTime)
        {
            // Time at 3 rad/s plus an x-based offset sets the phase, so bubbles at different x bob
            // out of step; the height scales the amplitude.
            double time = gameTime.TotalGameTime.TotalSeconds * 3.0;
            double radians = time + Position.X * -0.75f;
            bounce = (float)Math.Sin(radians) * 0.18f * bubbleAnimation.Height;
            // Only frame stepping waits on the player being alive; the bob continues.
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // The leftover time is kept: with 16 ms ticks the 18th tick reaches 288 ms,
                    // steps once and keeps 13 ms.
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        if (currentFrame.Y >= sheetSize.Y)
                        { currentFrame.Y = 0; }
                    }
                }
            }
        }


        public void OnCollected(PlayerGameTwo collectedBy)
        {
            // No flag is set, so each call replays the sound.
            collectedSound.Play();
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            var stringSize = letterFont.MeasureString("20");
            var stringCenter = stringSize / 2;
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            // Drawn over the bubble, centred on Position with half the measured text size as
            // origin.
            spriteBatch.DrawString(letterFont, "20", Position, Color.Black, 0.0f, stringCenter, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
