using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    /// <summary>
    /// Spiral item that bobs and cycles a 5-frame sheet until collected, then shows a 13-frame pop
    /// animation instead.
    /// </summary>
    class LetterKGameFour
    {
        private const string soundFilename = "Audio/Waves/spiral_female";
        private const string textureFilename = "Images//Sprites//gameSpiral";
        private const int PointValue = 10;

        //center of texture
        Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;
        //animation
        Texture2D bubbleAnimation;

        //size of single frames
        Point frameSize = new Point(65, 65);
        //stores current frame
        Point currentFrame = new Point(0, 0);
        //how many frames are available
        Point sheetSize = new Point(5, 1);
        //time since last frame was shown
        int timeSinceLastFrame = 0;
        //speed between frames
        int millisecondsPerFrame = 100;

        //color block on image
        public readonly Color Color = Color.Yellow;

        //bounce control
        const float BounceHeight = 0.18f;
        const float BounceRate = 3.0f;
        const float BounceSync = -0.75f;

        //position of letter
        Vector2 basePosition;

        /// <summary>
        /// Switches Update and Draw from the bobbing item to the pop. OnCollected sets it once,
        /// which also limits the sound to one play; nothing here clears it.
        /// </summary>
        bool wasCollected = false;

        Vector2 popPosition;
        Vector2 popOrigin;
        Texture2D bubblePop;

        /// <summary>
        /// Tints both the spiral and the pop.
        /// </summary>
        Color popColor = Color.DarkTurquoise;
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        /// <summary>
        /// 13 frames at 25 ms each make the pop last about 325 ms.
        /// </summary>
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        //updated by the offset Y value over the update method plus the levels variable
        float bounce;
        LevelGameFour level;
        public LevelGameFour Level
        {
            get { return level; }
        }

        //base position plus how much it bounces per update
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        // Radius is a third of a tile, about 21.3 px.
        public Circle BoundingCircle
        {
            get { return new Circle(Position, TileGameFour.Width / 3.0f); }
        }

        public LetterKGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            LoadContent();
        }

        /// <summary>
        /// With 65x65 frames in a 5x1 sheet, a 325x65 texture gives an origin of (32.5, 32.5). The
        /// integer division by sheetSize happens before the halving.
        /// </summary>
        public void LoadContent()
        {
            //load animated bubble
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);

            //find center x and divide by frames done in x, find y and divide by frames in y
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);

            //load collected noise
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);

            //load font
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            //load big item
            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");

            // 150x150 frames in a 13x1 sheet make a 1950x150 texture, so the origin is (75, 75).
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2f, bubblePop.Height / SheetSizePop.Y / 2f);
        }

        //update the offset y value over the update method plus the levels variable
        public void Update(GameTime gameTime)
        {
            // After collection, bounce and frame state stop changing, so Position stays fixed.
            if (wasCollected == false)
            {
                //read total game time in seconds, + position based on magic, to make a number based on a sine wavee scale that by bubble animations to find how much
                double time = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;

                bounce = (float)Math.Sin(time) * BounceHeight * bubbleAnimation.Height;

                //only handle frame animations if player alive
                if (Level.Player.IsAlive == false)
                    return;

                //update with sign method
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                //ok with delay, move to next frame in x
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    //reset timesincelastframe variable
                    timeSinceLastFrame -= millisecondsPerFrame;

                    //if currentframe in x is greater than number of images, go to next frame in y
                    if (++currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        //move to next sheet/frame in y
                        if (++currentFrame.Y >= sheetSize.Y)
                        {
                            currentFrame.Y = 0;
                            // The pop spot is refreshed each time the 5-frame cycle wraps, about
                            // every 500 ms. It takes basePosition, so the pop ignores the bob
                            // offset.
                            popPosition = basePosition;
                        }
                    }
                }
            }
            else// if collected, then
            {

                // The pop runs on its own timer and skips the player-alive check.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                
                //ok with dleay, move to next frame on x
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    //reset timesincelastframe variable
                    timeSinceLastFramePop -= millisecondsPerFramePop;

                    // Only X advances, since the pop sheet is a single row.
                    currentFramePop.X++;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }//end if (timeSinceLastFrame > millisecondsPerFrame)
                
            }//ned else collected is true condition

        }//end update method

        //plays collected sound
        public void OnCollected(PlayerGameFour collectedBy)
        {
            //play only if item is not collected
            if (wasCollected == false)
            {
                //play collected sound
                collectedSound.Play();

                ////indicates item was collected
                wasCollected = true;
                popPosition = basePosition;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //animations based on cropping related to origin, draw to position: magic inputs

            if (wasCollected == false)
            {
                // Drawn with popColor rather than White, so the spiral is tinted.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0);
            }

            else if (wasCollected == true)
            {
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0);
            }
        }
    }
}
