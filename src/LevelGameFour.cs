using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Flash_Cards
{
    /// <summary>
    /// Represents a level, including tiles, layers, player, letters and enemies.
    /// </summary>
    class LevelGameFour : IDisposable
    {
        /// <summary>The amount of random jitter applied to the player's position while the ship
        /// is touching an enemy</summary>
        private const float randomization = 3.0f;
        /// <summary>The index of the last background layer that is drawn behind the entities.</summary>
        private const int EntityLayer = 2;
        /// <summary>
        /// The number of points to add to the score for each second of time remaining.
        /// </summary>
        private const int PointsPerSecond = 5;
        /// <summary>
        /// This boolean keeps tracks if the ship has touched the enemy or not
        /// </summary>
        private bool touchEnemy = false;
        
        /// <summary>
        /// Seconds counted toward re-arming touchEnemy, which happens when this reaches 3.
        /// </summary>
        private float boundCounter = 0;
        /// <summary>
        /// A single gate shared by all 26 letter lists. While it is true, no letter of any kind can
        /// be hit. It is cleared only after the 330 ms collect animation has run out and a letter
        /// has been removed, so at most one letter is ever being collected at a time.
        /// </summary>
        private bool goalCollected = false;
        /// <summary>
        /// The place in its list of the letter being collected; only that letter is removed.
        /// </summary>
        private int collectedIndex = 0;
        private bool aCollected = false;
        private bool bCollected = false;
        private bool cCollected = false;
        private bool dCollected = false;
        private bool eCollected = false;
        private bool fCollected = false;
        private bool gCollected = false;
        private bool hCollected = false;
        private bool iCollected = false;
        private bool jCollected = false;
        private bool kCollected = false;
        private bool lCollected = false;
        private bool mCollected = false;
        private bool nCollected = false;
        private bool oCollected = false;
        private bool pCollected = false;
        private bool qCollected = false;
        private bool rCollected = false;
        private bool sCollected = false;
        private bool tCollected = false;
        private bool uCollected = false;
        private bool vCollected = false;
        private bool wCollected = false;
        private bool xCollected = false;
        private bool yCollected = false;
        private bool zCollected = false;
        private TileGameFour[,] tiles;
        private LayerGameFour[] layers;
        private PlayerGameFour player;
        /// <summary>
        /// Counts down the 330 ms collect animation. It is decremented only while goalCollected is true
        /// and is clamped back to zero at the end of every Update, so it is negative only during
        /// the frame in which it runs out.
        /// </summary>
        private TimeSpan allowGemCollectedAnimateTimer;
        private Vector2 start;
        private float cameraPositionX;
        private float cameraPositionY;
        private int score;
        private bool reachedExit;
        private TimeSpan timeRemaining;
        private ContentManager content;
        public bool leftMotor = false;
        public bool rightMotor = false;
        private List<LetterAGameFour> letteras = new List<LetterAGameFour>();
        private List<LetterBGameFour> letterbs = new List<LetterBGameFour>();
        private List<LetterCGameFour> lettercs = new List<LetterCGameFour>();
        private List<LetterDGameFour> letterds = new List<LetterDGameFour>();
        private List<LetterEGameFour> letteres = new List<LetterEGameFour>();
        private List<LetterFGameFour> letterfs = new List<LetterFGameFour>();
        private List<LetterGGameFour> lettergs = new List<LetterGGameFour>();
        private List<LetterHGameFour> letterhs = new List<LetterHGameFour>();
        private List<LetterIGameFour> letteris = new List<LetterIGameFour>();
        private List<LetterJGameFour> letterjs = new List<LetterJGameFour>();
        private List<LetterKGameFour> letterks = new List<LetterKGameFour>();
        private List<LetterLGameFour> letterls = new List<LetterLGameFour>();
        private List<LetterMGameFour> letterms = new List<LetterMGameFour>();
        private List<LetterNGameFour> letterns = new List<LetterNGameFour>();
        private List<LetterOGameFour> letteros = new List<LetterOGameFour>();
        private List<LetterPGameFour> letterps = new List<LetterPGameFour>();
        private List<LetterQGameFour> letterqs = new List<LetterQGameFour>();
        private List<LetterRGameFour> letterrs = new List<LetterRGameFour>();
        private List<LetterSGameFour> letterss = new List<LetterSGameFour>();
        private List<LetterTGameFour> letterts = new List<LetterTGameFour>();
        private List<LetterUGameFour> letterus = new List<LetterUGameFour>();
        private List<LetterVGameFour> lettervs = new List<LetterVGameFour>();
        private List<LetterWGameFour> letterws = new List<LetterWGameFour>();
        private List<LetterXGameFour> letterxs = new List<LetterXGameFour>();
        private List<LetterYGameFour> letterys = new List<LetterYGameFour>();
        private List<LetterZGameFour> letterzs = new List<LetterZGameFour>();
        public bool LeftMotor
        {
            get { return leftMotor; }
            set { leftMotor = value; }
        }
        public bool RightMotor
        {
            get { return rightMotor; }
            set { rightMotor = value; }
        }
        /// <summary>
        /// Creates a List of enemies that will be used later
        /// </summary>
        private List<EnemyGameFour> enemies = new List<EnemyGameFour>();
        private List<AnimatedTileGameFour> animatedTiles = new List<AnimatedTileGameFour>();
        /// <summary>
        /// The exit condition uses a strict greater-than against this value, so a score of exactly
        /// 100 does not finish the level.
        /// </summary>
        private int exitWhenCollectedNumber = 100;
        private bool gameDoesNotUseExitSigns = true;
        /// <summary>
        /// Starts as an invalid point
        /// </summary>
        private Point exit = InvalidPosition;
        /// <summary>
        /// A static readonly field is initialised before any instance field initialiser runs, so
        /// exit really starts at (−1, −1) even though this line comes after it.
        /// </summary>
        private static readonly Point InvalidPosition = new Point(-1, -1);
        /// <summary>The random number generator for the variety tiles and the contact jitter</summary>
        private System.Random random = new Random(0);

        /// <summary>
        /// The current player status.
        /// </summary>
        public PlayerGameFour Player
        {
            get { return player; }
        }

        /// <summary>
        /// The level's current score.
        /// </summary>
        public int Score
        {
            get { return score; }
        }

        /// <summary>
        /// True if the player reached the exit this level.
        /// </summary>
        public bool ReachedExit
        {
            get { return reachedExit; }
        }

        /// <summary>
        /// The amount of time remaining.
        /// </summary>
        public TimeSpan TimeRemaining
        {
            get { return timeRemaining; }
        }

        /// <summary>
        /// Gets the content manager.
        /// </summary>
        public ContentManager Content
        {
            get { return content; }
        }

        /// <summary>
        /// Instantiates a level and preloads its textures.
        /// </summary>
        public LevelGameFour(IServiceProvider serviceProvider,string path)
        {
            // Create a new content manager to load content used just by this level.
            content = new ContentManager(serviceProvider, "Content");

            // 3.5 minutes gives a 210-second time limit, which is also the most time that can be
            // converted into bonus points.
            timeRemaining = TimeSpan.FromMinutes(3.5);

            // Tiles load before the background layers. A map error throws before any layer texture
            // is requested.
            LoadTiles(path);

            // Load background
            layers = new LayerGameFour[3];
            // The third argument differs per layer (0.6, 0.4, 0.2). Each layer receives the same
            // camera position when drawn.
            layers[0] = new LayerGameFour(Content, "Images//Backgrounds//SpaceLayer0", 0.6f);
            layers[1] = new LayerGameFour(Content, "Images//Backgrounds//SpaceLayer1", 0.4f);
            layers[2] = new LayerGameFour(Content, "Images//Backgrounds//SpaceLayer2", 0.2f);
        }

        private void LoadTiles(string path)
        {
            int width;
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(path))
            {
                string line = reader.ReadLine();
                // The first line fixes the width every later line must match.
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    // lines.Count is already incremented at this point, so the reported line
                    // number is 1-based.
                    if (line.Length != width)
                        throw new Exception(String.Format("The length of line {0} is different from the other lines, you better fix it.", lines.Count));
                    line = reader.ReadLine();
                }
            }

            // Indexed [x, y], column first. Width reads dimension 0 and Height reads dimension 1,
            // so swapping the order here would transpose the map.
            tiles = new TileGameFour[width, lines.Count];

            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    // Rows come from lines by y and characters by x, matching the [x, y] layout of
                    // tiles.
                    char tileType = lines[y][x];
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }

            // Checked only after every tile has been read, because the start tile can be anywhere
            // in the map.
            if (Player == null)
                throw new NotSupportedException("A level must have a starting point.");
            // With gameDoesNotUseExitSigns set to true, a map without an 'X' is accepted.
            if (!gameDoesNotUseExitSigns && exit == InvalidPosition)
                throw new NotSupportedException("A level must have an exit.");
        }

        private TileGameFour LoadTile(char tileType, int x, int y)
        {
            switch (tileType)
            {
                // Blank space
                case '.':
                    return new TileGameFour(null, TileCollisionGameFour.Passable);

                // Platform block
                case '-':
                    return LoadTile("Platform", TileCollisionGameFour.Impassable);

                // Invisible Platform, used to block off certain access to certain parts of the world.
                case '$':
                    return LoadTile("BlockInvis", TileCollisionGameFour.Impassable);

                // Player 
                case '1':
                    return LoadStartTile(x, y);

                // Block A
                case '#':
                    // '#' and '@' produce identical tiles: one of six textures named sBlockA0 to
                    // sBlockA5.
                    return LoadVarietyTile("sBlockA", 6, TileCollisionGameFour.Impassable);

                // Block A
                case '@':
                    return LoadVarietyTile("sBlockA", 6, TileCollisionGameFour.Impassable);

                // Exit 
                case 'X':
                    return LoadExitTile(x, y);

                //Letter A
                case 'a':
                    return LoadLetterATile(x, y);

                //Letter B
                case 'b':
                    return LoadLetterBTile(x, y);

                //Letter C
                case 'c':
                    return LoadLetterCTile(x, y);

                //Letter D
                case 'd':
                    return LoadLetterDTile(x, y);

                //Letter E
                case 'e':
                    return LoadLetterETile(x, y);

                //Letter F
                case 'f':
                    return LoadLetterFTile(x, y);

                //Letter G
                case 'g':
                    return LoadLetterGTile(x, y);

                //Letter H
                case 'h':
                    return LoadLetterHTile(x, y);

                //Letter I
                case 'i':
                    return LoadLetterITile(x, y);

                 //Letter J
                case 'j':
                    return LoadLetterJTile(x, y);

                //Letter K
                case 'k':
                    return LoadLetterKTile(x, y);

                //Letter L
                case 'l':
                    return LoadLetterLTile(x, y);

                //Letter M
                case 'm':
                    return LoadLetterMTile(x, y);

                //Letter N
                case 'n':
                    return LoadLetterNTile(x, y);

                //Letter O
                case 'o':
                    return LoadLetterOTile(x, y);

                // Letter P
                case 'p':
                    return LoadLetterPTile(x, y);

                //Letter Q
                case 'q':
                    return LoadLetterQTile(x, y);

                //Letter R
                case 'r':
                    return LoadLetterRTile(x, y);

                //Letter S
                case 's':
                    return LoadLetterSTile(x, y);

                //Letter T
                case 't':
                    return LoadLetterTTile(x, y);

                //Letter U
                case 'u':
                    return LoadLetterUTile(x, y);

                //Letter V
                case 'v':
                    return LoadLetterVTile(x, y);

                //Letter W
                case 'w':
                    return LoadLetterWTile(x, y);

                //Letter X
                case 'x':
                    return LoadLetterXTile(x, y);

                //Letter Y
                case 'y':
                    return LoadLetterYTile(x, y);

                //Letter Z
                case 'z':
                    return LoadLetterZTile(x, y);

                //Enemy SpaceCleanerA
                case 'A':
                    return LoadEnemyTile(x, y, "SpaceCleanerA");

                //Enemy MonsterB
                case 'B':
                    return LoadEnemyTile(x, y, "MonsterB");

                //Enemy MonsterC
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterC");

                //Enemy MonsterD
                case 'D':
                    return LoadEnemyTile(x, y, "MonsterD");

                //Animated block SpaceAnimatedA
                case ':':
                    return LoadGrassTile(x, y, "SpaceAnimatedA");

                //Animated block SpaceAnimatedB
                case '~':
                    return LoadGrassTile(x, y, "SpaceAnimatedB");

                // Unknown tile type character
                default:
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }

        /// <summary>
        /// Loads an tile with a random appearance.
        /// </summary>
        /// <param name="baseName">The content name prefix for this group of tile variations. Example: "BlockA" for "BlockA0"</param>
        /// <param name="variationCount">The number of variations in this group.</param>
        private TileGameFour LoadVarietyTile(string baseName, int variationCount, TileCollisionGameFour collision)
        {
            // Next(variationCount) returns 0 to variationCount − 1. The generator is seeded with
            // 0, so every load of the same map picks the same textures.
            int index = random.Next(variationCount);
            return LoadTile(baseName + index, collision);
        }

        /// <summary>
        /// Creates a new tile.
        /// </summary>
        private TileGameFour LoadTile(string name, TileCollisionGameFour collision)
        {
            return new TileGameFour(Content.Load<Texture2D>("Images//Tiles/" + name), collision);
        }

        /// <summary>
        /// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
        /// </summary>
        private TileGameFour LoadStartTile(int x, int y)
        {
            // A second '1' in the map throws, so only one PlayerGameFour is created per level.
            if (Player != null) throw new NotSupportedException("A level may only have one starting point.");

            // The player is placed at the bottom centre of its tile, and the same point is used
            // again by StartNewLife.
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            player = new PlayerGameFour(this, start);

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        /// <summary>
        /// Remembers the location of the level's exit.
        /// </summary>
        private TileGameFour LoadExitTile(int x, int y)
        {
            // Only the position is kept. The tile is passable with an invisible texture, and level
            // completion does not read this value.
            exit = GetBounds(x, y).Center;
            return LoadTile("BlockInvis", TileCollisionGameFour.Passable);
        }

        /// <summary>
        /// Instantiates an enemy and puts him in the level.
        /// </summary>
        private TileGameFour LoadEnemyTile(int x, int y, string spriteSet)
        {
            // Enemies, like the player, are anchored at the bottom centre of their tile. Letters
            // use the tile centre.
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            enemies.Add(new EnemyGameFour(this, position, spriteSet));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }

        /// <summary>
        /// Instantiates an animated tile.
        /// </summary>
        private TileGameFour LoadGrassTile(int x, int y, string spriteSet)
        {
            // The tile itself is an empty passable tile. Only the separate animated object is
            // drawn.
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            animatedTiles.Add(new AnimatedTileGameFour(this, position, spriteSet));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        /// <summary>
        /// All 26 letter loaders follow the same pattern: add an object at the tile centre and
        /// leave an empty passable tile. Letters never block movement.
        /// </summary>
        private TileGameFour LoadLetterATile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letteras.Add(new LetterAGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterBTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterbs.Add(new LetterBGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterCTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            lettercs.Add(new LetterCGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterDTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterds.Add(new LetterDGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterETile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letteres.Add(new LetterEGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterFTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterfs.Add(new LetterFGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterGTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            lettergs.Add(new LetterGGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterHTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterhs.Add(new LetterHGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterITile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letteris.Add(new LetterIGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterJTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterjs.Add(new LetterJGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterKTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterks.Add(new LetterKGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterLTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterls.Add(new LetterLGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterMTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterms.Add(new LetterMGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterNTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterns.Add(new LetterNGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterOTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letteros.Add(new LetterOGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterPTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterps.Add(new LetterPGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterQTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterqs.Add(new LetterQGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterRTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterrs.Add(new LetterRGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterSTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterss.Add(new LetterSGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterTTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterts.Add(new LetterTGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterUTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterus.Add(new LetterUGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterVTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            lettervs.Add(new LetterVGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterWTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterws.Add(new LetterWGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterXTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterxs.Add(new LetterXGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterYTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterys.Add(new LetterYGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }
        private TileGameFour LoadLetterZTile(int x, int y)
        {
            // Position for the gem will be at the center of our tile which represents our bounding rectangle.
            Point center = GetBounds(x, y).Center;
            letterzs.Add(new LetterZGameFour(this, new Vector2(center.X, center.Y)));

            return new TileGameFour(null, TileCollisionGameFour.Passable);
        }


        /// <summary>
        /// Unloads the level content.
        /// </summary>
        public void Dispose()
        {
            Content.Unload();
        }

        /// <summary>
        /// Gets the collision mode of the tile at a particular location/tile. This method handles tiles outside of the levels boundries by making it
        /// impossible to escape past the left or right edges, but allowing things to jump beyond the top of the level and fall off the bottom
        /// </summary>
        public TileCollisionGameFour GetCollision(int x, int y)
        {
            // Columns outside the map count as walls, so nothing leaves through the left or right
            // sides.
            if (x < 0 || x >= Width)
                return TileCollisionGameFour.Impassable;
            

            // Rows above or below the map are open. This allows movement past the top and falling
            // out of the bottom, which is caught by the fall check in Update.
            if (y < 0 || y >= Height)
                return TileCollisionGameFour.Passable;
            

            return tiles[x, y].Collision;
        }

        /// <summary>
        /// Gets the bounding rectangle of a tile in world space.
        /// </summary>        
        public Rectangle GetBounds(int x, int y)
        {
            // Tiles are 64 × 64 pixels in world space. For example, tile (3, 2) covers x 192 to
            // 255 and y 128 to 191.
            return new Rectangle(x * TileGameFour.Width, y * TileGameFour.Height, TileGameFour.Width, TileGameFour.Height);
        }

        /// <summary>
        /// Width of level measured in tiles.
        /// </summary>
        public int Width
        {
            // Valid only after LoadTiles has created the array.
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
            if (Player.IsAlive && (TimeRemaining != TimeSpan.Zero))
            {
                // ReachedExit takes priority: after the exit is reached, no entity updates run,
                // only the time-to-points drain.
                if (ReachedExit)
                {
                    // Animate the time being converted into points.
                    int seconds = (int)Math.Round(gameTime.ElapsedGameTime.TotalSeconds * 200.0f);
                    // Ceiling keeps the last fractional second from stalling the drain. With 0.4 s
                    // left, the cap is 1, one second is taken, and the negative result is clamped
                    // to zero further down.
                    seconds = Math.Min(seconds, (int)Math.Ceiling(TimeRemaining.TotalSeconds));
                    timeRemaining -= TimeSpan.FromSeconds(seconds);
                    // The time bonus is added only when the score is non-zero, so a level finished
                    // with exactly 0 points gets no bonus. A negative score still gets the bonus.
                    if (score != 0)
                        score += seconds * PointsPerSecond;
                }
                else
                {
                    timeRemaining -= gameTime.ElapsedGameTime;
                    if (goalCollected == true)
                    {
                        // The decrement happens before the letter updates so that, in the frame
                        // the 330 ms expires, the letter loops still see a negative timer and can
                        // remove the collected letter. The clamp at the end of Update then resets
                        // it.
                        allowGemCollectedAnimateTimer -= gameTime.ElapsedGameTime;
                        // rightMotor mirrors goalCollected every frame while playing, so it is true
                        // for exactly as long as a letter collection is pending.
                        rightMotor = true;
                    }
                    else
                        rightMotor = false;
                    // The player updates before the letters so that hits are tested against this
                    // frame's bullet rectangle.
                    Player.Update(gameTime, false, false);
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
                    if (Player.BoundingRectangle.Top >= Height * TileGameFour.Height)
                        OnPlayerKilled(null);

                    // Enemies update after the fall check, so a player killed by falling this
                    // frame still gets shaken if an enemy overlaps.
                    UpdateEnemies(gameTime);

                    // The player reached the end of the level.
                    if (Player.IsAlive && Player.BoundingRectangle.Right >= (Width * TileGameFour.Width) && (score > exitWhenCollectedNumber))
                    {
                        OnExitReached();
                        // Both flags are cleared here because the branches that set or clear them
                        // stop running once ReachedExit is true.
                        rightMotor = false;
                        leftMotor = false;
                    }
                }
            }
            else
            {
                // While the player is dead or time is zero, only physics runs. Letters, enemies
                // and the clock are frozen, but the player can still fall or settle.
                Player.ApplyPhysics(gameTime);
            }
             
            // Clamp the time remaining at zero.
            if (timeRemaining < TimeSpan.Zero)
                timeRemaining = TimeSpan.Zero;

            // Keeps the collect timer from staying negative into the next frame. The removal check
            // relies on seeing it below zero only in the frame it expires.
            if (allowGemCollectedAnimateTimer < TimeSpan.Zero)
            {
                allowGemCollectedAnimateTimer = TimeSpan.Zero;
            }
        }

        private void UpdateLetterA(GameTime gameTime)
        {
            for (int i = 0; i < letteras.Count; i++)
            {
                LetterAGameFour lettera = letteras[i];

                lettera.Update(gameTime);

                // A hit needs three things: the letter's circle overlaps the bullet rectangle, the
                // player is firing, and no other letter is pending. Touching a letter with the
                // player's body does nothing.
                if ((lettera.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterACollected(lettera, Player);
                    aCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    // Starts the 330 ms window. The letter stays in the list and keeps drawing
                    // until the window expires.
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    // The removal branch runs only after the window has expired, only while this
                    // letter kind's own flag is set and only for the letter that was hit. Other
                    // kinds' lists skip it because their flags stay false.
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && aCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        // The post-decrement makes the loop revisit the same index. After RemoveAt
                        // the next item has shifted into it, and skipping it would leave that item
                        // without an Update this frame.
                        letteras.RemoveAt(i--);

                        // Clearing both flags together reopens the gate for every letter kind.
                        // Clearing only one would either block all hits or allow a second
                        // collection to start.
                        goalCollected = false;
                        aCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterB(GameTime gameTime)
        {
            for (int i = 0; i < letterbs.Count; i++)
            {
                LetterBGameFour letterb = letterbs[i];

                letterb.Update(gameTime);

                if ((letterb.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterBCollected(letterb, Player);
                    bCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && bCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterbs.RemoveAt(i--);

                        goalCollected = false;
                        bCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterC(GameTime gameTime)
        {
            for (int i = 0; i < lettercs.Count; i++)
            {
                LetterCGameFour letterc = lettercs[i];

                letterc.Update(gameTime);

                if ((letterc.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterCCollected(letterc, Player);
                    cCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && cCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        lettercs.RemoveAt(i--);

                        goalCollected = false;
                        cCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterD(GameTime gameTime)
        {
            for (int i = 0; i < letterds.Count; i++)
            {
                LetterDGameFour letterd = letterds[i];

                letterd.Update(gameTime);

                if ((letterd.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterDCollected(letterd, Player);
                    dCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && dCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterds.RemoveAt(i--);

                        goalCollected = false;
                        dCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterE(GameTime gameTime)
        {
            for (int i = 0; i < letteres.Count; i++)
            {
                LetterEGameFour lettere = letteres[i];

                lettere.Update(gameTime);

                if ((lettere.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterECollected(lettere, Player);
                    eCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && eCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letteres.RemoveAt(i--);

                        goalCollected = false;
                        eCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterF(GameTime gameTime)
        {
            for (int i = 0; i < letterfs.Count; i++)
            {
                LetterFGameFour letterf = letterfs[i];

                letterf.Update(gameTime);

                if ((letterf.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterFCollected(letterf, Player);
                    fCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && fCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterfs.RemoveAt(i--);

                        goalCollected = false;
                        fCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterG(GameTime gameTime)
        {
            for (int i = 0; i < lettergs.Count; i++)
            {
                LetterGGameFour letterg = lettergs[i];

                letterg.Update(gameTime);

                if ((letterg.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterGCollected(letterg, Player);
                    gCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && gCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        lettergs.RemoveAt(i--);

                        goalCollected = false;
                        gCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterH(GameTime gameTime)
        {
            for (int i = 0; i < letterhs.Count; i++)
            {
                LetterHGameFour letterh = letterhs[i];

                letterh.Update(gameTime);

                if ((letterh.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterHCollected(letterh, Player);
                    hCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && hCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterhs.RemoveAt(i--);

                        goalCollected = false;
                        hCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterI(GameTime gameTime)
        {
            for (int i = 0; i < letteris.Count; i++)
            {
                LetterIGameFour letteri = letteris[i];

                letteri.Update(gameTime);

                if ((letteri.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                { 
                    // The player has collected the gem.
                    OnLetterICollected(letteri, Player);
                    iCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && iCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letteris.RemoveAt(i--);

                        goalCollected = false;
                        iCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterJ(GameTime gameTime)
        {
            for (int i = 0; i < letterjs.Count; i++)
            {
                LetterJGameFour letterj = letterjs[i];

                letterj.Update(gameTime);

                if ((letterj.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterJCollected(letterj, Player);
                    jCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && jCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterjs.RemoveAt(i--);

                        goalCollected = false;
                        jCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterK(GameTime gameTime)
        {
            for (int i = 0; i < letterks.Count; i++)
            {
                LetterKGameFour letterk = letterks[i];

                letterk.Update(gameTime);

                if ((letterk.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterKCollected(letterk, Player);
                    kCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && kCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterks.RemoveAt(i--);

                        goalCollected = false;
                        kCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterL(GameTime gameTime)
        {
            for (int i = 0; i < letterls.Count; i++)
            {
                LetterLGameFour letterl = letterls[i];

                letterl.Update(gameTime);

                if ((letterl.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterLCollected(letterl, Player);
                    lCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && lCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterls.RemoveAt(i--);

                        goalCollected = false;
                        lCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterM(GameTime gameTime)
        {
            for (int i = 0; i < letterms.Count; i++)
            {
                LetterMGameFour letterm = letterms[i];

                letterm.Update(gameTime);

                if ((letterm.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterMCollected(letterm, Player);
                    mCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && mCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterms.RemoveAt(i--);

                        goalCollected = false;
                        mCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterN(GameTime gameTime)
        {
            for (int i = 0; i < letterns.Count; i++)
            {
                LetterNGameFour lettern = letterns[i];

                lettern.Update(gameTime);

                if ((lettern.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterNCollected(lettern, Player);
                    nCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && nCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterns.RemoveAt(i--);

                        goalCollected = false;
                        nCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterO(GameTime gameTime)
        {
            for (int i = 0; i < letteros.Count; i++)
            {
                LetterOGameFour lettero = letteros[i];

                lettero.Update(gameTime);

                if ((lettero.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterOCollected(lettero, Player);
                    oCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && oCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letteros.RemoveAt(i--);

                        goalCollected = false;
                        oCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterP(GameTime gameTime)
        {
            for (int i = 0; i < letterps.Count; i++)
            {
                LetterPGameFour letterp = letterps[i];

                letterp.Update(gameTime);

                if ((letterp.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterPCollected(letterp, Player);
                    pCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && pCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterps.RemoveAt(i--);

                        goalCollected = false;
                        pCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterQ(GameTime gameTime)
        {
            for (int i = 0; i < letterqs.Count; i++)
            {
                LetterQGameFour letterq = letterqs[i];

                letterq.Update(gameTime);

                if ((letterq.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterQCollected(letterq, Player);
                    qCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && qCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterqs.RemoveAt(i--);

                        goalCollected = false;
                        qCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterR(GameTime gameTime)
        {
            for (int i = 0; i < letterrs.Count; i++)
            {
                LetterRGameFour letterr = letterrs[i];

                letterr.Update(gameTime);

                if ((letterr.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterRCollected(letterr, Player);
                    rCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && rCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterrs.RemoveAt(i--);

                        goalCollected = false;
                        rCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterS(GameTime gameTime)
        {
            for (int i = 0; i < letterss.Count; i++)
            {
                LetterSGameFour letters = letterss[i];

                letters.Update(gameTime);

                if ((letters.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterSCollected(letters, Player);
                    sCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && sCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterss.RemoveAt(i--);

                        goalCollected = false;
                        sCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterT(GameTime gameTime)
        {
            for (int i = 0; i < letterts.Count; i++)
            {
                LetterTGameFour lettert = letterts[i];

                lettert.Update(gameTime);

                if ((lettert.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterTCollected(lettert, Player);
                    tCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && tCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterts.RemoveAt(i--);

                        goalCollected = false;
                        tCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterU(GameTime gameTime)
        {
            for (int i = 0; i < letterus.Count; i++)
            {
                LetterUGameFour letteru = letterus[i];

                letteru.Update(gameTime);

                if ((letteru.BoundingCircle.Intersects(Player.BulletBoundingRectangle)) && Player.isFiring && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterUCollected(letteru, Player);
                    uCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && uCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterus.RemoveAt(i--);

                        goalCollected = false;
                        uCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterV(GameTime gameTime)
        {
            for (int i = 0; i < lettervs.Count; i++)
            {
                LetterVGameFour letterv = lettervs[i];

                letterv.Update(gameTime);

                if ((letterv.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterVCollected(letterv, Player);
                    vCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && vCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        lettervs.RemoveAt(i--);

                        goalCollected = false;
                        vCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterW(GameTime gameTime)
        {
            for (int i = 0; i < letterws.Count; i++)
            {
                LetterWGameFour letterw = letterws[i];

                letterw.Update(gameTime);

                if ((letterw.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring && ! goalCollected))
                {
                    // The player has collected the gem.
                    OnLetterWCollected(letterw, Player);
                    wCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && wCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterws.RemoveAt(i--);

                        goalCollected = false;
                        wCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterX(GameTime gameTime)
        {
            for (int i = 0; i < letterxs.Count; i++)
            {
                LetterXGameFour letterx = letterxs[i];

                letterx.Update(gameTime);

                if ((letterx.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterXCollected(letterx, Player);
                    xCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && xCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterxs.RemoveAt(i--);

                        goalCollected = false;
                        xCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterY(GameTime gameTime)
        {
            for (int i = 0; i < letterys.Count; i++)
            {
                LetterYGameFour lettery = letterys[i];

                lettery.Update(gameTime);

                if ((lettery.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterYCollected(lettery, Player);
                    yCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && yCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterys.RemoveAt(i--);

                        goalCollected = false;
                        yCollected = false;
                    }
                }

            }
        }
        private void UpdateLetterZ(GameTime gameTime)
        {
            for (int i = 0; i < letterzs.Count; i++)
            {
                LetterZGameFour letterz = letterzs[i];

                letterz.Update(gameTime);

                if ((letterz.BoundingCircle.Intersects(Player.BulletBoundingRectangle) && Player.isFiring) && !goalCollected)
                {
                    // The player has collected the gem.
                    OnLetterZCollected(letterz, Player);
                    zCollected = true;
                    goalCollected = true;
                    collectedIndex = i;
                    allowGemCollectedAnimateTimer = TimeSpan.FromMilliseconds(330);
                }
                else
                {
                    if ((allowGemCollectedAnimateTimer < TimeSpan.Zero) && zCollected && i == collectedIndex)
                    {
                        // Remove the gem.
                        allowGemCollectedAnimateTimer = TimeSpan.Zero;
                        letterzs.RemoveAt(i--);

                        goalCollected = false;
                        zCollected = false;
                    }
                }

            }
        }

        /// <summary>
        /// Animates each enemy and lets them knock the player about.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            foreach (EnemyGameFour enemy in enemies)
            {
                enemy.Update(gameTime);

                // Touch an enemy, the ship will change it's motion, start touching enemy will start the counter which has 3 second period
                if (enemy.BoundingRectangle.Intersects(Player.BoundingRectangle))
                {
                    // Jitter applied every frame the rectangles overlap: (NextDouble − 0.5) × 3
                    // gives up to ±1.5 px on each axis per overlapping enemy. The level's random
                    // is seeded with 0, so the jitter sequence is the same on every run.
                    Player.Position = new Vector2((Player.Position.X) + ((float)((random.NextDouble()) - 
                        0.5) * (randomization)), Player.Position.Y - (((float)(random.NextDouble()) - 0.5f) * randomization));
                    // Latches the contact so the penalty and sound fire once per contact rather
                    // than every frame of overlap.
                    if (touchEnemy == false)
                    {
                        OnCollected(enemy, Player);
                        touchEnemy = true;
                        // leftMotor stays true until the release below, independent of how long
                        // the overlap lasts.
                        leftMotor = true;
                        // Restarts the release count, so the 3 s is measured from the latest new
                        // contact.
                        boundCounter = 0;
                    }
                }
                else
                {
                    // Counts the time since the ship left the enemy, after three seconds the enemy is released.
                    if (enemies.TrueForAll(e => !e.BoundingRectangle.Intersects(Player.BoundingRectangle)))
                    {
                        // While no enemy overlaps the player, each adds its share of the frame
                        // time, so the counter reaches 3 after 3 s clear of them all.
                        boundCounter += (float)(gameTime.ElapsedGameTime).TotalSeconds / enemies.Count;
                        // Once released, the next overlap charges the penalty again.
                        if (boundCounter >= 3)
                        {
                            touchEnemy = false;
                            leftMotor = false;
                        }
                    }
                }
            }
        }

        private void UpdateGrassTile(GameTime gameTime)
        {
            foreach (AnimatedTileGameFour tile in animatedTiles)
            {
                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Called when the player are touching an enermy.
        /// </summary>
        private void OnCollected(EnemyGameFour enemy, PlayerGameFour collectedBy)
        {
            // The penalty applies only while the score is positive. A score of 1 drops to −1, and
            // a score of 0 or below is left alone.
            if (score>0)
                score -= 2;
            AudioManager.PlayCue("AlienShipCollide");
        }
        private void OnLetterACollected(LetterAGameFour lettera, PlayerGameFour collectedBy)
        {
            // Each letter is worth 30. Because the exit needs a score strictly above 100, four
            // hits (120) are the minimum. Three hits (90) are not enough, and each enemy contact
            // costs 2 more.
            score += 30;
            lettera.OnCollected(collectedBy);
            
        }
        private void OnLetterBCollected(LetterBGameFour letterb, PlayerGameFour collectedBy)
        {
            score += 30;
            letterb.OnCollected(collectedBy);

        }
        private void OnLetterCCollected(LetterCGameFour letterc, PlayerGameFour collectedBy)
        {
            score += 30;
            letterc.OnCollected(collectedBy);
        }
        private void OnLetterDCollected(LetterDGameFour letterd, PlayerGameFour collectedBy)
        {
            score += 30;
            letterd.OnCollected(collectedBy);
        }
        private void OnLetterECollected(LetterEGameFour lettere, PlayerGameFour collectedBy)
        {
            score += 30;
            lettere.OnCollected(collectedBy);

        }
        private void OnLetterFCollected(LetterFGameFour letterf, PlayerGameFour collectedBy)
        {
            score += 30;
            letterf.OnCollected(collectedBy);

        }
        private void OnLetterGCollected(LetterGGameFour letterg, PlayerGameFour collectedBy)
        {
            score += 30;
            letterg.OnCollected(collectedBy);

        }
        private void OnLetterHCollected(LetterHGameFour letterh, PlayerGameFour collectedBy)
        {
            score += 30;
            letterh.OnCollected(collectedBy);

        }
        private void OnLetterICollected(LetterIGameFour letteri, PlayerGameFour collectedBy)
        {
            score += 30;
            letteri.OnCollected(collectedBy);

        }
        private void OnLetterJCollected(LetterJGameFour letterj, PlayerGameFour collectedBy)
        {
            score += 30;
            letterj.OnCollected(collectedBy);

        }
        private void OnLetterKCollected(LetterKGameFour letterk, PlayerGameFour collectedBy)
        {
            score += 30;
            letterk.OnCollected(collectedBy);

        }
        private void OnLetterLCollected(LetterLGameFour letterl, PlayerGameFour collectedBy)
        {
            score += 30;
            letterl.OnCollected(collectedBy);

        }
        private void OnLetterMCollected(LetterMGameFour letterm, PlayerGameFour collectedBy)
        {
            score += 30;
            letterm.OnCollected(collectedBy);

        }
        private void OnLetterNCollected(LetterNGameFour lettern, PlayerGameFour collectedBy)
        {
            score += 30;
            lettern.OnCollected(collectedBy);

        }
        private void OnLetterOCollected(LetterOGameFour lettero, PlayerGameFour collectedBy)
        {
            score += 30;
            lettero.OnCollected(collectedBy);

        }
        private void OnLetterPCollected(LetterPGameFour letterp, PlayerGameFour collectedBy)
        {
            score += 30;
            letterp.OnCollected(collectedBy);

        }
        private void OnLetterQCollected(LetterQGameFour letterq, PlayerGameFour collectedBy)
        {
            score += 30;
            letterq.OnCollected(collectedBy);

        }
        private void OnLetterRCollected(LetterRGameFour letterr, PlayerGameFour collectedBy)
        {
            score += 30;
            letterr.OnCollected(collectedBy);

        }
        private void OnLetterSCollected(LetterSGameFour letters, PlayerGameFour collectedBy)
        {
            score += 30;
            letters.OnCollected(collectedBy);

        }
        private void OnLetterTCollected(LetterTGameFour lettert, PlayerGameFour collectedBy)
        {
            score += 30;
            lettert.OnCollected(collectedBy);

        }
        private void OnLetterUCollected(LetterUGameFour letteru, PlayerGameFour collectedBy)
        {
            score += 30;
            letteru.OnCollected(collectedBy);

        }
        private void OnLetterVCollected(LetterVGameFour letterv, PlayerGameFour collectedBy)
        {
            score += 30;
            letterv.OnCollected(collectedBy);

        }
        private void OnLetterWCollected(LetterWGameFour letterw, PlayerGameFour collectedBy)
        {
            score += 30;
            letterw.OnCollected(collectedBy);

        }
        private void OnLetterXCollected(LetterXGameFour letterx, PlayerGameFour collectedBy)
        {
            score += 30;
            letterx.OnCollected(collectedBy);

        }
        private void OnLetterYCollected(LetterYGameFour lettery, PlayerGameFour collectedBy)
        {
            score += 30;
            lettery.OnCollected(collectedBy);

        }
        private void OnLetterZCollected(LetterZGameFour letterz, PlayerGameFour collectedBy)
        {
            score += 30;
            letterz.OnCollected(collectedBy);

        }
        /// <summary>
        /// Called when the player is killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This is null if the player was not killed by an
        /// enemy, such as when a player falls into a hole.
        /// </param>
        private void OnPlayerKilled(EnemyGameFour killedBy)
        {
            // A null killedBy means death by falling, the only caller in this file.
            Player.OnKilled(killedBy);
        }

        /// <summary>
        /// Called when the player reaches the level's exit.
        /// </summary>
        private void OnExitReached()
        {
            Player.OnReachedExit();
            // Both branches do the same thing, so trial mode does not change how the level ends.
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
        /// Restores the player to the starting point to try the level again.
        /// </summary>
        public void StartNewLife()
        {
            // Only the player is reset. Score, time, collected letters and the enemy latch are
            // kept.
            Player.Reset(start);
        }

        /// <summary>
        /// Draw everything in the level from background to foreground.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // EntityLayer is 2 and there are three layers, so every layer is drawn behind the
            // entities. The foreground loop below draws nothing.
            for (int i = 0; i <= EntityLayer; ++i)
                layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

            spriteBatch.End();

            // Scroll the camera
            ScrollCamera(spriteBatch.GraphicsDevice.Viewport);


            // A negative translation turns world coordinates into screen coordinates for
            // everything drawn in this batch.
            Matrix transform =
                Matrix.CreateTranslation(-cameraPositionX, -cameraPositionY, 0.0f);

            // Deferred sorting keeps call order, so later draws appear on top: tiles, then letters,
            // player, enemies and animated tiles.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, transform);

            DrawTiles(spriteBatch);

            foreach (LetterAGameFour lettera in letteras)
                lettera.Draw(gameTime, spriteBatch);
            foreach (LetterBGameFour letterb in letterbs)
                letterb.Draw(gameTime, spriteBatch);
            foreach (LetterCGameFour letterc in lettercs)
                letterc.Draw(gameTime, spriteBatch);
            foreach (LetterDGameFour letterd in letterds)
                letterd.Draw(gameTime, spriteBatch);
            foreach (LetterEGameFour lettere in letteres)
                lettere.Draw(gameTime, spriteBatch);
            foreach (LetterFGameFour letterf in letterfs)
                letterf.Draw(gameTime, spriteBatch);
            foreach (LetterGGameFour letterg in lettergs)
                letterg.Draw(gameTime, spriteBatch);
            foreach (LetterHGameFour letterh in letterhs)
                letterh.Draw(gameTime, spriteBatch);
            foreach (LetterIGameFour letteri in letteris)
                letteri.Draw(gameTime, spriteBatch);
            foreach (LetterJGameFour letterj in letterjs)
                letterj.Draw(gameTime, spriteBatch);
            foreach (LetterKGameFour letterk in letterks)
                letterk.Draw(gameTime, spriteBatch);
            foreach (LetterLGameFour letterl in letterls)
                letterl.Draw(gameTime, spriteBatch);
            foreach (LetterMGameFour letterm in letterms)
                letterm.Draw(gameTime, spriteBatch);
            foreach (LetterNGameFour lettern in letterns)
                lettern.Draw(gameTime, spriteBatch);
            foreach (LetterOGameFour lettero in letteros)
                lettero.Draw(gameTime, spriteBatch);
            foreach (LetterPGameFour letterp in letterps)
                letterp.Draw(gameTime, spriteBatch);
            foreach (LetterQGameFour letterq in letterqs)
                letterq.Draw(gameTime, spriteBatch);
            foreach (LetterRGameFour letterr in letterrs)
                letterr.Draw(gameTime, spriteBatch);
            foreach (LetterSGameFour letters in letterss)
                letters.Draw(gameTime, spriteBatch);
            foreach (LetterTGameFour lettert in letterts)
                lettert.Draw(gameTime, spriteBatch);
            foreach (LetterUGameFour letteru in letterus)
                letteru.Draw(gameTime, spriteBatch);
            foreach (LetterVGameFour letterv in lettervs)
                letterv.Draw(gameTime, spriteBatch);
            foreach (LetterWGameFour letterw in letterws)
                letterw.Draw(gameTime, spriteBatch);
            foreach (LetterXGameFour letterx in letterxs)
                letterx.Draw(gameTime, spriteBatch);
            foreach (LetterYGameFour lettery in letterys)
                lettery.Draw(gameTime, spriteBatch);
            foreach (LetterZGameFour letterz in letterzs)
                letterz.Draw(gameTime, spriteBatch);
            
            // The player is drawn after the letters, so a letter overlapping the player appears
            // underneath.
            Player.Draw(gameTime, spriteBatch);

            foreach (EnemyGameFour enemy in enemies)
                enemy.Draw(gameTime, spriteBatch);

            // Animated tiles are drawn last and can cover the player and enemies.
            foreach(AnimatedTileGameFour tile in animatedTiles)
                   tile.Draw(gameTime, spriteBatch);

            spriteBatch.End();

            spriteBatch.Begin();

            // Runs only when layers is longer than EntityLayer + 1.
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
            int left = (int)Math.Floor(cameraPositionX / TileGameFour.Width);
            // Dividing by 48 instead of 64 covers more columns than are visible. An 800-pixel
            // viewport gives 16 columns beyond left where about 13 are needed, so partly visible
            // tiles are not cut off.
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / 48;
            // Clamps to the last column so that the over-wide range never indexes past the array.
            right = Math.Min(right, Width - 1);

            // The camera is clamped to 0 or more in ScrollCamera, so top and left do not go below
            // zero when the level is at least as large as the viewport.
            int top = (int)Math.Floor(cameraPositionY / TileGameFour.Height);
            int bottom = top + spriteBatch.GraphicsDevice.Viewport.Height / 48;
            bottom = Math.Min(bottom, Height - 1);

            // For each tile position
            for (int y = top; y <= bottom; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    // If there is a visible tile in that position
                    Texture2D texture = tiles[x, y].Texture;
                    if (texture != null)
                    {
                        // Draw it in screen space.
                        Vector2 position = new Vector2(x, y) * TileGameFour.Size;
                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the camera to follow the player.
        /// </summary>
        private void ScrollCamera(Viewport viewport)
        {
            // The margins are in world space because they include the camera offset. For an 800 ×
            // 480 viewport at camera (0, 0), the player may move freely between y 144 and y 384
            // and between x 280 and x 520.
            float marginTop = cameraPositionY + (viewport.Height * 0.3f); // 30% from the top of the screen
            float marginBottom = cameraPositionY + (viewport.Height - (viewport.Height * 0.20f)); // 20% from the bottom of the screen
            float marginWidth = viewport.Width * 0.35f; // 35%
            float marginLeft = cameraPositionX + marginWidth; // 35% from the left of the screen 
            float marginRight = cameraPositionX + viewport.Width - marginWidth; // 35% from the right of the screen
            
            // Calculate how far to scroll when the player is near the edges of the screen or 0 if not
            //Compare the players x position and y position with the distance away from the screen such.
            // down, up, left, right
            float scrollAmountX = 0.0f;
            // Scroll only by the amount the player has passed a margin, so the player stays on the
            // margin line instead of snapping to the centre.
            if (Player.Position.X < marginLeft)
                scrollAmountX = Player.Position.X - marginLeft;
            else if (Player.Position.X > marginRight)
                scrollAmountX = Player.Position.X - marginRight;

            float scrollAmountY = 0.0f;
            // Player.Position is compared directly with the margins. It is the bottom-centre
            // anchor used at load time, not the sprite's top.
            if (Player.Position.Y < marginTop)
                scrollAmountY = Player.Position.Y - marginTop;
            else if (Player.Position.Y > marginBottom)
                scrollAmountY = Player.Position.Y - marginBottom;
            
            
            // Calculate how far to scroll when the player is near the edges of the screen
            float maxCameraPositionX = TileGameFour.Width * Width - viewport.Width;
            // The upper bound is 64 × Width − viewport width. For a 100-column map and an
            // 800-pixel viewport, the camera ranges from 0 to 5600.
            cameraPositionX = MathHelper.Clamp(cameraPositionX + scrollAmountX, 0.0f, maxCameraPositionX);

            float maxCameraPositionY = TileGameFour.Height * Height - viewport.Height;
            // The same clamp applies vertically, so the camera never shows space below the last
            // row or above row 0.
            cameraPositionY = MathHelper.Clamp(cameraPositionY + scrollAmountY, 0.0f, maxCameraPositionY);
        }
    }
}
