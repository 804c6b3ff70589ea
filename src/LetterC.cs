/*
 * A letter bubble that bobs on a sine wave, loops an eight-frame bubble sprite sheet while the
 * level's player is alive, and draws the letter C centered on it. The constructor stores the level
 * and calls LoadContent, which has to run before Update or Draw because both read the loaded
 * texture and font. Update sets the bounce offset that Position, BoundingCircle and Draw all read,
 * so each of them sees the value from the latest Update. OnCollected only plays the loaded sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterC
    {
        public const int PointValue = 30;
        /// <summary>
        /// Center of one frame in texture pixels, set in LoadContent; Draw uses it as the origin so
        /// Position marks the bubble's middle.
        /// </summary>
        private Vector2 origin;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubbleAnimation;
        private Vector2 basePosition;
        /// <summary>
        /// Vertical offset in pixels added to basePosition; only the Y of Position ever moves.
        /// </summary>
        private float bounce;

        private Level level;
        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }


        public Circle BoundingCircle
        {
            // The radius is a third of a tile, not the 35-pixel frame size, so a different
            // sprite keeps the same hit area.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        public readonly Color Color = Color.Yellow;

        /// <summary>
        /// The sheet holds 8 frames across and 1 down, each 35 by 35 pixels, and currentFrame
        /// advances once more than 275 ms have built up.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;


        public LetterC(Level level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The width is integer-divided by the 8 frames before halving, so a 280 by 35 sheet
            // gives an origin of (17.5, 17.5).
            origin = new Vector2(bubbleAnimation.Width / 8 / 2f, bubbleAnimation.Height / 2f);

            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/C_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

        }
        public void Update(GameTime gameTime)
        {
            //Bounce along a sine curve over time.
            //Include the X coordinate so that neighbouring gems 
            //bounce at a different phase.
            //Use TotalSeconds to ensure smooth consistent movement 

            double t = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
            // The amplitude is 18% of the texture height, so a 35-pixel sheet bobs up to 6.3
            // pixels either way; t grows by 3 per second, so one bob takes about 2.1 seconds.
            bounce = (float)Math.Sin(t) * 0.18f * bubbleAnimation.Height;

                // The frame animation stops while the player is dead, but the bounce keeps
                // running.
                if(level.Player.IsAlive)
                {
                    // Milliseconds is only the millisecond part of the step, so fractions are
                    // dropped; with 16 ms steps the total reaches 288 on the 18th step, one frame
                    // advances and 13 carries over.
                    this.timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (this.timeSinceLastFrame > millisecondsPerFrame)
                    {
                        this.timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        if (currentFrame.X >= this.sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= this.sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                            }
                        }
                    }
                }

        }
        public void OnCollected(Player collectedBy)
        {
            // No collected flag is kept, so each call plays the sound again.
            collectedSound.Play();
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Half the measured size of the letter is its origin, which centers it on the same
            // Position as the bubble.
            Vector2 stringSize = letterFont.MeasureString("C");
            Vector2 middle = stringSize / 2f;

            spriteBatch.Draw(bubbleAnimation, Position,
                new Rectangle(currentFrame.X * frameSize.X,
                    currentFrame.Y * frameSize.Y,
                    frameSize.X, frameSize.Y),
                Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(letterFont, "C", Position, Color.Black, 0, middle, 1f, 0, 0);
        }
    }
}
