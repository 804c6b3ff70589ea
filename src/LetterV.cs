/*
 * Shows a collectible "V" as an animated bubble that bobs and plays a spoken "V" sound when
 * collected. Construction stores the level and resting position and loads texture, sound and font
 * through the level's content manager, so the level must be ready first. Update derives the bob
 * offset from total game time and, while the level's player is alive, steps the 8-frame strip.
 * Draw places the current frame and a centered "V" at the bobbed Position, text last so it sits on
 * top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterV
    {
        public const int PointValue = 30;

        Vector2 origin;

        SoundEffect collectedSound;
        SpriteFont letterFont;
        Texture2D bubbleAnimation;

        public readonly Color Color = Color.Yellow;

        /// <summary>
        /// One frame is 35 by 35 pixels; 8 frames at 275 ms each make a loop of about 2200 ms.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;

        Vector2 basePosition;
        float bounce;

        Level level;

        public Level Level
        {
            get { return level; }
        }
        
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0, bounce); }
        }

        public Circle BoundingCircle
        {
            // Follows Position, so collision checks see the bobbed location; the radius is a third
            // of a tile width.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        public LetterV(Level level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The integer division by the 8 frames happens before halving, giving the center of
            // one frame; the height is halved directly since the strip has one row.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/V_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        public void Update(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;
            float bounceHeight = 0.18f;
            float bounceRate = 3.0f;
            float bounceWidth = -.75f;
            // Only the X part of Position feeds the phase, and bounce never changes X, so each
            // letter's phase depends on its resting column.
            double phase = time * bounceRate + Position.X * bounceWidth;
            // The offset stays within ±0.18 of the texture height; a 35-pixel-tall texture swings
            // about ±6.3 pixels.
            bounce = (float)Math.Sin(phase) * bounceHeight * bubbleAnimation.Height;

            // A dead player freezes the frame while the bob continues.
            if (Level.Player.IsAlive == true)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // Leftover milliseconds carry over; a long frame still advances only one step
                    // per call.
                    timeSinceLastFrame -= millisecondsPerFrame;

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

        public void OnCollected(Player collectedBy)
        {
            // Nothing marks the letter as collected here, so repeated calls replay the sound.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 bubbleTextSize = letterFont.MeasureString("V");
            // Halving the measured size makes the string's center land on Position.
            Vector2 bubbleTextOrigin = bubbleTextSize / 2;
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(letterFont, "V", Position, Color.Black, 0, bubbleTextOrigin, 1.0f, SpriteEffects.None, 0);
        }
    }
}
