/*
 * Runs a collectible bubble for a LevelGameFour that bobs and loops an idle sheet until collected,
 * then plays one sound and shows a pop animation that holds on its final frame. The constructor
 * loads every texture, sound and font through the level before any Update or Draw. wasCollected
 * splits Update and Draw into an idle branch and a pop branch, and only OnCollected sets it.
 * popPosition is shared between the two branches: OnCollected sets it, and the pop is drawn there.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterRGameFour
    {
        const string soundFilename = "Audio/Waves/pentagon_female";
        /// <summary>
        /// These two paths select this bubble's texture and sound; the pop texture and font are
        /// loaded from fixed paths in LoadContent.
        /// </summary>
        const string textureFilename = "Images//Sprites//gamePentagon";

        const int PointValue = 10;
        /// <summary>
        /// popColor is the tint for both the idle bubble and the pop.
        /// </summary>
        Color popColor = Color.AliceBlue;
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
        /// The idle sheet is five 65×65 frames in a row, so frame 3 is read from x = 195.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);

        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;
        /// <summary>
        /// This is set once, by OnCollected. From then on the idle branch stops, so bounce and
        /// currentFrame stay as they were.
        /// </summary>
        Boolean wasCollected = false;

        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// The pop sheet is thirteen 150×150 frames in a row, so the last one starts at x = 1800.
        /// </summary>
        Point SheetSizePop = new Point(13, 1);

        public Circle BoundingCircle
        {
            // The radius is a third of TileGameFour.Width, 64 / 3 ≈ 21.3 px, centred on the
            // bouncing Position.
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        /// <summary>
        /// Constructs a new shape bubble.
        /// </summary>
        public LetterRGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // LoadContent reads Level.Content, so level must already be assigned.
            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Integer division by the frame count, then halving, gives the centre of one frame:
            // for example, a 325 px sheet gives 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // The pop origin is the centre of one pop frame, computed the same way from
            // SheetSizePop.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                double time = gameTime.TotalGameTime.TotalSeconds;
                double sineInput = time * 3 + Position.X * -0.75f;
                // The amplitude is 0.18 of the texture height, and the phase shifts with x so that
                // bubbles at different x bob out of step.
                bounce = (float)Math.Sin(sineInput) * 0.18f * bubbleAnimation.Height;

                // While the player is dead, the idle frame is held but the bob continues.
                if (Level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    // At most one frame is advanced per call, and time beyond 100 ms carries over.
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            // With a single row, Y wraps on every X wrap, so this runs once per
                            // five-frame cycle.
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // popPosition is refreshed when the idle cycle wraps. It
                                // takes basePosition, so the pop is drawn without the bounce
                                // offset.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // currentFramePop.X stops at the last frame. The 13 pop frames take just over
                // 13 × 25 = 325 ms.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The guard makes later calls do nothing, so the sound plays once.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                // This places the pop at the unbounced base position, overriding any value set
                // during the idle cycle.
                popPosition = basePosition;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                // The source rectangle selects the current 65×65 frame, drawn around the
                // frame-centre origin at the bobbing Position.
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
                // The pop frame is drawn centred on popPosition, which does not bob.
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
