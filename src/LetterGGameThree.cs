/*
 * Draws a collectable bubble that bobs on a sine wave and cycles a five-frame sheet, then switches
 * to a pop animation once collected. The constructor loads its content through the level, so the
 * level must be set first. Update and Draw both branch on wasCollected: before collection they
 * handle the bob and bubble frames; after it they run and draw the pop frames. OnCollected is the
 * only place wasCollected becomes true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterGGameThree
    {
        private const string soundFilename = "Audio/Waves/purple_female";
        private const int PointValue = 10;
        /// <summary>
        /// This purple tint is applied to both the bubble frames and the pop frames.
        /// </summary>
        Color popColor = new Color(118, 14, 220);

        public readonly Color Color = Color.Yellow;

        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        /// <summary>
        /// The test is strictly greater than, so exactly 100 ms of accumulated time does not
        /// advance a frame yet.
        /// </summary>
        int millisecondsPerFrame = 100;

        private Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;


        bool wasCollected = false;

        Texture2D bubblePop;
        Vector2 popPosition;
        int timeSinceLastFramePop = 0;
        Vector2 popOrigin;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// The pop sheet is one row of 13 frames, each 150 by 150, so currentFramePop.Y stays 0.
        /// </summary>
        Point SheetSizePop = new Point(13, 1);

        private Texture2D bubbleAnimation;

        private Vector2 basePosition;
        private float bounce;


        public LetterGGameThree(LevelGameThree level, Vector2 position)
        {
            // The level must be assigned before LoadContent runs, because LoadContent loads
            // through Level.Content.
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            // This is the centre of one frame. Width / 5 uses integer division before the divide
            // by 2f, so a 325-pixel-wide sheet gives 32.5.
            origin = new Vector2(bubbleAnimation.Width / this.sheetSize.X / 2f,
                                                bubbleAnimation.Height / this.sheetSize.Y / 2f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // A 1950-pixel-wide pop sheet gives 1950 / 13 = 150, then 75.
            popOrigin = new Vector2(bubblePop.Width / this.SheetSizePop.X / 2f,
                                                bubblePop.Height / this.SheetSizePop.Y / 2f);
        }

        public LevelGameThree Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        /// Gets the bounding circle of this letter in world space.

        public Circle BoundingCircle
        {
            // The radius is a third of a tile width, centred on the bounced Position each time it
            // is read.
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Bounce only moves Y, so Position.X is the fixed base X. Each bubble therefore
                // keeps its own phase, and one bob takes about 2.1 s.
                double t = gameTime.TotalGameTime.TotalSeconds * 3 + Position.X * -0.75f;

                // The swing is 18% of the sheet height either way, so a 65-pixel sheet moves about
                // ±11.7 pixels.
                bounce = ((float)Math.Sin(t) * 0.18f * bubbleAnimation.Height);

                if (level.Player.IsAlive == true)
                {
                    //Frame rotations
                    this.timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (this.timeSinceLastFrame > this.millisecondsPerFrame)
                    {
                        // Leftover time carries over. For example, 120 ms accumulated advances one
                        // frame and keeps 20 ms.
                        this.timeSinceLastFrame -= this.millisecondsPerFrame;
                        this.currentFrame.X += 1;
                        if (this.currentFrame.X >= this.sheetSize.X)
                        {
                            this.currentFrame.X = 0;
                            this.currentFrame.Y += 1;
                            if (this.currentFrame.Y >= this.sheetSize.Y)
                            {
                                this.currentFrame.Y = 0;
                                // Refreshes popPosition to the unbounced base once per full loop
                                // of the sheet.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                this.timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (this.timeSinceLastFramePop > this.millisecondsPerFramePop)
                {
                    this.timeSinceLastFramePop -= this.millisecondsPerFramePop;
                    this.currentFramePop.X += 1;
                    // The frame is clamped at the last column, 12, so the pop holds its final
                    // frame for as long as it is drawn.
                    if (this.currentFramePop.X >= this.SheetSizePop.X)
                        this.currentFramePop.X = this.SheetSizePop.X - 1;
                }
            }
        }


        /// Called when DarkBoy collects this letter.
        public void OnCollected(PlayerGameThree collectedBy)
        {
            // The guard makes repeat calls do nothing: the sound plays once and popPosition is set
            // once.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;
            }
        }


        /// Draws this letter.
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Before collection the bubble is drawn at the bounced Position. After it, the pop is
            // drawn at the fixed popPosition.
            if (!wasCollected)
            {

                spriteBatch.Draw(bubbleAnimation, Position,
                    new Rectangle(this.currentFrame.X * this.frameSize.X,
                    this.currentFrame.Y * this.frameSize.Y,
                    this.frameSize.X, this.frameSize.Y),
                    popColor, 0.0f, this.origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {

                spriteBatch.Draw(bubblePop, popPosition,
                new Rectangle(this.currentFramePop.X * this.FrameSizePop.X,
                this.currentFramePop.Y * this.FrameSizePop.Y,
                this.FrameSizePop.X, this.FrameSizePop.Y),
                popColor, 0.0f, this.popOrigin, 1.0f, SpriteEffects.None, 0.0f);

            }
        }


        LevelGameThree level;
    }
}
