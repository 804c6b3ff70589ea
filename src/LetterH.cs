using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Letter bubble that bounces and loops its sheet. Every collection plays its sound, and it has
    /// no pop.
    /// </summary>
    class LetterH
    {

        #region Variables




        private Vector2 origin;

        private SoundEffect collectedSound;

        private SpriteFont letterFont;
        public readonly Color Color = Color.Yellow;

        /// <summary>
        /// Public score value for this letter.
        /// </summary>
        public const int PointValue = 30;
        private Texture2D bubbleAnimation;

        private Vector2 basePosition;
        private float bounce;

        private Level level;
        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        public Circle BoundingCircle
        {
            // The circle follows the bounce because it is built from Position.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        private Point frameSize = new Point(35,35);
        private Point currentFrame = new Point(0,0);
        Point sheetSize = new Point(8, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 275;

        #endregion


        #region Initialization


        /// <summary>
        /// Constructs a new Letter.
        /// </summary>
        /// 
        public LetterH(Level level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            LoadContent();
        }

        /// <summary>
        /// Loads the texture, sound and font of this letter.
        /// </summary>

        public void LoadContent()
        {
            // Load animated texture.
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The divisor 8 duplicates sheetSize.X; change both together.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);

            // Load sound.
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/H_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        #endregion


        #region Update and Draw


        /// <summary>
        /// Bounces up and down in the air to entice players to collect them.
        /// </summary>

        public void Update(GameTime gameTime)
        {
            // Bounce control constants
            const float BounceHeight = 0.18f;
            const float BounceRate = 3.0f;
            const float BounceSync = -0.75f;
        
            // Bounce along a sine curve over time.
            // Include the X coordinate so that neighboring gems bounce in a nice wave pattern.            
            double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
            // Sine phase mixes time and X, so a row of letters moves in a wave.
            bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;
            
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // Uses a strict greater-than, so a frame advances only after more than 275 ms has
                // built up.
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        // Returns to the first row after the last, keeping the indices in range.
                        if (currentFrame.Y >= sheetSize.Y )
                            currentFrame.Y = 0;
                    }
                }
            }

         }


        /// <summary>
        /// Called when this letter is collected by the player.
        /// </summary>
        public void OnCollected(Player collectedBy)
        {
            // The level calls this once, when the letter is taken in turn, and then removes it.
            collectedSound.Play();
        }



        /// <summary>
        /// Draws animated letter.
        /// </summary>

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 stringSize = letterFont.MeasureString("H");
            // Half the measured text size centres the glyph on the bubble.
            Vector2 stringOrigin = stringSize / 2.0f;

            // Calculate the source rectangle of the current frame.
            Rectangle source = new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y);

            spriteBatch.Draw(bubbleAnimation, Position, source, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            // Black text drawn after the bubble, on top of it.
            spriteBatch.DrawString(letterFont, "H", Position, Color.Black, 0.0f, stringOrigin, 1.0f, SpriteEffects.None, 0.0f);
        }

        #endregion
    }
}
