/*
 * Defines a collectible bubble that bobs up and down and cycles a five-frame sprite sheet until
 * the player collects it. Collection plays a sound once and switches drawing to a thirteen-frame
 * pop animation that stops on its last frame. The constructor loads all content through the
 * level's ContentManager, so the level must be ready to load content when a bubble is created.
 * Update and Draw both branch on the same collected flag, so the bubble never returns to its
 * bobbing state once popped.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterMGameFour
    {
        private const string soundFilename = "Audio/Waves/triangle_female";
        private const string textureFilename = @"Images//Sprites//gameTriangle";

        private const int PointValue = 10;

        #region Properties

        /// <summary>
        /// Centre of one 65x65 frame, used as the draw origin so Position marks the bubble's middle
        /// rather than its corner.
        /// </summary>
        private Vector2 origin;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubblePop;
        private Vector2 popPosition, popOrigin;

        private LevelGameFour level;
        public LevelGameFour Level
        {
            get { return level; }
        }

        Texture2D bubbleAnimation;

        /// <summary>
        /// Resting position; the bob is added on read by Position, so this value never moves.
        /// </summary>
        private Vector2 basePosition;
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0, bounce); }
        }

        public Circle BoundingCircle
        {
            // Radius is a third of a tile, about 21.3 px. It follows Position, so hits track the bob.
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        public readonly Color Color = Color.Yellow;
        private Color popColor = Color.Purple;

        /// <summary>
        /// Bubble sheet layout: five 65x65 frames in one row, advanced every 100 ms.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        //pop animation
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        /// <summary>
        /// Pop sheet layout: thirteen 150x150 frames in one row, advanced every 25 ms, so the whole
        /// pop takes about a third of a second.
        /// </summary>
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        bool wasCollected = false;
        #endregion

        #region Constructors

        public LetterMGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            LoadContent();
        }

        #endregion

        #region Update and Draw

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Width is divided by the frame count in integer math before halving, e.g. a 325 px
            // sheet gives 325 / 5 = 65, then 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>(@"Images//Sprites//Player//bubblePop");
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f);
        }


        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                #region Bubble bounce height animation

                // Phase depends on X, which the bob does not change, so bubbles at different
                // columns move out of step rather than in unison.
                double t = gameTime.TotalGameTime.TotalSeconds * 3 + Position.X * -0.75f;
                // Amplitude is 18% of the sheet height; with one row of 65 px frames that is about
                // 11.7 px each way.
                bounce = (float)System.Math.Sin(t) * 0.18f * bubbleAnimation.Height;

                #endregion
                // Frames only advance while the player is alive, so the sprite freezes on its
                // current frame after death while the bob continues.
                if (Level.Player.IsAlive)
                {
                    #region update frame animation

                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Subtracting the period rather than resetting to zero keeps leftover
                        // milliseconds, so the frame rate does not drift.
                        timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;

                            // Go to the second row on the sheet
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;

                                //position  pop effect
                                popPosition = basePosition;
                            }
                        }
                    }
                }
                #endregion
            }
            else
            {
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    // Pop frames advance on the same remainder-keeping timer, but at a quarter of
                    // the bubble's period.
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    // Clamping to frame 12 instead of wrapping holds the final pop frame on screen
                    // indefinitely.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        private float bounce;
        /// <summary>
        /// The flag makes repeated calls harmless: the sound plays and the pop position is captured
        /// only on the first call.
        /// </summary>
        public void OnCollected(PlayerGameFour collectedBy)
        {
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
                // The source rectangle picks the current frame out of the sheet; both branches
                // tint with popColor rather than the public Color field.
                spriteBatch.Draw(bubbleAnimation, Position,
                    new Rectangle(currentFrame.X * frameSize.X,
                        currentFrame.Y * frameSize.Y,
                        frameSize.X,
                        frameSize.Y),
                        popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {

                // Drawn at popPosition, the base position stored on collection, not the bobbing
                // Position.
                spriteBatch.Draw(bubblePop, popPosition,
                        new Rectangle(currentFramePop.X * FrameSizePop.X,
                            currentFramePop.Y * FrameSizePop.Y,
                            FrameSizePop.X,
                            FrameSizePop.Y),
                            popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }

        }
        #endregion
    }
}
