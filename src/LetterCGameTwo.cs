#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Flash_Cards
{
    /// <summary>
    /// A collectable bubble that bobs on a sine wave, cycles its bubble frames while the player
    /// lives, and plays its sound when collected.
    /// </summary>
    class LetterCGameTwo
    {
        #region Fields and Properties

        public const int PointValue = 30;
        public readonly Color Color = Color.Yellow;
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;

        // References to level object and audio assets.
        Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;
        Texture2D bubbleAnimation;

        public LevelGameTwo Level
        {
            get { return level; }
        }
        
        LevelGameTwo level;

        /// <summary>
        /// Gets the current position of this letter in world space.
        /// </summary>
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }
        Vector2 basePosition;

        // Bouncing state
        float bounce;

        /// <summary>
        /// Gets a circle which bounds this letter in world space.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameTwo.Width / 3.0f); }
        }
        #endregion

        #region Initialization        


        /// <summary>
        /// Constructs a new letter bubble.
        /// </summary>
        public LetterCGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;          
            this.basePosition = position;

            LoadContent();
        }

        /// <summary>
        /// Loads the bubble texture, font and collected sound.
        /// </summary>
        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(@"Images//Sprites//bubbleAnimation");
            // Centre of one of the 8 frames. Width / 8 is integer division, so a 280-pixel sheet
            // gives x = 17.5; Position therefore marks the bubble's centre.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(@"Audio/Waves/3_female");
            letterFont = Level.Content.Load<SpriteFont>(@"Fonts/Letter");
        }

        #endregion
        #region Update and Draw

        /// <summary>
        /// Bounces the letter up and down, and animates the bubble.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Bounce changes only Y, so Position.X is the fixed base X and each bubble keeps its
            // own phase. One bob takes about 2.1 s and swings 18% of the sheet height either way.
            double t = gameTime.TotalGameTime.TotalSeconds * 3.0f + (Position.X * -0.75f);

            // Bounce along a sine curve over time.
            // Include the X coordinate so that neighboring letters bounce in sequence.
            bounce = (float)Math.Sin(t) * 0.18f * bubbleAnimation.Height;          

            // The frame animation freezes while the player is dead, but the bob keeps going.
            if (Level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // Subtracting keeps the leftover time for the next frame. At most one frame
                // advances per update, and exactly 275 ms does not advance yet.
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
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

        /// <summary>
        /// Called when this letter has been collected by a player and removed from the level.
        /// </summary>
        /// <param name="collectedBy">
        /// The player who collected this letter.
        /// </param>
        public void OnCollected(PlayerGameTwo collectedBy)
        {
            collectedSound.Play();
        }

        /// <summary> 
        /// Draws the bubble with its text.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Using half the text size as origin centres the label on the same point as the bubble
            // frame.
            Vector2 size = letterFont.MeasureString("3");
            Vector2 halfSize = size / 2;

            // Bubble first, text second, so the text shows on top when the batch draws in call
            // order.
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, 
                currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, 
                SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(letterFont, "3", Position, Color.Black, 0f, halfSize, 1f, 
                   SpriteEffects.None, 0f);
        }

        #endregion    
    }
}
