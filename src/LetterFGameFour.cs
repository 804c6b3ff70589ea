using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
    /// <summary>
    /// A sprite that letter the player must collect.
    /// </summary>
    class LetterFGameFour
    {
        public LevelGameFour Level
        {
            get { return level; }
        }
        LevelGameFour level;

        // constants
        const string soundFilename = "Audio/Waves/oval_female";
        const string textureFilename = "Images//Sprites//gameOval";
        const int PointValue = 10;

        // variables to help draw the basic bubble animation and letter
        Vector2 origin;
        SoundEffect collectedSound;
        SpriteFont letterFont;
        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;
        Texture2D bubbleAnimation;
        public readonly Color Color = Color.Yellow;

        // How many pixels per frame the sprite animates. (first color of rainbow: red)
        Point frameSize = new Point(65, 65);

        // current frame of animation.
        Point currentFrame = new Point(0, 0);
        //size of the sprite sheet
        Point sheetSize = new Point(5, 1);   // vertical scrolling bubble animation

        // amount of time spent on 1 frame of animation
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        Color popColor = Color.Crimson;

        // The position of the letter in world space.
        Vector2 basePosition;

        float bounce;

        /// <summary>
        /// Gets the current position of this Letter in world space.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                return basePosition + new Vector2(0.0f, bounce);
            }
        }

        // variables to do the pop animation
        Point currentFramePop = new Point(0, 0);
        /// <summary>
        /// Once set, wasCollected stays true. From then on Update and Draw only run the pop
        /// animation and the sprite stops bobbing.
        /// </summary>
        bool wasCollected = false;
        int timeSinceLastFramePop = 0;
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        /// <summary>
        /// The pop sheet has 13 frames of 150×150 at 25 ms each, so one pass takes about 325 ms.
        /// </summary>
        Point SheetSizePop = new Point(13, 1);

        /// <summary>
        /// Gets a circle which bounds F in world space.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, TileGameFour.Width / 3.0f);
            }
        }

        /// <summary>
        /// Constructs this sprite
        /// </summary>
        /// <param name="level">The level the F is in.</param>
        /// <param name="position">The centre of its tile, in world pixels.</param>
        public LetterFGameFour(LevelGameFour level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            // Content is loaded in the constructor, so the level's content manager must be ready
            // before the sprite is created.
            LoadContent();
        }

        public void LoadContent()
        {
            // Load the image and build the animation
            bubbleAnimation = Level.Content.Load<Texture2D>(textureFilename);
            // Deriving the origin from sheetSize keeps it centred on one frame. For example, a
            // 325×65 sheet with 5 columns gives an origin of (32.5, 32.5).
            origin = new Vector2((bubbleAnimation.Width / sheetSize.X) / 2.0f, (bubbleAnimation.Height / sheetSize.Y) / 2.0f);

            // Load the sound and font fie
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            // Balloon pop animation
            bubblePop = Level.Content.Load<Texture2D>(@"Images//Sprites//Player//bubblePop");
            // The pop frames are centred the same way, so the burst is centred on popPosition.
            popOrigin = new Vector2((bubblePop.Width / SheetSizePop.X) / 2.0f, (bubblePop.Height / SheetSizePop.Y) / 2.0f);

        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // Bounce control constants
                const float BounceHeight = 0.18f;

                // Bounce along a sine curve over time.
                // Include the X coordinate so that neighboring gems bounce in a nice wave pattern.             
                double t = gameTime.TotalGameTime.TotalSeconds * 3f + Position.X * -0.75f;
                // The amplitude is 0.18 of the texture height. For example, a height of 65 swings
                // about ±11.7 pixels.
                bounce = (float)System.Math.Sin(t) * BounceHeight * bubbleAnimation.Height;

                // create the sprite's animation
                // if player still alive and game not over yet
                if (Level.Player.IsAlive)
                {
                    // create the animation of the sprite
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
                                // popPosition is taken from basePosition, not Position, so the pop
                                // is drawn at the resting point without the bounce offset.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // execute the player's pop balloon animation
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;
                // The frame time is carried over, so a long frame can advance the pop by at most
                // one frame per update.
                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;
                    ++currentFramePop.X;
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        /// <summary>
        /// Called when this letter has been collected.
        /// </summary>
        /// <param name="collectedBy">
        /// The player who collected this F.
        /// </param>
        public void OnCollected(PlayerGameFour collectedBy)
        {
            // The guard makes repeated collisions play the sound only once and keeps the pop from
            // restarting.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                popPosition = basePosition;
            }
        }

        /// <summary>
        /// Draws a F in the appropriate color.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                // The tint is popColor, so the shape and its pop share one colour.
                spriteBatch.Draw(bubbleAnimation, Position,
                        new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y,
                                 frameSize.X, frameSize.Y), popColor,
                                    0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                // player picked the object up, play the pop bubble animaiton
                spriteBatch.Draw(bubblePop, popPosition,
                        new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y,
                                 FrameSizePop.X, FrameSizePop.Y), popColor,
                                    0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
    }
}
