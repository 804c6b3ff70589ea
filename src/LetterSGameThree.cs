/*
 * Animates a tinted five-frame sprite that floats up and down at its spawn point until collected,
 * then plays a thirteen-frame pop in the same tint. The wasCollected flag decides which branch
 * Update and Draw take, and only OnCollected sets it, playing the sound once and pinning
 * popPosition to the base position. Assets are loaded in the constructor via Level.Content, so the
 * level's content manager must be ready first. The frame loop waits while the level's player is
 * dead, but the pop animation does not.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    class LetterSGameThree
    {
        const string soundFilename = @"Audio/Waves/gray_female";

        const int PointValue = 10;

        Vector2 origin;
        
        SoundEffect collectedSound;
        SpriteFont letterFont;

        Texture2D bubblePop;
        Vector2 popPosition;
        Vector2 popOrigin;

        Texture2D bubbleAnimation;

        Vector2 basePosition;
        float bounce;

        LevelGameThree level;
        public LevelGameThree Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0, bounce); }
        }

        public Circle BoundingCircle
        {
            // This follows the bob, so the hit area rises and falls with the drawn sprite; it is
            // still returned after collection, and OnCollected's guard handles repeats.
            get { return new Circle(Position, TileGameThree.Width / 3.0f); }
        }

        //color of the letter/bubble
        Color popColor = new Color(137, 135, 125);

        //color of the protagonist for the mechanics
        public readonly Color Color = Color.Yellow; 

        //for the letter
        Point frameSize = new Point(65, 65);
        Point currentFrame = new Point(0, 0);
        Point sheetSize = new Point(5, 1);

        int timeSinceLastFrame = 0;
        int millisecondsPerFrame = 100;

        bool wasCollected = false;

        //for the animation after the letter
        int timeSinceLastFramePop = 0;
        Point currentFramePop = new Point(0, 0);
        int millisecondsPerFramePop = 25;
        Point FrameSizePop = new Point(150, 150);
        Point SheetSizePop = new Point(13, 1);

        public LetterSGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;
            basePosition = position;

            LoadContent();
        }



        public void LoadContent()
        {
            bubbleAnimation = Level.Content.Load<Texture2D>(@"Images//Sprites//alienShape");
            // Both divisions happen in integers before halving: for a 325 by 65 strip that is 65
            // then 32.5 across and 32.5 down, one frame's centre.
            origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
            letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");

            bubblePop = Level.Content.Load<Texture2D>(@"Images//Sprites//Player//bubblePop");
            // This matches FrameSizePop: 1950 / 13 = 150, halved to 75, so each pop frame is
            // centred on popPosition.
            popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            if (!wasCollected)
            {
                // sin(3t) gives a period near 2.1 s, and the −0.75·X term offsets neighbours so
                // rows of sprites ripple rather than move together.
                double time = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * -0.75f;
                bounce = ((float)Math.Sin(time)) * 0.18f * bubbleAnimation.Height;

                // While the player is dead the frame stays fixed, though the bob above still runs.
                if (Level.Player.IsAlive)
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        // The overshoot carries forward: at 16 ms ticks the 7th tick totals 112,
                        // the frame steps, and 12 ms remain.
                        timeSinceLastFrame -= millisecondsPerFrame;

                        ++currentFrame.X;

                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                                // popPosition is refreshed when the five-frame loop wraps, about
                                // every 500 ms, and on collection, so the pop uses the base
                                // position, not the bobbed one.
                                popPosition = basePosition;
                            }
                        }
                    }
                }
            }
            else
            {
                // The burst runs on its own 25 ms clock, independent of the player's state.
                timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;

                if (timeSinceLastFramePop > millisecondsPerFramePop)
                {
                    timeSinceLastFramePop -= millisecondsPerFramePop;

                    ++currentFramePop.X;
                    // Pinning to frame 12 leaves the burst's last frame on screen for as long as
                    // Draw is called; it reaches that frame after roughly 300 ms.
                    if (currentFramePop.X >= SheetSizePop.X)
                        currentFramePop.X = SheetSizePop.X - 1;
                }
            }
        }

        public void OnCollected(PlayerGameThree collectedBy)
        {
            // Later calls do nothing, so overlapping hits cannot replay the sound or reset the
            // pop.
            if (!wasCollected)
            {
                collectedSound.Play();
                wasCollected = true;
                // This also covers collection before the frame loop first wraps, when popPosition
                // would otherwise still be the zero vector.
                popPosition = basePosition;
            }
           
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!wasCollected)
            {
                // popColor tints the shared alien strip, and the same colour is reused for the
                // pop, so sprite and burst match.
                spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y),
                    popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y),
                    popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }
    }
}
