/*
 * Holds one shape pickup for a LevelGameFour and runs it in two phases. Before collection, Update
 * bobs the sprite and cycles a five-frame strip, and Draw shows that frame tinted with popColor.
 * OnCollected plays the voice clip once, sets wasCollected and pins popPosition. From then on
 * Update only steps a 13-frame pop strip, which Draw shows at the resting point without bounce.
 * The constructor loads every asset, so Update and Draw can run straight away.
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
    class LetterTGameFour
    {
        Vector2 origin;
        SoundEffect collectedSound = null;

        const String soundFilename = "Audio/Waves/heptagon_female";
        const String textureFilename = "Images//Sprites//gameHeptagon";

        SpriteFont letterFont;

        const int PointValue = 10;

        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;

        Texture2D bubbleAnimation;
        Vector2 basePosition;
        float bounce;
        /// <summary>
        /// Five 65-pixel frames in one row; LoadContent derives the origin from these same counts.
        /// </summary>
        Point frameSize = new Point(65,65);
        Point currentFrame = new Point(0,0);
        Point sheetSize = new Point(5,1);

        /// <summary>
        /// Tints both the live bubble and the pop strip.
        /// </summary>
        Color popColor = Color.Snow;
        public readonly Color Color = Color.Yellow;

        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        /// <summary>
        /// Chooses between the bubble phase and the pop phase. Only OnCollected sets it, and it is
        /// never reset.
        /// </summary>
        bool wasCollected = false;
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0,0);
        /// <summary>
        /// Pop frames step every 25 ms over 13 frames of 150 pixels, so the final frame arrives
        /// after at least 12 × 25 = 300 ms.
        /// </summary>
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        LevelGameFour level;

        public LevelGameFour Level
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
                // While live, the circle follows the bob. Once collected, bounce stops updating,
                // so the circle stays at its last offset.
                return new Circle(Position, TileGameFour.Width / 3.0f);
            }
        }

        public LetterTGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            // LoadContent goes through the Level property, so level has to be set before this
            // call.
            LoadContent();
        }

        public void LoadContent()
        {
                bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
                // Integer division first: a 325-by-65 strip gives 65 and 65, so the pivot lands at
                // (32.5, 32.5).
                origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);
                collectedSound = Level.Content.Load<SoundEffect>(soundFilename);

                letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

                bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
                // Pop pivot: a 1950-pixel-wide strip gives 1950 / 13 = 150, then 75.
                popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f); 
        }

        public void Update(GameTime gameTime)
        {
            // After collection, bounce and the bubble frame freeze, and only the pop advances.
            if (!wasCollected)
            {
                // The X term staggers neighbouring bubbles. Amplitude is 18% of the strip height,
                // so a 65-pixel strip swings about ±11.7 pixels.
                double time = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
                bounce = ((float)Math.Sin(time)) * 0.18f * bubbleAnimation.Height;

                if (level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    // Strictly greater-than with the remainder kept: at 16 ms per update a frame
                    // steps every 7th update (112 ms), at most one per call.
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
                                // The pop is drawn at popPosition, which is set here at the end of
                                // each 5-frame cycle, about every 500 ms, and on collection; it is
                                // the resting spot without bounce.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // The pop keeps running whether or not the player is alive, unlike the bubble
                // frames.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    // Holds frame 12 so the finished pop stays on screen. Each later step bumps to
                    // 13 and is clamped back.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The guard turns repeat calls into no-ops, so the clip plays once.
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
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X,
                    currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1, SpriteEffects.None, 0);
            }
            else
            {
                // Draw the bubble pop animation.
                spriteBatch.Draw(
                    bubblePop, 
                    popPosition, 
                    new Rectangle(
                        currentFramePop.X * FrameSizePop.X,
                        currentFramePop.Y * FrameSizePop.Y, 
                        FrameSizePop.X,
                        FrameSizePop.Y
                    ),
                    popColor,
                    0.0f,
                    popOrigin,
                    1,
                    SpriteEffects.None,
                    0
                );
            }
        }
    }
}
