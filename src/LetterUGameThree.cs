/*
 * Runs one bobbing bubble that the player can collect. The constructor stores the level and at
 * once loads the textures, sound and font from its content manager. Until OnCollected runs, Update
 * moves the bubble up and down on a sine wave and steps through a five-frame sprite strip. After
 * collection it plays a sound once and shows a thirteen-frame pop that stops on its last frame.
 * Update and Draw both branch on the same wasCollected flag, so a collected bubble no longer bobs
 * and is drawn only as the pop at its rest position, tinted yellow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Flash_Cards
{
    class LetterUGameThree
    {
        private const string soundFilename = "Audio/Waves/yellow_female";

        /// <summary>
        /// Centre of one bubble frame; with it as the draw origin, Position marks the sprite's
        /// centre rather than its top-left corner.
        /// </summary>
        private Vector2 origin;

        private SoundEffect collectedSound;

        private const int PointValue = 10;

        private SpriteFont letterFont;

        //pop image attributes
        private Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;

        private Texture2D bubbleAnimation;
        private Color popColor = Color.Yellow;

        public LevelGameThree Level
        {
            get { return level; }
        }

        private float bounce;

        /// <summary>
        /// Only Y is offset, so X always equals basePosition.X, which keeps the sine phase in
        /// Update fixed for each bubble.
        /// </summary>
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        /// <summary>
        /// Hit area centred on the bobbing Position, so it moves with the bounce; the radius is a
        /// third of TileGameThree.Width.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }

        private Vector2 basePosition;

        public readonly Color Color = Color.Yellow;

        private LevelGameThree level;

        //size of each sprite
        private Point frameSize = new Point(65, 65);

        //current sprite in spritesheet
        private Point currentFrame = new Point(0, 0);

        //size of the spritesheet
        private Point sheetSize = new Point(5, 1);

        //amount of time passed since last sprite
        private int timeSinceLastFrame = 0;

        //animation transition
        private int millisecondsPerFrame = 100;

        /// <summary>
        /// Set only by OnCollected and never cleared; it chooses the branch taken by Update and
        /// Draw.
        /// </summary>
        private bool wasCollected = false;

        //pop animation attributes
        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;
        private Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// Thirteen 150-pixel frames in one row, so the last frame, index 12, starts at x = 1800.
        /// </summary>
        private Point SheetSizePop = new Point(13, 1);

        public LetterUGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            // Must follow the assignment of level, because LoadContent reads Level.Content.
            LoadContent();

        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");

            // Width / sheetSize.X is integer division done before the float halving: a
            // 325-pixel-wide strip gives 65, then 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);

            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            //pop image load
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);

        }

        public void Update(GameTime gameTime)
        {
            
            if (!wasCollected)
            {
                // Amplitude is 18% of the whole texture height, so a 65-pixel-tall strip bobs 11.7
                // pixels either way. The phase shifts by -0.75 radians per pixel of X, so bubbles
                // in different columns bob out of step.
                double time = gameTime.TotalGameTime.TotalSeconds * 3.0f;
                float phase = Position.X * -0.75f;
                bounce = (float)Math.Sin(time + phase) * 0.18f * bubbleAnimation.Height;

                // Frame stepping pauses while the player is dead, but the bounce above keeps
                // running.
                if (level.Player.IsAlive == true)
                {
                    // increase amount of time passed
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                    // check if passed animation time
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        //decrease time passed by amount of a frame
                        timeSinceLastFrame -= millisecondsPerFrame;

                        // Strictly greater, so a frame lasts more than 100 ms. Subtracting instead
                        // of zeroing carries the leftover time forward, and at most one frame
                        // advances per call.
                        ++currentFrame.X; // check if we have passed the row
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0; // reset to beginning of row

                            ++currentFrame.Y; // check if we have passed the spritesheet
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                //reset to new animation position
                                currentFrame.Y = 0;
                                // At the end of each five-frame cycle, about every 500 ms, the pop
                                // anchor is reset to the rest position.
                                popPosition = basePosition;
                            }
                        }
                    }

                }
            }
            else
            {
                // increase amount of time passed
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;

                // check if passed animation time
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    //decrease time passed by amount of a frame
                    timeSinceLastFramePop -= millisecondsPerFramePop;

                    ++currentFramePop.X;
                    // Clamps at frame 12, so the pop holds its last image once thirteen 25 ms
                    // steps have passed.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;

                }
                    

            }
        }

        /// <summary>
        /// Only the first call has an effect, so the sound plays once however often a collision is
        /// reported.
        /// </summary>
        public void OnCollected(PlayerGameThree collectedBy)
        {
            if (!wasCollected)
            {
                collectedSound.Play();

                wasCollected = true;
                // Anchored at basePosition, not the bobbing Position, so the pop appears at the
                // rest point whatever the bounce was at that moment.
                popPosition = basePosition;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // A collected bubble is still drawn, as its held pop frame, for as long as the caller
            // keeps calling Draw.
            if (!wasCollected)
            //draw spritesheet at currentFrame
                spriteBatch.Draw(bubbleAnimation, Position,
                new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y),
                popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0);
            else
                //draw spritesheet for collection animation
                spriteBatch.Draw(bubblePop, popPosition,
                new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y),
                popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0);

        }

    }
}
