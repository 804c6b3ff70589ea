/*
 * A bubble pickup labeled with the digit 7, with an eight-frame sprite sheet looping behind the
 * label while the whole thing bobs vertically around its spawn point. The constructor loads every
 * asset, including the pickup sound, through the level's content manager. Update computes the bob
 * from total game time and advances the animation only while the level's player is alive.
 * Position, BoundingCircle and Draw all use the bobbed location.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterGGameTwo
    {
        public const int PointValue = 30;

        Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;

        public LevelGameTwo Level
        {
            get { return level; }
        }

        public readonly Color Color = Color.Yellow;
        public Vector2 Position
        {
            get
            {
                // The bob shifts only Y, and until Update first runs bounce is 0, so the bubble
                // sits exactly at its base position.
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        public Circle BoundingCircle
        {
            get
            {
                // The hit radius is a third of a tile, whatever the frame size.
                return new Circle(Position, TileGameTwo.Width / 3.0f);
            }
        }
        #region Animation Fields


        Texture2D bubbleAnimation;
        Vector2 basePosition;

        float bounce;
        LevelGameTwo level;
        /// <summary>
        /// A 35 by 35 frame in a one-row sheet of eight, so frame 5 is cut from x = 175.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;
        #endregion

        public LetterGGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            LoadContent();
        }
        public void LoadContent()
        {
            // The origin computed next is one frame's center: with a 280-pixel-wide sheet, 280 / 8
            // is 35 by integer division, and half of that is 17.5.
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");

            // Calculate bounds within texture size.  
            origin = new Vector2(bubbleAnimation.Width / 8 / 2f, bubbleAnimation.Height / 2f);

            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/7_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }
        
        public void Update(GameTime gameTime)
        {
            double seconds = gameTime.TotalGameTime.TotalSeconds;
            // Deriving phase from X makes neighbors bob out of step, and since bounce only moves
            // Y, this X is the base X.
            float phase = Position.X * -0.75f;
            float oscillation = (float)Math.Sin(seconds * 3.0f + phase);
            float bounceHeight = oscillation * 0.18f;
            // The bob is 0.18 times the texture height, roughly 6.3 pixels up and down for a
            // 35-pixel sheet, and it repeats about every 2.1 seconds.
            bounce = bounceHeight * bubbleAnimation.Height;

            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // The test is strictly greater than 275, so a frame steps once the counter passes
                // 275 ms, and the subtraction below carries the extra time into the next frame.
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;

                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;

                        if (currentFrame.Y >= sheetSize.Y)
                        {
                            currentFrame.Y = 0;
                        }
                    }
                }
            }
        }
        public void OnCollected(PlayerGameTwo collectedBy)
        {
            collectedSound.Play();
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

            Vector2 textSize = letterFont.MeasureString("7");
            // Half of the text's measured size puts the digit's center on Position, the same point
            // the sprite frame is centered on.
            Vector2 textOrigin = (textSize) / 2;

            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X,
                currentFrame.Y * frameSize.Y,
                frameSize.X,
                frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(letterFont, "7", Position, Color.Black, 0.0f, textOrigin, 1.0f, SpriteEffects.None, 0.0f);

        }

    }
}
