using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// A floating bubble that shows the letter Q and plays its spoken sound when collected.
    /// </summary>
    class LetterQ
    {
        public const int PointValue = 30;

        ///<summary >
        // Origin of the letter
        ///</summary>
        private Vector2 origin;
        ///<summary >
        /// Sound that plays when the letter is collected
        ///</summary>
        private SoundEffect collectedSound;

        ///<summary >
        /// Font to draw the letter
        ///</summary>
        private SpriteFont letterFont;

        ///<summary >
        /// Spritemap representing the letter
        ///</summary>
        private Texture2D bubbleAnimation;

        ///<summary >
        /// base position of the letter
        ///</summary>
        private Vector2 basePosition;
        
        ///<summary >
        /// Variable representing the current height
        ///</summary>
        
        private float bounce;

        ///<summary >
        /// The level the letter is part of
        ///</summary>
        
        private Level level;

        ///<summary >
        /// Gets the current level
        ///</summary>
        public Level Level
        {
            get { return level; }
        }
        /// <summary>
        /// The drawn and hit-tested position is the fixed base position moved vertically by the
        /// current bounce offset.
        /// </summary>
        public Vector2 Position
        {
            get { return basePosition + new Vector2( 0.0f, bounce); }

        }

        /// <summary>
        /// The radius is a third of a tile, centred on the bounced Position so the hit
        /// area follows the bob.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        public readonly Color Color = Color.Yellow;

        ///<summary>
        /// Size of one frame of the bubble
        ///</summary>
        private Point frameSize = new Point(35, 35);

        ///<summary>
        /// Current frame of the bubble
        ///</summary>
        private Point currentFrame = new Point(0, 0);

        ///<summary>
        /// Size of the entire sprite sheet of the bubble
        ///</summary>
        private Point sheetSize = new Point(8, 1);
        ///<summary>
        /// Time in milliseconds that has elapsed since the last frame in bubbleanimation was changed
        ///</summary>
        private int timeSinceLastFrame = 0;
        ///<summary>
        /// Time in milliseconds the bubbleAnimation frame will be drawn
        ///</summary>
        private int millisecondsPerFrame = 275;

        ///<summary >
        /// Creates a letter positioned at the given position
        ///</summary>
        
        public LetterQ(Level level, Vector2 position)
        {
            // The level must be stored before LoadContent runs, because LoadContent reads
            // Level.Content.
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        ///<summary >
        /// called when the level is made
        /// loads content audio/fonts
        ///</summary>
        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(@"Images//Sprites//bubbleAnimation");
            // The origin is the centre of one frame: half of one eighth of the texture width,
            // since the sheet holds 8 frames in a row, and half the height.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>(@"Audio/Waves/Q_female");
            letterFont = Level.Content.Load<SpriteFont>(@"Fonts/Letter");
        }

        ///<summary >
        /// Update the bounce of the current letter and change the frame of the bubble
        ///</summary>
        public void Update(GameTime gameTime)
        {
            const float bounceHight = 0.18f;
            const float bounceRate = 3.0f;
            const float bounceSync = -0.75f;

            // The X-based term (-0.75 radians per pixel) puts bubbles at different X positions out
            // of step. A rate of 3 gives one bob about every 2.1 seconds.
            double t = gameTime.TotalGameTime.TotalSeconds * bounceRate + Position.X * bounceSync;
            // The amplitude is 18% of the texture height. Position's Y part does not feed into t;
            // only X does.
            bounce = (float)Math.Sin(t) * bounceHight * bubbleAnimation.Height;

            // The frame animation stops while the player is dead, but the bounce continues.
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // The overshoot is kept instead of the timer being zeroed, so frame timing
                    // does not drift. With 8 frames at 275 ms, one loop takes 2.2 seconds.
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    // The frame wraps across the row and then down. With a 1-row sheet, Y always
                    // returns to 0.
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
            
        ///<summary >
        /// Gets called when the player picks up the letter
        ///</summary>
        ///<param name="collectedBy">
        /// The player that collected the letter
        ///</param>
        public void OnCollected(Player collectedBy)
        {
            // Each call plays the sound again. There is no collected flag in this class.
            collectedSound.Play();
        }

        ///<summary >
        /// draw the bubble and text inside the bubble
        ///</summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Half the measured size centres the letter on Position, the same point the bubble is
            // centred on.
            Vector2 stringSize = letterFont.MeasureString("Q");
            Vector2 stringOrigin = stringSize / 2.0f;

            // Draws the bubble animation
            
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0);

            // sets the letter as black
            spriteBatch.DrawString(letterFont, "Q", Position, Color.Black, 0.0f, stringOrigin, 1.0f, SpriteEffects.None, 0);

        }
        

    }

}
