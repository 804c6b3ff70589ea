/*
 * Drives a bobbing, frame-animated bubble that turns into a one-shot burst animation once it is
 * collected. The constructor stores the level and then loads the textures and sound that Update
 * and Draw both depend on. Update moves the bubble along a sine curve and, while the level's
 * player is alive, steps a five-frame sheet. OnCollected plays the sound once and sets
 * wasCollected, which switches both Update and Draw to the 13-frame burst sheet drawn at
 * popPosition. The bob offset stays frozen after collection, because only the uncollected branch
 * recomputes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Each letter class differs only in its sound file and tint. Changes to one usually need to be
    /// made in LetterJGameThree and LetterGGameThree too.
    /// </summary>
    class LetterMGameThree
    {
        private const string soundFilename = "Audio/Waves/blue_female";
        private const int PointValue = 10;
        /// <summary>
        /// Passed as the tint to both the bubble draw and the burst draw, so it colours the sprite
        /// before and after collection.
        /// </summary>
        Color popColor = new Color(19, 13, 198);

        public readonly Color Color = Color.Yellow;

        /// <summary>
        /// Source rectangles are cut from the sheet at currentFrame times frameSize, so frame (3,0)
        /// reads the 65-by-65 block starting at x = 195.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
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
        Point SheetSizePop = new Point(13, 1);

        private Texture2D bubbleAnimation;

        private Vector2 basePosition;
        private float bounce;


        public LetterMGameThree(LevelGameThree level, Vector2 position)
        {
            // level must be set before LoadContent runs, since LoadContent reaches the content
            // manager through the Level property, which returns this field.
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            // Width / sheetSize.X is integer division before the float halving, so a
            // 325-pixel-wide sheet gives an origin x of 32.5, the centre of one frame, which makes
            // Position the bubble's centre.
            origin = new Vector2(bubbleAnimation.Width / this.sheetSize.X / 2f,
                                                bubbleAnimation.Height / this.sheetSize.Y / 2f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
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
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Position.X equals basePosition.X, so each bubble gets a fixed phase shift of
                // -0.75 radians per pixel of x, and time times 3 gives a bob period of about 2.1
                // seconds.
                double t = gameTime.TotalGameTime.TotalSeconds * 3 + Position.X * -0.75f;

                // Sine keeps bounce within plus or minus 0.18 of the texture height, so a
                // 65-pixel-tall texture bobs by up to about 11.7 pixels.
                bounce = ((float)Math.Sin(t) * 0.18f * bubbleAnimation.Height);

                if (level.Player.IsAlive == true)
                {
                    //Frame rotations
                    this.timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    // Strict greater-than plus subtracting the period keeps the leftover time:
                    // with 16 ms updates the total reaches 112 after seven updates, the frame
                    // steps and 12 ms carry over.
                    if (this.timeSinceLastFrame > this.millisecondsPerFrame)
                    {
                        this.timeSinceLastFrame -= this.millisecondsPerFrame;
                        this.currentFrame.X += 1;
                        if (this.currentFrame.X >= this.sheetSize.X)
                        {
                            this.currentFrame.X = 0;
                            this.currentFrame.Y += 1;
                            if (this.currentFrame.Y >= this.sheetSize.Y)
                            {
                                this.currentFrame.Y = 0;
                                // popPosition is set here, at the end of a full cycle, and on
                                // collection. It uses basePosition without the bob.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // Only one burst frame is advanced per update. At 60 updates per second a 25 ms
                // step comes about two updates in three, so the 13 frames take about 325 ms.
                this.timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (this.timeSinceLastFramePop > this.millisecondsPerFramePop)
                {
                    this.timeSinceLastFramePop -= this.millisecondsPerFramePop;
                    // The burst frame index stops at the 13th frame, the last on the sheet.
                    this.currentFramePop.X += 1;
                    if (this.currentFramePop.X >= this.SheetSizePop.X)
                        this.currentFramePop.X = this.SheetSizePop.X - 1;
                }
            }
        }


        /// Called when DarkBoy collects this letter.
        public void OnCollected(PlayerGameThree collectedBy)
        {
            // Repeat calls are ignored, so the sound plays once and popPosition is not moved
            // again.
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
            if (!wasCollected)
            {

                // Drawn at Position, so the bobbing sprite and BoundingCircle share the same
                // centre.
                spriteBatch.Draw(bubbleAnimation, Position,
                    new Rectangle(this.currentFrame.X * this.frameSize.X,
                    this.currentFrame.Y * this.frameSize.Y,
                    this.frameSize.X, this.frameSize.Y),
                    popColor, 0.0f, this.origin,1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {

                // popPosition is the unbobbed rest point, so the burst is centred there even if
                // the bubble was mid-bob when taken.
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
