using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace Flash_Cards
{
    //A Collectible object with a fixed-size bounding circle
    class LetterQGameThree
    {
        public LevelGameThree Level
        {
            get { return level; }
        }
        LevelGameThree level;

        private Vector2 origin;
        /// <summary>
        /// Tints both the creature and the pop animation in Draw; the public Color field below
        /// plays no part in drawing.
        /// </summary>
        private Color popColor = new Color(95, 61, 32);
        public readonly Color Color = Color.Yellow;
        private SoundEffect collectedSound;
        private SpriteFont letterFont;
        private Texture2D bubblePop;
        private Vector2 popPosition;
        private Vector2 popOrigin;

        //Animation representing the collectible
        private Texture2D bubbleAnimation;

        //Position of the Collectible
        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        private Vector2 basePosition;

        //Amount to offset the y position of the collectible for Bounce
        private float bounce;

        //Width of an individual frame of the animation
        private Point frameSize = new Point(65, 65);

        //Frame that animation is currently displaying
        private Point currentFrame = new Point(0, 0);

        //Determins the position to draw the texture based off of the 5x1 sprite sheet
        private Point sheetSize = new Point(5, 1);

        //Amount of time that has passed since an animation frame has changed
        private int timeSinceLastFrame = 0;

        //Determines how quickly the animation progresses
        private int millisecondsPerFrame = 100;

        private const int PointValue = 10;

        //The sound that is played when the player collects a collectible
        private const string soundFilename = "Audio/Waves/brown_female";

        //Circle to determine collision with off of calculated Radius
        public Circle BoundingCircle
        {
            get
            {
                // The radius is a fixed number and does not scale with the texture, but the circle
                // follows the bounced Position, so the hit area rises and falls with the sprite.
                return new Circle(Position, TileGameThree.Width / 3.0f);
            }
        }

        //Creates a colleectible at the desired position
        public LetterQGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            basePosition = position;
            // Content loads at construction, so Level and its Content manager must already be
            // usable when a letter is created.
            LoadContent();
        }

        //Loads the textures and sound
        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
            // Centre of one frame of the 5x1 sheet. Width / sheetSize.X is integer division before
            // the halving; a 325-pixel-wide sheet gives 65, then 32.5.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2f, bubbleAnimation.Height / sheetSize.Y / 2f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // Centre of one 150x150 cell of the 13-frame pop sheet; a 1950-pixel-wide sheet gives
            // 150, then 75.
            popOrigin = new Vector2((bubblePop.Width / SheetSizePop.X) / 2f, (bubblePop.Height / SheetSizePop.Y) / 2f);
        }

        //Animates and bounces the texture if the player is alive, bounces is always calculated because progression of Y axle
        private bool wasCollected = false;

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // The phase depends on X only, so letters at different x positions bounce out of
                // step; each pixel shifts the phase by -0.75 radians.
                double time = gameTime.TotalGameTime.TotalSeconds * 3d + Position.X * -0.75f;
                // The amplitude scales with the texture height; a 65-pixel-tall sheet swings about
                // ±11.7 pixels. The bounce keeps running even when the player is not alive.
                bounce = (float)Math.Sin(time) * 0.18f * bubbleAnimation.Height;

                // Frame stepping pauses while the player is dead, but the bounce does not.
                if (Level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // Subtracting instead of zeroing keeps the leftover time. At 16 ms updates
                        // the test passes on the 7th update (112 > 100) and carries 12 ms.
                        timeSinceLastFrame -= millisecondsPerFrame;

                        //Progresses animation
                        ++currentFrame.X;
                        // With one row, this block runs every 5 frames, so Y wraps straight back
                        // to 0.
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;

                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;

                                // The pop is anchored to the unbounced basePosition, refreshed
                                // once per full cycle of the body animation, about every 500 ms.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // The pop animation advances regardless of whether the player is alive.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;

                    //Progresses animation
                    ++currentFramePop.X;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }

            
        }

        //Called when the Collectible has been collected
        public void OnCollected(PlayerGameThree collectedBy)
        {
            // The guard makes collection one-shot, so repeated overlaps play the sound only once.
            if (!wasCollected)
            {
                collectedSound.Play();

                // Once this is set, Update and Draw switch to the pop animation and the body stops
                // bouncing.
                wasCollected = true;
                popPosition = basePosition;
            }
        }

        private Point currentFramePop = new Point(0, 0);
        private int timeSinceLastFramePop = 0;
        /// <summary>
        /// 13 frames at 25 ms each make the pop last about 325 ms.
        /// </summary>
        private int millisecondsPerFramePop = 25;

        private Point FrameSizePop = new Point(150, 150);
        private Point SheetSizePop = new Point(13, 1);

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                // Drawn at the bounced Position so that it matches BoundingCircle.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                // The pop is drawn at popPosition, not at the current bounced Position.
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(
                                 currentFramePop.X * FrameSizePop.X,
                                 currentFramePop.Y * FrameSizePop.Y,
                                                    FrameSizePop.X,
                                                    FrameSizePop.Y),
                                                    popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
    }
}
