/*
 * Models a collectible shape for LevelGameFour with two phases. Before collection it bobs and
 * loops a five-frame sheet tinted popColor; once OnCollected runs, Update stops the bob and steps
 * a thirteen-frame pop animation that halts on its last frame, and Draw switches to that pop at
 * popPosition. The wasCollected flag set by OnCollected is the only switch between phases, and
 * nothing here clears it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    class LetterHGameFour
    {
        const string soundFilename = "Audio/Waves/hexagon_female";
        const string textureFilename = "Images//Sprites//gameHexagon";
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
        private Color popColor = Color.DarkGreen;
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
        /// Once true, Update and Draw use only the pop fields below.
        /// </summary>
        private bool wasCollected = false;
        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;
        private Point FrameSizePop = new Point(150, 150);
        private Point SheetSizePop = new Point(13, 1);

        public LetterHGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Divides by sheetSize so the origin is the centre of one cell, e.g. a 325-pixel-wide
            // sheet of 5 cells gives 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // Same centring for the pop sheet: a 1950-pixel-wide sheet over 13 cells gives 75.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f);
        }


        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Bob phase depends on time at 3 rad/s and on x, so shapes at different x move out
                // of step; bounce keeps its last value after collection.
                double time = gameTime.TotalGameTime.TotalSeconds * 3.0;
                double radians = time + Position.X * -0.75f;
                bounce = (float)Math.Sin(radians) * 0.18f * bubbleAnimation.Height;
                if (level.Player.IsAlive)
                {
                    // The shape loop advances only while the player lives; at 100 ms per frame the
                    // five frames wrap about every half second.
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
                                // The burst location is captured when the shape loop wraps and on
                                // collection, and it comes from basePosition without the bob.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // The pop runs whatever the player's state. Each step needs more than 25 ms, so
                // reaching frame 12 from 0 takes twelve steps, at least about 0.3 s.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    // Clamping to index 12 holds the final pop frame instead of looping.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }


        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The guard makes the sound play once; later calls do nothing.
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
                // Shape drawn at the bobbed Position, tinted popColor, which is DarkGreen here.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                // The source row is always 0 because currentFramePop.Y never changes, so x alone
                // picks the cell, e.g. frame 4 starts at x = 600.
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
    }
}
