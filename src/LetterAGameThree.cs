/*
 * Animates one collectible for a LevelGameThree. While uncollected it bobs on a sine wave and
 * cycles a five-cell sheet. After collection it switches to a thirteen-cell pop animation that
 * plays once and then holds its last cell. Update and Draw both branch on wasCollected, and
 * OnCollected is the only code that sets it; the pop is drawn at popPosition, the resting spot
 * without bounce.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterAGameThree
    {

        #region Variables



        private const string soundFilename = "Audio/Waves/yellow_female";
        private Color popColor = new Color(235,225,14);
        /// <summary>
        /// Centre of one sheet cell, used as the draw pivot so Position marks the sprite's middle
        /// rather than its top-left corner.
        /// </summary>
        private Vector2 origin;

        private SoundEffect collectedSound;

        private SpriteFont letterFont;
        public readonly Color Color = Color.Yellow;

        private Texture2D bubblePop;
        private Vector2 popPosition;
        private Vector2 popOrigin;


        private const int PointValue = 10;


        private Texture2D bubbleAnimation;

        private Vector2 basePosition;
        /// <summary>
        /// Vertical offset in pixels; recomputed each Update while uncollected and left frozen
        /// afterward.
        /// </summary>
        private float bounce;

        private LevelGameThree level;
        public LevelGameThree Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        public Circle BoundingCircle
        {
            // Centred on the bobbing Position with a radius of a third of a tile width, so the hit
            // area moves with the bounce.
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }

        private Point frameSize = new Point(65,65);
        private Point currentFrame = new Point(0,0);
        Point sheetSize = new Point(5, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 100;

        /// <summary>
        /// Nothing resets this, so once set the pop animation replaces the idle one for the rest of
        /// the object's life.
        /// </summary>
        private bool wasCollected = false;
        #endregion


        #region Initialization

        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        Point sheetSizePop = new Point(13, 1);


        /// <summary>
        /// Constructs a new LetterAGameThree.
        /// </summary>
        /// 
        public LetterAGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            // Assets load here, so Level and its Content must already be usable when a letter is
            // constructed.
            LoadContent();
        }

        /// <summary>
        /// Loads the textures, sound and font of this letter.
        /// </summary>

        public void LoadContent()
        {
            // Load animated texture.
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            // The division by sheetSize.X is integer division and yields the cell width: a
            // 325-pixel-wide sheet gives 325 / 5 = 65, then 65 / 2.0 = 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            // Load sound.
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            popOrigin = new Vector2(bubblePop.Width / sheetSizePop.X / 2.0f, bubblePop.Height / sheetSizePop.Y / 2.0f);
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
                // Amplitude is 18% of the texture height, so a 65-pixel-tall texture bobs about
                // 11.7 pixels either way. Position.X equals basePosition.X because bounce only
                // shifts Y.
                bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

                // The bounce keeps running when the player is dead; only the frame cycling pauses.
                if (level.Player.IsAlive)
                {
                    // Advance the frame index, looping over the sheet.
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Subtracting rather than zeroing carries leftover milliseconds into the
                        // next frame and keeps the average rate steady.
                        timeSinceLastFrame -= millisecondsPerFrame;

                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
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
                    // Clamping at index 12 instead of wrapping leaves the final pop cell on
                    // screen; Y never changes, so only the first row is read.
                    if (currentFramePop.X >= sheetSizePop.X)
                        currentFramePop.X = sheetSizePop.X - 1;
                }

            }
         }


        /// <summary>
        /// Called when this letter is collected by the player.
        /// </summary>
        public void OnCollected(PlayerGameThree collectedBy)
        {
            // Repeat calls do nothing, so the sound plays and popPosition is set at most once.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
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

                spriteBatch.Draw(bubbleAnimation, Position, source, popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                Rectangle source = new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y);

                // Drawn at the fixed popPosition, pivoting on popOrigin so the 150-pixel pop cell
                // is centred on the resting spot.
                spriteBatch.Draw(bubblePop, popPosition, source, popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
           }
        }

        #endregion
    }
}
