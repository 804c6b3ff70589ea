/*
 * Shows a collectible bubble carrying the letter S: it loads a bubble sprite sheet, an S sound and
 * a font from the level, bobs vertically, and steps through eight animation frames. LoadContent
 * runs inside the constructor, and Update scales the bob by the loaded texture's height, so the
 * level's content manager must be usable before construction. Update sets the bounce that
 * Position, BoundingCircle and Draw read.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Flash_Cards
{
    class LetterS
    {
        public const int PointValue = 30;

        Vector2 origin;

        SoundEffect collectedSound;
        public readonly Color Color = Color.Yellow;

        SpriteFont letterFont;
        Texture2D bubbleAnimation;

        /// <summary>
        /// Frames are 35×35 in an 8×1 strip, so frame 5 is read from source x = 175.
        /// </summary>
        Point frameSize = new Point(35, 35);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(8, 1);
        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 275;

        Vector2 basePosition;
        float bounce;

        Level level;
        public Level Level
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
                // Uses the bounced Position, so collision follows the drawn bubble; the radius is
                // one third of the tile height.
                return new Circle(Position, Tile.Height / 3.0f);
            }
        }

        public LetterS(Level level, Vector2 position)
        {
            this.level = level;
            this.basePosition = position;

            LoadContent();
        }

        public void LoadContent()
        {

            bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//bubbleAnimation");
            origin = new Vector2(bubbleAnimation.Width / 8 / 2.0f, bubbleAnimation.Height / 2.0f);

            collectedSound = Level.Content.Load<SoundEffect>("Audio/Waves/S_female");
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");



        }
        
        public void Update(GameTime gameTime)
        {
            // Bounce control constants
            const float BounceHeight = 0.18f;
            const float BounceRate = 3.0f;
            const float BounceSync = -0.75f;
            
            // The X term offsets each letter's phase, so a row of letters ripples rather than
            // moving in unison.
            double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * BounceSync;
            bounce = (float)Math.Sin(t) * BounceHeight * bubbleAnimation.Height;


            // Animation frames only advance while the player is alive; the bob is not gated.
            if (Level.Player.IsAlive == true) 
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastFrame > millisecondsPerFrame)
                {
                    timeSinceLastFrame -= millisecondsPerFrame;
                    ++currentFrame.X;

                    // Past the eighth frame the column wraps to 0; with one row, Y also wraps
                    // straight back to 0.
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                        ++currentFrame.Y;
                    if (currentFrame.Y >= sheetSize.Y)
                        currentFrame.Y = 0;
                }
            }
        }
        }

        public void OnCollected(Player collectedBy)
        {
            // The level calls this once, when the letter is taken in turn, and then removes it.
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Measuring "S" and halving the size centres the glyph on the bubble's point.
            Vector2 sizeString = letterFont.MeasureString("S") ;
            Vector2 origin2 = sizeString / 2 ;

            spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X*frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X , frameSize.Y), Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(letterFont, "S", Position , Color.Black, 0.0f , origin2, 1.0f ,SpriteEffects.None, 0.0f );
           
        }

    }
}
