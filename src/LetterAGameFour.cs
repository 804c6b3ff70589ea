/*
 * Animates a collectible bubble for a LevelGameFour: it bobs and cycles an idle sprite sheet until
 * it is collected, then plays a sound once and runs a one-shot pop animation in place. The
 * constructor loads all content through the level. Update advances either the idle state or the
 * pop state, chosen by wasCollected, and Draw uses the same flag to pick the texture and frame
 * rectangle. OnCollected is the only thing that switches from idle to pop, and nothing switches
 * back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterAGameFour
    {
        const string soundFilename = "Audio/Waves/square_female";
        const string textureFilename = "Images//Sprites//gameSquare";

        const int PointValue = 10;
        /// <summary>
        /// popColor is the tint passed to both Draw calls, so it colours the idle bubble and the
        /// pop alike.
        /// </summary>
        Color popColor = Color.Azure;
        public readonly Color Color = Color.Yellow;

        LevelGameFour level;
        public LevelGameFour Level
        {
            get { return level; }
        }
        Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;
        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;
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
        /// The idle sheet is five 65×65 frames in one row, and Draw reads frame n from x = n × 65,
        /// so frame 4 starts at x = 260.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);

        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        /// <summary>
        /// OnCollected sets this once. After that, Update and Draw handle only the pop, and bounce
        /// keeps its last value.
        /// </summary>
        Boolean wasCollected = false;
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        /// <summary>
        /// The pop sheet is thirteen 150×150 frames in one row, read the same way as the idle
        /// sheet.
        /// </summary>
        Point FrameSizePop = new Point(150, 150);
        Point sheetSizePop = new Point(13, 1);

        public Circle BoundingCircle
        {
            // The collision circle is centred on the bobbing Position, and its radius is
            // TileGameFour.Width / 3, about 21.3 px for the 64 px tile.
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        /// <summary>
        /// Constructs a new shape bubble.
        /// </summary>
        public LetterAGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // LoadContent reads Level.Content, so level must be assigned before this call.
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Width / sheetSize.X is integer division before halving, which gives the centre of
            // one frame: a 325 px wide sheet gives 65 / 2 = 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            popOrigin = new Vector2(bubblePop.Width / sheetSizePop.X / 2.0f, bubblePop.Height / sheetSizePop.Y / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                double time = gameTime.TotalGameTime.TotalSeconds;
                double sineInput = time * 3 + Position.X * -0.75f;
                // The bob's amplitude is 0.18 of the texture height, and its period is 2π/3, about
                // 2.1 s. Subtracting 0.75 × X from the phase keeps bubbles at different x out of
                // step. Position.X equals basePosition.X because bounce only shifts Y.
                bounce = (float)Math.Sin(sineInput) * 0.18f * bubbleAnimation.Height;

                if (Level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    // Each Update advances at most one frame, and any time beyond 100 ms carries
                    // into the next interval.
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        // With a single row, every wrap of X also wraps Y, so one idle cycle is
                        // five frames, just over 500 ms.
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // Pop frames advance even while the player is dead, and currentFramePop.X stops at
                // the last frame.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    if (currentFramePop.X >= sheetSizePop.X)
                        currentFramePop.X = sheetSizePop.X - 1;
                }
            }
        }

        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The flag makes repeat calls do nothing, so the sound plays and popPosition is fixed
            // only on the first collection.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                // The pop is placed at the base position without the bounce offset, not at the
                // current Position.
                popPosition = basePosition;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                spriteBatch.Draw(bubbleAnimation, Position,
                    new Rectangle(
                        currentFrame.X * frameSize.X,
                        currentFrame.Y * frameSize.Y,
                        frameSize.X,
                        frameSize.Y),
                    popColor,
                    0.0f,
                    origin,
                    1.0f,
                    SpriteEffects.None,
                    0.0f);
            }
            else
            {
                // Once Update holds currentFramePop.X at 12, this keeps drawing the final pop
                // frame on every later call.
                spriteBatch.Draw(bubblePop, popPosition,
                    new Rectangle(
                        currentFramePop.X * FrameSizePop.X,
                        currentFramePop.Y * FrameSizePop.Y,
                        FrameSizePop.X,
                        FrameSizePop.Y),
                    popColor,
                    0.0f,
                    popOrigin,
                    1.0f,
                    SpriteEffects.None,
                    0.0f);
            }
        }
    }
}
