/*
 * Models a collectible shape for LevelGameFour, drawn from the alienShape sheet and tinted yellow,
 * with two phases. Until OnCollected runs it bobs and loops five frames; after that Update freezes
 * the bob and plays a thirteen-frame pop that stops on its last frame, and Draw shows that pop at
 * popPosition. wasCollected, set only by OnCollected and never reset here, decides which phase
 * runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    class LetterYGameFour
    {
        const string soundFilename = "Audio/Waves/yellow_female";
        const int PointValue = 10;
        private Vector2 origin;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubblePop;
        private Vector2 popPosition;
        private Vector2 popOrigin;
        private Texture2D bubbleAnimation;
        public readonly Color Color = Color.Yellow;
        private LevelGameFour level;
        private Color popColor = Color.Yellow;
        public LevelGameFour Level { get { return level; } }
        private Vector2 basePosition;
        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        public Circle BoundingCircle { get { return new Circle(Position, TileGameFour.Width / 3.0f); } }
        private float bounce;

        private Point frameSize = new Point(65, 65);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(5, 1);
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 100;

        /// <summary>
        /// When true, Update and Draw switch entirely to the pop fields that follow.
        /// </summary>
        private bool wasCollected = false;
        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;
        private Point FrameSizePop = new Point(150, 150);
        private Point SheetSizePop = new Point(13, 1);

        public LetterYGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            // Uses sheetSize so the origin lands in the middle of one cell, e.g. 325 px across 5
            // cells gives 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // The pop origin is centred the same way: 1950 px across 13 cells would give 75.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f);
        }


        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Time at 3 rad/s plus an x-based offset sets the phase, so shapes at different x
                // bob out of step; after collection bounce stays at its last value.
                double time = gameTime.TotalGameTime.TotalSeconds * 3.0;
                double radians = time + Position.X * -0.75f;
                bounce = (float)Math.Sin(radians) * 0.18f * bubbleAnimation.Height;
                // Shape frames step only while the player is alive; at 100 ms each, the loop of
                // five lasts about half a second.
                if (level.Player.IsAlive)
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
                            {
                                currentFrame.Y = 0;
                                // popPosition is refreshed when the shape loop wraps, once every
                                // 5 frames, and on collection. The pop is drawn at the base position and
                                // ignores the bob.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // This branch ignores the player's state. Every step needs more than 25 ms
                // accumulated, so the twelve steps from frame 0 to 12 take at least about 0.3 s.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    // Pinning the index at 12 leaves the pop on its final frame rather than
                    // looping it.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }


        public void OnCollected(PlayerGameFour collectedBy)
        {
            // Guarded so the sound plays only on the first call; repeats change nothing.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;
            }
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                // Drawn at the bobbed Position with popColor, yellow here, as the tint.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                // currentFramePop.Y is never changed, so the row stays 0 and x alone selects the
                // cell, e.g. frame 4 starts at x = 600.
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
    }
}
