/*
 * Drives a collectible bubble through an idle phase and a pop phase, chosen by wasCollected. While
 * idle, Update applies a sine bob and loops five 65×65 frames only while the player is alive, and
 * Draw renders the frame at the bounced Position tinted dark orange. The first OnCollected call
 * plays the sound, stops the bob and hands Update and Draw to a thirteen-frame 150×150 pop drawn
 * at popPosition, which holds on its last frame once finished. All content is loaded in the
 * constructor, so the level's content manager must be usable beforehand.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterUGameFour
    {
        private const string soundFilename = "Audio/Waves/octagon_female";
        private const string textureFilename = "Images//Sprites//gameOctagon";

        private const int PointValue = 10;

        Vector2 origin;

        SoundEffect collectedSound;
        Color popColor = Color.DarkOrange;
        public readonly Color Color = Color.Yellow;

        SpriteFont letterFont;
        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;
        Texture2D bubbleAnimation;

        /// <summary>
        /// Idle strip geometry: frame n is read from source x = n × 65, so frame 4 starts at 260.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        Vector2 basePosition;
        float bounce;

        /// <summary>
        /// Phase switch: false means idle bubble, true means pop; only OnCollected sets it.
        /// </summary>
        bool wasCollected = false;
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        /// <summary>
        /// One pop frame for each 25 ms of accumulated time, four times the pace of the 100 ms idle
        /// frames.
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
                return basePosition + new Vector2(0, bounce);
            }
        }

        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, TileGameFour.Width / 3.0f);
            }
        }

        public LetterUGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Dividing the width by the five columns (integer division) and halving centres the
            // origin on one frame.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);

            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");

            popOrigin = new Vector2(bubblePop.Width / (SheetSizePop.X) / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);

        }

        public void Update(GameTime gameTime)
        {
            
            if (wasCollected == false)
            {

                // Bounce control constants
                const float BounceHeight = 0.18f;
                const float BounceRate = 3.0f;
                const float BounceSync = -0.75f;

                // Adding X times -0.75 to the time-based phase staggers bubbles by position.
                double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
                // The swing is 0.18 of the texture height above and below the base point.
                bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;



                // Idle frames stand still while the player is dead; the bob above does not.
                if (Level.Player.IsAlive == true)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Subtracting 100 rather than resetting keeps any overshoot, so the
                        // average rate holds at one frame per 100 ms.
                        timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;

                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;

                                // With a one-row sheet, this runs each time the idle loop wraps.
                                // OnCollected captures it too, so the pop is drawn at the
                                // unbounced base position.
                                popPosition = basePosition;
                                
                            }
                        }
                    }
                } // end of  Level.Player.IsAlive if statement         

            } // end of wasCollected if statement
            else
            {
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    // Once past frame 12 the index is pinned there, leaving the final pop image
                    // shown from then on.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        public void OnCollected(PlayerGameFour collectedBy)
        {
            // Later calls fall through, so the sound cannot replay and popPosition stays where the
            // first call put it.
            if (wasCollected == false)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (wasCollected == false)
            {
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            }
            else
            {
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);

            }


        }

    }
}
