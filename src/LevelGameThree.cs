/*
 * Runs one level of a letter-shooting game. The constructor reads a text map in which each
 * character becomes a tile, the player start, an enemy, an animated tile or a letter in one of 26
 * per-letter lists, then loads three background layers. Each play frame, Update counts down a 3.5
 * minute clock and updates the player. It lets a firing shot collect one letter at a time through
 * a shared flag and a 330 ms timer, applies enemy contact penalties, and checks for the exit at
 * the right edge once the score passes 100. After the exit, Update turns the remaining time into
 * points, while Draw scrolls the camera to the player and renders layers, tiles and entities.
 * Dispose unloads everything loaded through the level's own content manager.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Flash_Cards
{
	/// <summary>
	/// A level of the letter shooting game.
	/// </summary>
	class LevelGameThree : IDisposable
	{
		/// <summary>
		/// Score the player must exceed before crossing the right edge ends the level. The test is
		/// strict, so at 30 points per letter with no enemy penalties four letters (120) are enough
		/// and three (90) are not.
		/// </summary>
		private int exitWhenCollectedNumber = 100;
		/// <summary>
		/// While true, LoadTiles skips the check for an 'X' exit tile, so a map without one still
		/// loads; the level ends through the right-edge test in Update.
		/// </summary>
		private bool gameDoesNotUseExitSigns = true;

		/// <summary>
		/// True from the frame a shot hits a letter until that letter is removed. It is shared by
		/// all 26 lists, so while it is set no other letter anywhere in the level can be hit.
		/// </summary>
		bool goalCollected = false;
		/// <summary>
		/// The place in its list of the letter being collected; only that letter is removed.
		/// </summary>
		int collectedIndex = 0;

		/// <summary>
		/// One flag per letter list, set together with goalCollected when that list's letter is
		/// hit. It tells each UpdateLetter method whether collectedIndex refers to its own list,
		/// since the index alone does not say which list it belongs to.
		/// </summary>
		bool aCollected = false;
		bool bCollected = false;
		bool cCollected = false;
		bool dCollected = false;
		bool eCollected = false;
		bool fCollected = false;
		bool gCollected = false;
		bool hCollected = false;
		bool iCollected = false;
		bool jCollected = false;
		bool kCollected = false;
		bool lCollected = false;
		bool mCollected = false;
		bool nCollected = false;
		bool oCollected = false;
		bool pCollected = false;
		bool qCollected = false;
		bool rCollected = false;
		bool sCollected = false;
		bool tCollected = false;
		bool uCollected = false;
		bool vCollected = false;
		bool wCollected = false;
		bool xCollected = false;
		bool yCollected = false;
		bool zCollected = false;

		/// <summary>
		/// Public flags read outside this class. rightMotor is true while a letter collection is
		/// counting down, and leftMotor from the first enemy contact until 3 seconds clear of all
		/// enemies; both are cleared when the exit is reached.
		/// </summary>
		public bool leftMotor = false;
		public bool rightMotor = false;

		/// <summary>
		/// Largest jitter, in world units, applied to the player while touching an enemy; each axis
		/// moves by (random - 0.5) * 3, so within plus or minus 1.5 per frame.
		/// </summary>
		const float randomization = 3.0f;

		/// <summary>
		/// One list per letter, filled by the matching LoadLetter method and shrunk by the matching
		/// UpdateLetter method once a hit letter's 330 ms timer runs out. A list is simply empty if
		/// the map has no such character.
		/// </summary>
		List<LetterAGameThree> letteras = new List<LetterAGameThree>();
		List<LetterBGameThree> letterbs = new List<LetterBGameThree>();
		List<LetterCGameThree> lettercs = new List<LetterCGameThree>();
		List<LetterDGameThree> letterds = new List<LetterDGameThree>();
		List<LetterEGameThree> letteres = new List<LetterEGameThree>();
		List<LetterFGameThree> letterfs = new List<LetterFGameThree>();
		List<LetterGGameThree> lettergs = new List<LetterGGameThree>();
		List<LetterHGameThree> letterhs = new List<LetterHGameThree>();
		List<LetterIGameThree> letteris = new List<LetterIGameThree>();
		List<LetterJGameThree> letterjs = new List<LetterJGameThree>();
		List<LetterKGameThree> letterks = new List<LetterKGameThree>();
		List<LetterLGameThree> letterls = new List<LetterLGameThree>();
		List<LetterMGameThree> letterms = new List<LetterMGameThree>();
		List<LetterNGameThree> letterns = new List<LetterNGameThree>();
		List<LetterOGameThree> letteros = new List<LetterOGameThree>();
		List<LetterPGameThree> letterps = new List<LetterPGameThree>();
		List<LetterQGameThree> letterqs = new List<LetterQGameThree>();
		List<LetterRGameThree> letterrs = new List<LetterRGameThree>();
		List<LetterSGameThree> letterss = new List<LetterSGameThree>();
		List<LetterTGameThree> letterts = new List<LetterTGameThree>();
		List<LetterUGameThree> letterus = new List<LetterUGameThree>();
		List<LetterVGameThree> lettervs = new List<LetterVGameThree>();
		List<LetterWGameThree> letterws = new List<LetterWGameThree>();
		List<LetterXGameThree> letterxs = new List<LetterXGameThree>();
		List<LetterYGameThree> letterys = new List<LetterYGameThree>();
		List<LetterZGameThree> letterzs = new List<LetterZGameThree>();

		/// <summary>
		/// Filled only while loading; no code in this class removes items from either list.
		/// </summary>
		List<EnemyGameThree> enemies = new List<EnemyGameThree>();
		List<AnimatedTileGameThree> animatedTiles = new List<AnimatedTileGameThree>();

        // Physical structure of the level.
        private TileGameThree[,] tiles;
		private LayerGameThree[] layers;

		// The layer which entities are drawn on top of.
		private const int EntityLayer = 2;

		// Entities in the level.
		private PlayerGameThree player;

		// Key locations in the level.		
		private static readonly Point InvalidPosition = new Point(-1, -1);
		/// <summary>
		/// Starts at the (-1, -1) sentinel so LoadTiles can tell whether an 'X' was found;
		/// LoadExitTile replaces it with that tile's pixel centre.
		/// </summary>
		private Point exit = InvalidPosition;
		/// <summary>
		/// Bottom centre of the '1' tile in world pixels, used both to create the player and by
		/// StartNewLife to put the player back.
		/// </summary>
		private Vector2 start;
		/// <summary>
		/// Null until LoadStartTile runs, and LoadTiles throws if it is still null after the map is
		/// read, so every constructed level has a player.
		/// </summary>
		public PlayerGameThree Player
		{
			get { return player; }
		}

		// Level game state.
		private float cameraPositionX;
		/// <summary>
		/// World-space offset of the top-left of the view, changed only by ScrollCamera inside Draw
		/// and clamped so the view stays inside the level.
		/// </summary>
		private float cameraPositionY;
		/// <summary>
		/// Raised by 30 per letter and by 5 per second of leftover time after the exit, and lowered
		/// by 2 on each new enemy contact while positive.
		/// </summary>
		private int score;
		/// <summary>
		/// Once set by OnExitReached it stays true, and Update then only converts the remaining
		/// time into points.
		/// </summary>
		private bool reachedExit;
		/// <summary>
		/// Counts down from 3.5 minutes during play and is clamped at zero at the end of every
		/// Update; at zero, play freezes except for player physics.
		/// </summary>
		private TimeSpan timeRemaining;

		/// <summary>
		/// Points added for each second of remaining time drained after the exit, so 60 seconds
		/// left gives 300 points.
		/// </summary>
		private const int PointsPerSecond = 5;

		/// <summary>
		/// Seconds spent with no enemy touching the player since the last new contact; it clears
		/// touchEnemy and leftMotor when it reaches 3.
		/// </summary>
		private float boundCounter;
		//boolean to indicate whether the player has touched enemy
		private bool touchEnemy = false;

		/// <summary>
		/// Time left before the hit letter is removed. It is set to 330 ms on a hit, lowered each
		/// play frame and clamped to zero at the end of Update.
		/// </summary>
		TimeSpan allowGemCollectedAnimateTimer = TimeSpan.Zero;


		public bool LeftMotor
		{
			get { return leftMotor; }
			set{leftMotor = value;}
		}
		public bool RightMotor
		{
			get { return rightMotor; }
			set { rightMotor = value; }
		}

		public int Score
		{
			get { return score; }
		}

		public bool ReachedExit
		{
			get { return reachedExit; }
		}

		public TimeSpan TimeRemaining
		{
			get { return timeRemaining; }
		}

		/// <summary>
		/// Created per level in the constructor, so Dispose can unload this level's assets without
		/// touching content loaded through other managers.
		/// </summary>
		private ContentManager content;

		public ContentManager Content
		{
			get { return content; }
		}

		/// <summary>
		/// Seeded with 0, so a fresh level instance picks the same block variants for the same map.
		/// The same generator also supplies the enemy-contact jitter.
		/// </summary>
		private Random random = new Random(0);

		public LevelGameThree(IServiceProvider serviceProvider, string path)
		{
			// Create a new content manager to load content used just by this level.
			content = new ContentManager(serviceProvider, "Content");


			// 3.5 minutes, which is 210 seconds of play.
			timeRemaining = TimeSpan.FromMinutes(3.5);

			// Tiles load first because loading creates the player and fills the entity lists. A
			// malformed file throws here, before any layer is created.
			LoadTiles(path);

			// Load background layer textures. For now, all levels must
			// use the same backgrounds and only use the left-most part of them.
			layers = new LayerGameThree[3];
			// Three layers at indices 0 to 2; Draw treats indices up to EntityLayer (2) as drawn
			// behind the tiles and entities.
			layers[0] = new LayerGameThree(Content, "Images//Backgrounds//SpaceLayer0", 0.6f);
			layers[1] = new LayerGameThree(Content, "Images//Backgrounds//SpaceLayer1", 0.4f);
			layers[2] = new LayerGameThree(Content, "Images//Backgrounds//SpaceLayer2", 0.2f);
		}

		/// <summary>
		/// Iterates over every tile in the structure file and loads its
		/// appearance and behavior. This method also validates that the
		/// file is well-formed with a player start point, exit, etc.
		/// </summary>
		/// <param name="path">
		/// The absolute path to the level file to be loaded.
		/// </param>
		private void LoadTiles(string path)
		{
			// Load the level and ensure all of the lines are the same length.
			int width;
			// Every line is read before the grid is allocated, because the grid size needs both
			// the line length and the line count.
			List<string> lines = new List<string>();
			using (StreamReader reader = new StreamReader(path))
			{
				string line = reader.ReadLine();
				// The first line fixes the width. An empty file makes the first ReadLine return
				// null, so reading its Length throws before any other check runs.
				width = line.Length;
				while (line != null)
				{
					lines.Add(line);
					// Lines are compared after being added, so lines.Count is the 1-based number
					// of the offending line; a mismatch on the third line reports 3.
					if (line.Length != width)
						throw new Exception(String.Format("The length of line {0} is different from the other lines, you better fix it.", lines.Count));
					line = reader.ReadLine();
				}
			}

			// Allocate the tile grid.
			tiles = new TileGameThree[width, lines.Count];

			// Loop over every tile position,
			for (int y = 0; y < Height; ++y)
			{
				for (int x = 0; x < Width; ++x)
				{
					// to load each tile.
					char tileType = lines[y][x];
					tiles[x, y] = LoadTile(tileType, x, y);
				}
			}

			// Verify that the level has a beginning and an end.
			if (Player == null)
				throw new NotSupportedException("A level must have a starting point.");
			// With gameDoesNotUseExitSigns true this block is skipped, so only the start point is
			// required.
			if (gameDoesNotUseExitSigns == false) 
			{
				if (exit == InvalidPosition)
					throw new NotSupportedException("A level must have an exit.");
			}
			
		}

		/// <summary>
		/// Loads an individual tile's appearance and behavior.
		/// </summary>
		/// <param name="tileType">
		/// The character loaded from the structure file which
		/// indicates what should be loaded.
		/// </param>
		/// <param name="x">
		/// The X location of this tile in tile space.
		/// </param>
		/// <param name="y">
		/// The Y location of this tile in tile space.
		/// </param>
		/// <returns>The loaded tile.</returns>
		private TileGameThree LoadTile(char tileType, int x, int y)
		{
			// Each map character becomes one tile. Characters that place an entity also add it to
			// a list and return a passable tile with no texture. Any other character, including a
			// space or tab, reaches the default case and throws with its position.
			switch (tileType)
			{
				// Blank space
				case '.':
					// No texture, so DrawTiles skips this cell, and passable, so nothing collides
					// with it.
					return new TileGameThree(null, TileCollisionGameThree.Passable);

				case '-':
					return LoadTile("Platform", TileCollisionGameThree.Impassable);
				case '$':
					// '$' loads the BlockInvis texture as a solid tile, while 'X' uses the same
					// texture as a passable tile.
					return LoadTile("BlockInvis", TileCollisionGameThree.Impassable);
				case '1':
					return LoadStartTile(x, y);
				case '#':
					// '#' and '@' both give a random one of six sBlockA variants that blocks
					// movement.
					return LoadVarietyTile("sBlockA", 6, TileCollisionGameThree.Impassable);
				case '@':
					return LoadVarietyTile("sBlockA", 6, TileCollisionGameThree.Impassable);

				case 'X':
					return LoadExitTile(x, y);

				// Lowercase letters place a letter target at the tile centre, in the list for that
				// letter.
				case 'a':
					return LoadLetterATile(x, y);
				case 'b':
					return LoadLetterBTile(x, y);
				case 'c':
					return LoadLetterCTile(x, y);
				case 'd':
					return LoadLetterDTile(x, y);
				case 'e':
					return LoadLetterETile(x, y);
				case 'f':
					return LoadLetterFTile(x, y);
				case 'g':
					return LoadLetterGTile(x, y);
				case 'h':
					return LoadLetterHTile(x, y);
				case 'i':
					return LoadLetterITile(x, y);
				case 'j':
					return LoadLetterJTile(x, y);
				case 'k':
					return LoadLetterKTile(x, y);
				case 'l':
					return LoadLetterLTile(x, y);
				case 'm':
					return LoadLetterMTile(x, y);
				case 'n':
					return LoadLetterNTile(x, y);
				case 'o':
					return LoadLetterOTile(x, y);
				case 'p':
					return LoadLetterPTile(x, y);
				case 'q':
					return LoadLetterQTile(x, y);
				case 'r':
					return LoadLetterRTile(x, y);
				case 's':
					return LoadLetterSTile(x, y);
				case 't':
					return LoadLetterTTile(x, y);
				case 'u':
					return LoadLetterUTile(x, y);
				case 'v':
					return LoadLetterVTile(x, y);
				case 'w':
					return LoadLetterWTile(x, y);
				case 'x':
					return LoadLetterXTile(x, y);
				case 'y':
					return LoadLetterYTile(x, y);
				case 'z':
					return LoadLetterZTile(x, y);

                case 'A':
                    // Uppercase A to D place an enemy at the bottom centre of the tile, each with
                    // its own sprite set name.
                    return LoadEnemyTile(x, y, "SpaceCleanerA");
                case 'B':
                    return LoadEnemyTile(x, y, "MonsterB");
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterC");
				case 'D':
					return LoadEnemyTile(x, y, "MonsterD");

				// Animated Tiles
                case '~':
                    // '~' and ':' place animated tiles in animatedTiles, also anchored at the
                    // bottom centre of the tile.
                    return LoadGrassTile(x, y, "SpaceAnimatedB");
                case ':':
                    return LoadGrassTile(x, y, "SpaceAnimatedA");

				// Unknown tile type character
				default:
					throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
			}
		}

		/// <summary>
		/// Creates a new tile. The other tile loading methods typically chain to this
		/// method after determining the location of the tile texture.
		/// </summary>
		/// <param name="name">
		/// Path to a tile texture, relative to the Content/Tiles directory.
		/// </param>
		/// <param name="collision">
		/// The tile collision type for the new tile.
		/// </param>
		/// <returns>The new tile.</returns>
		private TileGameThree LoadTile(string name, TileCollisionGameThree collision)
		{
			// Content names are built by concatenation, so the name passed in must match an asset
			// under Images//Tiles/ in the Content root, for example Platform or sBlockA3.
			return new TileGameThree(Content.Load<Texture2D>("Images//Tiles/" + name), collision);
		}

		/// <summary>
		/// Loads a tile with a random appearance.
		/// </summary>
		/// <param name="baseName">
		/// The content name prefix for this group of tile variations. Tile groups are
		/// name LikeThis0.png and LikeThis1.png and LikeThis2.png.
		/// </param>
		/// <param name="variationCount">
		/// The number of variations in this group.
		/// </param>
		private TileGameThree LoadVarietyTile(string baseName, int variationCount, TileCollisionGameThree collision)
		{
			// Next(6) returns 0 to 5, so the loaded asset is one of sBlockA0 through sBlockA5.
			int index = random.Next(variationCount);
			return LoadTile(baseName + index, collision);
		}

		/// <summary>
		/// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
		/// </summary>
        private TileGameThree LoadStartTile(int x, int y)
		{
			// A second '1' in the map throws here, so a level has exactly one player.
			if (Player != null)
				throw new NotSupportedException("A level may only have one starting point.");

            // Takes the middle of the bottom edge of the tile's pixel rectangle, the same anchor
            // enemies and animated tiles use.
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
			player = new PlayerGameThree(this, start);


            return new TileGameThree(null, TileCollisionGameThree.Passable);
		}

		/// <summary>
		/// Remembers the location of the level's exit.
		/// </summary>
        private TileGameThree LoadExitTile(int x, int y)
		{
			exit = GetBounds(x, y).Center;

			return LoadTile("BlockInvis", TileCollisionGameThree.Passable);
		}

		/// <summary>
		/// Instantiates an enemy and puts him in the level.
		/// </summary>
		private TileGameThree LoadEnemyTile(int x, int y, string spriteSet)
		{
            // Enemies share the bottom-centre anchor of the start point, while letters sit at the
            // tile centre.
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
			enemies.Add(new EnemyGameThree(this, position, spriteSet));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadGrassTile(int x, int y, string spriteSet)
		{
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
			// Adds the animated tile to animatedTiles for Draw; the cell itself stays empty and
			// passable.
			animatedTiles.Add(new AnimatedTileGameThree(this, position, spriteSet));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}




		

		private TileGameThree LoadLetterATile(int x, int y)
		{
			// Letters sit at the exact centre of their tile. The Point centre is converted to a
			// Vector2 because the letter types take a vector position.
			Point position = GetBounds(x, y).Center;
			letteras.Add(new LetterAGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		/// <summary>
		/// This method and the ones down to LoadLetterZTile repeat LoadLetterATile for the other
		/// letters, each adding to its own list.
		/// </summary>
		private TileGameThree LoadLetterBTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterbs.Add(new LetterBGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterCTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			lettercs.Add(new LetterCGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterDTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterds.Add(new LetterDGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterETile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letteres.Add(new LetterEGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterFTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterfs.Add(new LetterFGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterGTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			lettergs.Add(new LetterGGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterHTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterhs.Add(new LetterHGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterITile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letteris.Add(new LetterIGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterJTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterjs.Add(new LetterJGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterKTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterks.Add(new LetterKGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterLTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterls.Add(new LetterLGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterMTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterms.Add(new LetterMGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterNTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterns.Add(new LetterNGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterOTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letteros.Add(new LetterOGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterPTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterps.Add(new LetterPGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterQTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterqs.Add(new LetterQGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterRTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterrs.Add(new LetterRGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterSTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterss.Add(new LetterSGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterTTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterts.Add(new LetterTGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterUTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterus.Add(new LetterUGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterVTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			lettervs.Add(new LetterVGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterWTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterws.Add(new LetterWGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterXTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterxs.Add(new LetterXGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterYTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterys.Add(new LetterYGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}
		private TileGameThree LoadLetterZTile(int x, int y)
		{
			Point position = GetBounds(x, y).Center;
			letterzs.Add(new LetterZGameThree(this, new Vector2(position.X, position.Y)));

			return new TileGameThree(null, TileCollisionGameThree.Passable);
		}

		/// <summary>
		/// Unloads the level content.
		/// </summary>
		public void Dispose()
		{
			// Unloads every asset loaded through this level's own ContentManager. Tile textures
			// come from it, so the level should not be drawn after this call.
			Content.Unload();
		}

		/// <summary>
		/// Gets the collision mode of the tile at a particular location.
		/// This method handles tiles outside of the levels boundries by making it
		/// impossible to escape past the left or right edges, but allowing things
		/// to jump beyond the top of the level and fall off the bottom.
		/// </summary>
		public TileCollisionGameThree GetCollision(int x, int y)
		{
			// Prevent escaping past the level ends.
			if (x < 0 || x >= Width)
				return TileCollisionGameThree.Impassable;
			// Allow jumping past the level top and falling through the bottom.
			if (y < 0 || y >= Height)
				return TileCollisionGameThree.Passable;

			// Outside columns are solid and outside rows are open. For a level 20 tiles wide,
			// columns -1 and 20 are Impassable, while rows -1 and Height are Passable.
			return tiles[x, y].Collision;
		}

		/// <summary>
		/// Gets the bounding rectangle of a tile in world space.
		/// </summary>        
		public Rectangle GetBounds(int x, int y)
		{
			// Multiplies tile coordinates by the tile size, so tile (3, 2) starts 3 tile widths
			// across and 2 tile heights down.
			return new Rectangle(x * TileGameThree.Width, y * TileGameThree.Height, TileGameThree.Width, TileGameThree.Height);
		}

		/// <summary>
		/// Width of level measured in tiles.
		/// </summary>
		public int Width
		{
			// Dimension 0 is x because LoadTiles allocates tiles[width, lineCount].
			get { return tiles.GetLength(0); }
		}

		/// <summary>
		/// Height of the level measured in tiles.
		/// </summary>
		public int Height
		{
			get { return tiles.GetLength(1); }
		}

		/// <summary>
		/// Updates all objects in the world, performs collision between them,
		/// and handles the time limit with scoring.
		/// </summary>
		public virtual void Update(GameTime gameTime)
		{
			// Pause while the player is dead or time is expired.
			if (!this.Player.IsAlive || TimeRemaining == TimeSpan.Zero)
			{
				// Still want to perform physics on the player.
				this.Player.ApplyPhysics(gameTime);
			}
			else if (ReachedExit)
			{
				// Animate the time being converted into points.
				int seconds = (int)Math.Round(gameTime.ElapsedGameTime.TotalSeconds * 200.0f);
				// At 60 frames per second a frame is about 16.7 ms, giving round(3.33) = 3 seconds
				// drained per frame, so 210 seconds take 70 frames. The drain is capped at the
				// whole seconds left, rounded up, so a remainder of 2.4 seconds is taken as 3.
				seconds = Math.Min(seconds, (int)Math.Ceiling(TimeRemaining.TotalSeconds));
				timeRemaining -= TimeSpan.FromSeconds(seconds);

				// The exit needs a score above 100, so the score is positive here; each drained
				// second adds 5 points, so 3 seconds a frame add 15.
				if (score > 0)
					score += seconds * PointsPerSecond;
			}
			else
			{
				// Play branch: the clock runs, the player and letters are updated, falls and
				// enemies are handled, and then the exit is tested.
				timeRemaining -= gameTime.ElapsedGameTime;

				// Count down the collect animation while a letter is being collected.
				if (goalCollected == true)
				{
					// Counting down before the letter loops run is what lets them see the timer
					// drop below zero. The clamp at the end of Update must stay after them, or the
					// removal branch would never fire.
					allowGemCollectedAnimateTimer -= gameTime.ElapsedGameTime;
					// rightMotor follows goalCollected each play frame: true from the frame after
					// a hit until the frame after the letter is removed.
					rightMotor = true;
				}
				else
				    rightMotor = false;


				this.Player.Update(gameTime, false, false);

				// Lists are checked in alphabetical order and a hit sets goalCollected. If one
				// shot overlaps letters from two lists in the same frame, only the one earlier in
				// the alphabet is collected; within one list, the lower index wins.
				UpdateLetterA(gameTime);
				UpdateLetterB(gameTime);
				UpdateLetterC(gameTime);
				UpdateLetterD(gameTime);
				UpdateLetterE(gameTime);
				UpdateLetterF(gameTime);
				UpdateLetterG(gameTime);
				UpdateLetterH(gameTime);
				UpdateLetterI(gameTime);
				UpdateLetterJ(gameTime);
				UpdateLetterK(gameTime);
				UpdateLetterL(gameTime);
				UpdateLetterM(gameTime);
				UpdateLetterN(gameTime);
				UpdateLetterO(gameTime);
				UpdateLetterP(gameTime);
				UpdateLetterQ(gameTime);
				UpdateLetterR(gameTime);
				UpdateLetterS(gameTime);
				UpdateLetterT(gameTime);
				UpdateLetterU(gameTime);
				UpdateLetterV(gameTime);
				UpdateLetterW(gameTime);
				UpdateLetterX(gameTime);
				UpdateLetterY(gameTime);
				UpdateLetterZ(gameTime);

				// Falling off the bottom of the level kills the player.
				if (this.Player.BoundingRectangle.Top >= Height * TileGameThree.Height)
					OnPlayerKilled(null);

				UpdateEnemies(gameTime);

				// The player has reached the exit when they pass the right edge of the level.
				// They can only exit when they have scored enough points.
				if (this.Player.IsAlive && this.Player.BoundingRectangle.Right >= Width * TileGameThree.Width && score > exitWhenCollectedNumber)
				{
					// Requires the player alive, the right edge at or past the far side of the
					// last column, and a score over 100. For a level 40 tiles wide, that line is
					// 40 tile widths from the left.
					OnExitReached();
					// Both flags are cleared on exit. Afterward Update takes the ReachedExit
					// branch or the frozen branch, and neither sets them again.
					rightMotor = false;
					leftMotor = false;

				}
			}

			// Clamp the time remaining at zero.
			if (timeRemaining < TimeSpan.Zero)
				timeRemaining = TimeSpan.Zero;

			// This clamp runs after the letter loops, so a negative value is visible to them for
			// exactly one frame before being reset to zero here.
			if (allowGemCollectedAnimateTimer < TimeSpan.Zero)
				allowGemCollectedAnimateTimer = TimeSpan.Zero;
		}

		private void UpdateLetterA(GameTime gameTime)
		{
			// Each letter is updated every frame. The loop continues after a removal because
			// RemoveAt(i--) steps the index back to revisit the element that slid into slot i.
			for (int i = 0; i < letteras.Count; ++i)
			{
				LetterAGameThree lettera = letteras[i];

				lettera.Update(gameTime);

				// Collection has two phases. A hit needs overlap with the bullet rectangle, the
				// player firing and no other collection pending; it scores at once but leaves the
				// letter in the list. On later frames the same letter falls to the second test,
				// which removes it once the timer is below zero. At 60 fps the timer goes 330,
				// 313.3 and so on, and drops below zero on the 20th frame.
				if (lettera.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterACollected(lettera, this.Player);
					aCollected = true;
					goalCollected = true;
					collectedIndex = i;
					// 330 ms, counted down by Update before the letter loops run.
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && aCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					// Removing shifts later letters down one slot. The stored index stays correct
					// only because nothing else is removed from this list while its flag is set.
					letteras.RemoveAt(i--);
										
					// Clearing both flags lets a shot collect again at once. The remaining letters
					// in this list and the later lists can be hit in this same frame, and earlier
					// lists from the next frame.
					goalCollected = false;
					aCollected = false;
					
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; bCollected marks collectedIndex as an index into letterbs.
		/// </summary>
		private void UpdateLetterB(GameTime gameTime)
		{
			for (int i = 0; i < letterbs.Count; ++i)
			{
				LetterBGameThree letterb = letterbs[i];

				letterb.Update(gameTime);

				if (letterb.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterBCollected(letterb, this.Player);
					bCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && bCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterbs.RemoveAt(i--);
					
					goalCollected = false;
					bCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; cCollected marks collectedIndex as an index into lettercs.
		/// </summary>
		private void UpdateLetterC(GameTime gameTime)
		{
			for (int i = 0; i < lettercs.Count; ++i)
			{
				LetterCGameThree letterc = lettercs[i];

				letterc.Update(gameTime);

				if (letterc.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterCCollected(letterc, this.Player);
					cCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && cCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					lettercs.RemoveAt(i--);
					
					goalCollected = false;
					cCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; dCollected marks collectedIndex as an index into letterds.
		/// </summary>
		private void UpdateLetterD(GameTime gameTime)
		{
			for (int i = 0; i < letterds.Count; ++i)
			{
				LetterDGameThree letterd = letterds[i];

				letterd.Update(gameTime);

				if (letterd.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterDCollected(letterd, this.Player);
					dCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && dCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterds.RemoveAt(i--);
					
					goalCollected = false;
					dCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; eCollected marks collectedIndex as an index into letteres.
		/// </summary>
		private void UpdateLetterE(GameTime gameTime)
		{
			for (int i = 0; i < letteres.Count; ++i)
			{
				LetterEGameThree lettere = letteres[i];

				lettere.Update(gameTime);

				if (lettere.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterECollected(lettere, this.Player);
					eCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && eCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letteres.RemoveAt(i--);
					
					goalCollected = false;
					eCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; fCollected marks collectedIndex as an index into letterfs.
		/// </summary>
		private void UpdateLetterF(GameTime gameTime)
		{
			for (int i = 0; i < letterfs.Count; ++i)
			{
				LetterFGameThree letterf = letterfs[i];

				letterf.Update(gameTime);

				if (letterf.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterFCollected(letterf, this.Player);
					fCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && fCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterfs.RemoveAt(i--);
					
					goalCollected = false;
					fCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; gCollected marks collectedIndex as an index into lettergs.
		/// </summary>
		private void UpdateLetterG(GameTime gameTime)
		{
			for (int i = 0; i < lettergs.Count; ++i)
			{
				LetterGGameThree letterg = lettergs[i];

				letterg.Update(gameTime);

				if (letterg.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterGCollected(letterg, this.Player);
					gCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && gCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					lettergs.RemoveAt(i--);
					
					goalCollected = false;
					gCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; hCollected marks collectedIndex as an index into letterhs.
		/// </summary>
		private void UpdateLetterH(GameTime gameTime)
		{
			for (int i = 0; i < letterhs.Count; ++i)
			{
				LetterHGameThree letterh = letterhs[i];

				letterh.Update(gameTime);

				if (letterh.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterHCollected(letterh, this.Player);
					hCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && hCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterhs.RemoveAt(i--);
					
					goalCollected = false;
					hCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; iCollected marks collectedIndex as an index into letteris.
		/// </summary>
		private void UpdateLetterI(GameTime gameTime)
		{
			for (int i = 0; i < letteris.Count; ++i)
			{
				LetterIGameThree letteri = letteris[i];

				letteri.Update(gameTime);

				if (letteri.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterICollected(letteri, this.Player);
					iCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && iCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letteris.RemoveAt(i--);
					
					goalCollected = false;
					iCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; jCollected marks collectedIndex as an index into letterjs.
		/// </summary>
		private void UpdateLetterJ(GameTime gameTime)
		{
			for (int i = 0; i < letterjs.Count; ++i)
			{
				LetterJGameThree letterj = letterjs[i];

				letterj.Update(gameTime);

				if (letterj.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterJCollected(letterj, this.Player);
					jCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && jCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterjs.RemoveAt(i--);
					
					goalCollected = false;
					jCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; kCollected marks collectedIndex as an index into letterks.
		/// </summary>
		private void UpdateLetterK(GameTime gameTime)
		{
			for (int i = 0; i < letterks.Count; ++i)
			{
				LetterKGameThree letterk = letterks[i];

				letterk.Update(gameTime);

				if (letterk.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterKCollected(letterk, this.Player);
					kCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && kCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterks.RemoveAt(i--);
					
					goalCollected = false;
					kCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; lCollected marks collectedIndex as an index into letterls.
		/// </summary>
		private void UpdateLetterL(GameTime gameTime)
		{
			for (int i = 0; i < letterls.Count; ++i)
			{
				LetterLGameThree letterl = letterls[i];

				letterl.Update(gameTime);

				if (letterl.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterLCollected(letterl, this.Player);
					lCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && lCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterls.RemoveAt(i--);
					
					goalCollected = false;
					lCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; mCollected marks collectedIndex as an index into letterms.
		/// </summary>
		private void UpdateLetterM(GameTime gameTime)
		{
			for (int i = 0; i < letterms.Count; ++i)
			{
				LetterMGameThree letterm = letterms[i];

				letterm.Update(gameTime);

				if (letterm.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterMCollected(letterm, this.Player);
					mCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && mCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterms.RemoveAt(i--);
					
					goalCollected = false;
					mCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; nCollected marks collectedIndex as an index into letterns.
		/// </summary>
		private void UpdateLetterN(GameTime gameTime)
		{
			for (int i = 0; i < letterns.Count; ++i)
			{
				LetterNGameThree lettern = letterns[i];

				lettern.Update(gameTime);

				if (lettern.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterNCollected(lettern, this.Player);
					nCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && nCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterns.RemoveAt(i--);
					
					goalCollected = false;
					nCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; oCollected marks collectedIndex as an index into letteros.
		/// </summary>
		private void UpdateLetterO(GameTime gameTime)
		{
			for (int i = 0; i < letteros.Count; ++i)
			{
				LetterOGameThree lettero = letteros[i];

				lettero.Update(gameTime);

				if (lettero.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterOCollected(lettero, this.Player);
					oCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && oCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letteros.RemoveAt(i--);
					
					goalCollected = false;
					oCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; pCollected marks collectedIndex as an index into letterps.
		/// </summary>
		private void UpdateLetterP(GameTime gameTime)
		{
			for (int i = 0; i < letterps.Count; ++i)
			{
				LetterPGameThree letterp = letterps[i];

				letterp.Update(gameTime);

				if (letterp.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterPCollected(letterp, this.Player);
					pCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && pCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterps.RemoveAt(i--);
					
					goalCollected = false;
					pCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; qCollected marks collectedIndex as an index into letterqs.
		/// </summary>
		private void UpdateLetterQ(GameTime gameTime)
		{
			for (int i = 0; i < letterqs.Count; ++i)
			{
				LetterQGameThree letterq = letterqs[i];

				letterq.Update(gameTime);

				if (letterq.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterQCollected(letterq, this.Player);
					qCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && qCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterqs.RemoveAt(i--);
					
					goalCollected = false;
					qCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; rCollected marks collectedIndex as an index into letterrs.
		/// </summary>
		private void UpdateLetterR(GameTime gameTime)
		{
			for (int i = 0; i < letterrs.Count; ++i)
			{
				LetterRGameThree letterr = letterrs[i];

				letterr.Update(gameTime);

				if (letterr.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterRCollected(letterr, this.Player);
					rCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && rCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterrs.RemoveAt(i--);
					
					goalCollected = false;
					rCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; sCollected marks collectedIndex as an index into letterss.
		/// </summary>
		private void UpdateLetterS(GameTime gameTime)
		{
			for (int i = 0; i < letterss.Count; ++i)
			{
				LetterSGameThree letters = letterss[i];

				letters.Update(gameTime);

				if (letters.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterSCollected(letters, this.Player);
					sCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && sCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterss.RemoveAt(i--);
					
					goalCollected = false;
					sCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; tCollected marks collectedIndex as an index into letterts.
		/// </summary>
		private void UpdateLetterT(GameTime gameTime)
		{
			for (int i = 0; i < letterts.Count; ++i)
			{
				LetterTGameThree lettert = letterts[i];

				lettert.Update(gameTime);

				if (lettert.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterTCollected(lettert, this.Player);
					tCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && tCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterts.RemoveAt(i--);
					
					goalCollected = false;
					tCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; uCollected marks collectedIndex as an index into letterus.
		/// </summary>
		private void UpdateLetterU(GameTime gameTime)
		{
			for (int i = 0; i < letterus.Count; ++i)
			{
				LetterUGameThree letteru = letterus[i];

				letteru.Update(gameTime);

				if (letteru.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterUCollected(letteru, this.Player);
					uCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && uCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterus.RemoveAt(i--);
					
					goalCollected = false;
					uCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; vCollected marks collectedIndex as an index into lettervs.
		/// </summary>
		private void UpdateLetterV(GameTime gameTime)
		{
			for (int i = 0; i < lettervs.Count; ++i)
			{
				LetterVGameThree letterv = lettervs[i];

				letterv.Update(gameTime);

				if (letterv.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterVCollected(letterv, this.Player);
					vCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && vCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					lettervs.RemoveAt(i--);
					
					goalCollected = false;
					vCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; wCollected marks collectedIndex as an index into letterws.
		/// </summary>
		private void UpdateLetterW(GameTime gameTime)
		{
			for (int i = 0; i < letterws.Count; ++i)
			{
				LetterWGameThree letterw = letterws[i];

				letterw.Update(gameTime);

				if (letterw.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterWCollected(letterw, this.Player);
					wCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && wCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterws.RemoveAt(i--);
					
					goalCollected = false;
					wCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; xCollected marks collectedIndex as an index into letterxs.
		/// </summary>
		private void UpdateLetterX(GameTime gameTime)
		{
			for (int i = 0; i < letterxs.Count; ++i)
			{
				LetterXGameThree letterx = letterxs[i];

				letterx.Update(gameTime);

				if (letterx.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterXCollected(letterx, this.Player);
					xCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && xCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterxs.RemoveAt(i--);
					
					goalCollected = false;
					xCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA; yCollected marks collectedIndex as an index into letterys.
		/// </summary>
		private void UpdateLetterY(GameTime gameTime)
		{
			for (int i = 0; i < letterys.Count; ++i)
			{
				LetterYGameThree lettery = letterys[i];

				lettery.Update(gameTime);

				if (lettery.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterYCollected(lettery, this.Player);
					yCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && yCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterys.RemoveAt(i--);
					
					goalCollected = false;
					yCollected = false;
				}
			}
		}
		/// <summary>
		/// Same scheme as UpdateLetterA and the last list checked each frame; zCollected marks
		/// collectedIndex as an index into letterzs.
		/// </summary>
		private void UpdateLetterZ(GameTime gameTime)
		{
			for (int i = 0; i < letterzs.Count; ++i)
			{
				LetterZGameThree letterz = letterzs[i];

				letterz.Update(gameTime);

				if (letterz.BoundingCircle.Intersects(this.Player.BulletBoundingRectangle) && this.Player.isFiring && goalCollected == false)
				{
					OnLetterZCollected(letterz, this.Player);
					zCollected = true;
					goalCollected = true;
					collectedIndex = i;
					allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330.0f);
				}
				else if (allowGemCollectedAnimateTimer < TimeSpan.Zero && zCollected == true && i == collectedIndex)
				{
					allowGemCollectedAnimateTimer = TimeSpan.Zero;
					letterzs.RemoveAt(i--);
					
					goalCollected = false;
					zCollected = false;
				}
			}
		}

		/// <summary>
		/// Animates each enemy and lets them knock the player about.
		/// </summary>
		private void UpdateEnemies(GameTime gameTime)
        {
			// Each enemy is updated, then tested against the player. Contact costs points only on
			// the first touch, and touchEnemy blocks further penalties until the player has been
			// clear of every enemy for 3 seconds.
			foreach (EnemyGameThree enemy in enemies)
			{
				enemy.Update(gameTime);





				// Touching an enemy shakes the player and costs points
				if (enemy.BoundingRectangle.Intersects(this.Player.BoundingRectangle))
				{
					// The jitter applies on every frame of contact, not just the first. X moves by
					// (r1 - 0.5) * 3 and Y by -(r2 - 0.5) * 3, so r1 = 0.9 shifts X by 1.2.
					this.Player.Position = new Vector2((this.Player.Position.X + ((float)random.NextDouble() - 0.5f) * randomization), (this.Player.Position.Y - ((float)random.NextDouble() - 0.5f) * randomization));
					if (touchEnemy == false)
					{
						OnCollected(enemy, this.Player);
						touchEnemy = true;
						leftMotor = true;
						// Resetting here starts the 3 second clear period from zero at each new
						// contact.
						boundCounter = 0.0f;
					}
				}
				else if (enemies.TrueForAll(e => !e.BoundingRectangle.Intersects(this.Player.BoundingRectangle)))
				{
					// While no enemy touches the player, each adds its share of the frame time, so
					// the counter reaches 3 after 3 seconds clear of them all.
					boundCounter += (float)gameTime.ElapsedGameTime.TotalSeconds / enemies.Count;
					// Once touchEnemy is false this just keeps it false; the counter is not reset
					// until the next new contact.
					if (boundCounter >= 3.0f)
					{
						touchEnemy = false;
						leftMotor = false;
					}
				}
			}
        }

        /// <summary>
        /// Animates each animated tile.
        /// </summary>
        private void UpdateGrassTile(GameTime gameTime)
        {
            foreach (AnimatedTileGameThree animatedTile in animatedTiles)
            {
                animatedTile.Update(gameTime);
            }
        }

		private void OnCollected(EnemyGameThree enemy, PlayerGameThree collectedBy)
		{
			// Points are taken only while the score is positive, so a score of 0 stays 0.
			if (score > 0)
				score -= 2;


			// The cue plays on each new enemy contact, even when no points are taken.
			AudioManager.PlayCue("AlienShipCollide");
		}

		private void OnLetterACollected(LetterAGameThree lettera, PlayerGameThree collectedBy)
		{
			// Every letter is worth 30 points whichever letter it is, and the letter's own
			// OnCollected runs after scoring; the same holds for the other 25 methods below.
			score += 30;

			lettera.OnCollected(collectedBy);
		}
		private void OnLetterBCollected(LetterBGameThree letterb, PlayerGameThree collectedBy)
		{
			score += 30;

			letterb.OnCollected(collectedBy);
		}
		private void OnLetterCCollected(LetterCGameThree letterc, PlayerGameThree collectedBy)
		{
			score += 30;

			letterc.OnCollected(collectedBy);
		}
		private void OnLetterDCollected(LetterDGameThree letterd, PlayerGameThree collectedBy)
		{
			score += 30;

			letterd.OnCollected(collectedBy);
		}
		private void OnLetterECollected(LetterEGameThree lettere, PlayerGameThree collectedBy)
		{
			score += 30;

			lettere.OnCollected(collectedBy);
		}
		private void OnLetterFCollected(LetterFGameThree letterf, PlayerGameThree collectedBy)
		{
			score += 30;

			letterf.OnCollected(collectedBy);
		}
		private void OnLetterGCollected(LetterGGameThree letterg, PlayerGameThree collectedBy)
		{
			score += 30;

			letterg.OnCollected(collectedBy);
		}
		private void OnLetterHCollected(LetterHGameThree letterh, PlayerGameThree collectedBy)
		{
			score += 30;

			letterh.OnCollected(collectedBy);
		}
		private void OnLetterICollected(LetterIGameThree letteri, PlayerGameThree collectedBy)
		{
			score += 30;

			letteri.OnCollected(collectedBy);
		}
		private void OnLetterJCollected(LetterJGameThree letterj, PlayerGameThree collectedBy)
		{
			score += 30;

			letterj.OnCollected(collectedBy);
		}
		private void OnLetterKCollected(LetterKGameThree letterk, PlayerGameThree collectedBy)
		{
			score += 30;

			letterk.OnCollected(collectedBy);
		}
		private void OnLetterLCollected(LetterLGameThree letterl, PlayerGameThree collectedBy)
		{
			score += 30;

			letterl.OnCollected(collectedBy);
		}
		private void OnLetterMCollected(LetterMGameThree letterm, PlayerGameThree collectedBy)
		{
			score += 30;

			letterm.OnCollected(collectedBy);
		}
		private void OnLetterNCollected(LetterNGameThree lettern, PlayerGameThree collectedBy)
		{
			score += 30;

			lettern.OnCollected(collectedBy);
		}
		private void OnLetterOCollected(LetterOGameThree lettero, PlayerGameThree collectedBy)
		{
			score += 30;

			lettero.OnCollected(collectedBy);
		}
		private void OnLetterPCollected(LetterPGameThree letterp, PlayerGameThree collectedBy)
		{
			score += 30;

			letterp.OnCollected(collectedBy);
		}
		private void OnLetterQCollected(LetterQGameThree letterq, PlayerGameThree collectedBy)
		{
			score += 30;

			letterq.OnCollected(collectedBy);
		}
		private void OnLetterRCollected(LetterRGameThree letterr, PlayerGameThree collectedBy)
		{
			score += 30;

			letterr.OnCollected(collectedBy);
		}
		private void OnLetterSCollected(LetterSGameThree letters, PlayerGameThree collectedBy)
		{
			score += 30;

			letters.OnCollected(collectedBy);
		}
		private void OnLetterTCollected(LetterTGameThree lettert, PlayerGameThree collectedBy)
		{
			score += 30;

			lettert.OnCollected(collectedBy);
		}
		private void OnLetterUCollected(LetterUGameThree letteru, PlayerGameThree collectedBy)
		{
			score += 30;

			letteru.OnCollected(collectedBy);
		}
		private void OnLetterVCollected(LetterVGameThree letterv, PlayerGameThree collectedBy)
		{
			score += 30;

			letterv.OnCollected(collectedBy);
		}
		private void OnLetterWCollected(LetterWGameThree letterw, PlayerGameThree collectedBy)
		{
			score += 30;

			letterw.OnCollected(collectedBy);
		}
		private void OnLetterXCollected(LetterXGameThree letterx, PlayerGameThree collectedBy)
		{
			score += 30;

			letterx.OnCollected(collectedBy);
		}
		private void OnLetterYCollected(LetterYGameThree lettery, PlayerGameThree collectedBy)
		{
			score += 30;

			lettery.OnCollected(collectedBy);
		}
		private void OnLetterZCollected(LetterZGameThree letterz, PlayerGameThree collectedBy)
		{
			score += 30;

			letterz.OnCollected(collectedBy);
		}

		/// <summary>
		/// Called when the player is killed.
		/// </summary>
		/// <param name="killedBy">
		/// The enemy who killed the player. This parameter is null if the player
		/// was not killed by an enemy (fell into a hole).
		/// </param>
		private void OnPlayerKilled(EnemyGameThree killedBy)
		{
			// A fall is reported with a null enemy; the player object handles the death itself.
			this.Player.OnKilled(killedBy);
		}

		/// <summary>
		/// Called when the player reaches the level's exit.
		/// </summary>
		private void OnExitReached()
		{
			// Setting reachedExit switches Update to the time-to-points branch on the next frame.
			// Both branches of the trial-mode check play the same cue and set the flag.
			this.Player.OnReachedExit();

			if (Guide.IsTrialMode)
			{
				AudioManager.PlayCue("Intro_SFX_SplashScreen");
				reachedExit = true;
				
			}
			else
			{
				AudioManager.PlayCue("Intro_SFX_SplashScreen");
				reachedExit = true;
				
			}
		}

		/// <summary>
		/// Resurrects the player at the last entrance.
		/// </summary>
		public void StartNewLife()
		{
			// Puts the player back at the start point saved while loading; letters, score and time
			// are left as they are.
			this.Player.Reset(start);
		}

		/// <summary>
		/// Draw everything in the level from background to foreground.
		/// </summary>
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Drawn in three batches: layers 0 to EntityLayer without a camera matrix, then the
			// world with the camera translation, then any layers above EntityLayer. The layer
			// objects receive the camera position directly instead.
			spriteBatch.Begin();

			for (int i = 0; i <= EntityLayer; ++i)
				layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

			spriteBatch.End();

			// Scroll the camera
			ScrollCamera(spriteBatch.GraphicsDevice.Viewport);
			// ScrollCamera runs between the batches, so the world batch uses this frame's camera
			// while the back layers used the value left by the previous Draw.
			Matrix cameraTransform = Matrix.CreateTranslation(-cameraPositionX, -cameraPositionY, 0.0f);
			// Translating by the negative camera position maps world pixels to screen pixels, so a
			// camera at (200, 0) draws world x 250 at screen x 50. Deferred sorting keeps call
			// order, so later draws cover earlier ones.
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, cameraTransform);

				DrawTiles(spriteBatch);

				foreach (LetterAGameThree lettera in letteras)
					lettera.Draw(gameTime, spriteBatch);

				foreach (LetterBGameThree letterb in letterbs)
					letterb.Draw(gameTime, spriteBatch);

				foreach (LetterCGameThree letterc in lettercs)
					letterc.Draw(gameTime, spriteBatch);

				foreach (LetterDGameThree letterd in letterds)
					letterd.Draw(gameTime, spriteBatch);

				foreach (LetterEGameThree lettere in letteres)
					lettere.Draw(gameTime, spriteBatch);

				foreach (LetterFGameThree letterf in letterfs)
					letterf.Draw(gameTime, spriteBatch);

				foreach (LetterGGameThree letterg in lettergs)
					letterg.Draw(gameTime, spriteBatch);

				foreach (LetterHGameThree letterh in letterhs)
					letterh.Draw(gameTime, spriteBatch);

				foreach (LetterIGameThree letteri in letteris)
					letteri.Draw(gameTime, spriteBatch);

				foreach (LetterJGameThree letterj in letterjs)
					letterj.Draw(gameTime, spriteBatch);

				foreach (LetterKGameThree letterk in letterks)
					letterk.Draw(gameTime, spriteBatch);

				foreach (LetterLGameThree letterl in letterls)
					letterl.Draw(gameTime, spriteBatch);

				foreach (LetterMGameThree letterm in letterms)
					letterm.Draw(gameTime, spriteBatch);

				foreach (LetterNGameThree lettern in letterns)
					lettern.Draw(gameTime, spriteBatch);

				foreach (LetterOGameThree lettero in letteros)
					lettero.Draw(gameTime, spriteBatch);

				foreach (LetterPGameThree letterp in letterps)
					letterp.Draw(gameTime, spriteBatch);

				foreach (LetterQGameThree letterq in letterqs)
					letterq.Draw(gameTime, spriteBatch);

				foreach (LetterRGameThree letterr in letterrs)
					letterr.Draw(gameTime, spriteBatch);

				foreach (LetterSGameThree letters in letterss)
					letters.Draw(gameTime, spriteBatch);

				foreach (LetterTGameThree lettert in letterts)
					lettert.Draw(gameTime, spriteBatch);

				foreach (LetterUGameThree letteru in letterus)
					letteru.Draw(gameTime, spriteBatch);

				foreach (LetterVGameThree letterv in lettervs)
					letterv.Draw(gameTime, spriteBatch);

				foreach (LetterWGameThree letterw in letterws)
					letterw.Draw(gameTime, spriteBatch);

				foreach (LetterXGameThree letterx in letterxs)
					letterx.Draw(gameTime, spriteBatch);

				foreach (LetterYGameThree lettery in letterys)
					lettery.Draw(gameTime, spriteBatch);

				foreach (LetterZGameThree letterz in letterzs)
					letterz.Draw(gameTime, spriteBatch);

				// The player is drawn after tiles and letters but before enemies and animated
				// tiles, which therefore appear over the player where they overlap.
				this.Player.Draw(gameTime, spriteBatch);

				foreach (EnemyGameThree enemy in enemies)
					enemy.Draw(gameTime, spriteBatch);

				foreach (AnimatedTileGameThree animatedTile in animatedTiles)
					animatedTile.Draw(gameTime, spriteBatch);

			spriteBatch.End();

			spriteBatch.Begin();

			// With three layers and EntityLayer 2 this range starts at 3 and is empty; a fourth
			// layer would be drawn over the world here.
			for (int i = EntityLayer + 1; i < layers.Length; ++i)
				layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

			spriteBatch.End();
		}

		/// <summary>
		/// Draws each tile in the level.
		/// </summary>
		private void DrawTiles(SpriteBatch spriteBatch)
		{
			// Calculate the visible range of tiles.
			int left = (int)Math.Floor((cameraPositionX / TileGameThree.Width));
			// The column range covers one viewport width in 48-pixel steps from the left column.
			// An 800-pixel viewport gives 800 / 48 = 16, so columns left to left + 16 are drawn,
			// clamped to the last column.
			int right = left + spriteBatch.GraphicsDevice.Viewport.Width / 48;
			right = Math.Min(right, Width - 1);

			// Rows work the same way: a 480-pixel viewport gives 10, so rows top to top + 10 are
			// drawn, clamped to the last row.
			int top = (int)Math.Floor(cameraPositionY / TileGameThree.Height);
			int bottom = top + spriteBatch.GraphicsDevice.Viewport.Height / 48;
			bottom = Math.Min(bottom, Height - 1);


			// For each tile position
			for (int y = top; y <= bottom; ++y)
			{
				for (int x = left; x <= right; ++x)
				{
					// If there is a visible tile in that position
					Texture2D texture = tiles[x, y].Texture;
					// Blank cells and cells holding entities have no texture and are skipped.
					if (texture != null)
					{
						// Draw it in screen space.
						Vector2 position = new Vector2(x, y) * TileGameThree.Size;
						// The position is in world pixels; the camera matrix set in Draw moves it
						// onto the screen.
						spriteBatch.Draw(texture, position, Color.White);
					}
				}
			}
		}

		/// <summary>
		/// Scroll the camera to track the player.
		/// </summary>
		private void ScrollCamera(Viewport viewport)
		{
			// Calculate the edges of the screen.
			float marginTop = cameraPositionY + viewport.Height * 0.30f;
			// The player may move freely inside a box. marginTop sits 30% down the view and
			// marginBottom 20% up from its bottom, so a 480-pixel view with camera Y 0 gives 144
			// and 384.
			float marginBottom = cameraPositionY + viewport.Height - viewport.Height * 0.2f;

			// 35% of the width on each side, so an 800-pixel view at camera X 0 lets the player
			// move between 280 and 520 without scrolling.
			float margin = viewport.Width * 0.35f;
			float marginLeft = cameraPositionX + margin;
			float marginRight = cameraPositionX + viewport.Width - margin;

			// Calculate how far to scroll when the player is near the edges of the screen.
			float cameraMovementX = 0.0f;
			// The camera moves only as far as the player is past a margin; a player at X 600 with
			// marginRight 520 moves the camera 80 pixels right.
			if (this.Player.Position.X < marginLeft)
				cameraMovementX = this.Player.Position.X - marginLeft;
			else if (this.Player.Position.X > marginRight)
				cameraMovementX = this.Player.Position.X - marginRight;

			float cameraMovementY = 0.0f;
			if (this.Player.Position.Y < marginTop)
				cameraMovementY = this.Player.Position.Y - marginTop;
			else if (this.Player.Position.Y > marginBottom)
				cameraMovementY = this.Player.Position.Y - marginBottom;

			// Update the camera position, but prevent scrolling off the ends of the level.
			float maxCameraPositionX = TileGameThree.Width * Width - viewport.Width;
			// Clamped between 0 and the level's pixel width minus the view width, so a level 2000
			// pixels wide in an 800-pixel view allows camera X from 0 to 1200.
			cameraPositionX = MathHelper.Clamp(cameraPositionX + cameraMovementX, 0.0f, maxCameraPositionX);

			float maxCameraPositionY = TileGameThree.Height * Height - viewport.Height;
			// The same clamp applies vertically, using the level height in pixels minus the view
			// height.
			cameraPositionY = MathHelper.Clamp(cameraPositionY + cameraMovementY, 0.0f, maxCameraPositionY);
		}
	}
}
