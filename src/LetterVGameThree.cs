using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
	/// <summary>
	/// Letter bubble that floats until collected, then swaps to a one-shot popping animation drawn
	/// at popPosition.
	/// </summary>
	class LetterVGameThree
	{
		/// <summary>
		/// Associates the only appropriate sound to this letter
		/// </summary>
		private const string soundFilename = @"Audio/Waves/yellow_female";

		/// <summary>
		/// Amount of points associated to collecting a letter
		/// </summary>
		private const int PointValue = 10;

		/// <summary>
		/// The "color" of the letter
		/// </summary>
		public readonly Color Color = Color.Yellow;

		// The origin of the sprite
		private Vector2 origin;

		// The sound played once it is collected
		private SoundEffect collectedSound;

		/// <summary>
		/// Reference to the letter font
		/// </summary>
		private SpriteFont letterFont;



		/// <summary>
		/// Color for the floating and the popped bubble
		/// </summary>
		private Color popColor = Color.Yellow;

		// References to the popped bubble
		private Texture2D bubblePop;
		private Vector2 popPosition;
		private Vector2 popOrigin;

		// Size and current frame of the floating bubble animation sprite
		private Point frameSize = new Point(65, 65);
		private Point currentFrame = new Point(0, 0);
		private Point sheetSize = new Point(5, 1);
		private int timeSinceLastFrame = 0;
		private int millisecondsPerFrame = 100;

		// Size and current frame of the popping bubble animation sprite
		private bool wasCollected = false;
		private int timeSinceLastFramePop = 0;
		private Point currentFramePop = new Point(0, 0);
		private int millisecondsPerFramePop = 25;
		private Point FrameSizePop = new Point(150, 150);
		private Point SheetSizePop = new Point(13, 1);



		// references to the level information
		/// <summary>
		/// Returns the level in play
		/// </summary>
		public LevelGameThree Level
		{
			get { return level; }
		}
		
		/// <summary>
		/// Contains the animation of the floating bubble
		/// </summary>
		private Texture2D bubbleAnimation;

		// Keep track of location of letter
		/// <summary>
		/// The base position of the letter, irregardless of
		/// any floating or bouncing animation cycle
		/// </summary>
		Vector2 basePosition;
		
		/// <summary>
		/// Position of the letter relative to its base position
		/// </summary>
		float bounce;
		
		/// <summary>
		/// general level the letter is in
		/// </summary>
		LevelGameThree level;
		
		/// <summary>
		/// Floating and bouncing letter position
		/// </summary>
		public Vector2 Position { get { return basePosition + new Vector2(0.0f, bounce); } }

		
		/// <summary>
		/// Radius is 64 / 3, about 21.3 pixels, following the bobbing Position.
		/// </summary>
		public Circle BoundingCircle { get { return new Circle(Position, TileGameThree.Width / 3.0f); } }

		/// <summary>
		/// Initializes the Letter
		/// </summary>
		public LetterVGameThree(LevelGameThree level, Vector2 position)
		{
			this.level = level;
			basePosition = position;

			LoadContent();
		}

		/// <summary>
		/// Loads the sound, sprite images and font
		/// </summary>
		public void LoadContent()
		{
			bubbleAnimation = Level.Content.Load<Texture2D>("Images//Sprites//alienShape");
			origin = new Vector2(bubbleAnimation.Width / sheetSize.X / 2.0f, bubbleAnimation.Height / sheetSize.Y / 2.0f);
			collectedSound = Level.Content.Load<SoundEffect>(soundFilename);
			letterFont = Level.Content.Load<SpriteFont>("Fonts/Letter");
			bubblePop = Level.Content.Load<Texture2D>("Images//Sprites//Player//bubblePop");
			// Centre of one 13-column pop frame, so the pop is drawn centred on popPosition.
			popOrigin = new Vector2(bubblePop.Width / SheetSizePop.X / 2.0f, bubblePop.Height / SheetSizePop.Y / 2.0f);
		}

		/// <summary>
		/// This runs calculations every cycle
		/// </summary>
		public void Update(GameTime gameTime)
		{
			// Bobbing and the float animation run only before collection; afterwards only the pop
			// frames advance.
			if (!wasCollected)
			{
				// Bounce control constants
				const float BounceHeight = 0.18f;
				const float BounceRate = 3.0f;
				const float BounceSync = -0.75f;

				double time = gameTime.TotalGameTime.TotalSeconds;

				// Bounce along a sine curve over time.
				// Include the X coordinate so that neighboring gems bounce in a nice wave pattern.
				double cycle = time * BounceRate + Position.X * BounceSync;
				bounce = (float)Math.Sin(cycle) * BounceHeight * bubbleAnimation.Height;

				// If player is dead, animation stops
				if (level.Player.IsAlive)
				{
					timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

					// Subtracting keeps leftover time, so frames average 100 ms each even when
					// updates arrive unevenly.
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
								// popPosition is set when the 5-frame loop wraps and on
								// collection.
								popPosition = basePosition;
							}
						}
					}
				}
			}
			else
			{
				// Animation for popping bubble
				timeSinceLastFramePop += gameTime.ElapsedGameTime.Milliseconds;

				// Pop frames step every 25 ms; 13 frames take about 325 ms.
				if (timeSinceLastFramePop > millisecondsPerFramePop)
				{
					timeSinceLastFramePop -= millisecondsPerFramePop;

					// Animation doesn't repeat for popped bubbles
					++currentFramePop.X;
					if (currentFramePop.X >= SheetSizePop.X)
						currentFramePop.X = SheetSizePop.X - 1;
				}
			}
		}

		/// <summary>
		/// The sound plays when a player collects the letter
		/// </summary>
		public void OnCollected(PlayerGameThree collectedBy)
		{
			// The flag makes collection happen once: one sound and one switch into the pop state.
			if (!wasCollected)
			{
				collectedSound.Play();
				wasCollected = true;
				popPosition = basePosition;
			}
		}

		/// <summary>
		/// Draws the floating bubble or popped bubble, depending on which
		/// one the letter is currently using
		/// </summary>
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Draw the floating bubble animation
			if (!wasCollected)
			{
				spriteBatch.Draw(bubbleAnimation, Position, new Rectangle(currentFrame.X * frameSize.X, currentFrame.Y * frameSize.Y, frameSize.X, frameSize.Y), popColor, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
			}
			else
			{
				// Draw the popped bubble animation
				spriteBatch.Draw(bubblePop, popPosition, new Rectangle(currentFramePop.X * FrameSizePop.X, currentFramePop.Y * FrameSizePop.Y, FrameSizePop.X, FrameSizePop.Y), popColor, 0.0f, popOrigin, 1.0f, SpriteEffects.None, 0.0f);
			}
		}

	}
}
