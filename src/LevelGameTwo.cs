/*
 * Loads a level from a text file in which each character is one grid cell, and then runs and draws
 * that level. Loading builds the tile grid and, from special characters, creates the player, the
 * exit, the letters A to Z, the easter eggs, the enemies and the animated grass. Each frame,
 * Update moves the timer and the player, then checks every collectible against the player. A
 * shared letterCount makes the letters collectable only in alphabetical order. Enemy contact and
 * letter pickups switch the public motor flags, and the exit ends the level only under a
 * letter-count or trial-mode condition. Draw scrolls a dead-zone camera and renders the background
 * layers, then the tiles and entities under a camera translation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Flash_Cards
{
    /// <summary>
    /// A uniform grid of tiles with collections of letters, easter eggs and enemies.
    /// The level owns the player and controls the game's win and lose
    /// conditions.
    /// </summary>
    class LevelGameTwo : IDisposable
    {
        // Level Content        
        
        #region Entities And Physics
        
        private TileGameTwo[,] tiles;
        
        /// <summary>
        /// Number of letters collected so far. Letter N of the alphabet, counting A as 0, can only
        /// be picked up while this equals N, so A comes first, then B, and so on. OnExitReached
        /// also reads it.
        /// </summary>
        int letterCount = 0;
 
        /// <summary>
        /// Set while the enemy-contact vibration is active. Cleared only by UpdateEnemies after the
        /// player has stayed clear of all enemies for long enough, or when the exit is touched.
        /// </summary>
        public bool leftMotor = false;
        
        /// <summary>
        /// Set for a short pulse whenever a letter is collected. Update clears it once vibTimer
        /// reaches 250 ms.
        /// </summary>
        public bool rightMotor = false;
       
        /// <summary>
        /// Milliseconds rightMotor has been on. It only grows while rightMotor is true and is
        /// zeroed when the pulse ends. A letter collected during a pulse does not restart it.
        /// </summary>
        private float vibTimer = 0;
        
        /// <summary>
        /// Seconds spent clear of every enemy since the last new contact. Reaching 3 releases
        /// touchEnemy and leftMotor.
        /// </summary>
        float boundCounter = 0;

        /// <summary>
        /// Latch that makes a new enemy contact start the vibration only once. While it is true,
        /// touching an enemy again does not reset boundCounter.
        /// </summary>
        private bool touchEnemy;
        
        /// <summary>
        /// Background images drawn behind the world, loaded through this level's content manager in
        /// the constructor.
        /// </summary>
        private LayerGameTwo[] layers;
        
        /// <summary>
        /// Index of the last layer drawn behind the entities. Draw renders layers 0 to EntityLayer
        /// first and any later layers after the world.
        /// </summary>
        private const int EntityLayer = 7;

        /// <summary>
        /// Picks texture variations for variety tiles during loading. It is seeded in the
        /// constructor.
        /// </summary>
        private Random random;
        
        /// <summary>
        /// Easter eggs spawned by '%' cells. Entries are removed as the player touches them, so the
        /// list only holds uncollected eggs.
        /// </summary>
        private List<GemGameTwo> eastereggs = new List<GemGameTwo>();

        /// <summary>
        /// One list per letter type, filled by the matching LoadLetter method from its lowercase
        /// cell character. An entry is removed when it is collected, which only happens when
        /// letterCount equals that letter's position in the alphabet.
        /// </summary>
        private List<LetterAGameTwo> letteras = new List<LetterAGameTwo>();
        private List<LetterBGameTwo> letterbs = new List<LetterBGameTwo>();
        private List<LetterCGameTwo> lettercs = new List<LetterCGameTwo>();
        private List<LetterDGameTwo> letterds = new List<LetterDGameTwo>();
        private List<LetterEGameTwo> letteres = new List<LetterEGameTwo>();
        private List<LetterFGameTwo> letterfs = new List<LetterFGameTwo>();
        private List<LetterGGameTwo> lettergs = new List<LetterGGameTwo>();
        private List<LetterHGameTwo> letterhs = new List<LetterHGameTwo>();
        private List<LetterIGameTwo> letteris = new List<LetterIGameTwo>();
        private List<LetterJGameTwo> letterjs = new List<LetterJGameTwo>();
        private List<LetterKGameTwo> letterks = new List<LetterKGameTwo>();
        private List<LetterLGameTwo> letterls = new List<LetterLGameTwo>();
        private List<LetterMGameTwo> letterms = new List<LetterMGameTwo>();
        private List<LetterNGameTwo> letterns = new List<LetterNGameTwo>();
        private List<LetterOGameTwo> letteros = new List<LetterOGameTwo>();
        private List<LetterPGameTwo> letterps = new List<LetterPGameTwo>();
        private List<LetterQGameTwo> letterqs = new List<LetterQGameTwo>();
        private List<LetterRGameTwo> letterrs = new List<LetterRGameTwo>();
        private List<LetterSGameTwo> letterss = new List<LetterSGameTwo>();
        private List<LetterTGameTwo> letterts = new List<LetterTGameTwo>();
        private List<LetterUGameTwo> letterus = new List<LetterUGameTwo>();
        private List<LetterVGameTwo> lettervs = new List<LetterVGameTwo>();
        private List<LetterWGameTwo> letterws = new List<LetterWGameTwo>();
        private List<LetterXGameTwo> letterxs = new List<LetterXGameTwo>();
        private List<LetterYGameTwo> letterys = new List<LetterYGameTwo>();
        private List<LetterZGameTwo> letterzs = new List<LetterZGameTwo>();

        /// <summary>
        /// Enemies spawned by the 'A' to 'D' cells. They are updated in UpdateEnemies and drawn
        /// after the player.
        /// </summary>
        private List<EnemyGameTwo> enemies = new List<EnemyGameTwo>();
        
        /// <summary>
        /// Animated grass spawned by '~' and ':' cells. These are passable decorations that Draw
        /// renders after the enemies.
        /// </summary>
        private List<AnimatedTileGameTwo> animatedTiles =
            new List<AnimatedTileGameTwo>();

        /// <summary>
        /// The single player, created by LoadStartTile while loading. LoadTiles throws if it is
        /// still null afterwards, so it is set on any constructed level.
        /// </summary>
        public PlayerGameTwo Player
        {
            get { return player; }
        }
        /// <summary>
        /// Backing field assigned only in LoadStartTile.
        /// </summary>
        PlayerGameTwo player;
        
        /// <summary>
        /// Property wrapper over the public leftMotor field. Both read and write the same value.
        /// </summary>
        public bool LeftMotor
        { get { return leftMotor; } set { leftMotor = value; } }
        
        /// <summary>
        /// Property wrapper over the public rightMotor field.
        /// </summary>
        public bool RightMotor
        { get { return rightMotor; } set { rightMotor = value; } }

        /// <summary>
        /// Sentinel meaning "no exit loaded yet". A real exit is a tile centre computed from
        /// non-negative tile indices, so with positive tile sizes it cannot equal (-1, -1).
        /// </summary>
        private static readonly Point InvalidPosition = new Point(-1, -1);
        
        /// <summary>
        /// The position in the level which the player will spawn at when he first
        /// enters the level and when he re-enters after dying.
        /// </summary>
        Vector2 start;
        /// <summary>
        /// Exit position in world pixels: the centre of the exit tile. It stays InvalidPosition
        /// until an 'X' cell is read.
        /// </summary>
        Point exit = InvalidPosition;

        /// <summary>
        /// The camera's position.
        /// </summary>
        float cameraPositionX;

        /// <summary>
        /// Vertical camera offset in world pixels. Like the horizontal offset, it is recomputed by
        /// ScrollCamera during Draw and clamped to the level.
        /// </summary>
        float cameraPositionY;
        
        #endregion

        #region Game State

        /// <summary>
        /// True if the player has reached the exit
        /// </summary>
        public bool ReachedExit
        {
            // Becomes true only inside OnExitReached. Once true, Update switches to draining the
            // clock instead of running play.
            get { return reachedExit; }
        }
        /// <summary>
        /// Set by OnExitReached, depending on trial mode or the letter count.
        /// </summary>
        bool reachedExit;

        /// <summary>
        /// Game timer
        /// </summary>
        public TimeSpan TimeRemaining
        {
            // Counts down in Update and is clamped there so it never reads below zero.
            get { return timeRemaining; }
        }
        /// <summary>
        /// Starts at 3.5 minutes (210 seconds) in the constructor.
        /// </summary>
        TimeSpan timeRemaining;

        /// <summary>
        /// Exposes the level's own ContentManager so entities created with this level can load
        /// their assets through it.
        /// </summary>
        public ContentManager Content
        {
            get { return content; }
        }
        
        /// <summary>
        /// Declared rate constant; nothing in this class reads it.
        /// </summary>
        const int PointsPerSecond = 5;
        
        /// <summary>
        /// Owned by this level. Dispose unloads everything loaded through it, including the tile
        /// and layer textures.
        /// </summary>
        ContentManager content;

        #endregion

        #region Loading

        /// <summary>
        /// Constructs a new level.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that will be used to construct a ContentManager.
        /// </param>
        /// <param name="path">
        /// The absolute path to the level file to be loaded.
        /// </param>
        public LevelGameTwo(IServiceProvider serviceProvider, string path)
        {
            // Create a new content manager to load content used just by this level.
            content = new ContentManager(serviceProvider, "Content");
            // A fixed seed makes LoadVarietyTile pick the same variation sequence each time the
            // same file is loaded in the same scan order.
            random = new Random(0);

            // 3.5 minutes gives 210 seconds of play before the clock reaches zero and Update stops
            // running play.
            timeRemaining = TimeSpan.FromMinutes(3.5);

            // Builds the grid, player, exit and entities. It throws for a malformed file before
            // any layers are loaded.
            LoadTiles(path);

            // The array is sized 8 and EntityLayer is 7, so Draw renders all eight layers in the
            // pass before the world.
            layers = new LayerGameTwo[8];
            // Each layer is loaded through Content from the given asset path. The float is passed
            // through to LayerGameTwo unchanged.
            layers[0] = new LayerGameTwo(Content, "Images//Backgrounds//horizonBackground0", 0.5f);
            layers[1] = new LayerGameTwo(Content, "Images//Backgrounds//cloudsFore0", 0.4f);
            layers[2] = new LayerGameTwo(Content, "Images//Backgrounds//cloudsBack0", 0.5f);
            layers[3] = new LayerGameTwo(Content, "Images//Backgrounds//waterBack0", 0.8f);
            layers[4] = new LayerGameTwo(Content, "Images//Backgrounds//waterMid0", 0.6f);
            layers[5] = new LayerGameTwo(Content, "Images//Backgrounds//waterFront0", 0.7f);
            layers[6] = new LayerGameTwo(Content, "Images//Backgrounds//sandBackground1", 0.7f);
            // Last slot, index 7, equal to EntityLayer. It is the final layer drawn before the
            // tiles and entities.
            layers[7] = new LayerGameTwo(Content, "Images//Backgrounds//sandBackground0", 1.0f);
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
            // Raw rows of the file in order. Row y of the list becomes row y of the grid.
            List<string> lines = new List<string>();
            // The using block closes the reader even when the line-length check throws midway
            // through the file.
            using (StreamReader reader = new StreamReader(path))
            {
                // The first line sets the required width for every row.
                string line = reader.ReadLine();
                // Every later row is compared against this width, so the grid comes out
                // rectangular.
                width = line.Length;
                // ReadLine returns null at end of file, which ends the loop.
                while (line != null)
                {
                    lines.Add(line);
                    // A row whose length differs from the first row's length aborts loading with
                    // an exception.
                    if (line.Length != width)
                        throw new Exception(String.Format("The length of line {0} is different from the other lines, you better fix it.", lines.Count));
                    // Advances to the next line. The loop test above sees null after the last one.
                    line = reader.ReadLine();
                }
            }

            // Allocate the tile grid.
            tiles = new TileGameTwo[width, lines.Count];

            // Loop over every tile position,
            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    // to load each tile.
                    char tileType = lines[y][x];
                    // Rows are indexed first and then columns, but the grid is stored as [x, y].
                    // So character x of row y lands at column x and row y, and Width and Height
                    // read dimensions 0 and 1.
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }

            // Verify that the level has a beginning and an end.
            if (Player == null)
                throw new NotSupportedException("A level must have a starting point.");
            // Struct comparison against the sentinel. If no 'X' was found, exit still holds (-1,
            // -1) and loading fails.
            if (exit == InvalidPosition)
                throw new NotSupportedException("A level must have an exit.");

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
        private TileGameTwo LoadTile(char tileType, int x, int y)
        {
            // Matching is case-sensitive. 'X' is the exit while 'x' is the letter X, and uppercase
            // 'A' to 'D' are enemies while lowercase letters are collectibles. Any character
            // without a case throws, reporting its grid coordinates.
            switch (tileType)
            {
                // Blank space
                case '.':
                    // A null texture makes the cell invisible: DrawTiles skips cells whose texture
                    // is null.
                    return new TileGameTwo(null, TileCollisionGameTwo.Passable);

                // Exit
                case 'X':
                    // LoadExitTile throws if a second 'X' appears.
                    return LoadExitTile(x, y);
                
                // Letter 
                case 'a':
                    // Each lowercase letter goes to its own loader, which places a collectible at
                    // the tile's centre and leaves the cell itself empty and passable.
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

                // Floating platform
                case '-':
                    // Floating platform: a single fixed texture with impassable collision.
                    return LoadTile("Platform", TileCollisionGameTwo.Impassable);

                // Easter egg
                case '%':
                    // Egg cell: the egg object sits at the tile centre, and the cell is empty.
                    return LoadEasterEggTile(x, y);

                // Monstar A
                case 'A':
                    // Enemy cells differ only in the sprite set name handed to EnemyGameTwo. The
                    // cell itself is passable.
                    return LoadEnemyTile(x, y, "MonsterA");

                // Monstar B
                case 'B':
                    return LoadEnemyTile(x, y, "MonsterB");

                // Monstar C
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterC");

                // Monstar D
                case 'D':
                    return LoadEnemyTile(x, y, "MonsterD");

                // Normal Grass
                case '~':
                    // Both grass cells spawn an AnimatedTileGameTwo with a different sprite set.
                    // Neither blocks movement.
                    return LoadGrassTile(x, y, "GrassA");

                // Special Grass
                case ':':
                    return LoadGrassTile(x, y, "GrassB");

               //Invisible Block
                case '$':
                    // Impassable cell that uses the "BlockInvis" texture.
                    return LoadTile("BlockInvis", TileCollisionGameTwo.Impassable);
                //Beach Desert
                case '#':
                    // Chooses one of seven textures, "BlockA0" to "BlockA6", for each '#' cell.
                    return LoadVarietyTile("BlockA", 7, TileCollisionGameTwo.Impassable);


                // Player 1 start point
                case '1':
                    // Exactly one '1' is allowed. LoadStartTile throws on a second one, and
                    // LoadTiles throws if there is none.
                    return LoadStartTile(x, y);

                // Impassable block
                case '^':
                    // Another seven-variation impassable tile, using the "SeaBlockB0" to
                    // "SeaBlockB6" textures.
                    return LoadVarietyTile("SeaBlockB", 7, TileCollisionGameTwo.Impassable);

                // Unknown tile type character
                default:
                    // An unrecognised character stops loading. The message gives the character and
                    // its x, y cell coordinates.
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }

        /// <summary>
        /// Creates a new tile. The other tile loading methods typically chain to this
        /// method after performing their special logic.
        /// </summary>
        /// <param name="name">
        /// Path to a tile texture relative to the Content/Images/Tiles directory.
        /// </param>
        /// <param name="collision">
        /// The tile collision type for the new tile.
        /// </param>
        /// <returns>The new tile.</returns>
        private TileGameTwo LoadTile(string name, TileCollisionGameTwo collision)
        {
            // Assets are looked up under the Images/Tiles content folder by name. ContentManager
            // returns its cached asset for a name it has already loaded, so repeated cells share
            // one texture.
            return new TileGameTwo(Content.Load<Texture2D>("Images//Tiles/" + name), collision);
        }

        /// <summary>
        /// Loads a tile with a random appearance.
        /// </summary>
        /// <param name="baseName">
        /// The content name prefix for this group of tile variations. Tile groups are
        /// name LikeThis0.png and LikeThis1.png and LikeThis2.png.
        /// </param>
        /// <param name="variationCount">
        ///Number of Variation of Tile. EG:LikeThis0.png and LikeThis1.png and LikeThis2.png will be a group of 3 Variation Tiles
        /// </param>
        /// <param name="collision">
        /// The tile collision type for the new tile.
        /// </param>
        /// <returns>The new tile.</returns>
        private TileGameTwo LoadVarietyTile(string baseName, int variationCount, TileCollisionGameTwo collision)
        {
            // Random.Next(n) returns 0 to n - 1. With a count of 7 and a draw of 4, the asset
            // loaded is baseName + "4", for example "BlockA4". The shared seeded generator makes
            // the choice depend on how many variety cells were scanned before this one.
            int variation = random.Next(variationCount);
            // The number is appended directly to the base name to form the asset name.
            return LoadTile(baseName + variation, collision);
        }
        
        /// <summary>
        /// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
        /// </summary>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The player tile.</returns>
        private TileGameTwo LoadStartTile(int x, int y)
        {
            // A player already existing means an earlier '1' was read.
            if (Player != null)
                throw new NotSupportedException("A level may only have one starting point.");

            // The spawn point comes from this tile's world rectangle. It is kept so StartNewLife
            // can put the player back here.
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            // The player is created during loading, and the level passes itself in. This non-null
            // Player is what LoadTiles checks for a start point.
            player = new PlayerGameTwo(this, start);

            // The start cell itself is drawn as empty and does not block movement.
            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// Remembers the location of the level's exit.
        /// </summary>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The exit tile.</returns>
        private TileGameTwo LoadExitTile(int x, int y)
        {
            // Any exit other than the sentinel means an 'X' was already read.
            if (exit != InvalidPosition)
                throw new NotSupportedException("A level may only have one exit.");

            // Only the centre point is stored. Update ends the level when the player's bounding
            // rectangle contains this point.
            exit = GetBounds(x, y).Center;

            // The exit tile has a visible texture but does not block movement.
            return LoadTile("Exit", TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// Instantiates an enemy and puts him in the level.
        /// </summary>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The enemy tile.</returns>
        private TileGameTwo LoadEnemyTile(int x, int y, string spriteSet)
        {
            // The enemy is placed from this tile's world bounds, the same way as the player start.
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            // Each enemy gets a reference to this level and its sprite set name.
            enemies.Add(new EnemyGameTwo(this, position, spriteSet));

            // The spawn cell is left empty and passable, so the enemy is only drawn through the
            // enemies list.
            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        
        /// <summary>
        /// Instantiates an Grass tile
        /// </summary>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The grass tile.</returns>
        private TileGameTwo LoadGrassTile(int x, int y, string spriteSet)
        {
            // Grass is positioned from the tile bounds like enemies, not from the tile centre like
            // collectibles.
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            // Added to animatedTiles, which Draw iterates every frame.
            animatedTiles.Add(new AnimatedTileGameTwo(this, position, spriteSet));

            // The grass cell itself has no texture and no collision.
            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }
        
        /// <summary>
        /// Instantiates an easter egg and puts it in the level.
        /// </summary>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The easter egg tile.</returns>
        private TileGameTwo LoadEasterEggTile(int x, int y)
        {
            // The tile centre in world pixels is converted from integer Point to Vector2 for the
            // entity.
            Point position = GetBounds(x, y).Center;
            // Adds the egg to eastereggs for UpdateEasterEgg to check against the player.
            eastereggs.Add(new GemGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// Instantiates a letter and puts it in the level.
        /// </summary>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The letter tile.</returns>
        private TileGameTwo LoadLetterATile(int x, int y)
        {
            // The letter is placed at the centre of its tile in world pixels.
            Point position = GetBounds(x, y).Center;
            // Every 'a' cell adds another entry to the list. Only one of them can be taken, while
            // letterCount is 0.
            letteras.Add(new LetterAGameTwo(this, new Vector2(position.X, position.Y)));

            // The letter cell is empty and passable; the letter is drawn through its own list.
            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// Same pattern for 'b'. Its entries are taken while letterCount is 1.
        /// </summary>
        private TileGameTwo LoadLetterBTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterbs.Add(new LetterBGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'c' cells feed lettercs. These are collectable while letterCount is 2.
        /// </summary>
        private TileGameTwo LoadLetterCTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            lettercs.Add(new LetterCGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'd' cells feed letterds. These are collectable at a count of 3.
        /// </summary>
        private TileGameTwo LoadLetterDTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterds.Add(new LetterDGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'e' cells feed letteres. These are collectable at a count of 4.
        /// </summary>
        private TileGameTwo LoadLetterETile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letteres.Add(new LetterEGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'f' cells feed letterfs. These are collectable at a count of 5.
        /// </summary>
        private TileGameTwo LoadLetterFTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterfs.Add(new LetterFGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'g' cells feed lettergs. These are collectable at a count of 6.
        /// </summary>
        private TileGameTwo LoadLetterGTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            lettergs.Add(new LetterGGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'h' cells feed letterhs. These are collectable at a count of 7.
        /// </summary>
        private TileGameTwo LoadLetterHTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterhs.Add(new LetterHGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'i' cells feed letteris. These are collectable at a count of 8.
        /// </summary>
        private TileGameTwo LoadLetterITile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letteris.Add(new LetterIGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'j' cells feed letterjs. These are collectable at a count of 9.
        /// </summary>
        private TileGameTwo LoadLetterJTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterjs.Add(new LetterJGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'k' cells feed letterks. These are collectable at a count of 10.
        /// </summary>
        private TileGameTwo LoadLetterKTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterks.Add(new LetterKGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'l' cells feed letterls. These are collectable at a count of 11.
        /// </summary>
        private TileGameTwo LoadLetterLTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterls.Add(new LetterLGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'm' cells feed letterms. These are collectable at a count of 12.
        /// </summary>
        private TileGameTwo LoadLetterMTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterms.Add(new LetterMGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'n' cells feed letterns. These are collectable at a count of 13.
        /// </summary>
        private TileGameTwo LoadLetterNTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterns.Add(new LetterNGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'o' cells feed letteros. These are collectable at a count of 14.
        /// </summary>
        private TileGameTwo LoadLetterOTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letteros.Add(new LetterOGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'p' cells feed letterps. These are collectable at a count of 15, reached after A to O
        /// are taken.
        /// </summary>
        private TileGameTwo LoadLetterPTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterps.Add(new LetterPGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'q' cells feed letterqs. These are collectable at a count of 16.
        /// </summary>
        private TileGameTwo LoadLetterQTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterqs.Add(new LetterQGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'r' cells feed letterrs. These are collectable at a count of 17.
        /// </summary>
        private TileGameTwo LoadLetterRTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterrs.Add(new LetterRGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 's' cells feed letterss. These are collectable at a count of 18.
        /// </summary>
        private TileGameTwo LoadLetterSTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterss.Add(new LetterSGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 't' cells feed letterts. These are collectable at a count of 19.
        /// </summary>
        private TileGameTwo LoadLetterTTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterts.Add(new LetterTGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'u' cells feed letterus. These are collectable at a count of 20, reached after A to T
        /// are taken.
        /// </summary>
        private TileGameTwo LoadLetterUTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterus.Add(new LetterUGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'v' cells feed lettervs. These are collectable at a count of 21.
        /// </summary>
        private TileGameTwo LoadLetterVTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            lettervs.Add(new LetterVGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'w' cells feed letterws. These are collectable at a count of 22.
        /// </summary>
        private TileGameTwo LoadLetterWTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterws.Add(new LetterWGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// Lowercase 'x' cells feed letterxs. These are collectable at a count of 23. Uppercase 'X'
        /// is the exit.
        /// </summary>
        private TileGameTwo LoadLetterXTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterxs.Add(new LetterXGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'y' cells feed letterys. These are collectable at a count of 24.
        /// </summary>
        private TileGameTwo LoadLetterYTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterys.Add(new LetterYGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }

        /// <summary>
        /// 'z' cells feed letterzs. These are collectable at a count of 25, the last letter in the
        /// chain.
        /// </summary>
        private TileGameTwo LoadLetterZTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            letterzs.Add(new LetterZGameTwo(this, new Vector2(position.X, position.Y)));

            return new TileGameTwo(null, TileCollisionGameTwo.Passable);
        }
        #endregion

        #region Bounds and Collision

        /// <summary>
        /// Unloads all level content but preserves records.
        /// </summary>
        public void Dispose()
        {
            // Releases every asset loaded through this level's ContentManager: tile, layer and
            // entity assets loaded via Content.
            Content.Unload();
        }

        /// <summary>
        /// Gets the collision mode of the tile at a particular location.
        /// This method handles tiles outside of the levels boundries by making it
        /// impossible to escape past the left or right edges, but allowing things
        /// to jump beyond the top of the level and fall off the bottom.
        /// </summary>
        public TileCollisionGameTwo GetCollision(int x, int y)
        {
            // Prevent escaping past the level ends.
            if (x < 0 || x >= Width)
                return TileCollisionGameTwo.Impassable;
            // Allow jumping past the level top and falling through the bottom.
            if (y < 0 || y >= Height)
                return TileCollisionGameTwo.Passable;

            // Inside the grid, the tile's own collision is used. Coordinates come in tile units,
            // not pixels.
            return tiles[x, y].Collision;
        }

        /// <summary>
        /// Gets the bounding rectangle of a tile in world space.
        /// </summary>        
        public Rectangle GetBounds(int x, int y)
        {
            // Tile (x, y) covers pixels starting at x times the tile width and y times the tile
            // height. For example, with 64-pixel tiles, tile (3, 2) starts at (192, 2 *
            // TileGameTwo.Height).
            return new Rectangle(x * TileGameTwo.Width, y * TileGameTwo.Height, TileGameTwo.Width, TileGameTwo.Height);
        }

        /// <summary>
        /// Width of level measured in tiles.
        /// </summary>
        public int Width
        {
            // Dimension 0 of the [x, y] grid is the column count, taken from the first line's
            // length.
            get { return tiles.GetLength(0); }
        }

        /// <summary>
        /// Height of the level measured in tiles.
        /// </summary>
        public int Height
        {
            // Dimension 1 is the row count, which is the number of lines in the file.
            get { return tiles.GetLength(1); }
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates all objects in the world, performs collision between them,
        /// and handles the time limit.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            // Pause while the player is dead or time is expired.
            if (!Player.IsAlive || TimeRemaining == TimeSpan.Zero)
            {
                // Still want to perform physics on the player.
                Player.ApplyPhysics(gameTime);
                
            }
            else if (ReachedExit)
            {
                // Drain the remaining time quickly.
                int seconds = (int)Math.Round(gameTime.ElapsedGameTime.TotalSeconds * 200.0f);
                // Draining runs at 200 game-seconds per real second, rounded to whole seconds per
                // frame. A 1/60 s frame gives round(3.33) = 3. Capping at the remaining seconds
                // rounded up stops one frame from removing far more than is left. With 2.4 s
                // remaining, the cap is 3, the clock briefly goes negative, and it is then clamped
                // to zero below.
                seconds = Math.Min(seconds, (int)Math.Ceiling(TimeRemaining.TotalSeconds));
                // This branch only runs after reachedExit is set. Nothing else moves, and the
                // clamp further down finishes the countdown at zero.
                timeRemaining -= TimeSpan.FromSeconds(seconds);
            }
            else
            {
                // During play the clock loses exactly the frame time.
                timeRemaining -= gameTime.ElapsedGameTime;
                // The player moves first, so every collectible, fall and enemy check below uses
                // this frame's position.
                Player.Update(gameTime, false, false);
                // Eggs are checked before letters. Their collection does not touch letterCount or
                // the motors.
                UpdateEasterEgg(gameTime);
                // Letters are checked in alphabetical order within the same frame. If the player
                // overlaps A and B at once, A raises letterCount to 1 and B is then collected in
                // the same pass.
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
                if (Player.BoundingRectangle.Top >= Height * TileGameTwo.Height)
                    OnPlayerKilled(null);

                // Enemies are updated after the fall check, so this frame's enemy contact is
                // tested against a player that may already have been killed by falling.
                UpdateEnemies(gameTime);
                

                // The player has reached the exit if his bounding rectangle
                // contains the center of the exit tile.
                if (Player.IsAlive && Player.BoundingRectangle.Contains(exit))
                {
                    // Requiring IsAlive means a player killed by falling this frame cannot also
                    // reach the exit. OnExitReached runs every frame the player overlaps the exit,
                    // until it sets reachedExit.
                    OnExitReached(); //Fire OnExitReached
                    // Touching the exit stops both vibration flags, whether or not the level
                    // actually ends.
                    rightMotor = false;
                    leftMotor = false;
                }
                
            }

            // Clamp the time remaining at zero.
            if (timeRemaining < TimeSpan.Zero)
                timeRemaining = TimeSpan.Zero;

            // The pulse timer runs in every branch above, including while the player is dead or
            // the level is draining.
            if (rightMotor)
            {
                // Accumulates milliseconds only while the pulse is on.
                vibTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                // At 60 frames per second, about 15 frames of about 16.7 ms each reach 250 ms and
                // end the pulse.
                if (vibTimer >= 250.0f)
                {
                    // Switching off and zeroing the timer together means the next letter starts a
                    // fresh 250 ms pulse.
                    rightMotor = false;
                    vibTimer = 0.0f;
                }
            }
        }

        /// <summary>
        /// Update Easteregg
        /// </summary>
        private void UpdateEasterEgg(GameTime gameTime)
        {   
            // A count-based loop is used because items are removed while iterating. After
            // RemoveAt, the index is decremented so the element that shifted into slot i is not
            // skipped.
            for (int i = 0; i < eastereggs.Count; ++i)
                {
                    GemGameTwo easteregg = eastereggs[i];
                    easteregg.Update(gameTime);

                    // The egg's circle is tested against the player's rectangle after the egg's
                    // own Update for this frame.
                    if (easteregg.BoundingCircle.Intersects(Player.BoundingRectangle))
                    {   
                        // Removed before its effect runs, so a collected egg is no longer updated
                        // or drawn.
                        eastereggs.RemoveAt(i--);
                        // Eggs have no order condition. Each egg touched is taken.
                        OnEasterEggCollected(easteregg, Player);
                    }
                }
        }
        
        /// <summary>
        /// Update Letter 
        /// </summary>
        private void UpdateLetterA(GameTime gameTime)
        {
            // Same loop-and-remove pattern as the eggs, gated by letterCount.
            for (int i = 0; i < letteras.Count; ++i)
            {
                LetterAGameTwo lettera = letteras[i];
                lettera.Update(gameTime);

                // A letter A is taken only while letterCount is 0. After one A is taken, any other
                // A objects stay in the list and can no longer be collected.
                if (lettera.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 0)
                {
                    // Removed from the list so it stops being updated and drawn.
                    letteras.RemoveAt(i--);
                    OnLetterACollected(lettera, Player);
                    // Advancing the count unlocks B, including for UpdateLetterB later in this
                    // same frame.
                    letterCount++;
                    // Starts a 250 ms vibration pulse that Update times with vibTimer.
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// Requires letterCount == 1, so B is only collectable after an A has been taken.
        /// </summary>
        private void UpdateLetterB(GameTime gameTime)
        {
            for (int i = 0; i < letterbs.Count; ++i)
            {
                LetterBGameTwo letterb = letterbs[i];
                letterb.Update(gameTime);

                // Contact with a B while A is still uncollected does nothing; the B stays in
                // place.
                if (letterb.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 1)
                {
                    letterbs.RemoveAt(i--);
                    OnLetterBCollected(letterb, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// C requires a count of 2. The chain continues the same way up to Z at 25.
        /// </summary>
        private void UpdateLetterC(GameTime gameTime)
        {
            for (int i = 0; i < lettercs.Count; ++i)
            {
                LetterCGameTwo letterc = lettercs[i];
                letterc.Update(gameTime);

                if (letterc.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 2)
                {
                    lettercs.RemoveAt(i--);
                    OnLetterCCollected(letterc, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// D is collectable only when A to C have been taken, a count of 3.
        /// </summary>
        private void UpdateLetterD(GameTime gameTime)
        {
            for (int i = 0; i < letterds.Count; ++i)
            {
                LetterDGameTwo letterd = letterds[i];
                letterd.Update(gameTime);

                if (letterd.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 3)
                {
                    letterds.RemoveAt(i--);
                    OnLetterDCollected(letterd, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// E requires a count of 4.
        /// </summary>
        private void UpdateLetterE(GameTime gameTime)
        {
            for (int i = 0; i < letteres.Count; ++i)
            {
                LetterEGameTwo lettere = letteres[i];
                lettere.Update(gameTime);

                if (lettere.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 4)
                {
                    letteres.RemoveAt(i--);
                    OnLetterECollected(lettere, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// F requires a count of 5.
        /// </summary>
        private void UpdateLetterF(GameTime gameTime)
        {
            for (int i = 0; i < letterfs.Count; ++i)
            {
                LetterFGameTwo letterf = letterfs[i];
                letterf.Update(gameTime);

                if (letterf.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 5)
                {
                    letterfs.RemoveAt(i--);
                    OnLetterFCollected(letterf, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// G requires a count of 6.
        /// </summary>
        private void UpdateLetterG(GameTime gameTime)
        {
            for (int i = 0; i < lettergs.Count; ++i)
            {
                LetterGGameTwo letterg = lettergs[i];
                letterg.Update(gameTime);

                if (letterg.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 6)
                {
                    lettergs.RemoveAt(i--);
                    OnLetterGCollected(letterg, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// H requires a count of 7.
        /// </summary>
        private void UpdateLetterH(GameTime gameTime)
        {
            for (int i = 0; i < letterhs.Count; ++i)
            {
                LetterHGameTwo letterh = letterhs[i];
                letterh.Update(gameTime);

                if (letterh.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 7)
                {
                    letterhs.RemoveAt(i--);
                    OnLetterHCollected(letterh, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        private void UpdateLetterI(GameTime gameTime)
        {
            for (int i = 0; i < letteris.Count; ++i)
            {
                LetterIGameTwo letteri = letteris[i];
                letteri.Update(gameTime);

                if (letteri.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 8)
                {
                    letteris.RemoveAt(i--);
                    OnLetterICollected(letteri, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// J requires a count of 9.
        /// </summary>
        private void UpdateLetterJ(GameTime gameTime)
        {
            for (int i = 0; i < letterjs.Count; ++i)
            {
                LetterJGameTwo letterj = letterjs[i];
                letterj.Update(gameTime);

                if (letterj.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 9)
                {
                    letterjs.RemoveAt(i--);
                    OnLetterJCollected(letterj, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// K requires a count of 10.
        /// </summary>
        private void UpdateLetterK(GameTime gameTime)
        {
            for (int i = 0; i < letterks.Count; ++i)
            {
                LetterKGameTwo letterk = letterks[i];
                letterk.Update(gameTime);

                if (letterk.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 10)
                {
                    letterks.RemoveAt(i--);
                    OnLetterKCollected(letterk, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// L requires a count of 11.
        /// </summary>
        private void UpdateLetterL(GameTime gameTime)
        {
            for (int i = 0; i < letterls.Count; ++i)
            {
                LetterLGameTwo letterl = letterls[i];
                letterl.Update(gameTime);

                if (letterl.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 11)
                {
                    letterls.RemoveAt(i--);
                    OnLetterLCollected(letterl, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// M requires a count of 12.
        /// </summary>
        private void UpdateLetterM(GameTime gameTime)
        {
            for (int i = 0; i < letterms.Count; ++i)
            {
                LetterMGameTwo letterm = letterms[i];
                letterm.Update(gameTime);

                if (letterm.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 12)
                {
                    letterms.RemoveAt(i--);
                    OnLetterMCollected(letterm, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// N requires a count of 13.
        /// </summary>
        private void UpdateLetterN(GameTime gameTime)
        {
            for (int i = 0; i < letterns.Count; ++i)
            {
                LetterNGameTwo lettern = letterns[i];
                lettern.Update(gameTime);

                if (lettern.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 13)
                {
                    letterns.RemoveAt(i--);
                    OnLetterNCollected(lettern, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// O requires a count of 14. Taking it brings letterCount to 15, one of the counts
        /// OnExitReached accepts.
        /// </summary>
        private void UpdateLetterO(GameTime gameTime)
        {
            for (int i = 0; i < letteros.Count; ++i)
            {
                LetterOGameTwo lettero = letteros[i];
                lettero.Update(gameTime);

                if (lettero.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 14)
                {
                    letteros.RemoveAt(i--);
                    OnLetterOCollected(lettero, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// P requires a count of 15.
        /// </summary>
        private void UpdateLetterP(GameTime gameTime)
        {
            for (int i = 0; i < letterps.Count; ++i)
            {
                LetterPGameTwo letterp = letterps[i];
                letterp.Update(gameTime);

                if (letterp.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 15)
                {
                    letterps.RemoveAt(i--);
                    OnLetterPCollected(letterp, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// Q requires a count of 16.
        /// </summary>
        private void UpdateLetterQ(GameTime gameTime)
        {
            for (int i = 0; i < letterqs.Count; ++i)
            {
                LetterQGameTwo letterq = letterqs[i];
                letterq.Update(gameTime);

                if (letterq.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 16)
                {
                    letterqs.RemoveAt(i--);
                    OnLetterQCollected(letterq, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// R requires a count of 17.
        /// </summary>
        private void UpdateLetterR(GameTime gameTime)
        {
            for (int i = 0; i < letterrs.Count; ++i)
            {
                LetterRGameTwo letterr = letterrs[i];
                letterr.Update(gameTime);

                if (letterr.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 17)
                {
                    letterrs.RemoveAt(i--);
                    OnLetterRCollected(letterr, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// S requires a count of 18. The local variable is named letters but holds a single S.
        /// </summary>
        private void UpdateLetterS(GameTime gameTime)
        {
            for (int i = 0; i < letterss.Count; ++i)
            {
                LetterSGameTwo letters = letterss[i];
                letters.Update(gameTime);

                if (letters.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 18)
                {
                    letterss.RemoveAt(i--);
                    OnLetterSCollected(letters, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// T requires a count of 19. Taking it brings letterCount to 20, the other count
        /// OnExitReached accepts.
        /// </summary>
        private void UpdateLetterT(GameTime gameTime)
        {
            for (int i = 0; i < letterts.Count; ++i)
            {
                LetterTGameTwo lettert = letterts[i];
                lettert.Update(gameTime);

                if (lettert.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 19)
                {
                    letterts.RemoveAt(i--);
                    OnLetterTCollected(lettert, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }
        /// <summary>
        /// U requires a count of 20.
        /// </summary>
        private void UpdateLetterU(GameTime gameTime)
        {
            for (int i = 0; i < letterus.Count; ++i)
            {
                LetterUGameTwo letteru = letterus[i];
                letteru.Update(gameTime);

                if (letteru.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 20)
                {
                    letterus.RemoveAt(i--);
                    OnLetterUCollected(letteru, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// V requires a count of 21.
        /// </summary>
        private void UpdateLetterV(GameTime gameTime)
        {
            for (int i = 0; i < lettervs.Count; ++i)
            {
                LetterVGameTwo letterv = lettervs[i];
                letterv.Update(gameTime);

                if (letterv.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 21)
                {
                    lettervs.RemoveAt(i--);
                    OnLetterVCollected(letterv, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// W requires a count of 22.
        /// </summary>
        private void UpdateLetterW(GameTime gameTime)
        {
            for (int i = 0; i < letterws.Count; ++i)
            {
                LetterWGameTwo letterw = letterws[i];
                letterw.Update(gameTime);

                if (letterw.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 22)
                {
                    letterws.RemoveAt(i--);
                    OnLetterWCollected(letterw, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// X requires a count of 23.
        /// </summary>
        private void UpdateLetterX(GameTime gameTime)
        {
            for (int i = 0; i < letterxs.Count; ++i)
            {
                LetterXGameTwo letterx = letterxs[i];
                letterx.Update(gameTime);

                if (letterx.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 23)
                {
                    letterxs.RemoveAt(i--);
                    OnLetterXCollected(letterx, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// Y requires a count of 24.
        /// </summary>
        private void UpdateLetterY(GameTime gameTime)
        {
            for (int i = 0; i < letterys.Count; ++i)
            {
                LetterYGameTwo lettery = letterys[i];
                lettery.Update(gameTime);

                if (lettery.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 24)
                {
                    letterys.RemoveAt(i--);
                    OnLetterYCollected(lettery, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// Z requires a count of 25. Taking it brings letterCount to 26.
        /// </summary>
        private void UpdateLetterZ(GameTime gameTime)
        {
            for (int i = 0; i < letterzs.Count; ++i)
            {
                LetterZGameTwo letterz = letterzs[i];
                letterz.Update(gameTime);

                if (letterz.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 25)
                {
                    letterzs.RemoveAt(i--);
                    OnLetterZCollected(letterz, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }

        /// <summary>
        /// Animates each enemy and starts the vibration when the player touches one.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            
                    // touchEnemy and boundCounter are shared by every enemy. While the player
                    // touches none of them, each adds its share of the frame time, so boundCounter
                    // passes 3 after 3 s clear of them all.
                    foreach (EnemyGameTwo enemy in enemies)
                {
                    // Each enemy advances its own state before the contact test.
                    enemy.Update(gameTime);
    
                    // Touch the enemy
                    if (enemy.BoundingRectangle.Intersects(Player.BoundingRectangle))
                    {
                        // Only the first contact after a release starts the vibration and zeroes
                        // the clear-time counter. Later overlaps while latched change nothing
                        // here.
                        if(!touchEnemy)
                        {
                            touchEnemy = true;
                            leftMotor = true;
                            boundCounter = 0; //Set to 0
                        }
                    }
                    // Release lock 
                    else 
                    {
                       
                        // Second step - count time away from the enemy
                        if (enemies.TrueForAll(e => !e.BoundingRectangle.Intersects(Player.BoundingRectangle)))
                        {
                            // Dividing by the enemy count means that, with every enemy clear, the
                            // loop adds one full frame time per frame in total. For example, 4
                            // enemies and a 16 ms frame add 4 ms each, 16 ms together. The foreach
                            // body never runs for an empty list, so the division never sees zero.
                            boundCounter += (float)gameTime.ElapsedGameTime.TotalSeconds / enemies.Count;

                            // Three seconds of continuous distance from every enemy releases the
                            // latch and stops the left vibration. Contact with an enemy here never
                            // kills the player.
                            if (boundCounter >= 3.0f)
                            {
                                touchEnemy = false;
                                leftMotor = false;
                            }
                        }

                    }
                    
                }

        }
        
        

        /// <summary>
        /// Animates each grass
        /// </summary>
        private void UpdateGrassTile(GameTime gameTime)
        {
            // Advances each grass animation by the frame time.
            foreach (AnimatedTileGameTwo grass in animatedTiles)
                {
                    grass.Update(gameTime);
                }
        }
        
        #endregion
        #region Effects

            /// <summary>
            /// Forwards the pickup to the egg. The caller has already removed it from eastereggs.
            /// </summary>
            private void OnEasterEggCollected(GemGameTwo easteregg, PlayerGameTwo collectedBy)
            {
                easteregg.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the pickup to the collected A. The list removal and letterCount increment
            /// happen in UpdateLetterA.
            /// </summary>
            private void OnLetterACollected(LetterAGameTwo lettera, PlayerGameTwo collectedBy)
            {
                lettera.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the B pickup. The caller has already advanced letterCount.
            /// </summary>
            private void OnLetterBCollected(LetterBGameTwo letterb, PlayerGameTwo collectedBy)
            {
                letterb.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the C pickup to the letter object.
            /// </summary>
            private void OnLetterCCollected(LetterCGameTwo letterc, PlayerGameTwo collectedBy)
            {
                letterc.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the D pickup.
            /// </summary>
            private void OnLetterDCollected(LetterDGameTwo letterd, PlayerGameTwo collectedBy)
            {
                letterd.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the E pickup.
            /// </summary>
            private void OnLetterECollected(LetterEGameTwo lettere, PlayerGameTwo collectedBy)
            {
                lettere.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the F pickup.
            /// </summary>
            private void OnLetterFCollected(LetterFGameTwo letterf, PlayerGameTwo collectedBy)
            {
                letterf.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the G pickup.
            /// </summary>
            private void OnLetterGCollected(LetterGGameTwo letterg, PlayerGameTwo collectedBy)
            {
                letterg.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the H pickup.
            /// </summary>
            private void OnLetterHCollected(LetterHGameTwo letterh, PlayerGameTwo collectedBy)
            {
                letterh.OnCollected(collectedBy);
            }

            private void OnLetterICollected(LetterIGameTwo letteri, PlayerGameTwo collectedBy)
            {
                letteri.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the J pickup.
            /// </summary>
            private void OnLetterJCollected(LetterJGameTwo letterj, PlayerGameTwo collectedBy)
            {
                letterj.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the K pickup.
            /// </summary>
            private void OnLetterKCollected(LetterKGameTwo letterk, PlayerGameTwo collectedBy)
            {
                letterk.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the L pickup.
            /// </summary>
            private void OnLetterLCollected(LetterLGameTwo letterl, PlayerGameTwo collectedBy)
            {
                letterl.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the M pickup.
            /// </summary>
            private void OnLetterMCollected(LetterMGameTwo letterm, PlayerGameTwo collectedBy)
            {
                letterm.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the N pickup.
            /// </summary>
            private void OnLetterNCollected(LetterNGameTwo lettern, PlayerGameTwo collectedBy)
            {
                lettern.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the O pickup.
            /// </summary>
            private void OnLetterOCollected(LetterOGameTwo lettero, PlayerGameTwo collectedBy)
            {
                lettero.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the P pickup.
            /// </summary>
            private void OnLetterPCollected(LetterPGameTwo letterp, PlayerGameTwo collectedBy)
            {
                letterp.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the Q pickup.
            /// </summary>
            private void OnLetterQCollected(LetterQGameTwo letterq, PlayerGameTwo collectedBy)
            {
                letterq.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the R pickup.
            /// </summary>
            private void OnLetterRCollected(LetterRGameTwo letterr, PlayerGameTwo collectedBy)
            {
                letterr.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the S pickup.
            /// </summary>
            private void OnLetterSCollected(LetterSGameTwo letters, PlayerGameTwo collectedBy)
            {
                letters.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the T pickup.
            /// </summary>
            private void OnLetterTCollected(LetterTGameTwo lettert, PlayerGameTwo collectedBy)
            {
                lettert.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the U pickup.
            /// </summary>
            private void OnLetterUCollected(LetterUGameTwo letteru, PlayerGameTwo collectedBy)
            {
                letteru.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the V pickup.
            /// </summary>
            private void OnLetterVCollected(LetterVGameTwo letterv, PlayerGameTwo collectedBy)
            {
                letterv.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the W pickup.
            /// </summary>
            private void OnLetterWCollected(LetterWGameTwo letterw, PlayerGameTwo collectedBy)
            {
                letterw.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the X pickup.
            /// </summary>
            private void OnLetterXCollected(LetterXGameTwo letterx, PlayerGameTwo collectedBy)
            {
                letterx.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the Y pickup.
            /// </summary>
            private void OnLetterYCollected(LetterYGameTwo lettery, PlayerGameTwo collectedBy)
            {
                lettery.OnCollected(collectedBy);
            }

            /// <summary>
            /// Forwards the Z pickup, the last one in the letterCount chain.
            /// </summary>
            private void OnLetterZCollected(LetterZGameTwo letterz, PlayerGameTwo collectedBy)
            {
                letterz.OnCollected(collectedBy);
            }

                /// <summary>
                /// Called when the player is killed.
                /// </summary>
                /// <param name="killedBy">
                /// The enemy who killed the player. This is null if the player was not killed by an
                /// enemy, such as when a player falls into a hole.
                /// </param>
                private void OnPlayerKilled(EnemyGameTwo killedBy)
                {
                    // Update calls this with null when the player's top edge reaches the bottom of
                    // the grid, at Height * TileGameTwo.Height pixels. Once the player is no
                    // longer alive, Update only applies physics.
                    Player.OnKilled(killedBy);
                }
                
                /// <summary>
                /// Called when the player reaches the level's exit.
                /// </summary>
                private void OnExitReached()
                {
                    // The player is told about the exit on every frame it overlaps the exit,
                    // whether or not the level ends.
                    Player.OnReachedExit();
                    
                    // In trial mode, the exit ends the level regardless of how many letters were
                    // collected.
                    if (Guide.IsTrialMode)
                     {
                         AudioManager.PlayCue("Intro_SFX_SplashScreen");
                         reachedExit = true;
                     }
             
                    else if (letterCount == 15 || letterCount == 20)
                    {
                        // Outside trial mode, the level ends only when exactly 15 (A to O) or
                        // exactly 20 (A to T) letters have been collected. Any other count leaves
                        // reachedExit false, so play continues and this check repeats while the
                        // player stays on the exit.
                        AudioManager.PlayCue("Intro_SFX_SplashScreen");
                        reachedExit = true;
                    }
                }

                /// <summary>
                /// Restores the player to the starting point to try the level again.
                /// </summary>
                 public void StartNewLife()
                    {
                        // Sends the player back to the spawn point stored by LoadStartTile. Timer,
                        // letters and letterCount are left as they are.
                        Player.Reset(start);
                    }

    #endregion
    #region Draw

        /// <summary>
        /// Draw everything in the level from background to foreground.
        /// </summary>
         public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
         {
             // First pass: background layers, drawn without the camera matrix. The camera offsets
             // are handed to each layer instead.
             spriteBatch.Begin();

             // With EntityLayer at 7 and eight layers, this loop draws indices 0 to 7 behind the
             // world.
             for (int i = 0; i <= EntityLayer; ++i)
                layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

             spriteBatch.End();
        
             // The camera is moved after the background pass, so the layers above use the camera
             // position from the previous Draw, while the world below uses the new one.
             ScrollCamera(spriteBatch.GraphicsDevice.Viewport);

             // The negative translation turns world pixels into screen pixels. A tile at world x =
             // 500 with the camera at 300 appears at screen x = 200.
             Matrix cameraTransform = Matrix.CreateTranslation(-cameraPositionX, -cameraPositionY, 0.0f);
             // Deferred sorting draws in call order, so each later call below covers the earlier
             // ones.
             spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, cameraTransform);

             // Tiles go first so every entity is drawn over the level geometry.
             DrawTiles(spriteBatch);

        // Only letters still in their lists are drawn, so collected ones disappear.
        foreach (LetterAGameTwo lettera in letteras)
                lettera.Draw(gameTime, spriteBatch);

            foreach (LetterBGameTwo letterb in letterbs)
                letterb.Draw(gameTime, spriteBatch);

            foreach (LetterCGameTwo letterc in lettercs)
                letterc.Draw(gameTime, spriteBatch);

            foreach (LetterDGameTwo letterd in letterds)
                letterd.Draw(gameTime, spriteBatch);

            foreach (LetterEGameTwo lettere in letteres)
                lettere.Draw(gameTime, spriteBatch);

            foreach (LetterFGameTwo letterf in letterfs)
                letterf.Draw(gameTime, spriteBatch);

            foreach (LetterGGameTwo letterg in lettergs)
                letterg.Draw(gameTime, spriteBatch);

            foreach (LetterHGameTwo letterh in letterhs)
                letterh.Draw(gameTime, spriteBatch);

            foreach (LetterIGameTwo letteri in letteris)
                letteri.Draw(gameTime, spriteBatch);

            foreach (LetterJGameTwo letterj in letterjs)
                letterj.Draw(gameTime, spriteBatch);

            foreach (LetterKGameTwo letterk in letterks)
                letterk.Draw(gameTime, spriteBatch);

            foreach (LetterLGameTwo letterl in letterls)
                letterl.Draw(gameTime, spriteBatch);

            foreach (LetterMGameTwo letterm in letterms)
                letterm.Draw(gameTime, spriteBatch);

            foreach (LetterNGameTwo lettern in letterns)
                lettern.Draw(gameTime, spriteBatch);

            foreach (LetterOGameTwo lettero in letteros)
                lettero.Draw(gameTime, spriteBatch);

            foreach (LetterPGameTwo letterp in letterps)
                letterp.Draw(gameTime, spriteBatch);

            foreach (LetterQGameTwo letterq in letterqs)
                letterq.Draw(gameTime, spriteBatch);

            foreach (LetterRGameTwo letterr in letterrs)
                letterr.Draw(gameTime, spriteBatch);

            foreach (LetterSGameTwo letters in letterss)
                letters.Draw(gameTime, spriteBatch);

            foreach (LetterTGameTwo lettert in letterts)
                lettert.Draw(gameTime, spriteBatch);

            foreach (LetterUGameTwo letteru in letterus)
                letteru.Draw(gameTime, spriteBatch);

            foreach (LetterVGameTwo letterv in lettervs)
                letterv.Draw(gameTime, spriteBatch);

            foreach (LetterWGameTwo letterw in letterws)
                letterw.Draw(gameTime, spriteBatch);

            foreach (LetterXGameTwo letterx in letterxs)
                letterx.Draw(gameTime, spriteBatch);

            foreach (LetterYGameTwo lettery in letterys)
                lettery.Draw(gameTime, spriteBatch);

            foreach (LetterZGameTwo letterz in letterzs)
                letterz.Draw(gameTime, spriteBatch);

             // The player is drawn after the letters, so the player appears over any letter it
             // overlaps.
             Player.Draw(gameTime, spriteBatch);

             // Enemies come after the player and appear on top of it.
             foreach (EnemyGameTwo enemy in enemies)
                enemy.Draw(gameTime, spriteBatch);
                
             // Grass is drawn last in the world pass and covers everything drawn before it.
             foreach (AnimatedTileGameTwo grass in animatedTiles)
                grass.Draw(gameTime, spriteBatch);

             // Closes the world batch before the third pass so the foreground is not affected by
             // the camera matrix.
             spriteBatch.End();
             spriteBatch.Begin();

             // Starts after EntityLayer. With eight layers, index 8 equals layers.Length and the
             // loop body does not run.
             for (int i = EntityLayer + 1; i < layers.Length; ++i)
                layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

             spriteBatch.End();
         }
        
        /// <summary>
        /// Iterates over every tile in the structure file and calls their
        /// respective Draw method.
        /// </summary>
        private void DrawTiles(SpriteBatch spriteBatch)
        {
            // Calculate the visible range of tiles.
            int left = (int)Math.Floor(cameraPositionX / TileGameTwo.Width);
            // Adds a full screen of columns to the left index. For example, with 64-pixel tiles,
            // camera x = 130 and a 1280-wide viewport: left = floor(2.03) = 2 and right = 2 + 20 =
            // 22. The extra column covers the partly visible tile at the right edge.
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / TileGameTwo.Width;
            // Clamping to the last column keeps the loop inside the grid when the camera sits near
            // the right end. The left index cannot go negative because ScrollCamera clamps the
            // camera at 0.
            right = Math.Min(right, Width - 1);

            // Same calculation vertically, from the camera's y offset.
            int top = (int)Math.Floor(cameraPositionY / TileGameTwo.Height);
            // Integer division. A 720-high viewport with 64-pixel tiles adds 11 rows.
            int bottom = top + spriteBatch.GraphicsDevice.Viewport.Height / TileGameTwo.Height;
            bottom = Math.Min(bottom, Height - 1);

            // For each tile position
            for (int y = top; y <= bottom; ++y)
            {
                // Both bounds are inclusive because they were clamped to the last valid index.
                for (int x = left; x <= right; ++x)
                {
                    // If there is a visible tile in that position
                    Texture2D texture = tiles[x, y].Texture;
                    // Empty cells (blank, start, enemy, grass, egg and letter cells) have null
                    // textures and are skipped.
                    if (texture != null)
                    {
                        // Draw it in screen space.
                        Vector2 position = new Vector2(x, y) * TileGameTwo.Size;
                        // The position is in world pixels, the tile index times TileGameTwo.Size.
                        // The batch's camera transform maps it to the screen.
                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }
        
        /// <summary>
        /// Scroll the camera
        /// </summary>
        private void ScrollCamera(Viewport viewport)
        {
        // Calculate the edges of the screen.
        #region DEADZONE
        float marginSizeX = viewport.Width * 0.35f;
        // Horizontal dead zone: 35% of the width is reserved on each side, leaving the middle 30%
        // free. With 1280 wide and the camera at 0, the player can move between 448 and 832
        // without scrolling.
        float marginLeft = cameraPositionX + marginSizeX;
        // Right edge of the dead zone in world pixels, measured from the camera's right side.
        float marginRight = (cameraPositionX + viewport.Width) - marginSizeX;
            
            
        // The vertical margins are uneven: the top bound sits 30% down the screen and the bottom
        // bound 10% up from the bottom. With 720 high and the camera at 0, these are 216 and 648.
        float marginSizeY = viewport.Height * 0.10f;
        // Top bound of the vertical dead zone, 30% of the height below the camera's top edge.
        float marginTop = cameraPositionY + viewport.Height * 0.30f;
        // Bottom bound, 10% of the height above the camera's bottom edge.
        float marginBottom = (cameraPositionY + viewport.Height) - marginSizeY;

        #endregion
        // Calculate how far to scroll when the player is near the edges of the screen.
        #region MOVE CAMERA
        float cameraMovementX = 0.0f;
        // Moves the camera just enough to put the player back on the dead-zone edge. A player at x
        // = 900 with the right bound at 832 scrolls by 68.
        if (Player.Position.X < marginLeft)
            cameraMovementX = Player.Position.X - marginLeft;
        else if (Player.Position.X > marginRight)
            cameraMovementX = Player.Position.X - marginRight;

        // Negative when the player is above the top bound, positive below the bottom bound, and
        // zero inside the dead zone.
        float cameraMovementY = 0.0f;
        // Uses the player's Position, the same point the horizontal test uses.
        if (Player.Position.Y < marginTop)
            cameraMovementY = Player.Position.Y - marginTop;
        else if (Player.Position.Y > marginBottom)
            cameraMovementY = Player.Position.Y - marginBottom;

        #endregion
     
        
        // Update the cameras position.
        #region GET THE CAMERA OFFSET
        float maxCameraPositionX = TileGameTwo.Width * Width - viewport.Width;
        // The clamp keeps the view inside the level. For example, 100 tiles of 64 pixels on a
        // 1280-pixel viewport gives a maximum of 5120. If the level is narrower than the screen,
        // the result is 0.
        cameraPositionX = MathHelper.Clamp(cameraPositionX + cameraMovementX, 0.0f, maxCameraPositionX);
        
        // Largest vertical offset that keeps the bottom of the grid on screen. If the level is
        // shorter than the viewport, this is negative and the clamp yields 0.
        float maxCameraPositionY = TileGameTwo.Height * Height - viewport.Height;
        // The clamp keeps the view inside the level vertically, matching the horizontal clamp
        // above.
        cameraPositionY = MathHelper.Clamp(cameraPositionY + cameraMovementY, 0.0f, maxCameraPositionY);

        #endregion 
        }

        #endregion
    }
}
