/*
 * Shows a collectible picture as a bobbing, looping sprite and, once collected, swaps it for a
 * one-shot popping animation held at a fixed spot. The wasCollected flag splits both Update and
 * Draw into two modes. Before collection the sprite bobs and steps its 5-frame strip while the
 * level's player is alive. After collection only the pop strip advances and is drawn. OnCollected
 * is the only place the flag is set and nothing resets it, so a collected instance stays in its
 * pop state. All content is loaded from the level's content manager during construction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class LetterGGameFour
    {
        private const String soundFilename = "Audio/Waves/pentagon_female";
        private const String textureFilename = "Images//Sprites//gamePentagon";
        /// <summary>
        /// Private, so other classes cannot read this score value.
        /// </summary>
        private const int PointValue = 10;


        // these variables are for the picture
        Vector2 origin;

        SoundEffect collectedSound;
        SpriteFont letterFont;

        // these variables are for the 'popping' texture
        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;

        Texture2D bubbleAnimation;

        public readonly Color Color = Color.Yellow;
        /// <summary>
        /// Draw tints both the sprite and the pop animation with this value, not with the public
        /// Color field.
        /// </summary>
        private Color popColor = Color.DarkKhaki;

        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        /// <summary>
        /// 5 frames at 100 ms each give a sprite loop of about 500 ms.
        /// </summary>
        int millisecondsPerFrame = 100;

        Vector2 basePosition;
        float bounce;

        LevelGameFour level;

        // these variables are for the popping texture
        bool wasCollected = false;
        /// <summary>
        /// Pop state: 13 frames of 150 by 150 pixels at 25 ms each, so the last frame is reached
        /// after 12 advances, about 12 × 25 = 300 ms.
        /// </summary>
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        public LevelGameFour Level
        {
            get { return level; }
        }
        
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0, bounce); }
        }

        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        public LetterGGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(LetterGGameFour.textureFilename);
            // Centers the origin on one frame by dividing each texture dimension by the frame
            // count (integer division) and halving it.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(LetterGGameFour.soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // Same centering for the pop strip; a 1950-pixel-wide strip would give 1950 / 13 / 2 =
            // 75.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            // After collection the bob is no longer recomputed, so Position and BoundingCircle
            // keep their last bounce value.
            if (wasCollected == false)
            {
                // this is the pic stuff
                double time = gameTime.TotalGameTime.TotalSeconds;
                float bounceHeight = 0.18f;
                float bounceRate = 3.0f;
                float bounceWidth = -.75f;
                double phase = time * bounceRate + Position.X * bounceWidth;
                bounce = (float)Math.Sin(phase) * bounceHeight * bubbleAnimation.Height;

                if (Level.Player.IsAlive == true)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Keeps the leftover time so the average rate stays close to one frame per
                        // 100 ms.
                        timeSinceLastFrame -= millisecondsPerFrame;

                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;

                                // This copies basePosition without the bounce offset, when a full
                                // loop wraps while the player is alive, and on collection.
                                popPosition = basePosition; // so the 'popping' isn't in the same spot when the pic texture stops
                            }
                        }
                    }
                }
            }
            else
            {
                // this is the 'collect effect' stuff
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
            // The guard makes repeat calls do nothing, so the sound plays once and popPosition is
            // not moved again.
            if (wasCollected == false)
            {
                collectedSound.Play();
                wasCollected = true;
                // Uses basePosition rather than Position, so the pop is centered on the resting
                // spot without the bob offset.
                popPosition = basePosition;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (wasCollected == false)
            {
                // Only the sprite is drawn in this mode; no text is drawn over it.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                // The pop frame rectangle is offset by its index times 150 pixels, in the same way
                // as the sprite frame.
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
    }
}
