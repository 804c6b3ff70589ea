/*
 * Shows a bubble sprite that bobs up and down around a fixed base position and plays an
 * eight-frame animation with the text "16" centred on it. The constructor stores the level, then
 * loads the texture, sound and font through the level's content manager, so Level must already be
 * usable when the object is built. Update recomputes the bob every call but advances the animation
 * frame only while the level's player is alive. Draw renders the current frame and the label at
 * the bobbing Position. OnCollected plays the pickup clip.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Flash_Cards
{
    class LetterPGameTwo
    {
        private Vector2 origin;
        /// <summary>
        /// The sheet holds 8 frames of 35x35 pixels in a single row, and Update cycles currentFrame
        /// across it every 275 ms.
        /// </summary>
        private Point frameSize = new Point(35, 35);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(8, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 275;

        public LevelGameTwo Level
        {
            get { return level; }
        }
        LevelGameTwo level;

        public const int PointValue = 30;
        public readonly Color Color = Color.Yellow;
        private Texture2D bubbleAnimation;

        private SoundEffect collectedSound;

        private SpriteFont letterFont;

        public Vector2 Position
        {
            get
            {
                // The bob only shifts Y, so X always equals the base X, which Update relies on for
                // its phase.
                return basePosition + new Vector2(0f, bounce);
            }
        }
        private Vector2 basePosition;

        public Circle BoundingCircle
        {
            get
            {
                // The radius is a third of a tile width, centred on the bobbing position, so the
                // hit area moves with the bob.
                return new Circle(Position, TileGameTwo.Width / 3.0f);
            }
        }

        float bounce;

        public LetterPGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");

            // This is the centre of one frame: the texture width is divided by the 8 columns
            // (integer division) and then halved. For example, a 280x35 sheet gives (17.5, 17.5),
            // so Draw centres the frame on Position.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/16_female");

            letterFont = Level.Content.Load<SpriteFont>
                      ("Fonts/Letter");

        }

        public void Update(GameTime gameTime)
        {
            // The phase depends on X, so bubbles at different columns bob out of step. The
            // amplitude is 18% of the sheet height, e.g. about ±6.3 px for a 35 px sheet, at 3
            // radians per second.
            double time = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
            bounce = (float)Math.Sin(time) * 0.18f * bubbleAnimation.Height;

            if(Level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // Subtracting instead of zeroing carries the leftover time into the next
                    // frame. At most one frame is advanced per call, and after frame 7 the index
                    // wraps to 0.
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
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

        public void OnCollected(PlayerGameTwo collectedBy)
        {
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The label is measured on every draw and drawn with half its size as its origin,
            // which centres it on the same point as the frame.
            Vector2 stringDimensions = letterFont.MeasureString("16");
            Vector2 center = stringDimensions / 2.0f;

            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X,
               currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f,
               origin, 1.0f, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(letterFont, "16", Position, Color.Black, 0.0f, center, 1.0f, SpriteEffects.None,
                0.0f);
        }
    }
}
