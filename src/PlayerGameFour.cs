using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Flash_Cards
{
    /// <summary>
    /// The ship the child flies in the tile level. The constructor loads content, so Level and its
    /// Content must already be usable when the player is created.
    /// </summary>
    class PlayerGameFour : GameScreen
    {
        // Constants for controling horizontal movement
        private const float MaxMoveSpeed = 250.0f;
        /// <summary>
        /// Drag multiplies the whole velocity once per update and is not scaled by elapsed time.
        /// </summary>
        private const float GroundDragFactor = 0.75f;
        private const float AirDragFactor = 0.95f;

        SpriteEffects flip = SpriteEffects.None;

        Animation idleAnimation;
        Animation runAnimation;
        Animation jumpAnimation;
        Animation celebrateAnimation;
        Animation dieAnimation;
        Animation bulletAnimation;
        Animation clearAnimation;

        // Animation representing the player
        private AnimationPlayer sprite;
        private AnimationPlayer spriteBullet;

        private Vector2 PositionBullet = new Vector2(0,0);

        int boundCount = 0;
        float boundCounter = 0;
        float crashTimer = 0;

        public Vector2 movement = Vector2.Zero;

        Texture2D boundTexture;

        private Cue ufoMove;
        /// <summary>
        /// Makes sure the engine cue is fetched and started only once, even if LoadContent runs
        /// again.
        /// </summary>
        bool checkOnce = true;

        public bool isFiring = false;
        private bool wasFired = false;
        private bool wasCrashed = false;

        /// <summary>
        /// Gets the level this player is a part of.
        /// </summary>
        public LevelGameFour Level
        {
            get { return level; }
        }
        LevelGameFour level;

        /// <summary>
        /// Gets whether or not the player is alive.
        /// </summary>
        public bool IsAlive
        {
            get { return isAlive; }
        }
        bool isAlive;

        /// <summary>
        /// The player's position in the world.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        Vector2 position;

        float previousBottom;

        /// <summary>
        /// The player's velocity.
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        Vector2 velocity;

        /// <summary>
        /// Gets whether or not the player's feet are on the ground.
        /// </summary>
        public bool IsOnGround
        {
            get { return isOnGround; }
        }
        bool isOnGround;

        // The player's bounding local space
        Rectangle localBounds;

        /// <summary>
        /// Gets the player's bounding rectangle under world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                // Local bounds are offset from the sprite's top-left corner, found by subtracting
                // the origin from Position. Example: Position (200, 300), Origin.X 32 and
                // localBounds.X 6 give left = 174.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        // The player's bounding local space for bullets
        Rectangle bulletBounds;
        /// <summary>
        /// Gets the player's bullet bounding rectangle under world space.
        /// </summary>
        public Rectangle BulletBoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(PositionBullet.X - spriteBullet.Origin.X) + bulletBounds.X;
                int top = (int)Math.Round(PositionBullet.Y - spriteBullet.Origin.Y) + bulletBounds.Y;

                return new Rectangle(left, top, bulletBounds.Width, bulletBounds.Height);
            }
        }

        /// <summary>
        /// Constructors a new player.
        /// </summary>
        public PlayerGameFour(LevelGameFour level, Vector2 position)
        {
            // Set the level of the player.
            this.level = level;

            // Load the player's resources
            LoadContent();

            // Reset plays idleAnimation and clearAnimation, so it must run after LoadContent has
            // created them.
            Reset(position);
        }

        public override void LoadContent()
        {

            idleAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, true);
            runAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipship"), 0.1f, true);
            jumpAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            celebrateAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            dieAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            bulletAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/bulletAnimation"), 0.1f, true);
            clearAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/clearAni"), 0.1f, false);

            boundTexture = Level.Content.Load<Texture2D>("Images//1x1");

            // Calculate bounds within texture size.
            int width = (int)(idleAnimation.FrameWidth * 0.80);
            // The box is 80% of the frame width and centred. Its height is 45% of the frame width
            // and it sits on the frame bottom. For a 64 by 64 frame: width 51, left 6, height 28,
            // top 36.
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameWidth * 0.45);
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);

            if (checkOnce)
            {
                ufoMove = AudioManager.GetCue("AlienShipEngineLoop");
                // Starting and then pausing the looping cue leaves it ready to resume.
                // OnReachedExit pauses it only while it is playing.
                ufoMove.Play();
                ufoMove.Pause();
                checkOnce = false;
            }
        }

        public void Reset(Vector2 position)
        {
            Position = position;
            Velocity = Vector2.Zero;
            isAlive = true;
            sprite.PlayAnimation(idleAnimation);
            spriteBullet.PlayAnimation(clearAnimation);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            
            // Physics runs even after the player is killed; only firing and animation depend on
            // IsAlive.
            ApplyPhysics(gameTime);

            if (IsAlive)
            {
                if (isFiring)
                {
                    // boundCounter is overwritten with this frame's elapsed milliseconds rather
                    // than summed. The hitbox therefore grows on every update whose frame took
                    // under 325 ms.
                    if (boundCounter > -1 && boundCounter < 325)
                    {
                        boundCounter = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                        // Width is always two pixels more than height; at boundCount 40 the hitbox
                        // is 42 by 40.
                        bulletBounds = new Rectangle(0, 0, boundCount + 2, boundCount);
                        boundCount++;
                        // After 96 steps the size wraps to 0, so the check below skips the bullet
                        // animation for that update.
                        if (boundCount == 96) boundCount = 0;
                    }

                    if (boundCount != 0)
                    {
                        spriteBullet.PlayAnimation(bulletAnimation);
                        // wasFired limits the fire sound to once per press. It is cleared only
                        // when firing stops.
                        if (!wasFired) { AudioManager.PlayCue("AlienCollectLetter"); wasFired = true; }
                    }
                }
                else
                { 
                    // Releasing fire zeroes the hitbox and its counters, so the next shot starts
                    // from size 0.
                    bulletBounds = new Rectangle(0, 0, 0, 0);
                    boundCount = 0;
                    boundCounter = 0;

                    spriteBullet.PlayAnimation(clearAnimation);
                    wasFired = false;
                }

                // Input above 0.5 on either axis counts as moving.
                if ((Math.Abs(movement.Y) - 0.5f > 0) || (Math.Abs(movement.X) - 0.5f > 0))
                {
                    sprite.PlayAnimation(runAnimation);
                }
                else
                {
                    sprite.PlayAnimation(idleAnimation);
                }
            }

            // movement is used up by each update. Whatever steers the ship must set it again
            // before the next Update, or the ship only coasts under drag.
            movement.X = 0;
            movement.Y = 0;

            // The crash cue is held back for 2 seconds, and HandleCollisions resets crashTimer
            // when it plays. The check comes before the increment, so the flag clears on the first
            // update after 2 seconds have built up.
            if (crashTimer >= 2f)
                wasCrashed = false;
            crashTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void ApplyPhysics(GameTime gameTime)
        {

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Vector2 previousPosition = Position;

            // Base velocity is driven by the horizontal and vertical movement control.
            velocity.X += movement.X * 17f;
            // Input adds to velocity every update, before drag and the clamp. With full input in
            // the air, (v + 17) * 0.95 would settle near 323, so X is held at the 250 clamp. On
            // the ground, (v + 17) * 0.75 settles at 51.
            velocity.Y += movement.Y * 14f;

            if (IsOnGround)
            {
                velocity *= GroundDragFactor;
            }
            else
            {
                velocity *= AirDragFactor;
            }


            // Prevent the player from running faster than his top speed.            
            velocity.X = MathHelper.Clamp(velocity.X, -MaxMoveSpeed, MaxMoveSpeed);

            // Prevent the player from running faster than his top speed.            
            velocity.Y = MathHelper.Clamp(velocity.Y, -MaxMoveSpeed, MaxMoveSpeed);

            // Apply velocity.
            Position += velocity * elapsed;
            // The bullet is placed 100 pixels below the ship before collisions can move the ship.
            PositionBullet = Position + new Vector2(0, 100);

            // If the player is now colliding with the level, separate them.
            HandleCollisions();

            // If the collision stopped us from moving, reset the velocity to zero.
            if (Position.X == previousPosition.X)
                velocity.X = 0;

            if (Position.Y == previousPosition.Y)
                velocity.Y = 0;

        }

        void HandleCollisions()
        {
            Rectangle bounds = BoundingRectangle;

            // Get the range of tiles you could possibly be already colliding with
            int leftTile = (int)Math.Floor((float)bounds.Left / TileGameFour.Width);
            // Tiles are 64 pixels. Taking the ceiling minus one keeps an edge that lies exactly on
            // a tile boundary out of the next tile: Right = 128 gives rightTile 1, not 2.
            int rightTile = (int)Math.Ceiling((float)bounds.Right / TileGameFour.Width) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / TileGameFour.Height);
            int bottomTile = (int)Math.Ceiling((float)bounds.Bottom / TileGameFour.Height) - 1;

            // Check collisions on Y-axis
            // ---------------------------

            // Reset flag to search for ground collision.
            isOnGround = false;

            // For each potentially colliding tile...
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this tile is collidable,
                    TileCollisionGameFour collision = Level.GetCollision(x, y);
                    // Every non-passable tile, platforms included, can trigger the crash sound,
                    // even when the position does not change.
                    if (collision != TileCollisionGameFour.Passable)
                    {
                        // Player crashed into a wall.
                        if (!wasCrashed)
                        {
                            AudioManager.PlayCue("AlienShipCrash");
                            wasCrashed = true;
                            crashTimer = 0;
                        }

                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = Level.GetBounds(x, y);
                        Vector2 depth = bounds.GetIntersectionDepth(tileBounds);
                        if (depth != Vector2.Zero)
                        {
                            // The shallower axis is resolved. Platforms resolve only vertically,
                            // and only when the previous bottom was at or above the tile top.
                            // Bounds are then recomputed so later tiles are tested against the
                            // corrected position.
                            float absDepthY = Math.Abs(depth.Y);
                            float absDepthX = Math.Abs(depth.X);

                            // Resolve the collision along the shallow axis.
                            if (absDepthY < absDepthX || collision == TileCollisionGameFour.Platform)
                            {
                                // Record if ground collision.
                                if (previousBottom <= tileBounds.Top)
                                    isOnGround = true;

                                // Ignore platforms, unless on top of them.
                                if ((collision == TileCollisionGameFour.Impassable) || IsOnGround)
                                {
                                    // Resolve the collision along the Y axis.
                                    Position = new Vector2(Position.X, Position.Y +depth.Y);

                                    // Perform further collisions with the new bounds.
                                    bounds = BoundingRectangle;
                                }
                            }
                            else if (collision == TileCollisionGameFour.Impassable) // Ignore platforms.
                            {
                                // Resolve the collision along the X axis.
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

        public void OnKilled(EnemyGameFour killedBy)
        {
            isAlive = false;
            AudioManager.PlayCue(killedBy != null ? "Menu_SFX_Back" : "Menu_SFX_Back");
            sprite.PlayAnimation(dieAnimation);
        }

        public void OnReachedExit()
        {
            sprite.PlayAnimation(celebrateAnimation);
            if (ufoMove.IsPlaying) ufoMove.Pause();
        }


        /// <summary>
        /// Draws the animated player.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Moving right flips the sprite. When Velocity.X is exactly 0, the last facing is
            // kept.
            if(Velocity.X > 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (Velocity.X < 0)
                flip = SpriteEffects.None;

            // The bullet is drawn before the ship, so with call-order sorting the ship covers it.
            spriteBullet.Draw(gameTime, spriteBatch, PositionBullet, flip);
            sprite.Draw(gameTime, spriteBatch, Position, flip);
        }

    }
}
