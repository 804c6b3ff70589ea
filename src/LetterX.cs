/*
 * Shows a bubble floating in place with the letter X drawn over its animated frame. Construction
 * stores the level and spot and loads every asset immediately through Level.Content. Update sets
 * the sine bob from total game time on every call, while the eight-frame, 275 ms animation only
 * moves on while the level's player lives. Draw centres both the frame and the text on the bobbed
 * Position. OnCollected plays the sound and keeps no record of having been called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    /// <summary>
    /// Bubble that floats in place, plays its frame animation and shows the letter "X"; when it
    /// is taken in turn it says its letter and the level removes it.
    /// </summary>
    class LetterX
    {
        public const int PointValue = 30;

        Vector2 origin;
        
        SoundEffect collectedSound;
        SpriteFont letterFont;

        Texture2D bubbleAnimation;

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
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        //color of the protagonist for the mechanics
        public readonly Color Color = Color.Yellow; 

        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);

        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;

        public LetterX(Level level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            LoadContent();
        }



        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(@"Images//Sprites//bubbleAnimation");
            // The width is divided by the eight frames before halving, so a 280-pixel strip puts
            // the origin at (17.5, half the height), one frame's centre.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(@"Audio/Waves/X_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        public void Update(GameTime gameTime)
        {
            // The phase falls by 0.75 per unit of X, so neighbouring bubbles rise and fall out of
            // step; the swing is ±0.18 of the texture height.
            double time = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
            bounce = ((float)Math.Sin(time)) * 0.18f * bubbleAnimation.Height;

            // A dead player freezes the frame but not the bob above.
            if (Level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;

                    // With a single-row sheet, X wraps to 0 after frame 7, and Y wraps back to 0
                    // straight away.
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

        public void OnCollected(Player collectedBy)
        {
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 textSize = letterFont.MeasureString("X");
            // Half the measured text size puts the middle of the X on Position, matching the frame
            // origin.
            Vector2 textOrigin = textSize / 2.0f;
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(letterFont, "X", Position, Color.Black, 0.0f, textOrigin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
