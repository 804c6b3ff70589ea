/*
 * Handles one octagon collectible for a LevelGameFour: it bounces and loops a five-cell sheet
 * until collected, then plays a one-shot thirteen-cell pop. The constructor stores the level and
 * position and immediately loads the texture, sound, font and pop sheet. Update advances whichever
 * animation matches wasCollected, OnCollected switches phases and plays the sound, and Draw
 * chooses the texture, frame and position from the same flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterJGameFour
    {

        #region Variables



        private const string soundFilename = "Audio/Waves/octagon_female";
        /// <summary>
        /// Idle sprite sheet path, read once in LoadContent.
        /// </summary>
        private const string textureFilename = "Images//Sprites//gameOctagon";
        /// <summary>
        /// Tint applied to both the idle and the pop sprite in Draw.
        /// </summary>
        private Color popColor = Color.ForestGreen;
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
        private float bounce;

        private LevelGameFour level;
        public LevelGameFour Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        public Circle BoundingCircle
        {
            // Hit circle follows the bounced position with a radius of TileGameFour.Width / 3.
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        private Point frameSize = new Point(65,65);
        private Point currentFrame = new Point(0,0);
        Point sheetSize = new Point(5, 1);
        private int timeSinceLastFrame = 0;
        /// <summary>
        /// Strictly more than 100 ms must pass per frame, since the test below uses a greater-than
        /// comparison.
        /// </summary>
        private int millisecondsPerFrame = 100;

        /// <summary>
        /// Single switch between the idle phase and the pop phase; only OnCollected sets it.
        /// </summary>
        private bool wasCollected = false;
        #endregion


        #region Initialization

        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// The pop sheet is a single row of 13 cells, matching the 150-pixel FrameSizePop.
        /// </summary>
        Point SheetSizePop = new Point(13, 1);


        /// <summary>
        /// Constructs a new LetterJGameFour.
        /// </summary>
        /// 
        public LetterJGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            // Called from the constructor, so every instance loads its assets through the level's
            // content manager when it is created.
            LoadContent();
        }

        /// <summary>
        /// Loads the textures, sound and font of this letter.
        /// </summary>

        public void LoadContent()
        {
            // Load animated texture.
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Cell width comes from integer division before halving: 325 / 5 = 65, then 65 / 2.0 =
            // 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            // Load sound.
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // Same halving for the pop sheet, centring the pivot within one of its 13 cells.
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
                // bounce is the Y offset Position adds, up to 0.18 of the texture height above or
                // below basePosition.
                bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

                // Only the frame loop waits on a living player; the bobbing continues regardless.
                if (level.Player.IsAlive)
                {
                    // Advance the frame index, looping over the sheet.
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // The excess stays in the counter, so uneven frame times still average one
                        // cell per 100 ms.
                        timeSinceLastFrame -= millisecondsPerFrame;

                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // popPosition is recorded when the sheet wraps and on
                                // collection.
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
                    // The index sticks at 12 instead of wrapping, so the pop ends on its last cell
                    // and holds there.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }

            }
         }


        /// <summary>
        /// Called when this letter is collected by the player.
        /// </summary>
        public void OnCollected(PlayerGameFour collectedBy)
        {
            // Calling again after collection changes nothing, so the sound cannot play twice.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                // The pop starts at the resting spot and stays there, since Update no longer moves
                // it.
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

                // Source x is currentFrame.X times 65, so frame 4 reads from x = 260.
                spriteBatch.Draw(bubbleAnimation, Position, source, popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                Rectangle source = new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y);

                // The pop source rectangle moves 150 pixels right per cell, so the held final cell
                // starts at x = 1800.
                spriteBatch.Draw(bubblePop, popPosition, source, popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
           }
        }

        #endregion
    }
}
