/*
 * Drives one collectible for a LevelGameThree through two phases. While idle, Update moves it
 * along a sine bounce and steps a five-cell sprite loop every 100 ms. OnCollected plays the sound
 * once, flips wasCollected and records the resting spot. From then on Update steps a faster pop
 * sheet that stops on its last cell, and Draw shows only that pop. Both phases are tinted with
 * popColor.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterDGameThree
    {
        #region Variables


        private const string soundFilename = "Audio/Waves/green_female";
        private Color popColor = new Color(36,121,42);
        /// <summary>
        /// Pivot for the idle sprite, set in LoadContent as half of one cell's width and height.
        /// </summary>
        private Vector2 origin;

        private SoundEffect collectedSound;

        private SpriteFont letterFont;
        public readonly Color Color = Color.Yellow;

        private Texture2D bubblePop;
        private Vector2 popPosition;
        /// <summary>
        /// Pivot for the pop sprite; for a 1950-pixel-wide pop sheet it is 1950 / 13 = 150, halved
        /// to 75.
        /// </summary>
        private Vector2 popOrigin;


        private const int PointValue = 10;


        private Texture2D bubbleAnimation;

        private Vector2 basePosition;
        private float bounce;

        private LevelGameThree level;
        public LevelGameThree Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            // Recomputed on every read, so callers always get the current bounced spot.
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        public Circle BoundingCircle
        {
            // Radius is a third of TileGameThree.Width; the circle is rebuilt on each access from
            // the current Position.
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }

        private Point frameSize = new Point(65,65);
        private Point currentFrame = new Point(0,0);
        Point sheetSize = new Point(5, 1);
        private int timeSinceLastFrame = 0;
        /// <summary>
        /// A frame advances only once more than 100 ms has built up, so the five cells loop in just
        /// over half a second.
        /// </summary>
        private int millisecondsPerFrame = 100;

        private bool wasCollected = false;
        #endregion


        #region Initialization

        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// One row of 13 cells of 150 by 150 pixels; only the X index ever advances.
        /// </summary>
        Point SheetSizePop = new Point(13, 1);


        /// <summary>
        /// Constructs a new LetterDGameThree.
        /// </summary>
        /// 
        public LetterDGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            // LoadContent reads Level.Content, so the level field must be set before this call.
            LoadContent();
        }

        /// <summary>
        /// Loads the textures, sound and font of this letter.
        /// </summary>

        public void LoadContent()
        {
            // Load animated texture.
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            // Load sound.
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        #endregion


        #region Update and Draw


        /// <summary>
        /// Bounces up and down in the air to entice players to collect them.
        /// </summary>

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
                // Sin gives a value from -1 to 1, scaled by 0.18 times the texture height; the X
                // term offsets the phase of letters at different columns.
                bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

                // Frame stepping pauses while the player is dead, but the bounce above still
                // updates.
                if (level.Player.IsAlive)
                {
                    // Advance the frame index, looping over the sheet.
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Keeping the remainder means a 116 ms tick leaves 16 ms toward the next
                        // frame instead of dropping it.
                        timeSinceLastFrame -= millisecondsPerFrame;

                        ++currentFrame.X;
                        // With sheetSize (5, 1), X runs 0 to 4; reaching 5 bumps Y to 1, which at
                        // once wraps back to row 0.
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // The pop location is refreshed at the end of each full loop and
                                // on collection.
                                popPosition = basePosition;
                            }
                        }
                    }
                }

            }
            else
            {
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;

                    // When the letter is collected, advance the pop animation.
                    ++currentFramePop.X;
                    // At over 25 ms per step, reaching cell 12 takes more than 300 ms; later steps
                    // keep it pinned there.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }

            }
         }


        /// <summary>
        /// Called when this letter is collected by the player.
        /// </summary>
        public void OnCollected(PlayerGameThree collectedBy)
        {
            // The guard stops a second collection from replaying the sound or moving the pop.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                // basePosition rather than Position, so the pop ignores whatever bounce phase the
                // letter was in.
                popPosition = basePosition;
            }
        }



        /// <summary>
        /// Draws animated letter.
        /// </summary>

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                // Calculate the source rectangle of the current frame.
                Rectangle source = new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y);

                // Idle source rectangles step 65 pixels right per frame, so cell 3 starts at x =
                // 195.
                spriteBatch.Draw(bubbleAnimation, Position, source, popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                Rectangle source = new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y);

                // popPosition is the unbounced spot, so the pop does not follow the last bounce
                // offset.
                spriteBatch.Draw(bubblePop, popPosition, source, popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
           }
        }

        #endregion
    }
}
