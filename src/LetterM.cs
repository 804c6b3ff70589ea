using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A letter bubble for the letter round. The letter M is drawn over an animated bubble, with no
    /// pop after collection.
    /// </summary>
    class LetterM
    {
        public readonly Color Color = Color.Yellow;

        Vector2 origin;
        
        public const int PointValue = 30;

        // The sound that is played when a gem is collected
        SoundEffect collectedSound;
        // Font on the display
        SpriteFont letterFont;
        // Animation representing the gem
        Texture2D bubbleAnimation;
        /// <summary>
        /// A 35x35 cell on an 8x1 sheet, so the texture is expected to be 280 pixels wide.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);
        // The amount of elapsed time since the last frame
        int timeSinceLastFrame = 0;
        // The amount of time in milliseconds to wait
        // before displaying each frame of the animation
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
            // The radius is a third of a tile, and the circle moves with the bounce.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        public LetterM(Level level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            // Content is loaded at construction, so Level.Content must be ready before the bubble
            // is created.
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The 8 here must match sheetSize.X. For example, 280 / 8 / 2 = 17 by integer
            // division.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2,
                                         bubbleAnimation.Height / 2);

            // Load the collected sound
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/M_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

        }

        public void Update(GameTime gameTime)
        {
            // Bounce control constants
            const float BounceHeight = 0.18f;
            const float BounceRate = 3.0f;
            const float BounceSync = -0.75f;

            // Bounce along a sine curve over time.
            // Include the X coordinate so that neighboring gems bounce in a nice wave pattern.                
            double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
            // The amplitude is 18% of the texture height. For example, a height of 35 gives about
            // ±6.3 pixels.
            bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

            // Stop animating if the level is finished
            if (level.Player.IsAlive)
            {
                // Process an elapsed amount of time      
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                // Advance the frame if we have elapsed enough time
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // Subtracting keeps the leftover time, so 300 ms becomes 25 and frame timing
                    // does not drift.
                    timeSinceLastFrame -= millisecondsPerFrame;

                    // Move the animated gem to the next frame
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        // Move to the first frame
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        if (currentFrame.Y >= sheetSize.Y)
                        {
                            // Start at the first frame
                            currentFrame.Y = 0;
                        }
                    }
                }
            }
        }


        public void OnCollected(Player collectedBy)
        {
            // There is no collected flag here, so every call plays the sound again.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
           
            // Draw the animated gem
            spriteBatch.Draw(bubbleAnimation, Position,
                new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y,
                                          frameSize.X, frameSize.Y), Color.White,
                0.0f, origin, 1.0f, SpriteEffects.None, 0);


            Vector2 measure = letterFont.MeasureString("M");
            // Centring the text on half its measured size puts the letter on the bubble's centre
            // as it bounces.
            Vector2 letterOrigin = measure / 2.0f;

            spriteBatch.DrawString(letterFont, "M", Position,
                                 Color.Black, 0.0f, letterOrigin, 1.0f, SpriteEffects.None, 0);
        }

       





    }
}
