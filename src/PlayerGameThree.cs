using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    class PlayerGameThree : GameScreen
    {
        public LevelGameThree Level
        {
            get { return level; }
        }
        LevelGameThree level;

        // Animations.
        Animation idleAnimation;
        Animation runAnimation;
        Animation jumpAnimation;
        Animation celebrateAnimation;
        Animation dieAnimation;
        Animation bulletAnimation;
        Animation clearAnimation;
        SpriteEffects flip = SpriteEffects.None;
        AnimationPlayer sprite;
        AnimationPlayer spriteBullet;


        bool isAlive;

        private int boundCount = 0;
        private float boundCounter = 0f;

        public Vector2 movement = Vector2.Zero;

        public bool isFiring = false;

        bool wasFired = false;

        Vector2 PositionBullet;

        Texture2D boundTexture;

        private float crashTimer = 0f;
        private bool wasCrashed = false;

        public PlayerGameThree(LevelGameThree level, Vector2 position)
        {
            this.level = level;

            // LoadContent must run before Reset, because Reset plays animations on the loaded
            // clips and bounds depend on the idle frame size.
            LoadContent();

            Reset(position);
        }


        public override void LoadContent()
        {
            idleAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, true);
            runAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipship"), 0.1f, true);
            jumpAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            celebrateAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            dieAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            bulletAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/bulletAnimation"), 0.1f, false);
            clearAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/clearAni"), 0.1f, false);
            boundTexture = Level.Content.Load<Texture2D>("Images//1x1");


            // Calculate bounds within texture size.
            int width = (int)(idleAnimation.FrameWidth * 0.8);
            int left = (idleAnimation.FrameWidth - width) / 2;
            // Height is taken from FrameWidth, not FrameHeight, so a non-square frame changes the
            // box height only through its width.
            int height = (int)(idleAnimation.FrameWidth * 0.45);
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }


        #region Bounds and World Collision


        /// Gets a rectangle which bounds this player in world space.

        public Rectangle BoundingRectangle
        {
            get
            {
                // Position is the sprite's origin point, so the origin is subtracted first to
                // reach the frame's top-left corner before the local offset is added.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }


        /// Gets a rectangle which bounds this bullet in world space.

        public Rectangle BulletBoundingRectangle
        {
            get
            {
                // bulletBounds is rebuilt every frame in Update; while not firing it is all zero,
                // so this rectangle has no area.
                int left = (int)Math.Round(PositionBullet.X - spriteBullet.Origin.X) + bulletBounds.X;
                int top = (int)Math.Round(PositionBullet.Y - spriteBullet.Origin.Y) + bulletBounds.Y;

                return new Rectangle(left, top, bulletBounds.Width, bulletBounds.Height);
            }
        }

        Rectangle localBounds;
        Rectangle bulletBounds;

        /// Updates the player's velocity and position based on input, gravity, etc.

        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Vector2 previousPosition = Position;

            // Input is added as acceleration, not set as speed. A full press of 1.0 adds 17
            // horizontally and 14 vertically each frame before drag.
            velocity.X += movement.X * 17f;
            velocity.Y += movement.Y * 14f;

            if (isOnGround)
            {
                // Drag is applied per frame rather than per second, so the slowdown depends on
                // frame rate. At 0.75, speed falls to about a third after four frames.
                velocity *= GroundDragFactor;
            }
            else
            {
                velocity *= AirDragFactor;
            }
            // Clamp the speed so DarkBoy's key press doesn't make
            // him go faster than that.
            velocity.X = MathHelper.Clamp(velocity.X, -MaxMoveSpeed, MaxMoveSpeed);
            velocity.Y = MathHelper.Clamp(velocity.Y, -MaxMoveSpeed, MaxMoveSpeed);

            Position += velocity * elapsed;

            // The shot is always placed 100 units below the ship and follows it; it has no
            // velocity of its own.
            PositionBullet = Position + new Vector2(0, 100f);

            // If the player is now colliding with the level, separate them.
            HandleCollisions();

            // If the collision stopped us from moving, reset the velocity to zero.
            if (Position.X == previousPosition.X)
                velocity.X = 0;

            if (Position.Y == previousPosition.Y)
                velocity.Y = 0;
        }

        /// Detects and resolves all collisions between the player and his neighboring
        /// tiles. When a collision is detected, the player is pushed away along one
        /// axis to prevent overlapping. There is some special logic for the Y axis to
        /// handle platforms which behave differently depending on direction of movement.
        /// 
        private void HandleCollisions()
        {
            // Get the player's bounding rectangle and find neighboring tiles.
            Rectangle bounds = BoundingRectangle;
            // Floor and Ceiling minus one give the tiles the box overlaps. A box from 40 to 104
            // with 64-wide tiles gives tiles 0 to 1.
            int leftTile = (int)Math.Floor((float)bounds.Left / TileGameThree.Width);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / TileGameThree.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / TileGameThree.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / TileGameThree.Height)) - 1;

            // Reset flag to search for ground collision.
            isOnGround = false;

            // For each potentially colliding tile,
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this spot is impassable, check for collision and bounce affect.
                    TileCollisionGameThree collision = Level.GetCollision(x, y);

                    if (collision != TileCollisionGameThree.Passable)
                    {
                        // The crash cue plays once, then stays silent until Update clears
                        // wasCrashed after about two seconds. Continuous contact does not repeat
                        // the sound.
                        if (!wasCrashed)
                        {
                            AudioManager.PlayCue("AlienShipCrash");

                            wasCrashed = true;
                            crashTimer = 0f;
                        }

                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = Level.GetBounds(x, y);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);

                        // A zero depth means the rectangles only touch or do not overlap, so no
                        // push is needed.
                        if (depth != Vector2.Zero)
                        {
                            float absDepthX = Math.Abs(depth.X);
                            float absDepthY = Math.Abs(depth.Y);

                            // Resolve along the shallower axis so the ship slides along walls
                            // instead of snapping through corners. Platforms always resolve
                            // vertically.
                            if ((absDepthY < absDepthX) || (collision == TileCollisionGameThree.Platform))
                            {
                                // See if this platform allows the player to land on top of it.
                                if (previousBottom <= tileBounds.Top)
                                    isOnGround = true;
                                // Only go up on platforms if on ground.
                                if (collision == TileCollisionGameThree.Impassable || IsOnGround)
                                {
                                    // Move DarkBoy out of the platform.
                                    Position = new Vector2(Position.X, Position.Y + depth.Y);

                                    // Perform further collisions with the new bounds.
                                    bounds = BoundingRectangle;
                                }
                            }
                            else if (collision == TileCollisionGameThree.Impassable)
                            {
                                // Move DarkBoy out of the platform..
                                Position = new Vector2(Position.X + depth.X, Position.Y);

                                // Perform further collisions with the new bounds.
                                bounds = BoundingRectangle;
                            }
                        }
                    }
                }
            }

            // Save the new bounds bottom.
            previousBottom = bounds.Bottom;
        }
        #endregion


        public bool IsAlive
        {
            get { return isAlive; }
        }


        private float previousBottom;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        Vector2 position;

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        Vector2 velocity;

        public bool IsOnGround
        {
            get { return isOnGround; }
        }
        bool isOnGround;


        // Constants for controling horizontal movement
        private const float MaxMoveSpeed = 250.0f;
        private const float GroundDragFactor = 0.75f;
        private const float AirDragFactor = 0.95f;

        /// <summary>
        /// Called when the player has been killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This parameter is null if the player was
        /// not killed by an enemy (fell into a hole).
        /// </param>
        public void OnKilled(EnemyGameThree killedBy)
        {
            isAlive = false;

            // Both branches play the same cue, so killedBy makes no difference to the sound.
            if (killedBy != null)
                AudioManager.PlayCue("Menu_SFX_Back");
            else
                AudioManager.PlayCue("Menu_SFX_Back");

            sprite.PlayAnimation(dieAnimation);
        }


        /// Called when this player reaches the level's exit.

        public void OnReachedExit()
        {
            sprite.PlayAnimation(celebrateAnimation);
        }


        /// Draws the animated player.
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Zero horizontal velocity keeps the last flip, so the ship keeps facing its previous
            // direction when it stops.
            if (Velocity.X > 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (Velocity.X < 0)
                flip = SpriteEffects.None;

            // The shot is drawn first so the ship appears on top of it.
            spriteBullet.Draw(gameTime, spriteBatch, PositionBullet, flip);
            sprite.Draw(gameTime, spriteBatch, Position, flip);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Physics runs before the IsAlive check, so a dead ship still drifts and collides.
            ApplyPhysics(gameTime);


            if (IsAlive)
            {
                // Check if player is firing
                if (isFiring)
                {
                    // boundCounter is set to the frame's elapsed milliseconds, so this test passes
                    // whenever a frame takes under 325 ms.
                    if (boundCounter > -1f && boundCounter < 325)
                    {
                        boundCounter = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                        // The shot's hit box grows by one unit each frame, width two more than
                        // height, from 2×0 up to 97×95. After that it restarts at zero and then
                        // keeps growing while the button is held.
                        bulletBounds = new Rectangle(0, 0, boundCount + 2, boundCount);
                        boundCount++;
                        if (boundCount == 96) boundCount = 0;
                    }

                    // boundCount is already 1 after the first box, so the shot animation and sound
                    // start on the first frame; only the update that wraps it to 0 skips them.
                    if (boundCount != 0)
                    {
                        spriteBullet.PlayAnimation(bulletAnimation);

                        // wasFired keeps the firing sound to once per press; it is cleared only
                        // when firing stops.
                        if (wasFired == false)
                        {
                            AudioManager.PlayCue("AlienCollectLetter");
                            wasFired = true;
                        }
                    }
                }
                else
                {
                    bulletBounds = new Rectangle(0, 0, 0, 0);
                    boundCount = 0;
                    boundCounter = 0f;

                    spriteBullet.PlayAnimation(clearAnimation);
                    wasFired = false;
                }


                // This is the same as |movement| above 0.5 on either axis, so light analogue input
                // still shows the idle clip.
                if (Math.Abs(movement.Y) - (0.5f) > 0 || Math.Abs(movement.X) - (0.5f) > 0)
                {
                    sprite.PlayAnimation(runAnimation);

                }
                else
                {
                    sprite.PlayAnimation(idleAnimation);
                }
            }


            // Clear input.
            movement.X = 0;
            movement.Y = 0;

            // The check comes before the add, so the crash sound can replay after at least two
            // seconds of accumulated time since the last crash.
            if (crashTimer >= 2f)
                wasCrashed = false;

            crashTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        /// <summary>
        /// Reset leaves the crash and firing state alone, so a crash within the last two seconds
        /// still mutes the next one.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            Velocity = Vector2.Zero;
            isAlive = true;
            sprite.PlayAnimation(idleAnimation);

            spriteBullet.PlayAnimation(clearAnimation);
        }

    }
}
