/*
 * Pause menu with two entries: one resumes play by going through the cancel path, and the other
 * returns to the main menu through the loading screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Flash_Cards
{
    class PauseMenuScreen : MenuPauseScreen
    {
        #region Initialization

        public PauseMenuScreen() : base("Paused")
        {
            // The base's IsPausePop flag is set here in the constructor, before any entries are
            // added.
            IsPausePop = true;

            // Create our menu entries.
            var resumeGameMenuEntry = new PauseMenuEntry("Resume Play");
            var quitGameMenuEntry = new PauseMenuEntry("Main Menu");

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
            // Passes false and no player index, and loads a BackgroundScreen together with a new
            // MainMenuScreen.
            MiniLoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
        #endregion
    }
}
