using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// One bubble in the colour round. It bounces while live and, once collected, shows a pop
    /// animation tinted with popColor.
    /// </summary>
    class LetterCGameThree
    {
        public readonly Color Color = Color.Yellow;
        /// <summary>
        /// The voice clip played when the player touches this bubble.
        /// </summary>
        const string soundFilename = "Audio/Waves/blue_female";
        const int PointValue = 10;

        Vector2 origin;

        // The sound that is played when a gem is collected
        SoundEffect collectedSound;
        // Font on the display
        SpriteFont letterFont;
        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;
        // Animation representing the gem
        Texture2D bubbleAnimation;
        /// <summary>
        /// A 65x65 cell on a 5x1 sheet, so the live texture is expected to be 325 pixels wide.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        // The amount of elapsed time since the last frame
        int timeSinceLastFrame = 0;
        // The amount of time in milliseconds to wait
        // before displaying each frame of the animation
        int millisecondsPerFrame = 100;

        Vector2 basePosition;
        float bounce;

        LevelGameThree level;
        public LevelGameThree Level
        {
            get { return level; }
        }
        public Vector2 Position
        {
            // Only the vertical offset from the bounce is applied, so the bubble never drifts
            // sideways.
            get { return basePosition + new Vector2(0, bounce);  }
        }
        public Circle BoundingCircle
        {
            // The radius is 64 / 3, about 21.3 pixels, and the circle moves with the bounce.
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }
        bool wasCollected = false;

        /// <summary>
        /// This tint is used for both the live bubble and the pop, so the burst matches the
        /// bubble's colour.
        /// </summary>
        Color popColor = new Color(19, 13, 198);
        int timeSinceLastFramePop=0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// 13 frames of 150x150 at 25 ms each play the whole burst in about 325 ms.
        /// </summary>
        Point SheetSizePop = new Point(13, 1);


        public LetterCGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            // Content is loaded at construction, so Level.Content must be ready before the bubble
            // is created.
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            // Integer division gives the centre of one cell. For example, 325 / 5 / 2 = 32.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2,
                                         bubbleAnimation.Height / sheetSize.Y / 2);

            // Load the collected sound
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // This is the centre of one pop cell. For example, a 1950-pixel sheet gives 1950 / 13
            // / 2 = 75.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2,
                                         bubblePop.Height / SheetSizePop.Y / 2);
        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Bounce control constants
                const float BounceHeight = 0.18f;
                const float BounceRate = 3.0f;
                const float BounceSync = -0.75f;

                // Bounce along a sine curve over time.
                // Include the X coordinate so that neighboring gems bounce in a nice wave pattern.                
                double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
                // The amplitude is 18% of the texture height. For example, a height of 65 gives
                // about ±11.7 pixels.
                bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

                // Stop animating if the level is finished
                if (level.Player.IsAlive)
                {
                    // Process an elapsed amount of time      
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                    // Advance the frame if we have elapsed enough time
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Subtracting keeps the leftover time, so 130 ms becomes 30 and frame
                        // timing does not drift.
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
                                // The pop position is refreshed when the 5-frame cycle wraps,
                                // about every 500 ms, and on collection.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // After collection the bubble stops bouncing and only the pop frames advance.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                    
                }
            }
        }


        public void OnCollected(PlayerGameThree collectedBy)
        {
            // The guard plays the sound once even if touch is reported on several updates.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;

            }

            
        
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
           // Live bubbles are drawn at the bouncing Position. The pop is drawn at the stored
           // popPosition.
           if (!wasCollected)
            { 

            // Draw the animated gem
            spriteBatch.Draw(bubbleAnimation, Position,
                new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y,
                                          frameSize.X, frameSize.Y), popColor,
                0.0f, origin,  1.0f, SpriteEffects.None, 0);



            }
           else
           {
               spriteBatch.Draw(bubblePop, popPosition,
                new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y,
                                          FrameSizePop.X, FrameSizePop.Y), popColor,
                0.0f, popOrigin,  1.0f, SpriteEffects.None, 0);

           }
        }





    }
}
