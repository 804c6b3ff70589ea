using Microsoft.Xna.Framework;

namespace Flash_Cards
{
    /// <summary>
    /// The pause menu of the mini games: resume, or leave for the mini-game menu as the
    /// games themselves leave.
    /// </summary>
    class MiniPauseMenuScreen : MiniMenuPauseScreen
    {
        #region Initialization

        public MiniPauseMenuScreen() : base("Paused")
        {
            IsPausePop = true;

            // Create our menu entries.
            var resumeGameMenuEntry = new MiniPauseMenuEntry("Resume Play");
            var quitGameMenuEntry = new MiniPauseMenuEntry("Mini Games Menu");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        #endregion

        #region Handle Input

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Passes no player index and loads a fresh BackgroundScreen with the mini-game menu.
            MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MiniGameMainMenuScreen());
        }

        #endregion
    }
}
