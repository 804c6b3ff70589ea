using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Letter bubble that bounces and loops its sheet. It has no collected state, so collecting it
    /// only plays the sound.
    /// </summary>
    class LetterY
    {

        #region Variables



        private Vector2 origin;

        private SoundEffect collectedSound;

        private SpriteFont letterFont;
        public readonly Color Color = Color.Yellow;

        /// <summary>
        /// Public so callers can read the score this letter is worth.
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
            // Collision uses the bounced Position, so the hit area moves with the bubble.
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
        public LetterY(Level level, Vector2 position)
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
            // The 8 here must match sheetSize.X, or the origin drifts off the frame centre.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);

            // Load sound.
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/Y_female");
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
            // The amplitude is 18% of the texture height.
            bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;
            
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // The loop runs at one frame every 275 ms, with the remainder carried over.
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        // Wraps both indices so the source rectangle stays within the 8×1 sheet.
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
            // Has no guard, so every call plays the sound again.
            collectedSound.Play();
        }



        /// <summary>
        /// Draws animated letter.
        /// </summary>

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 stringSize = letterFont.MeasureString("Y");
            // Centring the text on Position places the letter in the middle of the bubble.
            Vector2 stringOrigin = stringSize / 2.0f;

            // Calculate the source rectangle of the current frame.
            Rectangle source = new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y);

            spriteBatch.Draw(bubbleAnimation, Position, source, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            // The letter is drawn after the bubble so it appears on top.
            spriteBatch.DrawString(letterFont, "Y", Position, Color.Black, 0.0f, stringOrigin, 1.0f, SpriteEffects.None, 0.0f);
        }

        #endregion
    }
}
