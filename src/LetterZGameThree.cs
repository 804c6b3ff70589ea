/*
 * A yellow-tinted collectible that bobs in place while looping a five-frame sprite, then, once
 * collected, stays put and plays a thirteen-frame pop that stops on its last frame. The
 * wasCollected flag splits Update and Draw into those two modes. Only OnCollected sets that flag,
 * and it plays the sound once and fixes where the pop appears. The textures, sound and font all
 * load from the owning level's content in the constructor, and the pickup area is a circle whose
 * radius is a third of a tile width.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// A yellow bubble the player can collect.
    /// </summary>
    class LetterZGameThree
    {
        const string soundFilename = "Audio/Waves/yellow_female";
        

        const int PointValue = 10;

        Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;

        Texture2D bubblePop; 
        Vector2 popPosition;
        Vector2 popOrigin;

        public LevelGameThree Level
        {
            get { return level; }
        }
        Color popColor = Color.Yellow;
        /// <summary>
        /// Draw tints with popColor in both modes, not with this field.
        /// </summary>
        public readonly Color Color = Color.Yellow;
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
                return new Circle(Position, TileGameThree.Width / 3.0f);
            }
        }
        #region Animation Fields


        Texture2D bubbleAnimation;
        Vector2 basePosition;
        float bounce;
        LevelGameThree level;
        /// <summary>
        /// Five 65-pixel frames at 100 ms each loop every half second.
        /// </summary>
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        /// <summary>
        /// Set once in OnCollected and never cleared here, so a collected shape stays in pop mode.
        /// </summary>
        bool wasCollected = false;

        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        /// <summary>
        /// The pop frames are larger than the shape frames, 150 pixels against 65, and are centered
        /// on their own origin, popOrigin.
        /// </summary>
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);
        #endregion

        public LetterZGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            LoadContent();
        }
        public void LoadContent()
        {
            // The origin set next divides by sheetSize, so a 325 by 65 sheet gives (325 / 5 / 2,
            // 65 / 2) = (32.5, 32.5); the integer division runs before the divide by 2f.
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");

            // Calculate bounds within texture size.  
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // The pop origin is the center of one pop frame, (75, 75) for a 1950 by 150 sheet.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f);
        }
        

        public void Update(GameTime gameTime)
        {
            // After collection bounce is no longer updated, but the pop is drawn at popPosition,
            // so the frozen offset has no effect on screen.
            if (!wasCollected)
            {
                double seconds = gameTime.TotalGameTime.TotalSeconds;
                float phase = Position.X * -0.75f;
                float oscillation = (float)Math.Sin(seconds * 3.0f + phase);
                bounce = oscillation * 0.18f * bubbleAnimation.Height;
              
                if (level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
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
                                // popPosition is set when the frame cycle wraps, which is every
                                // 500 ms or so, and on collection. Pops happen at the base
                                // position with no bob.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // The pop timer advances whether or not the player is alive.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;

                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;

                    // The pop frame goes up by one every 25 ms and stops at the last of the 13
                    // frames, about 325 ms in.
                    ++currentFramePop.X;
                    // Holding the index at 12 keeps the last pop frame on screen for as long as
                    // the object is drawn.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }
        public void OnCollected(PlayerGameThree collectedBy)
        {
            // Repeated collisions after the first do nothing, so the sound plays only once.
            if (!wasCollected)
            {
                collectedSound.Play();

                wasCollected = true;
                // Set here as well, so the pop has a location even if the shape's frame cycle
                // never wrapped before collection.
                popPosition = basePosition;
            }
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X,
                        currentFrame.Y * frameSize.Y,
                        frameSize.X,
                        frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            //rendering pop animation when letter is hit
            else
            {
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X,
                currentFramePop.Y * FrameSizePop.Y,
                FrameSizePop.X,
                FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }

    }
}
