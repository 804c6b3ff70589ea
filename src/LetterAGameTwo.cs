using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// A valuable item the player can collect.
    /// </summary>
    class LetterAGameTwo
    {
        /// <summary>
        /// The amount of score the player gets for collecting this coin.
        /// </summary>
        public const int PointValue = 30;

        /// <summary>
        /// Center point of the texture, resource can be reused.
        /// </summary>
        Vector2 origin;

        /// <summary>
        /// The sound that is played when a coin is collected.
        /// </summary>
        SoundEffect collectedSound;

        /// <summary>
        /// The font used when displaying text on the texture.
        /// </summary>
        SpriteFont letterFont;

        /// <summary>
        /// The animation that is run when the texture is collected.
        /// </summary>
        Texture2D bubbleAnimation;

        /// <summary>
        /// The size of an individual frame in the sprite sheet.
        /// </summary>
        Point frameSize = new Point(35, 35);

        /// <summary>
        /// The point in the animation sheet where the picture should start from.
        /// </summary>
        Point currentFrame = new Point(0, 0);

        /// <summary>
        /// The number of frames along the x and y axis in the picture.
        /// </summary>
        Point sheetSize = new Point(8, 1);

        /// <summary>
        /// Measures the elapsed time since the last frame of animation was drawn.
        /// </summary>
        int timeSinceLastFrame = 0;

        /// <summary>
        /// The frames-per-second control on the flashcard.
        /// </summary>
        int millisecondsPerFrame = 275;

        // Level object which the texture belongs to.
        LevelGameTwo level;

        /// <summary>
        /// Gets the level which this texture belongs to.
        /// </summary>
        public LevelGameTwo Level
        {
            get { return level; }                 
        }

        /// <summary>
        /// Gets the current position of the texture in the world.
        /// </summary>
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
        /// Gets a circle which bounds this texture in world space.
        /// </summary>
        public Circle BoundingCircle
        {
            // Fixed radius, independent of the texture size.
            get { return new Circle(Position, TileGameTwo.Width / 3.0f); }
        }

        public readonly Color Color = Color.Yellow;
 
        /// <summary>
        /// Constructs a new texture.
        /// </summary>
        public LetterAGameTwo(LevelGameTwo level, Vector2 position)                                                         
        {
            this.level = level;
            this.basePosition = position;

            // Content is loaded in the constructor, so the level's ContentManager must be usable
            // before any bubble is created.
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // The origin assumes the sheet is eight frames across, matching sheetSize.X. A 280×35
            // sheet gives an origin of (17.5, 17.5). Draw cuts frames using the fixed 35×35
            // frameSize, so the sheet and these numbers must change together.
            origin = new Vector2((bubbleAnimation.Width / 8) / 2f, bubbleAnimation.Height / 2f);

            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/1_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        /// <summary>
        /// Handles updating the texture.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            //Calcualte the bounce.
            double time = gameTime.TotalGameTime.TotalSeconds * 3;
            // Bobs by up to 18% of the sheet height with a period of 2π/3, about 2.1 s. For a
            // 35-pixel-high sheet that is about 6.3 pixels either way. The phase shifts by -0.75
            // radians per pixel of horizontal position, so bubbles at different X positions move
            // out of step.
            bounce = (float)Math.Sin(time + Position.X * -0.75f) * 0.18f * bubbleAnimation.Height;

            // Frames only advance while the player is alive; the bounce continues regardless.
            if (Level.Player.IsAlive)
            {
                // TimeSpan.Milliseconds is only the 0–999 component, so whole seconds in a very
                // long frame are dropped.
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    // Subtracting instead of resetting keeps the remainder. At 16 ms per update
                    // the counter passes 275 after 18 updates (288) and carries 13 ms forward. At
                    // most one frame advances per update.
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                        // With sheetSize.Y at 1, the row always returns to 0.
                        if (currentFrame.Y >= sheetSize.Y)
                        {
                            currentFrame.Y = 0;
                        }
                    }
                }
            }   
        }

        /// <summary>
        /// Called when the texture has been collected.
        /// </summary>
        /// <param name="collectedBy">
        /// The player who collected this coin.
        /// </param>
        public void OnCollected(PlayerGameTwo collectedBy)
        {
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 letterSize = letterFont.MeasureString("1");
            // Using half the text size as the origin centres the "1" on the bubble's position.
            Vector2 letterMiddle = letterSize/2;

            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), 
                Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(letterFont, "1", Position, Color.Black, 0f, letterMiddle, 1.0f, SpriteEffects.None, 0f);                                
        }
    }
}
