using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;



namespace Flash_Cards
{
    /// <summary>
    /// A valuable item the player can collect.
    /// </summary>
    class LetterOGameFour
    {
        private const string soundFilename = "Audio/Waves/rectangle_female";

        private const string textureFilename = "Images//Sprites//gameRect";

        private const int PointValue = 10;

        Vector2 origin;

        SoundEffect collectedSound;

        SpriteFont letterFont;

        private Color popColor = Color.Brown;

        Texture2D bubblePop;

        Vector2 popPosition;

        Vector2 popOrigin;

        public readonly Color Color = Color.Yellow;

        Texture2D bubbleAnimation;

        // Sprite sheet
        private Point frameSize = new Point(65, 65);
        private Point currentFrame = new Point(0, 0);
        private Point sheetSize = new Point(5, 1);

        // Animation timing
        private int timeSinceLastFrame = 0;
        private int millisecondsPerFrame = 100;

        // Sprite sheet pop
        private bool wasCollected = false;

        private int timeSinceLastFramePop = 0;
        private Point currentFramePop = new Point(0, 0);
        private int millisecondsPerFramePop = 25;

        private Point FrameSizePop = new Point(150, 150);
        private Point SheetSizePop = new Point(13, 1);


        /// <summary>
        /// Gets the level which owns this item.
        /// </summary>
        public LevelGameFour Level
        {
            get { return level; }
        }
        LevelGameFour level;

        /// <summary>
        /// Gets the world-space position of this game item.
        /// </summary>
        public Vector2 Position
        {            
            get 
            {               
                // Collision and drawing both use this bounced position, so the hit circle moves
                // with the bob.
                return basePosition + new Vector2(0.0f, bounce);
            }
        }
        Vector2 basePosition;

        /// <summary>
        /// Gets a circle which bounds this item in world space.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                 // The radius is fixed and does not depend on the texture. Changing the sprite
                 // size will not change the catch area.
                 return new Circle(Position, TileGameFour.Width / 3.0f);
            }
        }

        #region Initialization

        /// <summary>
        /// Constructs a new item.
        /// </summary>
        public LetterOGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;
            this.LoadContent();
        }

        /// <summary>
        /// Loads the game item's texture and sound.
        /// </summary>
        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Origin is the centre of one frame, which is the sheet size divided by its columns
            // and rows, then halved. For example, a 325x65 sheet with 5x1 frames gives (32.5,
            // 32.5).
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);

            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            this.bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
            // Same rule for the 13-frame pop sheet. For example, a 1950x150 sheet gives (75, 75),
            // the centre of one 150x150 frame.
            this.popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Bounces up and down in the air to entice players to collect them.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Bounce control constants
                const float bounceHeight = 0.18f;
                // Offsetting the phase by X puts neighbouring items out of step. At 3 radians per
                // second one full bob takes about 2.1 seconds.
                double t = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;

                // The amplitude is 0.18 of the whole sheet height. A 65-pixel-high sheet bobs
                // about 11.7 pixels up and down.
                bounce = (float)System.Math.Sin(t) * bounceHeight * bubbleAnimation.Height;


                // Frames stop advancing while the player is dead, but the bounce above keeps
                // running.
                if (level.Player.IsAlive)
                {
                    // Process an animation frame
                    this.timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                    if (this.timeSinceLastFrame > this.millisecondsPerFrame)
                    {
                        // Subtracting instead of zeroing carries leftover milliseconds into the
                        // next frame, so the frame rate stays steady on uneven ticks.
                        this.timeSinceLastFrame -= this.millisecondsPerFrame;
                        ++this.currentFrame.X;

                        if (this.currentFrame.X >= this.sheetSize.X)
                        {
                            this.currentFrame.X = 0;
                            ++this.currentFrame.Y;
                            if (this.currentFrame.Y >= this.sheetSize.Y)
                            {
                                this.currentFrame.Y = 0;
                                // The pop position is refreshed when the 5-frame cycle wraps
                                // (every 500 ms) and on collection. The burst is drawn at the
                                // unbounced base position.
                                this.popPosition = this.basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                this.timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                if (this.timeSinceLastFramePop > this.millisecondsPerFramePop)
                {
                    // The pop advances every 25 ms, so the 13 frames take about 325 ms; it stops
                    // at the last frame.
                    this.timeSinceLastFramePop -= this.millisecondsPerFramePop;
                    ++this.currentFramePop.X;
                    if (this.currentFramePop.X >= this.SheetSizePop.X)
                        this.currentFramePop.X = this.SheetSizePop.X - 1;

                }
            }
        }

        /// <summary>
        /// Called when this item is collected by a player.
        /// </summary>
        /// <param name="collectedBy">
        /// The player who collected this.
        /// </param>
        public void OnCollected(PlayerGameFour collectedBy)
        {
            // Collision can be reported on several frames in a row. This guard keeps the sound to
            // a single play and latches the item into its pop state.
            if (!this.wasCollected)
            {
                this.collectedSound.Play();
                this.wasCollected = true;
                this.popPosition = this.basePosition;
            }
        }

        /// <summary>
        /// Draws the item in the level.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!this.wasCollected)
            {
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(this.currentFrame.X * this.frameSize.X, this.currentFrame.Y * this.frameSize.Y, this.frameSize.X, this.frameSize.Y), this.popColor, 0.0f, this.origin, 1.0f, SpriteEffects.None, 0.0f);


            }
            else
            {
                spriteBatch.Draw(this.bubblePop, this.popPosition, new Rectangle(this.currentFramePop.X * this.FrameSizePop.X, this.currentFramePop.Y * this.FrameSizePop.Y, this.FrameSizePop.X, this.FrameSizePop.Y), this.popColor, 0.0f, this.popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }



        #endregion

        private float bounce;
    }
}
