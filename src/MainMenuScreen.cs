/*
 * Builds the title menu of card modes, mini games, instructions, credits and exit, and hands each
 * choice to MiniLoadingScreen.Load, which brings up the chosen screen. The constructor checks
 * trial mode once and builds one of two layouts. Both layouts hold the same eight entries in the
 * same order and differ only in the exit label. The exit entry goes through OnCancel, which in
 * trial mode shows a GameOverScreen and otherwise asks for confirmation before closing the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Flash_Cards
{
    class MainMenuScreen : MenuScreen
    {

        #region Initialization

        public MainMenuScreen() : base("Flash Cards for Kids")
        {
            // Trial mode is read only here, when the screen is built, so the exit label keeps the
            // value it had at construction. OnCancel reads trial mode again each time it runs.
            if (!Guide.IsTrialMode)
            {
                var abcGameMenuEntry = new MenuEntry("Play ABC Cards");
                var numbersGameMenuEntry = new MenuEntry("Play Number Cards");
                var colorsGameMenuEntry = new MenuEntry("Play Color Cards");
                var objectsGameMenuEntry = new MenuEntry("Play Objects Cards");
                var minigameGameMenuEntry = new MenuEntry("New Mini Games");
                var aboutGameMenuEntry = new MenuEntry("Instructions/About");
                var creditsGameMenuEntry = new MenuEntry("Credits");
                var exitGameMenuEntry = new MenuEntry("Exit");

                // Hook up menu event handlers.
                abcGameMenuEntry.Selected += AbcGameSelected;
                numbersGameMenuEntry.Selected += NumbersGameSelected;
                colorsGameMenuEntry.Selected += ColorsGameSelected;
                objectsGameMenuEntry.Selected += ObjectsGameSelected;
                minigameGameMenuEntry.Selected += MiniGameSelected;
                aboutGameMenuEntry.Selected += AboutGameSelected;
                creditsGameMenuEntry.Selected += CreditsGameSelected;
                exitGameMenuEntry.Selected += OnCancel;

                // Add entries to the menu.
                MenuEntries.Add(abcGameMenuEntry);
                MenuEntries.Add(numbersGameMenuEntry);
                MenuEntries.Add(colorsGameMenuEntry);
                MenuEntries.Add(objectsGameMenuEntry);
                MenuEntries.Add(minigameGameMenuEntry);
                MenuEntries.Add(aboutGameMenuEntry);
                MenuEntries.Add(creditsGameMenuEntry);
                MenuEntries.Add(exitGameMenuEntry);
            }
            else
            {
                var abcGameMenuEntry = new MenuEntry("Play ABC Cards");
                var numbersGameMenuEntry = new MenuEntry("Play Number Cards");
                var colorsGameMenuEntry = new MenuEntry("Play Color Cards");
                var objectsGameMenuEntry = new MenuEntry("Play Objects Cards");
                var minigameGameMenuEntry = new MenuEntry("New Mini Games");
                var aboutGameMenuEntry = new MenuEntry("Instructions/About");
                var creditsGameMenuEntry = new MenuEntry("Credits");
                // This label is the only difference from the full-version branch, and its handler
                // is the same OnCancel.
                var exitGameMenuEntry = new MenuEntry("Exit / Purchase Game");

                // Hook up menu event handlers.
                abcGameMenuEntry.Selected += AbcGameSelected;
                numbersGameMenuEntry.Selected += NumbersGameSelected;
                colorsGameMenuEntry.Selected += ColorsGameSelected;
                objectsGameMenuEntry.Selected += ObjectsGameSelected;
                minigameGameMenuEntry.Selected += MiniGameSelected;
                aboutGameMenuEntry.Selected += AboutGameSelected;
                creditsGameMenuEntry.Selected += CreditsGameSelected;
                exitGameMenuEntry.Selected += OnCancel;

                // Add entries to the menu.
                MenuEntries.Add(abcGameMenuEntry);
                MenuEntries.Add(numbersGameMenuEntry);
                MenuEntries.Add(colorsGameMenuEntry);
                MenuEntries.Add(objectsGameMenuEntry);
                MenuEntries.Add(minigameGameMenuEntry);
                MenuEntries.Add(aboutGameMenuEntry);
                MenuEntries.Add(creditsGameMenuEntry);
                MenuEntries.Add(exitGameMenuEntry);
            }
        }

        #endregion

        #region Handle Input

        void AbcGameSelected(object sender, PlayerIndexEventArgs e)
        {
            // Each card-mode handler passes true, the index of the player who chose the entry, and
            // a newly created screen, so every selection starts that mode afresh.
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new AbcScreen());
        }

        void NumbersGameSelected(object sender, PlayerIndexEventArgs e)
        {
           MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new NumbersScreen());
        }

        void ColorsGameSelected(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new ColorsScreen());
        }


        void ObjectsGameSelected(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new ObjectsScreen());
        }

        void MiniGameSelected(object sender, PlayerIndexEventArgs e)
        {
            // Mini games load with a BackgroundScreen behind their menu. The card modes load
            // only their own screen.
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new BackgroundScreen(), new MiniGameMainMenuScreen());
        }

        void AboutGameSelected(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new AboutScreen());
        }

        void CreditsGameSelected(object sender, PlayerIndexEventArgs e)
        {
            MiniLoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new CreditsScreen());
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Trial status is checked on each cancel rather than taken from construction time, so
            // the choice of path follows its current value.
            if (Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new GameOverScreen(), playerIndex);
            }
            else
            {
                const string message = "Exit?";

                var confirmExitMessageBox = new MessageBoxScreen(message);

                // Only the Accepted event is subscribed here, so the game closes only when the
                // player accepts the box.
                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Exits through the Game held by the ScreenManager, which ends the whole program and
            // not just this screen.
            ScreenManager.Game.Exit();
        }

        #endregion
    }
}
