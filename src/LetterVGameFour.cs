/*
 * A collectible that bobs and loops a five-frame tinted sprite until it is collected, then plays
 * its sound once and shows a thirteen-frame pop animation at its base position. The wasCollected
 * flag splits Update and Draw into these two states: before collection they move bounce and
 * currentFrame and draw the sprite, after it they only advance and draw currentFramePop.
 * OnCollected is the one place that changes the state, and nothing sets it back. The constructor
 * calls LoadContent, which has to finish before Update or Draw because both read the loaded
 * textures.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterVGameFour
    {
        private const string soundFilename = "Audio/Waves/spiral_female";
        private const string textureFilename = "Images//Sprites//gameSpiral";

        private const int PointValue = 10;
        private Vector2 origin;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubblePop;
        private Vector2 popPosition;
        private Vector2 popOrigin;
        private Texture2D bubbleAnimation;
        private Vector2 basePosition;
        private float bounce;
        /// <summary>
        /// The tint for both the idle sprite and the pop animation.
        /// </summary>
        Color popColor = Color.Navy;
        private LevelGameFour level;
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


        /// <summary>
        /// The radius is a third of TileGameFour.Width, whatever the frame size, and it follows the
        /// bounced Position.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        public readonly Color Color = Color.Yellow;

        /// <summary>
        /// The idle sheet holds 5 frames of 65 by 65 pixels in one row, and the frame advances once
        /// more than 100 ms have built up.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        /// <summary>
        /// Set only by OnCollected; from then on Update runs just the pop timer and Draw shows just
        /// the pop.
        /// </summary>
        bool wasCollected = false;

        /// <summary>
        /// The pop sheet holds 13 frames of 150 by 150 pixels in one row, and the frame advances
        /// after more than 25 ms; currentFramePop.Y stays 0.
        /// </summary>
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        public LetterVGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            LoadContent();
        }


        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // This is the center of one frame, so a 325 by 65 sheet gives 325 / 5 / 2 = 32.5 and
            // 65 / 1 / 2 = 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // The pop sheet is handled the same way, so a 1950-pixel-wide sheet gives 150 per
            // frame and an origin X of 75.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f);

        }
        public void Update(GameTime gameTime)
        {
            //Bounce along a sine curve over time.
            //Include the X coordinate so that neighbouring gems 
            //bounce at a different phase.
            //Use TotalSeconds to ensure smooth consistent movement 
            if (!this.wasCollected)
            {
                double t = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
                // The amplitude is 18% of the texture height, about 11.7 pixels for 65; after
                // collection bounce keeps its last value.
                bounce = (float)Math.Sin(t) * 0.18f * bubbleAnimation.Height;

                // The frame animation stops while the player is dead, but the bounce keeps
                // running.
                if (level.Player.IsAlive)
                {
                    // Only the millisecond part of the step is added, and at most one frame
                    // advances per call; with 16 ms steps a frame changes on the 7th step (112 ms)
                    // and 12 carries over.
                    this.timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (this.timeSinceLastFrame > millisecondsPerFrame)
                    {
                        this.timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        if (currentFrame.X >= this.sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= this.sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // popPosition is set here, each time the 5-frame loop wraps.
                                // It takes the base position, without the current bounce.
                                this.popPosition = this.basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // This timer is untouched before collection, so it starts at zero; with 16 ms
                // steps the pop reaches its last frame after about 0.3 seconds.
                this.timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (this.timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    this.timeSinceLastFramePop -= millisecondsPerFramePop;
                    // Only X advances, one frame per 25 ms or more, and it stops at the last
                    // frame.
                    ++currentFramePop.X;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;

                }
            }
        }
        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The guard means a repeat call neither replays the sound nor moves popPosition.
            if (!wasCollected)
            {
                collectedSound.Play();
                this.wasCollected = true;
                // The pop goes at the base position, so it ignores whatever bounce offset the
                // sprite had at that moment.
                this.popPosition = this.basePosition;
            }
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Only one of the two sprites is drawn per call, and after collection the last pop
            // frame keeps being drawn.
            if (!this.wasCollected)
            {
                spriteBatch.Draw(bubbleAnimation, Position,
                    new Rectangle(currentFrame.X * frameSize.X,
                        currentFrame.Y * frameSize.Y,
                        frameSize.X, frameSize.Y),
                    popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {



                // The pop has its own frame size and origin, so the 150-pixel frame centers on
                // popPosition.
                spriteBatch.Draw(bubblePop, popPosition,
                     new Rectangle(currentFramePop.X * FrameSizePop.X,
                         currentFramePop.Y * FrameSizePop.Y,
                         FrameSizePop.X, FrameSizePop.Y),
                     popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);

            }
        }
    }
}
