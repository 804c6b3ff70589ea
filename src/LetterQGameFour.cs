using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A bubble target that bounces in place until collected. After that it plays a pop animation
    /// at popPosition instead.
    /// </summary>
    class LetterQGameFour
    {
        const string soundFilename = "Audio/Waves/oval_female";
        const string textureFilename = "Images//Sprites//gameOval";
        const int PointValue = 10;

        Color popColor = Color.Maroon;
        public readonly Color Color = Color.Yellow;
        Vector2 origin;

        SoundEffect collectedSound;
        SpriteFont letterFont;

        /// <summary>
        /// Idle sheet: 5 frames of 65 by 65 in one row, 100 ms each.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        bool wasCollected = false;

        Texture2D bubblePop;
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        Vector2 popPosition;
        /// <summary>
        /// Pop sheet: 13 frames of 150 by 150 at 25 ms each, about 325 ms in total.
        /// </summary>
        int millisecondsPerFramePop = 25;
        Vector2 popOrigin;
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        /// <summary>
        /// Gets the level this game object is a part of.
        /// </summary>
        public LevelGameFour Level
        {
            get { return level; }
        }
        LevelGameFour level;

        /// <summary>
        /// Gets the current position of this game object in world space.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                // Only Y bounces; X always equals basePosition.X.
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        Vector2 basePosition;
        private Texture2D bubbleAnimation;

        float bounce;

        /// <summary>
        /// Gets a circle which bounds this game object in world space.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                // The radius is fixed and does not follow the texture size.
                return new Circle(Position, TileGameFour.Width / 3.0f);
            }
        }

        /// <summary>
        /// Constructs a new gem.
        /// </summary>
        public LetterQGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        /// <summary>
        /// Loads the gem texture and collected sound.
        /// </summary>
        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Integer division finds the frame width before halving. A 325-pixel-wide sheet gives
            // 325 / 5 = 65, then an origin X of 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        /// <summary>
        /// Bounces up and down in the air to entice players to collect them.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Bounce control constants
            const float BounceHeight = 0.18f;
            const float BounceRate = 3.0f;
            const float BounceSync = -0.75f;

            if (!wasCollected)
            {
                // Bounce along a sine curve over time.
                // Include the X coordinate so that neighboring gems bounce in a nice wave pattern.            
                double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
                // The amplitude is 18% of the texture height; a 65-pixel-tall sheet gives about
                // 11.7 pixels each way.
                bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

                // The idle frames freeze while the player is dead, but the bounce goes on.
                if (level.Player.IsAlive == true)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Subtracting instead of zeroing keeps leftover time, so frames average
                        // 100 ms.
                        timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // popPosition is refreshed when the sheet wraps back to the first
                                // frame, and on collection. It uses basePosition, so the pop appears at the
                                // unbounced spot.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // After collection, the bounce and idle frames stop and only the pop frame
                // advances.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        /// <summary>
        /// Called when this gem has been collected by a player and removed from the level.
        /// </summary>
        /// <param name="collectedBy">
        /// The player who collected this gem. Although currently not used, this parameter would be
        /// useful for creating special powerup gems. For example, a gem could make the player invincible.
        /// </param>
        public void OnCollected(PlayerGameFour collectedBy)
        {
            // Repeated calls play the sound only once.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;
            }
        }

        /// <summary>
        /// Draws a gem in the appropriate color.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                spriteBatch.Draw(
                                    bubbleAnimation,
                                    Position,
                                    new Rectangle(currentFrame.X * frameSize.X,
                                                    currentFrame.Y * frameSize.Y,
                                                    frameSize.X,
                                                    frameSize.Y),
                                                    popColor,
                                                    0,
                                                    origin,
                                                    1.0f,
                                                    SpriteEffects.None,
                                                    0.0f
                                );
            }
            else
            {
                spriteBatch.Draw(
                            bubblePop,
                            popPosition,
                            new Rectangle(currentFramePop.X * FrameSizePop.X,
                                currentFramePop.Y * FrameSizePop.Y,
                                FrameSizePop.X,
                                FrameSizePop.Y),
                            popColor,
                            0,
                            popOrigin,
                            1.0f,
                            SpriteEffects.None,
                            0.0f
                        );
            }
        }
    }
}
