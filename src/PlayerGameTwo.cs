using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Flash_Cards
{
    /// <summary>
    /// The submarine. It floats freely with no gravity, steered by the movement the host screen
    /// writes each frame, and is stopped by the level's solid tiles.
    /// </summary>
    class PlayerGameTwo : GameScreen
    {
        public LevelGameTwo Level
        {
            get { return level; }
        }
        LevelGameTwo level;

        // Animations.
        Animation idleAnimation;
        Animation runAnimation;
        Animation celebrateAnimation;
        Animation dieAnimation;
        SpriteEffects flip = SpriteEffects.None;
        AnimationPlayer sprite;


        bool isAlive;

        public Vector2 movement = Vector2.Zero;

        private float crashTimer = 0f;
        private bool wasCrashed = false;

        public PlayerGameTwo(LevelGameTwo level, Vector2 position)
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
            celebrateAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);
            dieAnimation = new Animation(Level.Content.Load<Texture2D>("Images/Sprites/Player/shipshipIdle"), 0.1f, false);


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

        Rectangle localBounds;

        /// Updates the player's velocity and position based on input and drag. There is no
        /// gravity: the submarine stays where it is when left alone.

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
            // Clamp the speed so a full press doesn't make the submarine go faster than that.
            velocity.X = MathHelper.Clamp(velocity.X, -MaxMoveSpeed, MaxMoveSpeed);
            velocity.Y = MathHelper.Clamp(velocity.Y, -MaxMoveSpeed, MaxMoveSpeed);

            Position += velocity * elapsed;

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
            int leftTile = (int)Math.Floor((float)bounds.Left / TileGameTwo.Width);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / TileGameTwo.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / TileGameTwo.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / TileGameTwo.Height)) - 1;

            // Reset flag to search for ground collision.
            isOnGround = false;

            // For each potentially colliding tile,
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this tile is not passable (a block or platform), play the crash sound and push the submarine out.
                    TileCollisionGameTwo collision = Level.GetCollision(x, y);

                    if (collision != TileCollisionGameTwo.Passable)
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

                            // Resolve along the shallower axis so the submarine slides along
                            // walls instead of snapping through corners. Platforms always resolve
                            // vertically.
                            if ((absDepthY < absDepthX) || (collision == TileCollisionGameTwo.Platform))
                            {
                                // See if this platform allows the player to land on top of it.
                                if (previousBottom <= tileBounds.Top)
                                    isOnGround = true;
                                // Only go up on platforms if on ground.
                                if (collision == TileCollisionGameTwo.Impassable || IsOnGround)
                                {
                                    // Move the submarine out of the block.
                                    Position = new Vector2(Position.X, Position.Y + depth.Y);

                                    // Perform further collisions with the new bounds.
                                    bounds = BoundingRectangle;
                                }
                            }
                            else if (collision == TileCollisionGameTwo.Impassable)
                            {
                                // Move the submarine out of the block.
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


        // Constants for controling movement
        private const float MaxMoveSpeed = 250.0f;
        private const float GroundDragFactor = 0.75f;
        private const float AirDragFactor = 0.95f;

        /// <summary>
        /// Called when the player has been killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This parameter is null if the player was
        /// not killed by an enemy (left the map through the bottom), which is the only way the
        /// level calls it.
        /// </param>
        public void OnKilled(EnemyGameTwo killedBy)
        {
            isAlive = false;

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
            // Zero horizontal velocity keeps the last flip, so the submarine keeps facing its
            // previous direction when it stops.
            if (Velocity.X > 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (Velocity.X < 0)
                flip = SpriteEffects.None;

            sprite.Draw(gameTime, spriteBatch, Position, flip);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Physics runs before the IsAlive check, so a dead submarine still drifts and
            // collides.
            ApplyPhysics(gameTime);


            if (IsAlive)
            {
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
        /// Reset leaves the crash state alone, so a crash within the last two seconds still mutes
        /// the next one.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            Velocity = Vector2.Zero;
            isAlive = true;
            sprite.PlayAnimation(idleAnimation);
        }

    }
}
