#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace Flash_Cards
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MiniGameMainMenuScreen : MiniGameMenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MiniGameMainMenuScreen()
            : base("Flash Cards for Kids")
        {
            // Create our menu entries.
            MiniGameMenuEntry playGameMenuEntry = new MiniGameMenuEntry("Submarine ABCs");
            MiniGameMenuEntry playGameMenuEntryTwo = new MiniGameMenuEntry("Submarine Numbers");
            MiniGameMenuEntry playGameMenuEntryThree = new MiniGameMenuEntry("Space Colors");
            MiniGameMenuEntry playGameMenuEntryFour = new MiniGameMenuEntry("Space Shapes");
            MiniGameMenuEntry newsMenuEntry = new MiniGameMenuEntry("News");
            MiniGameMenuEntry exitMenuEntry = new MiniGameMenuEntry("Exit Mini Games");


            // Hook up menu event handlers.
            playGameMenuEntry.Selected += DemoGameSelected;
            playGameMenuEntryTwo.Selected += DemoGameSelectedTwo;
            playGameMenuEntryThree.Selected += GameSelectedThree;

            playGameMenuEntryFour.Selected += GameSelectedFour;
            newsMenuEntry.Selected += NewsGameSelected;
            exitMenuEntry.Selected += ExitGameSelected;

            // Adds the menuEntries to the Mini Game Menu.
            MiniGameMenuEntries.Add(playGameMenuEntry);
            // The add order fixes each entry's index. The base screen chooses preview cards by
            // index, so reordering these changes which card goes with which game.
            MiniGameMenuEntries.Add(playGameMenuEntryTwo);
            MiniGameMenuEntries.Add(playGameMenuEntryThree);

            MiniGameMenuEntries.Add(playGameMenuEntryFour);
            MiniGameMenuEntries.Add(newsMenuEntry);
            MiniGameMenuEntries.Add(exitMenuEntry);
        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the first mini game menu entry is selected.
        /// </summary>
        void DemoGameSelected(object sender, PlayerIndexEventArgs e)
        {
            // A new game instance is built on every selection, so no play state carries over
            // between visits.
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new PlatformerGame());
        }

        /// <summary>
        /// Event handler for when the second mini game menu entry is selected.
        /// </summary>
        void DemoGameSelectedTwo(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new PlatformerGameTwo());
        }

        /// <summary>
        /// Event handler for when the third mini game menu entry is selected.
        /// </summary>
        void GameSelectedThree(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new PlatformerGameThree());
        }


        /// <summary>
        /// Event handler for when the fourth mini game menu entry is selected.
        /// </summary>
        void GameSelectedFour(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new PlatformerGameFour());
        }

        /// <summary>
        /// Event handler for when the News Screen menu entry is selected.
        /// </summary>
        void NewsGameSelected(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                new NewsScreen());
        }

        void ExitGameSelected(object sender, PlayerIndexEventArgs e)
        {
            // Leaving rebuilds the standard background and main menu screens instead of returning
            // to an existing one.
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                 new BackgroundScreen(), new MainMenuScreen());
        }
        #endregion
    }
}
