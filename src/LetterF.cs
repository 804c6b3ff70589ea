/*
 * Models a collectible bubble labelled "F" that bobs vertically and loops an eight-frame sprite
 * sheet. The constructor loads content from the owning Level, Update moves the bob and frame each
 * tick, Draw renders the frame with the letter centred over it, and OnCollected plays the sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    class LetterF
    {
        public const int PointValue = 30;
        private Vector2 origin;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubbleAnimation;
        public readonly Color Color = Color.Yellow;
        private Level level;
        public Level Level { get { return level; } }
        private Vector2 basePosition;
        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        /// <summary>
        /// Centred on the bobbed Position, so the hit area follows the bob.
        /// </summary>
        public Circle BoundingCircle { get { return new Circle(Position, Tile.Height / 3.0f); } }
        private float bounce;

        private Point frameSize = new Point(35, 35);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(8, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 275;


        public LetterF(Level level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // Width is split over eight columns before halving, e.g. a 280-pixel-wide sheet gives
            // 17.5.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2f, bubbleAnimation.Height / 2f);
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/F_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }


        public void Update(GameTime gameTime)
        {
            // Phase mixes time at 3 rad/s with x, so bubbles at different x bob out of step; the
            // amplitude is 18% of the texture height.
            double time = gameTime.TotalGameTime.TotalSeconds * 3.0;
            double radians = time + Position.X * -0.75f;
            bounce = (float)Math.Sin(radians) * 0.18f * bubbleAnimation.Height;
            if (level.Player.IsAlive)
            {
                // Frames advance only while the player is alive; the bob above keeps running
                // regardless.
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // Subtracting keeps the remainder: with 16 ms ticks the 18th tick reaches 288
                    // ms, advances one frame and keeps 13 ms.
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


        public void OnCollected(Player collectedBy)
        {
            // Sets no state, so every call plays the sound.
            collectedSound.Play();
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            var stringSize = letterFont.MeasureString("F");
            var stringCenter = stringSize / 2;
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            // Drawn after the bubble and centred on Position by using half its measured size as
            // origin.
            spriteBatch.DrawString(letterFont, "F", Position, Color.Black, 0.0f, stringCenter, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
