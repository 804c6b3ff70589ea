using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
    /// <summary>
    /// A sprite that letter the player must collect.
    /// </summary>
    class LetterU
    {
        public Level Level
        {
            get { return level; }
        }
        Level level;
        public const int PointValue = 30;
        public readonly Color Color = Color.Yellow;

        // How many pixels per frame the sprite animates. (first color of rainbow: red)
        Point frameSize = new Point(35, 35);

        // current frame of animation.
        Point currentFrame = new Point(0, 0);
        //size of the sprite sheet
        Point sheetSize = new Point(8, 1);   // vertical scrolling bubble animation

        // amount of time spent on 1 frame of animation
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;

        // The bubble-bobbing image of the sprite that bounces up and down.
        Vector2 origin;
        Texture2D bubbleAnimation;

        // The position of the Gem in world space.
        Vector2 basePosition;

        float bounce;

        // Sound that is played when a gem is collected.
        SoundEffect collectedSound;

        // Font to be drawn on top of the letter
        SpriteFont letterFont;

        /// <summary>
        /// Gets the current position of this Letter in world space.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                // Only the drawn and hit-tested position bobs. basePosition never changes, so the
                // bounce cannot drift over time.
                return basePosition + new Vector2(0.0f, bounce);
            }
        }

        /// <summary>
        /// Gets a circle which bounds this U in world space.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, Tile.Width / 3.0f);
            }
        }

        /// <summary>
        /// Constructs a U.
        /// </summary>
        /// <param name="level">The level the U is in.</param>
        /// <param name="position">The centre of its tile, in world pixels.</param>
        public LetterU(Level level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // Content is loaded in the constructor, so the level's content manager must be ready
            // before letters are placed.
            LoadContent();
        }

        /// <summary>
        /// Load the gem's texture, bounding-circle, and collected sound.
        /// </summary>
        public void LoadContent()
        {
            // The sheet holds 8 frames of 35×35 side by side, matching sheetSize and frameSize
            // below.
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");

            // Calculate the correct origin for the gem's spinning animation.
            origin = new Vector2((bubbleAnimation.Width / 8) / 2.0f, bubbleAnimation.Height / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/U_female");

            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        /// <summary>
        /// Bounces up and down in the air to entice players to collect them.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Bounce control constants
            const float BounceHeight = 0.18f;

            // Bounce along a sine curve over time.
            // Include the X coordinate so that neighboring gems bounce in a nice wave pattern.             
            double t = gameTime.TotalGameTime.TotalSeconds * 3f + Position.X *  -0.75f;
            // The amplitude scales with the texture height. For example, a height of 35 swings
            // about ±6.3 pixels. The −0.75 X term shifts the phase so that neighbours form a wave.
            bounce = (float)System.Math.Sin(t) * BounceHeight * bubbleAnimation.Height;


            // if player still alive and game not over yet
            if (Level.Player.IsAlive)
            {
                // create the animation of the sprite
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // Subtracting the frame length instead of zeroing it carries the leftover time
                // forward. At 275 ms × 8 frames, a loop takes about 2.2 s.
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    // Frames advance left to right and then wrap to the next row. With a single
                    // row, Y always returns to 0.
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

        /// <summary>
        /// Called when this U has been collected.
        /// </summary>
        /// <param name="collectedBy">
        /// The player who collected this U.
        /// </param>
        public void OnCollected(Player collectedBy)
        {
            collectedSound.Play();
        }

        /// <summary>
        /// Draws a U in the appropriate color.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // calculate the origin and middle of the letter's font
            Vector2 letterSize = letterFont.MeasureString("U");
            // Drawing the text with its own centre as origin centres the letter on the same point
            // as the bubble frame.
            Vector2 letterMid = letterSize / 2.0f;

            // The bubble is drawn first so that the letter drawn after it appears on top.
            spriteBatch.Draw(bubbleAnimation, Position,  
                new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y,
                         frameSize.X, frameSize.Y), Color.White,
                            0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            // draw the letter over the red bubble
            spriteBatch.DrawString(letterFont, "U", Position, Color.Black,
                0.0f, letterMid, 1.0f, SpriteEffects.None, 0.0f);

        }
    }
}
