using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    /// <summary>
    /// A hexagon bubble with a spoken sound. Once collected, it stops bouncing and plays a 13-frame
    /// pop animation in place of the bubble.
    /// </summary>
    class LetterSGameFour
    {

        ///<summary >
        // Files of the bubble the letter is inside
        ///</summary>

        const string soundFilename = @"Audio/Waves/hexagon_female";

        const string textureFilename = @"Images//Sprites//gameHexagon";

        const int PointValue = 10;

        ///<summary >
        // Origin of the bubble
        ///</summary>
        private Vector2 origin;
        ///<summary >
        /// Sound that plays when the letter is collected
        ///</summary>
        private SoundEffect collectedSound;

        ///<summary >
        /// Font to draw the letter
        ///</summary>
        private SpriteFont letterFont;

        ///<summary >
        /// Spritemap representing the bubble used when completed
        ///</summary>
        private Texture2D bubblePop;
        
        ///<summary >
        /// Position of the bubble pop
        ///</summary>
        
        private Vector2 popPosition;
        
        ///<summary >
        /// origin of the bubblepop
        ///</summary>
        
        private Vector2 popOrigin;

        ///<summary >
        /// Spritemap representing the letter and bubble
        ///</summary>
        private Texture2D bubbleAnimation;

        ///<summary >
        /// base position of the letter
        ///</summary>
        private Vector2 basePosition;
        
        ///<summary >
        /// Variable representing the current height
        ///</summary>
        
        private float bounce;

        ///<summary >
        /// The level the letter is part of
        ///</summary>
        
        private LevelGameFour level;

        ///<summary >
        /// Gets the current level
        ///</summary>
        public LevelGameFour Level
        {
            get { return level; }
        }
        public Vector2 Position
        {
            get { return basePosition + new Vector2( 0.0f, bounce); }

        }

        /// <summary>
        /// The radius is about 21.3 pixels and follows the bounced Position. This class does not
        /// check it against wasCollected.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        /// <summary>
        /// The same tint is used for both the bubble and the pop.
        /// </summary>
        private Color popColor = Color.BlanchedAlmond;

        public readonly Color Color = Color.Yellow;

        ///<summary>
       /// Size of one frame of a bubbleAnimation
        ///</summary>
        private Point frameSize = new Point(65, 65);

        ///<summary>
        /// Current frame of the bubble
        ///</summary>
        private Point currentFrame = new Point(0, 0);

        ///<summary>
        /// Size of the entire sprite sheet of the letter
        ///</summary>
        private Point sheetSize = new Point(5, 1);
        ///<summary>
        /// Time in milliseconds that has elapsed since the last frame in bubbleanimation was changed
        ///</summary>
        private int timeSinceLastFrame = 0;
        ///<summary>
        /// Time in milliseconds the bubbleAnimation frame will be drawn
        ///</summary>
        private int millisecondsPerFrame = 100;

        /// <summary>
        /// Set only by OnCollected and never cleared. It switches Update and Draw from the bubble
        /// to the pop.
        /// </summary>
        private bool wasCollected = false;

        private int timeSinceLastFramePop = 0;

        private Point currentFramePop = new Point(0, 0);

        /// <summary>
        /// At 25 ms per frame, the 13 frames of the pop would take about 325 ms.
        /// </summary>
        private int millisecondsPerFramePop = 25;

        private Point FrameSizePop = new Point(150, 150);

        private Point SheetSizePop = new Point(13, 1);

        ///<summary >
        /// Creates a letter positioned at the given position
        ///</summary>
        
        public LetterSGameFour(LevelGameFour level, Vector2 position)
        {
            // The level must be set before LoadContent, which loads through Level.Content.
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        ///<summary >
        /// called when the level is made
        /// loads content audio/fonts
        ///</summary>
        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // The origin is the centre of one frame, derived from the sheet layout: width / 5 / 2
            // and height / 1 / 2.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>(@"Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>(@"Images//Sprites//Player//bubblePop");
            // The pop origin is the centre of one pop frame: texture width / 13 / 2 and height /
            // 2.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        ///<summary >
        /// Update the bounce of the current letter and change the frame of the bubble
        ///</summary>
        public void Update(GameTime gameTime)
        {
            // Once collected, the bubble's bounce and frames freeze at their last values, and only
            // the pop advances.
            if (!wasCollected)
            {
                const float bounceHight = 0.18f;
                const float bounceRate = 3.0f;
                const float bounceSync = -0.75f;

                // The X term (-0.75 radians per pixel) offsets the phase of bubbles at different X
                // positions. One bob takes about 2.1 seconds.
                double t = gameTime.TotalGameTime.TotalSeconds * bounceRate + Position.X * bounceSync;
                // The amplitude is 18% of the texture height. Only X from Position affects t.
                bounce = (float)Math.Sin(t) * bounceHight * bubbleAnimation.Height;

                if (level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // The remainder is carried over so the timing does not drift. With 5
                        // frames at 100 ms, one loop takes 500 ms.
                        timeSinceLastFrame -= millisecondsPerFrame;
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // popPosition is refreshed to the base position, without bounce,
                                // each time the bubble loop wraps, and again when it is
                                // collected.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
              timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                   timeSinceLastFramePop -= millisecondsPerFramePop;
                   // The pop frame index only increases, up to the last frame. There is no wrap
                   // here, unlike the bubble loop.
                   ++currentFramePop.X;
                   if (currentFramePop.X >= SheetSizePop.X)
                       currentFramePop.X = SheetSizePop.X - 1;
                }                
            }
        }
            
        ///<summary >
        /// Gets called when the player picks up the letter
        ///</summary>
        ///<param name="collectedBy">
        /// The player that collected the letter
        ///</param>
        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The guard plays the sound and starts the pop only once, even if collision is
            // reported on later frames.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;
            }
        }

        ///<summary >
        /// draw the bubble, or the pop once it was collected
        ///</summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws the bubble animation until it is collected
            if (!wasCollected)
            {
                // The bubble is drawn at the bounced Position, using the current 65x65 frame.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0);
            }
            else
            {
                // The pop is drawn at the stored popPosition, using the current 150x150 frame.
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0);
            }
        }
        

    }

}
