using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Collectable bubble labelled "5". It bobs on a sine wave, cycles an 8-frame sheet and plays a
    /// spoken sound when collected.
    /// </summary>
    class LetterEGameTwo
    {
        public const int PointValue = 30;

        //center of texture
        Vector2 origin;

        SoundEffect collectedSound;
        SpriteFont letterFont;
        //animation
        Texture2D bubbleAnimation;

        //size of single frames
        Point frameSize = new Point(35, 35);
        //stores current frame
        Point currentFrame = new Point(0, 0);
        //how many frames are available
        Point sheetSize = new Point(8, 1);
        //time since last frame was shown
        int timeSinceLastFrame = 0;
        //speed between frames
        int millisecondsPerFrame = 275;

        //color block on image
        public readonly Color Color = Color.Yellow;

        //bounce control
        const float BounceHeight = 0.18f;
        const float BounceRate = 3.0f;
        /// <summary>
        /// Phase shift per pixel of X, so bubbles at different X bob out of step. Four pixels apart
        /// shifts the wave by 3 radians. Position.X equals basePosition.X, because bounce is
        /// vertical only.
        /// </summary>
        const float BounceSync = -0.75f;

        //position of letter
        Vector2 basePosition;

        //updated by the offset Y value over the update method plus the levels variable
        float bounce;
        //get level from calling this base position
        LevelGameTwo level;
        //base position plus how much it bounces per update
        public LevelGameTwo Level
        {
            get { return level; }
        }

        //in each update, read the total game time in seconds, + position based on magic make a number based on sine wave, scale that by bubbe animation height to find how much the bounce varies 
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        //radius is a third of a tile
        public Circle BoundingCircle
        {
            // Rebuilt from the bounced Position on each read, so collisions follow the bob.
            get { return new Circle(Position, TileGameTwo.Width / 3.0f); }
        }

        public LetterEGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // Content loads in the constructor, so level.Content must be usable before a bubble is
            // created.
            LoadContent();
        }

        /// <summary>
        /// The origin is the centre of one frame. Width / 8 is integer division, so a 280x35 sheet
        /// gives (17.5, 17.5).
        /// </summary>
        public void LoadContent()
        {

            //load animated bubble
            bubbleAnimation = level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");

            //find center x and divide by frames done in x, find y and divide by frames in y
            origin = new Vector2(bubbleAnimation.Width / 8 / 2f, bubbleAnimation.Height / 2f);

            //load collected noise
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/5_female");


            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        //update the offset Y value over the update method plus the levels variable
        public void Update(GameTime gameTime)
        {
            //read total game time in seconds, + position based on magic, to make a number based on a sine wave scale that by bubble animations to find how much
            double time = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
            // Amplitude is 0.18 of the sheet height, about 6.3 pixels for a 35-high sheet. A rate
            // of 3 makes one cycle about 2.1 s. This runs before the alive check, so bubbles keep
            // bobbing while the frame animation stops.
            bounce = (float)Math.Sin(time) * BounceHeight * bubbleAnimation.Height;

            //if player is not alive, do nothing
            if (Level.Player.IsAlive == false)
                return;

            //update with sign method
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

            //ok with delay, move to next frame in x
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                //reset timeSinceLastFrame variable
                timeSinceLastFrame -= millisecondsPerFrame;

                //if currentFrame in x is greater than number of images, go to next frame in y
                if (++currentFrame.X >= sheetSize.X)
                {
                    
                    // Wraps after the 8th frame. The subtraction above keeps the leftover time, so
                    // frames don't drift. At most one frame advances per update, even after a long
                    // gap.
                    currentFrame.X = 0;
                    
                    //move to next sheet in y
                    if (++currentFrame.Y >= sheetSize.Y)
                    {
                        // With a one-row sheet, Y always returns to 0.
                        currentFrame.Y = 0;
                    }
                }
            }
        }

        //plays collected sound
        public void OnCollected(PlayerGameTwo collectedBy)
        {
            // Plays on every call. Nothing here stops a repeat if collection is reported more than
            // once.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //draw "5" over sprite
            Vector2 textSize = letterFont.MeasureString("5");
            // Half the measured size of "5" centres the digit on Position, the same point the
            // bubble frame is centred on.
            Vector2 textOrigin = textSize / 2;

            //animations based on cropping related to origin, draw to position: magic inputs, color white not to interfere with image colors
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0);

            spriteBatch.DrawString(letterFont, "5", Position, Color.Black, 0.0f, textOrigin, 1.0f, SpriteEffects.None, 0);
        }
    }
}
