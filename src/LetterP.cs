/*
 * Animates a letter-P bubble for a Level. It bobs on a sine wave, steps through an eight-frame
 * sprite sheet only while the level's player is alive, and draws a black "P" centred over the
 * bubble. Content is loaded from the constructor, so Update and Draw assume it exists. OnCollected
 * plays the P sound and keeps no flag, so every call plays it again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterP
    {
        public const int PointValue = 30;
        public readonly Color Color = Color.Yellow;

        Level level;
        public Level Level
        {
            get { return level; }
        }
        Vector2 origin = new Vector2();
        SoundEffect collectedSound;
        SpriteFont letterFont;
        Texture2D bubbleAnimation;

        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        Vector2 basePosition;
        float bounce;

        /// <summary>
        /// The sheet is one row of eight 35×35 frames, and Draw takes frame n from x = n × 35.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);

        int timeSinceLastFrame = 0;
        /// <summary>
        /// Eight frames at 275 ms each make a cycle of a little over 2.2 s.
        /// </summary>
        int millisecondsPerFrame = 275;

        public Circle BoundingCircle
        {
            // The radius is a third of a tile, and it follows the bouncing
            // Position.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        /// <summary>
        /// Constructs a new letter bubble.
        /// </summary>
        public LetterP(Level level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // LoadContent reads Level.Content, which is why level is stored before it is called.
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The literal 8 must stay equal to sheetSize.X for the origin to be the centre of a
            // single frame.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/P_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        public void Update(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;
            double sineInput = time * 3 + Position.X * -0.75f;
            // The bounce is a sine of time and x, scaled to 0.18 of the sheet height, with a
            // period of about 2.1 s. Position.X is unaffected by bounce, so the phase depends only
            // on the base x.
            bounce = (float)Math.Sin(sineInput) * 0.18f * bubbleAnimation.Height;

            if (Level.Player.IsAlive)
            {
                // Each Update moves at most one frame, and leftover milliseconds carry forward.
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        if (currentFrame.Y >= sheetSize.Y)
                            currentFrame.Y = 0;
                    }
                }
            }
        }

        public void OnCollected(Player collectedBy)
        {
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 stringSize = letterFont.MeasureString("P");
            // Centring on half the measured string size keeps the "P" over the middle of the
            // bouncing bubble.
            Vector2 origin2 = stringSize / 2.0f;

            // Drawn first so the letter text overlays it, and the White tint shows the texture
            // as-is.
            spriteBatch.Draw(bubbleAnimation, Position,
                new Rectangle(
                    currentFrame.X * frameSize.X,
                    currentFrame.Y * frameSize.Y,
                    frameSize.X,
                    frameSize.Y),
                Color.White,
                0.0f,
                origin,
                1.0f,
                SpriteEffects.None,
                0.0f);

            spriteBatch.DrawString(letterFont, "P", Position, Color.Black, 0.0f, origin2, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
