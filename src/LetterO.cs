/*
 * Animates a letter-O bubble for a Level. It bobs on a sine wave, cycles an eight-frame sprite
 * sheet while the level's player is alive, and draws a black "O" centred on the bubble. The
 * constructor loads all content through the level, so Update and Draw depend on that having run.
 * OnCollected only plays the O sound and changes no state, so each call replays the sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterO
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
        /// The sheet is eight 35×35 frames in a single row, and frame n is read from x = n × 35.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);

        int timeSinceLastFrame = 0;
        /// <summary>
        /// At 275 ms per frame, a full eight-frame cycle takes just over 2.2 s.
        /// </summary>
        int millisecondsPerFrame = 275;

        public Circle BoundingCircle
        {
            // The collision radius is a third of a tile, around the bobbing Position
            // rather than the base.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        /// <summary>
        /// Constructs a new letter bubble.
        /// </summary>
        public LetterO(Level level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // LoadContent goes through the Level property, so level must be set first.
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The hard-coded 8 matches sheetSize.X and gives the centre of one frame, so the two
            // must change together.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/O_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        public void Update(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;
            double sineInput = time * 3 + Position.X * -0.75f;
            // The amplitude is 0.18 of the whole sheet's height: a 35 px tall sheet would bob
            // about ±6.3 px. The phase shifts with x so that neighbouring bubbles move out of
            // step.
            bounce = (float)Math.Sin(sineInput) * 0.18f * bubbleAnimation.Height;

            // While the player is dead the current frame is held, but the bob goes on.
            if (Level.Player.IsAlive)
            {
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
            Vector2 stringSize = letterFont.MeasureString("O");
            // Half the measured text size centres the glyph on Position, so the letter moves with
            // the bubble.
            Vector2 origin2 = stringSize / 2.0f;

            // The bubble is drawn before the letter so the letter appears on top, and White leaves
            // the texture's colours unchanged.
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
            
            spriteBatch.DrawString(letterFont, "O", Position, Color.Black, 0.0f, origin2, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
