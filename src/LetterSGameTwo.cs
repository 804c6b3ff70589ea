using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// A floating bubble that shows the text "19" and plays its spoken sound when collected.
    /// </summary>
    class LetterSGameTwo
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
        
        private LevelGameTwo level;

        ///<summary >
        /// Gets the current level
        ///</summary>
        public LevelGameTwo Level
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
        /// The radius is a third of a tile. It is centred on the bounced Position, so
        /// the hit area moves with the bubble.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameTwo.Width / 3.0f); }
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
        
        public LetterSGameTwo(LevelGameTwo level, Vector2 position)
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

            collectedSound = Level.Content.Load<SoundEffect>(@"Audio/Waves/19_female");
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

            // The phase depends on X (-0.75 radians per pixel), so bubbles at different X
            // positions bob out of step. With a rate of 3, one full bob takes 2π/3, about 2.1
            // seconds.
            double t = gameTime.TotalGameTime.TotalSeconds * bounceRate + Position.X * bounceSync;
            // The amplitude is 18% of the texture height. Position is read above before bounce is
            // updated, so its Y part does not affect t; only X does.
            bounce = (float)Math.Sin(t) * bounceHight * bubbleAnimation.Height;

            // The frame animation pauses while the player is dead, but the bounce above keeps
            // moving.
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // The overshoot is subtracted rather than the timer being reset to zero, so
                    // leftover time carries into the next frame and the speed does not drift. With
                    // 8 frames at 275 ms, one loop takes 2.2 seconds.
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    // The frames advance across a row and wrap to the next row. With a 1-row
                    // sheet, Y always returns to 0.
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
        public void OnCollected(PlayerGameTwo collectedBy)
        {
            // Only the sound is played here. Scoring and removing the bubble, if any, happen in
            // the caller.
            collectedSound.Play();
        }

        ///<summary >
        /// draw the bubble and text inside the bubble
        ///</summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Half the measured size centres the text on Position, which is also the bubble's
            // centre.
            Vector2 stringSize = letterFont.MeasureString("19");
            Vector2 stringOrigin = stringSize / 2.0f;

            // Draws the bubble animation
            
            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0);

            // sets the number letter as black
            spriteBatch.DrawString(letterFont, "19", Position, Color.Black, 0.0f, stringOrigin, 1.0f, SpriteEffects.None, 0);

        }
        

    }

}
