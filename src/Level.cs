/*
 * Builds one playable level from a text grid and then runs and draws it each frame. The
 * constructor reads the file, turns each character into a Tile, and may also create the player,
 * the exit point, a letter, an enemy or a grass object at that cell before loading eight
 * background layers. Update drains a countdown, moves the player, and lets letters be taken only
 * in alphabetical order through the shared letterCount. It also tracks enemy contact and falls off
 * the map, and finishes the level at the exit once the rules allow it. The leftMotor and
 * rightMotor flags are raised by enemy contact and by letter pickups, and Draw moves the camera
 * toward the player before drawing back layers, tiles, objects and front layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace Flash_Cards
{
    class Level : IDisposable
    {
        //INITIALIZE VARIABLES
        private int letterCount = 0;
        /// <summary>
        /// Raised on the first contact with an enemy and cleared by UpdateEnemies after 3 seconds
        /// clear of every enemy, or when the exit is touched. The public field and the LeftMotor
        /// property read and write the same value.
        /// </summary>
        public bool leftMotor = false;
        /// <summary>
        /// Raised on every letter pickup. Update clears it again once vibTimer has gathered 250 ms,
        /// and touching the exit also clears it.
        /// </summary>
        public bool rightMotor = false;
        /// <summary>
        /// One list per letter class, filled by the matching LoadLetter?Tile method. A collected
        /// letter is removed from its list, so each list holds only letters still on the map, and
        /// only these get updated and drawn.
        /// </summary>
        private List<LetterA> letteras = new List<LetterA>();
        private List<LetterB> letterbs = new List<LetterB>();
        private List<LetterC> lettercs = new List<LetterC>();
        private List<LetterD> letterds = new List<LetterD>();
        private List<LetterE> letteres = new List<LetterE>();
        private List<LetterF> letterfs = new List<LetterF>();
        private List<LetterG> lettergs = new List<LetterG>();
        private List<LetterH> letterhs = new List<LetterH>();
        private List<LetterI> letteris = new List<LetterI>();
        private List<LetterJ> letterjs = new List<LetterJ>();
        private List<LetterK> letterks = new List<LetterK>();
        private List<LetterL> letterls = new List<LetterL>();
        private List<LetterM> letterms = new List<LetterM>();
        private List<LetterN> letterns = new List<LetterN>();
        private List<LetterO> letteros = new List<LetterO>();
        private List<LetterP> letterps = new List<LetterP>();
        private List<LetterQ> letterqs = new List<LetterQ>();
        private List<LetterR> letterrs = new List<LetterR>();
        private List<LetterS> letterss = new List<LetterS>();
        private List<LetterT> letterts = new List<LetterT>();
        private List<LetterU> letterus = new List<LetterU>();
        private List<LetterV> lettervs = new List<LetterV>();
        private List<LetterW> letterws = new List<LetterW>();
        private List<LetterX> letterxs = new List<LetterX>();
        private List<LetterY> letterys = new List<LetterY>();
        private List<LetterZ> letterzs = new List<LetterZ>();
        /// <summary>
        /// Filled by LoadEnemyTile for each 'A' to 'D' cell, then updated and drawn every frame.
        /// </summary>
        private List<Enemy> enemies = new List<Enemy>();
        /// <summary>
        /// Grass objects created from '~' and ':' cells, placed at the bottom center of their cell.
        /// </summary>
        private List<AnimatedTile> animatedTiles = new List<AnimatedTile>();

        /// <summary>
        /// Index of the last background layer drawn behind the world. Layers 0 to EntityLayer go in
        /// the first pass of Draw, and any layer with a higher index goes in the last pass, in
        /// front of everything.
        /// </summary>
        private const int EntityLayer = 7;
        /// <summary>
        /// Sentinel for "no exit yet". Tile centers from GetBounds are never negative, so (-1, -1)
        /// can't clash with a real exit.
        /// </summary>
        private static readonly Point InvalidPosition = new Point(-1, -1);
        private const int PointsPerSecond = 5;

        /// <summary>
        /// Pixel center of the exit tile. The exit counts as touched when the player's bounding
        /// rectangle contains this single point.
        /// </summary>
        private Point exit = InvalidPosition;
        /// <summary>
        /// Fixed seed 0, so loading the same file gives the same choice of block variations every
        /// time.
        /// </summary>
        private Random random = new Random(0);

        /// <summary>
        /// Indexed [x, y], column first, so GetLength(0) is the width in tiles and GetLength(1) the
        /// height.
        /// </summary>
        Tile[,] tiles;
        Layer[] layers;

        /// <summary>
        /// Milliseconds that rightMotor has been on. It returns to zero only when it reaches 250,
        /// so time gathered before rightMotor is cleared elsewhere carries over into the next
        /// pulse.
        /// </summary>
        float vibTimer;
        /// <summary>
        /// Seconds spent clear of all enemies since the last fresh touch, built up in shares inside
        /// UpdateEnemies.
        /// </summary>
        float boundCounter;
        /// <summary>
        /// Latch that is true from a fresh enemy touch until boundCounter reaches 3. While it is
        /// set, further touches don't restart the counter.
        /// </summary>
        bool touchEnemy;

        Player player;
        /// <summary>
        /// Bottom center of the '1' cell, used by LoadStartTile and again by StartNewLife to
        /// respawn the player.
        /// </summary>
        Vector2 start;
        /// <summary>
        /// World pixel shown at the left edge of the screen. ScrollCamera keeps it between 0 and
        /// the level width minus the viewport width.
        /// </summary>
        float cameraPositionX;
        float cameraPositionY;
        /// <summary>
        /// Set only by OnExitReached. Once it is true, Update stops gameplay and drains the timer.
        /// </summary>
        bool reachedExit;
        /// <summary>
        /// Starts at 3.5 minutes (210 s) and is clamped back to zero at the end of each Update.
        /// </summary>
        TimeSpan timeRemaining;
        /// <summary>
        /// The level's own ContentManager. Every texture this level loads comes through it, so
        /// Dispose can release them together.
        /// </summary>
        ContentManager content;

        public Player Player
        {
            get { return player; }
        }

        public bool LeftMotor
        {
            // Reads the same public field that UpdateEnemies and Update write, so a value set here
            // can be overwritten on the next frame.
            get { return leftMotor; }
            set { leftMotor = value; }
        }

        public bool RightMotor
        {
            // Setting this to true starts a pulse that Update ends after 250 ms of accumulated
            // game time.
            get { return rightMotor; }
            set { rightMotor = value; }
        }

        public bool ReachedExit
        {
            // Callers can poll this after each Update to learn whether the level was finished, as
            // opposed to merely touched.
            get { return reachedExit; }
        }

        public TimeSpan TimeRemaining
        {
            // Never negative after an Update call, because Update clamps it at zero.
            get { return timeRemaining; }
        }

        public ContentManager Content
        {
            get { return content; }
        }

        /////////////////////////////////////////////////////
        //LEVEL CONSTRUCTOR

        public Level(IServiceProvider serviceProvider, String path)
        {
            // Created before LoadTiles, because tile textures are loaded through Content while the
            // grid is parsed.
            this.content = new ContentManager(serviceProvider, "Content");
            // 3.5 minutes gives a 210-second budget. Update subtracts real frame time during play
            // and a sped-up amount after the exit.
            this.timeRemaining = TimeSpan.FromMinutes(3.5);

            // Throws if the file has ragged lines, an unknown character, zero or two start points,
            // or zero or two exits. The layers below are then never created.
            LoadTiles(path);


            // Eight layers with EntityLayer at 7 means all of them are drawn in the first pass,
            // behind the tiles and objects.
            layers = new Layer[8];
            // Each asset path is relative to the "Content" root given above. The float is passed
            // on to Layer unchanged.
            layers[0] = new Layer(Content, "Images//Backgrounds//horizonBackground0", 0.5f);
            layers[1] = new Layer(Content, "Images//Backgrounds//cloudsFore0", 0.4f);
            layers[2] = new Layer(Content, "Images//Backgrounds//cloudsBack0", 0.5f);
            layers[3] = new Layer(Content, "Images//Backgrounds//waterBack0", 0.8f);
            layers[4] = new Layer(Content, "Images//Backgrounds//waterMid0", 0.6f);
            layers[5] = new Layer(Content, "Images//Backgrounds//waterFront0", 0.7f);
            layers[6] = new Layer(Content, "Images//Backgrounds//sandBackground1", 0.7f);
            layers[7] = new Layer(Content, "Images//Backgrounds//sandBackground0", 1.0f);
        }

        /////////////////////////////////////////////////////
        //TILE LOADERS
        private void LoadTiles(String path)
        {
            // The first line sets the width that every later line must match.
            int width;
            List<String> lines = new List<String>();
            using (StreamReader reader = new StreamReader(path))
            {
                String line = reader.ReadLine();
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    if (line.Length != width)
                        throw new Exception(String.Format("The length of line {0} is different from the other lines, you better fix it.", lines.Count));
                    line = reader.ReadLine();
                }
            }

            // Width and Height are read from this array, so the array must exist before the loops
            // below use them as bounds.
            tiles = new Tile[width, lines.Count];
            for (int y = 0; y < Height; ++y)
                for (int x = 0; x < Width; ++x)
                {
                    // Text is row-major (line y, character x) but is stored into tiles[x, y],
                    // column first.
                    char tileType = lines[y][x];
                    tiles[x, y] = LoadTile(tileType, x, y);
                }

            // Player is set only by LoadStartTile, so a null here means the grid had no '1'.
            if (Player == null)
                throw new NotSupportedException("A level must have a starting point.");
            // exit leaves the sentinel only in LoadExitTile, so this catches a grid without 'X'.
            if (exit == InvalidPosition)
                throw new NotSupportedException("A level must have an exit.");
        }

        private Tile LoadTile(char tileType, int x, int y)
        {
            // Each character yields exactly one Tile. Object characters also create an object as a
            // side effect and leave a passable, texture-less tile in the grid.
            switch (tileType)
            {
                // Blank space
                case '.':
                    // A null texture makes DrawTiles skip the cell, and Passable lets the player
                    // move through it.
                    return new Tile(null, TileCollision.Passable);

                // Platform block
                case '-':
                    // Loads "Images//Tiles/Platform" and makes the cell solid.
                    return LoadTile("Platform", TileCollision.Impassable);

                // Invisible block
                case '$':
                    // The texture is still loaded and drawn, and only the name marks the block as
                    // invisible. The cell blocks movement like '#'.
                    return LoadTile("BlockInvis", TileCollision.Impassable);
                // Block
                case '#':
                    // One of seven solid textures, BlockA0 to BlockA6, is chosen at random for
                    // each '#'.
                    return LoadVarietyTile("BlockA", 7, TileCollision.Impassable);

                // Player 1 start point
                case '1':
                    // Only one '1' is allowed; a second one throws from LoadStartTile.
                    return LoadStartTile(x, y);
                case 'X':
                    // Only one 'X' is allowed; it is the only object tile that keeps a visible
                    // texture.
                    return LoadExitTile(x, y);
                case 'a':
                    // Lowercase a to z each place one letter object of the matching class at the
                    // cell's center. The level can only be finished outside trial mode if all 26
                    // appear.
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
                // Monster types
                case 'A':
                    // Uppercase A to D choose the enemy's sprite set by name. Enemies stand at the
                    // cell's bottom center.
                    return LoadEnemyTile(x, y, "MonsterA");
                case 'B':
                    return LoadEnemyTile(x, y, "MonsterB");
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterC");
                case 'D':
                    return LoadEnemyTile(x, y, "MonsterD");

                // Tiles
                case '^':
                    // A second solid block family, also with seven random variations.
                    return LoadVarietyTile("SeaBlockB", 7, TileCollision.Impassable);
                case '~':
                    // '~' and ':' both create animated grass and differ only in the sprite set
                    // name.
                    return LoadGrassTile(x, y, "GrassA");
                case ':':
                    return LoadGrassTile(x, y, "GrassB");
                default:
                    // Any other character, including a space or a capital beyond D, stops loading
                    // and reports the character and its x, y cell.
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }
        /// <summary>
        /// Builds the asset path from a fixed folder plus the name. For example, "Platform" becomes
        /// "Images//Tiles/Platform".
        /// </summary>
        private Tile LoadTile(string name, TileCollision collision)
        {
            return new Tile(Content.Load<Texture2D>("Images//Tiles/" + name), collision);
        }
        private Tile LoadVarietyTile(string baseName, int variationCount, TileCollision collision)
        {
            int randTile;
            // Next(variationCount) returns 0 up to variationCount - 1. With 7 and a draw of 4,
            // "BlockA" becomes "BlockA4". Because the seed is fixed, the same map always gets the
            // same sequence.
            randTile = random.Next(variationCount);
            return LoadTile(baseName + randTile, collision);
        }
        private Tile LoadStartTile(int x, int y)
        {
            // Player is still null on the first '1', so a non-null value means a second start
            // point.
            if (Player != null)
                throw new NotSupportedException("A level may only have one starting point.");

            // The start is the bottom center of the cell's pixel rectangle from GetBounds.
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            // The Player is created during parsing, so it exists before the grid is complete, and
            // it is given this Level.
            player = new Player(this, start);

            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadExitTile(int x, int y)
        {
            // Any value other than the sentinel means an exit was already read.
            if (exit != InvalidPosition)
                throw new NotSupportedException("A level may only have one exit.");

            // Rectangle.Center of the cell. For cell (x, y) this is the cell's top-left corner
            // plus half a tile in each direction, in integer pixels.
            exit = GetBounds(x, y).Center;
            return LoadTile("Exit", TileCollision.Passable);
        }

        private Tile LoadEnemyTile(int x, int y, string spriteSet)
        {
            // Enemies, like the player, are placed by the bottom center of their cell.
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            enemies.Add(new Enemy(this, position, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadGrassTile(int x, int y, string spriteSet)
        {
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            // The grass object takes over the drawing, so the grid cell itself stays empty.
            animatedTiles.Add(new AnimatedTile(this, position, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadLetterATile(int x, int y)
        {
            // Letters, unlike enemies and grass, are placed at the center of the cell.
            Point center = GetBounds(x, y).Center;
            // The integer Point center is converted to a Vector2 for the letter's constructor.
            letteras.Add(new LetterA(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadLetterBTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            // Same as for A: B is placed at the cell's center and can only be collected once
            // letterCount is 1.
            letterbs.Add(new LetterB(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterCTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            lettercs.Add(new LetterC(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterDTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterds.Add(new LetterD(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterETile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letteres.Add(new LetterE(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterFTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterfs.Add(new LetterF(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterGTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            lettergs.Add(new LetterG(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterHTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterhs.Add(new LetterH(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterITile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letteris.Add(new LetterI(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterJTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterjs.Add(new LetterJ(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterKTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterks.Add(new LetterK(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterLTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterls.Add(new LetterL(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterMTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterms.Add(new LetterM(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterNTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterns.Add(new LetterN(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterOTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letteros.Add(new LetterO(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterPTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterps.Add(new LetterP(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterQTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterqs.Add(new LetterQ(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterRTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterrs.Add(new LetterR(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterSTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterss.Add(new LetterS(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterTTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterts.Add(new LetterT(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterUTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterus.Add(new LetterU(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterVTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            lettervs.Add(new LetterV(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterWTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterws.Add(new LetterW(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterXTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterxs.Add(new LetterX(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterYTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            letterys.Add(new LetterY(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterZTile(int x, int y)
        {
            Point center = GetBounds(x, y).Center;
            // Z is placed the same way, and collecting it is the step that lets letterCount pass
            // 25.
            letterzs.Add(new LetterZ(this, new Vector2(center.X, center.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        ////////////////////////////////////////////////////////////
        public void Dispose()
        {
            // Releases every asset loaded through this level's ContentManager, including the
            // textures held by tiles and layers. Don't draw the level afterwards.
            Content.Unload();
        }

        ////////////////////////////////////////////////////////////
        //COLLISION CHECKS
        public TileCollision GetCollision(int x, int y)
        {
            // Columns outside the grid count as solid walls, so the player can't walk off the left
            // or right side.
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;

            // Rows above or below the grid are passable. The player can jump above the top and
            // fall out of the bottom, and Update treats the fall as a death. For example,
            // GetCollision(-1, 0) is Impassable but GetCollision(0, Height) is Passable.
            if (y < 0 || y >= Height)
                return TileCollision.Passable;

            // Callers must keep x and y inside the grid here; the two checks above handle cells
            // outside it.
            return tiles[x, y].Collision;
        }

        public Rectangle GetBounds(int x, int y)
        {
            // Converts a cell to its pixel rectangle. Cell (3, 2) starts at (3 * Tile.Width, 2 *
            // Tile.Height) and is one tile in size.
            return new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
        }
        public int Width
        {
            // Tiles wide; every row has this count because LoadTiles rejects ragged lines.
            get { return tiles.GetLength(0); }
        }
        public int Height
        {
            // Tiles high, which is the number of lines in the level file.
            get { return tiles.GetLength(1); }
        }
        /// <summary>
        /// Runs exactly one of three branches each frame: physics only, the countdown drain after
        /// the exit, or normal play. The timer clamp and the rightMotor timing that follow run in
        /// all three.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            int seconds;

            // Once the player is dead or time is up, only physics run. Letters, monsters, the exit
            // check and the countdown all stop, and only the player's own drift goes on.
            if (!Player.IsAlive || TimeRemaining == TimeSpan.Zero)
            {
                Player.ApplyPhysics(gameTime);
            }
            else if (ReachedExit)
            {
                // Drains the timer 200 times faster than real time. At 60 frames per second,
                // 0.0167 s × 200 ≈ 3.33, which rounds to 3 seconds removed per frame, so 210 s
                // empty in about 70 frames.
                seconds = (int)Math.Round(gameTime.ElapsedGameTime.TotalSeconds * 200);

                // Caps the last step at the whole seconds still left. With 2.4 s left, the ceiling
                // is 3, so 3 s are removed and the clamp below turns -0.6 s into zero.
                seconds = Math.Min(seconds, (int)Math.Ceiling(TimeRemaining.TotalSeconds));
                timeRemaining -= TimeSpan.FromSeconds(seconds);
            }
            else
            {
                // Real frame time is removed first, so a frame that pushes the timer below zero is
                // still played, and then the clamp applies.
                timeRemaining -= gameTime.ElapsedGameTime;
                // The player moves before any collision check, so letters, the fall test, enemies
                // and the exit all use this frame's position.
                Player.Update(gameTime, false, false);

                //CHECK COLLISIONS AND DO SOMETHING
                //CHECK COLLISION FOR LETTER A
                UpdateLetterA(gameTime);
                // Letters are checked in alphabetical order within one frame. A player touching
                // both A and B with letterCount 0 takes A, which raises the count to 1, and then
                // takes B in the same frame.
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

                // Once the player's top edge is at or below the grid's bottom edge in pixels, the
                // player has fallen out. The null argument means no enemy caused the death.
                if (Player.BoundingRectangle.Top >= Height * Tile.Height)
                    OnPlayerKilled(null);

                // Enemies update after the letters and the fall test. UpdateEnemies itself doesn't
                // call OnPlayerKilled, and only sets the contact latch and leftMotor.
                UpdateEnemies(gameTime);

                // The exit is tested only while the player is alive, so a fall detected above in
                // the same frame can't also count as reaching it.
                if (Player.IsAlive && Player.BoundingRectangle.Contains(exit))
                {
                    OnExitReached();
                    // Both flags drop as soon as the exit is touched, whether or not OnExitReached
                    // accepts the finish. If it doesn't, this repeats each frame the player stands
                    // there.
                    rightMotor = false;
                    leftMotor = false;
                }
            }

            // Both timer branches can subtract past zero, so this keeps TimeRemaining at zero or
            // above. Reaching zero switches the next frames to physics only.
            if (timeRemaining < TimeSpan.Zero)
                timeRemaining = TimeSpan.Zero;

            // Only the letter pulse is timed here. leftMotor has no timer and is handled by
            // UpdateEnemies and the exit.
            if (rightMotor == true)
            {
                vibTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                // After 250 ms of accumulated frame time the pulse ends. Repeated pickups while it
                // is on don't restart the count.
                if (vibTimer >= 250)
                {
                    rightMotor = false;
                    vibTimer = 0;
                }

            }

        }
        ///////////////////////////////////////////
        //COLLISION UPDATES

        private void UpdateLetterA(GameTime gameTime)
        {
            // Walks the list by index because an element may be removed during the walk.
            for (int i = 0; i < letteras.Count; ++i)
            {
                LetterA lettera = letteras[i];

                // Every remaining letter is updated each frame, even when it is out of turn and
                // can't be collected yet.
                lettera.Update(gameTime);
                // Overlap alone isn't enough. A can only be taken while letterCount is 0, so
                // touching it later does nothing, and a second 'a' on the map can never be
                // collected.
                if (lettera.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 0)
                {
                    // Removing at i and then decreasing i makes the ++i of the loop land on the
                    // element that moved into slot i, so no letter is skipped.
                    letteras.RemoveAt(i--);
                    // The letter is already out of the list when its OnCollected runs, so it is no
                    // longer drawn or updated afterwards.
                    OnLetterACollected(lettera, Player);
                    // Raising the count here is what makes B collectable, even later in this same
                    // frame.
                    letterCount++;
                    // Each pickup starts or extends the rightMotor pulse that Update times out.
                    rightMotor = true;
                }
            }
        }
        private void UpdateLetterB(GameTime gameTime)
        {
            for (int i = 0; i < letterbs.Count; ++i)
            {
                LetterB letterb = letterbs[i];

                letterb.Update(gameTime);
                // Needs letterCount 1, so B is reachable only after A. If the map has no 'a', B
                // and every later letter stay out of reach.
                if (letterb.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 1)
                {
                    letterbs.RemoveAt(i--);
                    OnLetterBCollected(letterb, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }
        private void UpdateLetterC(GameTime gameTime)
        {
            for (int i = 0; i < lettercs.Count; ++i)
            {
                LetterC letterc = lettercs[i];

                letterc.Update(gameTime);
                // Needs letterCount 2. Each UpdateLetter method tests its own letter's index,
                // which keeps the order strictly alphabetical.
                if (letterc.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 2)
                {
                    lettercs.RemoveAt(i--);
                    OnLetterCCollected(letterc, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }
        private void UpdateLetterD(GameTime gameTime)
        {
            for (int i = 0; i < letterds.Count; ++i)
            {
                LetterD letterd = letterds[i];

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
        private void UpdateLetterE(GameTime gameTime)
        {
            for (int i = 0; i < letteres.Count; ++i)
            {
                LetterE lettere = letteres[i];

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
        private void UpdateLetterF(GameTime gameTime)
        {
            for (int i = 0; i < letterfs.Count; ++i)
            {
                LetterF letterf = letterfs[i];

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
        private void UpdateLetterG(GameTime gameTime)
        {
            for (int i = 0; i < lettergs.Count; ++i)
            {
                LetterG letterg = lettergs[i];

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
        private void UpdateLetterH(GameTime gameTime)
        {
            for (int i = 0; i < letterhs.Count; ++i)
            {
                LetterH letterh = letterhs[i];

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
                LetterI letteri = letteris[i];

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
        private void UpdateLetterJ(GameTime gameTime)
        {
            for (int i = 0; i < letterjs.Count; ++i)
            {
                LetterJ letterj = letterjs[i];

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
        private void UpdateLetterK(GameTime gameTime)
        {
            for (int i = 0; i < letterks.Count; ++i)
            {
                LetterK letterk = letterks[i];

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
        private void UpdateLetterL(GameTime gameTime)
        {
            for (int i = 0; i < letterls.Count; ++i)
            {
                LetterL letterl = letterls[i];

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
        private void UpdateLetterM(GameTime gameTime)
        {
            for (int i = 0; i < letterms.Count; ++i)
            {
                LetterM letterm = letterms[i];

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
        private void UpdateLetterN(GameTime gameTime)
        {
            for (int i = 0; i < letterns.Count; ++i)
            {
                LetterN lettern = letterns[i];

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
        private void UpdateLetterO(GameTime gameTime)
        {
            for (int i = 0; i < letteros.Count; ++i)
            {
                LetterO lettero = letteros[i];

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
        private void UpdateLetterP(GameTime gameTime)
        {
            for (int i = 0; i < letterps.Count; ++i)
            {
                LetterP letterp = letterps[i];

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
        private void UpdateLetterQ(GameTime gameTime)
        {
            for (int i = 0; i < letterqs.Count; ++i)
            {
                LetterQ letterq = letterqs[i];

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
        private void UpdateLetterR(GameTime gameTime)
        {
            for (int i = 0; i < letterrs.Count; ++i)
            {
                LetterR letterr = letterrs[i];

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
        private void UpdateLetterS(GameTime gameTime)
        {
            for (int i = 0; i < letterss.Count; ++i)
            {
                LetterS letters = letterss[i];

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
        private void UpdateLetterT(GameTime gameTime)
        {
            for (int i = 0; i < letterts.Count; ++i)
            {
                LetterT lettert = letterts[i];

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
        private void UpdateLetterU(GameTime gameTime)
        {
            for (int i = 0; i < letterus.Count; ++i)
            {
                LetterU letteru = letterus[i];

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
        private void UpdateLetterV(GameTime gameTime)
        {
            for (int i = 0; i < lettervs.Count; ++i)
            {
                LetterV letterv = lettervs[i];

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
        private void UpdateLetterW(GameTime gameTime)
        {
            for (int i = 0; i < letterws.Count; ++i)
            {
                LetterW letterw = letterws[i];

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
        private void UpdateLetterX(GameTime gameTime)
        {
            for (int i = 0; i < letterxs.Count; ++i)
            {
                LetterX letterx = letterxs[i];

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
        private void UpdateLetterY(GameTime gameTime)
        {
            for (int i = 0; i < letterys.Count; ++i)
            {
                LetterY lettery = letterys[i];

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
        private void UpdateLetterZ(GameTime gameTime)
        {
            for (int i = 0; i < letterzs.Count; ++i)
            {
                LetterZ letterz = letterzs[i];

                letterz.Update(gameTime);
                // The last link of the chain: Z needs letterCount 25 and raises it to 26, the
                // value OnExitReached checks outside trial mode.
                if (letterz.BoundingCircle.Intersects(Player.BoundingRectangle) && letterCount == 25)
                {
                    letterzs.RemoveAt(i--);
                    OnLetterZCollected(letterz, Player);
                    letterCount++;
                    rightMotor = true;
                }
            }
        }
        ////////////////////////////////////////////////////
        //ENEMIES UPDATE
        private void UpdateEnemies(GameTime gameTime)
        {
            // With no enemies the loop body never runs, so the division by enemies.Count below is
            // never reached with zero.
            foreach (Enemy enemy in enemies)
            {
                enemy.Update(gameTime);

                // Touch Enemy
                if (enemy.BoundingRectangle.Intersects(Player.BoundingRectangle))
                {
                    // Only a fresh touch, when the latch is clear, raises leftMotor and restarts
                    // the counter. Staying in contact changes nothing further.
                    if (!touchEnemy)
                    {
                        touchEnemy = true;
                        leftMotor = true;
                        // Restarting the counter means the 3-second clear period is measured from
                        // the last fresh touch.
                        boundCounter = 0;

                    }
                }
                else
                {
                    // Every enemy is checked against the player, so the counter grows only in
                    // frames where no enemy at all overlaps the player.
                    if (enemies.TrueForAll(e => !e.BoundingRectangle.Intersects(Player.BoundingRectangle)))
                    {
                        // While no monster overlaps the player, each adds its share of the frame
                        // time, so the hold ends after 3 s clear of them all. The counter is reset
                        // only on a fresh touch, when touchEnemy was false.
                        boundCounter += (float)gameTime.ElapsedGameTime.TotalSeconds / enemies.Count;
                        // Once 3 s are reached, the latch and leftMotor clear. The counter keeps
                        // growing until the next fresh touch resets it, so later clear frames
                        // simply write false again.
                        if (boundCounter >= 3)
                        {
                            touchEnemy = false;
                            leftMotor = false;
                        }
                       

                    }
                }
            }
        }

        ////////////////////////////////////////////////
        //GRASS UPDATE
        private void UpdateGrassTile (GameTime gameTime)
        {
            // Advances every grass object by one frame with the given game time.
            foreach (AnimatedTile animatedtile in animatedTiles)
            {
                animatedtile.Update(gameTime);
            }
        }

        //////////////////////////////////////////////////
        //LETTER COLLECTION EVENT
        private void OnLetterACollected(LetterA lettera, Player collectedBy)
        {
            // Each OnLetter?Collected method passes the collecting player to the letter's own
            // OnCollected, and the same applies to B through Z below.
            lettera.OnCollected(collectedBy);
        }
        private void OnLetterBCollected(LetterB letterb, Player collectedBy)
        {
            letterb.OnCollected(collectedBy);
        }
        private void OnLetterCCollected(LetterC letterc, Player collectedBy)
        {
            letterc.OnCollected(collectedBy);
        }
        private void OnLetterDCollected(LetterD letterd, Player collectedBy)
        {
            letterd.OnCollected(collectedBy);
        }
        private void OnLetterECollected(LetterE lettere, Player collectedBy)
        {
            lettere.OnCollected(collectedBy);
        }
        private void OnLetterFCollected(LetterF letterf, Player collectedBy)
        {
            letterf.OnCollected(collectedBy);
        }
        private void OnLetterGCollected(LetterG letterg, Player collectedBy)
        {
            letterg.OnCollected(collectedBy);
        }
        private void OnLetterHCollected(LetterH letterh, Player collectedBy)
        {
            letterh.OnCollected(collectedBy);
        }
        private void OnLetterICollected(LetterI letteri, Player collectedBy)
        {
            letteri.OnCollected(collectedBy);
        }
        private void OnLetterJCollected(LetterJ letterj, Player collectedBy)
        {
            letterj.OnCollected(collectedBy);
        }
        private void OnLetterKCollected(LetterK letterk, Player collectedBy)
        {
            letterk.OnCollected(collectedBy);
        }
        private void OnLetterLCollected(LetterL letterl, Player collectedBy)
        {
            letterl.OnCollected(collectedBy);
        }
        private void OnLetterMCollected(LetterM letterm, Player collectedBy)
        {
            letterm.OnCollected(collectedBy);
        }
        private void OnLetterNCollected(LetterN lettern, Player collectedBy)
        {
            lettern.OnCollected(collectedBy);
        }
        private void OnLetterOCollected(LetterO lettero, Player collectedBy)
        {
            lettero.OnCollected(collectedBy);
        }
        private void OnLetterPCollected(LetterP letterp, Player collectedBy)
        {
            letterp.OnCollected(collectedBy);
        }
        private void OnLetterQCollected(LetterQ letterq, Player collectedBy)
        {
            letterq.OnCollected(collectedBy);
        }
        private void OnLetterRCollected(LetterR letterr, Player collectedBy)
        {
            letterr.OnCollected(collectedBy);
        }
        private void OnLetterSCollected(LetterS letters, Player collectedBy)
        {
            letters.OnCollected(collectedBy);
        }
        private void OnLetterTCollected(LetterT lettert, Player collectedBy)
        {
            lettert.OnCollected(collectedBy);
        }
        private void OnLetterUCollected(LetterU letteru, Player collectedBy)
        {
            letteru.OnCollected(collectedBy);
        }
        private void OnLetterVCollected(LetterV letterv, Player collectedBy)
        {
            letterv.OnCollected(collectedBy);
        }
        private void OnLetterWCollected(LetterW letterw, Player collectedBy)
        {
            letterw.OnCollected(collectedBy);
        }
        private void OnLetterXCollected(LetterX letterx, Player collectedBy)
        {
            letterx.OnCollected(collectedBy);
        }
        private void OnLetterYCollected(LetterY lettery, Player collectedBy)
        {
            lettery.OnCollected(collectedBy);
        }
        private void OnLetterZCollected(LetterZ letterz, Player collectedBy)
        {
            letterz.OnCollected(collectedBy);
        }


        ////////////////////////////////////////
        //PLAYER EVENT COLLECTION
        private void OnPlayerKilled(Enemy killedBy)
        {
            // Hands the death to the player. The fall check in Update passes null because no enemy
            // is involved.
            Player.OnKilled(killedBy);
        }

        private void OnExitReached()
        {
            // The player is told about the exit before the level decides whether the finish
            // counts. Outside trial mode with letters missing, this happens again every frame the
            // player stays on the exit.
            Player.OnReachedExit();
            // In trial mode the exit ends the level at once, no matter how many letters were
            // collected.
            if(Guide.IsTrialMode)
            {
                AudioManager.PlayCue("Intro_SFX_SplashScreen");
                reachedExit = true;
            }
            else
            {
                // Outside trial mode all 26 letters, A to Z in order, must be collected, which
                // means letterCount is 26. Otherwise reachedExit stays false and play goes on.
                if(letterCount > 25)
                {
                    AudioManager.PlayCue("Intro_SFX_SplashScreen");
                    reachedExit = true;
                }
            }
        }

        public void StartNewLife()
        {
            // Only the player is put back at the start. Collected letters, letterCount, the timer
            // and the enemy latch keep their values.
            Player.Reset(start);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // First pass without a camera transform: the background layers get the camera position
            // as arguments instead.
            spriteBatch.Begin();

            // Draws layers 0 to EntityLayer inclusive. These layers are drawn with the camera
            // position from the previous Draw, since ScrollCamera runs only after them.
            for (int i = 0; i <= EntityLayer; ++i)
                layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

            spriteBatch.End();

            // The camera is moved here in Draw rather than in Update, so it follows the player
            // once per drawn frame.
            ScrollCamera(spriteBatch.GraphicsDevice.Viewport);
            // Shifting the world by the negative camera position turns world pixels into screen
            // pixels. For example, a tile at x 900 with the camera at 800 appears at screen x 100.
            Matrix cameraTransform = Matrix.CreateTranslation(-cameraPositionX, -cameraPositionY, 0.0f);
            // Deferred sorting draws in call order, so anything drawn later in this pass covers
            // anything drawn earlier.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, cameraTransform);

            // Tiles go first, so letters, the player, enemies and grass all appear on top of the
            // blocks.
            DrawTiles(spriteBatch);

            //NEW DRAW
            foreach (LetterA lettera in letteras)
                lettera.Draw(gameTime, spriteBatch);
            foreach (LetterB letterb in letterbs)
                letterb.Draw(gameTime, spriteBatch);
            foreach (LetterC letterc in lettercs)
                letterc.Draw(gameTime, spriteBatch);
            foreach (LetterD letterd in letterds)
                letterd.Draw(gameTime, spriteBatch);
            foreach (LetterE lettere in letteres)
                lettere.Draw(gameTime, spriteBatch);
            foreach (LetterF letterf in letterfs)
                letterf.Draw(gameTime, spriteBatch);
            foreach (LetterG letterg in lettergs)
                letterg.Draw(gameTime, spriteBatch);
            foreach (LetterH letterh in letterhs)
                letterh.Draw(gameTime, spriteBatch);
            foreach (LetterI letteri in letteris)
                letteri.Draw(gameTime, spriteBatch);
            foreach (LetterJ letterj in letterjs)
                letterj.Draw(gameTime, spriteBatch);
            foreach (LetterK letterk in letterks)
                letterk.Draw(gameTime, spriteBatch);
            foreach (LetterL letterl in letterls)
                letterl.Draw(gameTime, spriteBatch);
            foreach (LetterM letterm in letterms)
                letterm.Draw(gameTime, spriteBatch);
            foreach (LetterN lettern in letterns)
                lettern.Draw(gameTime, spriteBatch);
            foreach (LetterO lettero in letteros)
                lettero.Draw(gameTime, spriteBatch);
            foreach (LetterP letterp in letterps)
                letterp.Draw(gameTime, spriteBatch);
            foreach (LetterQ letterq in letterqs)
                letterq.Draw(gameTime, spriteBatch);
            foreach (LetterR letterr in letterrs)
                letterr.Draw(gameTime, spriteBatch);
            foreach (LetterS letters in letterss)
                letters.Draw(gameTime, spriteBatch);
            foreach (LetterT lettert in letterts)
                lettert.Draw(gameTime, spriteBatch);
            foreach (LetterU letteru in letterus)
                letteru.Draw(gameTime, spriteBatch);
            foreach (LetterV letterv in lettervs)
                letterv.Draw(gameTime, spriteBatch);
            foreach (LetterW letterw in letterws)
                letterw.Draw(gameTime, spriteBatch);
            foreach (LetterX letterx in letterxs)
                letterx.Draw(gameTime, spriteBatch);
            foreach (LetterY lettery in letterys)
                lettery.Draw(gameTime, spriteBatch);
            foreach (LetterZ letterz in letterzs)
                letterz.Draw(gameTime, spriteBatch);

            // The player is drawn after every letter, so a letter never hides the player.
            Player.Draw(gameTime, spriteBatch);

            foreach (Enemy enemy in enemies)
                enemy.Draw(gameTime, spriteBatch);

            // Grass is drawn last in the world pass, so it covers the player and enemies where
            // they overlap.
            foreach (AnimatedTile animatedtile in animatedTiles)
                animatedtile.Draw(gameTime, spriteBatch);
            
            spriteBatch.End();

            // Third pass, again without the camera transform, for layers meant to sit in front of
            // the world.
            spriteBatch.Begin();

            // Starts after EntityLayer. With eight layers and EntityLayer 7 the range is empty.
            for (int i = (EntityLayer + 1); i < layers.Length; ++i)
                layers[i].Draw(spriteBatch, cameraPositionX, cameraPositionY);

            spriteBatch.End();
        }

        private void DrawTiles(SpriteBatch spriteBatch)
        {
            // First visible column. The camera is never below 0 after ScrollCamera, so this is at
            // least 0.
            int left = (int)Math.Floor(cameraPositionX / Tile.Width);
            // Adds the number of whole tiles across the viewport and includes the end column. For
            // example, with 40-pixel tiles, an 800-pixel viewport and the camera at 130, left is 3
            // and right is 23, which covers the part-tiles at both edges.
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / Tile.Width;
            // Keeps the last column inside the array when the view reaches the right edge of the
            // level.
            right = Math.Min(right, Width - 1);

            int top = (int)Math.Floor(cameraPositionY / Tile.Height);
            int bottom = top + (spriteBatch.GraphicsDevice.Viewport.Height / Tile.Height);
            // Same limit for rows, so a view reaching the bottom edge doesn't index past the last
            // row.
            bottom = Math.Min(bottom, Height - 1);

            // Both bounds are inclusive, which is why right and bottom were limited to Width - 1
            // and Height - 1.
            for (int y = top; y <= bottom; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    Texture2D texture = tiles[x, y].Texture;
                    if (texture != null)
                    {
                        // A tile's pixel position is its cell times the tile size, the same
                        // top-left corner GetBounds gives.
                        Vector2 position = new Vector2(x, y) * Tile.Size;
                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }
        /// <summary>
        /// Moves the camera only as far as needed to bring the player back inside a dead zone of
        /// the viewport, and then keeps the camera inside the level.
        /// </summary>
        private void ScrollCamera(Viewport viewport)
        {
            //defines the camera top, left, right, and bottom positions
            float marginTop = cameraPositionY + viewport.Height * 0.3f;
            // The dead zone starts 30% down from the top of the view and ends 10% above its
            // bottom, so the player can sit low on screen before the view scrolls down.
            float marginBottom = cameraPositionY + viewport.Height - viewport.Height * 0.1f;
            // 35% of the width is kept free on each side, which leaves the middle 30% as the
            // horizontal dead zone.
            float marginWidth = viewport.Width * 0.35f;
            float marginLeft = cameraPositionX + marginWidth;
            float marginRight = cameraPositionX + viewport.Width - marginWidth;

            // Zero unless the player is outside the dead zone. For example, with an 800-pixel view
            // and the camera at 0, marginRight is 520, so a player at x 600 gives a movement of
            // 80.
            float cameraMovementX = 0.0f;
            float cameraMovementY = 0.0f;

            //x-axis scroll
            if (Player.Position.X < marginLeft)
                cameraMovementX = Player.Position.X - marginLeft;
            else if (Player.Position.X > marginRight)
                cameraMovementX = Player.Position.X - marginRight;

            //y-axis scroll
            if (Player.Position.Y < marginTop)
                cameraMovementY = Player.Position.Y - marginTop;
            else if (Player.Position.Y > marginBottom)
                cameraMovementY = Player.Position.Y - marginBottom;


            //fixes camera and scroll limitations
            float maxCameraPositionX = Tile.Width * Width - viewport.Width;
            // Adds the movement and keeps the camera between 0 and the level's pixel width minus
            // the viewport width, so the view never shows past the left or right edge.
            cameraPositionX = MathHelper.Clamp(cameraPositionX + cameraMovementX, 0.0f, maxCameraPositionX);

            float maxCameraPositionY = Tile.Height * Height - viewport.Height;
            // The same limit vertically, so the view stops at the top and bottom of the grid, even
            // though the player can move beyond them.
            cameraPositionY = MathHelper.Clamp(cameraPositionY + cameraMovementY, 0.0f, maxCameraPositionY);
        }
    }
}
