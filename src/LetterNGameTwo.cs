/*
 * Collectible bubble showing the fixed text "14". Update makes it bob on a sine curve shifted by
 * its base X, and advances an eight-cell animation only while the player is alive. OnCollected
 * plays the sound loaded for it. Draw puts the current cell and the centred text at the shared
 * bouncing Position. All content loads inside the constructor.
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
    class LetterNGameTwo
    {
        public readonly Color Color = Color.Yellow;

        public const int PointValue = 30;

        private Vector2 origin;
        private Point frameSize = new Point(35, 35);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(8, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 275;
        private SoundEffect collectedSound;
        /// <summary>
        /// Holds the font for the label; it is loaded with the other content.
        /// </summary>
        private SpriteFont letterFont;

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
        /// A tile-width-based radius in float. It tracks the bobbing centre, not the base position.
        /// </summary>
        public Circle BoundingCircle { get { return new Circle(Position, TileGameTwo.Width / 3.0f); } }

        public LetterNGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // One cell is 280/8 = 35 pixels on a 280-wide sheet, so the origin lands at 17.5, the
            // cell centre.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(@"Audio/Waves/14_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        public void Update(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;

            const float BounceHeight = 0.18f;
            const float BounceRate = 3.0f;
            const float BounceSync = -0.75f;

            double cycle = time * BounceRate + Position.X * BounceSync;
            // The sine output lies in −1..1, so the offset stays within ±0.18 of the texture
            // height.
            bounce = (float)Math.Sin(cycle) * BounceHeight * bubbleAnimation.Height;

            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                // Elapsed milliseconds accumulate until they pass 275, then one cell advances.
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;

                    // The cells run 0 to 7 and then wrap. The source rectangle for cell 3 starts
                    // at x = 105.
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        if (currentFrame.Y >= sheetSize.Y)
                            currentFrame.Y = 0;
                    }
                }

            }
        }

        public void OnCollected(PlayerGameTwo collectedBy)
        {
            // There is no guard here, so repeated calls replay the sound.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 textSize = letterFont.MeasureString("14");
            Vector2 letterOrigin = textSize / 2;

            // The bubble is drawn untinted, with no rotation, at scale 1 and layer 0.
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(letterFont, "14", Position, Color.Black, 0, letterOrigin, 1.0f, SpriteEffects.None, 0);
        }
    }
}
