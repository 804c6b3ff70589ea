/*
 * Holds one pickup for a LevelGameTwo that shows the text "13" over an animated bubble. The
 * constructor stores the level and resting point, then loads the strip, voice clip and font.
 * Update sets a sine bounce and steps frames, and Position feeds BoundingCircle, Update and Draw.
 * OnCollected only plays the clip and keeps no state, so each call plays it again.
 */
using System;
using Microsoft.Xna;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// Must be created through the constructor, which loads content, before Update or Draw touch
    /// the texture or font.
    /// </summary>
    class LetterMGameTwo
    {
        Vector2 origin;
        SoundEffect collectedSound = null;

        SpriteFont letterFont;

        public const int PointValue = 30;

        Texture2D bubbleAnimation;
        public readonly Color Color = Color.Yellow;

        Vector2 basePosition;
        float bounce;
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);

        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;

        LevelGameTwo level;

        public LevelGameTwo Level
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
            get
            {
                // The radius is a third of a tile width, centred on the bounced Position, so the
                // hit area moves with the sprite.
                return new Circle(Position, TileGameTwo.Width / 3.0f);
            }
        }

        public LetterMGameTwo(LevelGameTwo level, Vector2 position)
        {
            this.level = level;
            // Set before LoadContent runs, because LoadContent reads Level.Content.
            this.basePosition = position;

            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            // Integer division first: a 280-pixel strip gives 280 / 8 = 35, then 17.5, which
            // centres the pivot on one frame.
            origin = new Vector2(bubbleAnimation.Width / 8 / 2f, bubbleAnimation.Height / 2f);
            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/13_female");

            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
        }

        public void Update(GameTime gameTime)
        {
            // The phase offset by X staggers bubbles in a row; the wave period is 2π/3, about 2.1
            // seconds.
            double time = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
            bounce = ((float)Math.Sin(time)) * 0.18f * bubbleAnimation.Height;

            // Frames stop advancing while the player is dead, but the bounce above keeps going.
            if (level.Player.IsAlive)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                // At 16 ms per update the frame steps on the 18th update (288 ms > 275) and keeps
                // 13 ms; at most one frame advances per call.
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

        public void OnCollected(PlayerGameTwo collectedBy)
        {
            // Plays every time it is called; nothing here prevents a second play.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

            Vector2 textSize = letterFont.MeasureString("13");
            // Half the measured size centres the two-character text on Position, the bubble's
            // centre.
            Vector2 textOrigin = textSize / 2;

            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X,
                currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), Color.White, 0.0f, origin, 1, SpriteEffects.None, 0);

            spriteBatch.DrawString(letterFont, "13", Position, Color.Black, 0.0f, textOrigin, 1, SpriteEffects.None, 0);
        }
    }
}
