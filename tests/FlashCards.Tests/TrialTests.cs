/*
 * Drives the main menu's ways out and its side pages through the real screens with a simulated
 * pad, checking which screen the harness reaches and what Guide and the harness record. Each test
 * builds its own GameHarness, waits for the main menu, then picks rows by pressing down and A.
 * Tests that need the full game set Guide.IsTrialMode to false first; the others run as a trial,
 * as the assertion that trial mode stays on confirms.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// Leaving the main menu: the trial's buy-or-quit screen and the LIVE popups behind it, the
    /// full game's exit box, and the side pages.
    /// </summary>
    public class TrialTests
    {
        static MainMenuScreen OpenMainMenu(GameHarness h)
        {
            return h.RunUntil<MainMenuScreen>(10);
        }

        /// <summary>
        /// Counts from the top entry, so SelectRow(h, 5) presses down five times and then A,
        /// choosing the sixth row; row 7 is the last one.
        /// </summary>
        static void SelectRow(GameHarness h, int row)
        {
            for (int i = 0; i < row; i++)
                h.Press(Buttons.DPadDown);
            h.Press(Buttons.A);
        }

        [Fact]
        public void TrialExitOffersToBuyOrQuit()
        {
            using (var h = new GameHarness())
            {
                OpenMainMenu(h);
                // "Exit / Purchase Game" is the last row.
                SelectRow(h, 7);
                h.RunUntil<GameOverScreen>();
                // Reaching the buy-or-quit screen requests no exit by itself; only B on that
                // screen does.
                Assert.False(h.ExitRequested);

                h.Press(Buttons.B);
                Assert.True(h.ExitRequested);
            }
        }

        [Fact]
        public void BuyingWithNobodySignedInShowsTheOopsPopupAndReturnsToTheMenu()
        {
            using (var h = new GameHarness())
            {
                OpenMainMenu(h);
                // Back on the main menu leads to the same buy-or-quit screen as the last row.
                h.Press(Buttons.Back);
                h.RunUntil<GameOverScreen>();

                // A here is the buy choice; with nobody signed in it shows the LiveNotActive
                // popup, and the marketplace request count stays at 0.
                h.Press(Buttons.A);
                h.RunUntil<LiveNotActive>();

                h.Press(Buttons.A);
                h.RunUntil<MainMenuScreen>();
                Assert.Equal(0, Guide.MarketplaceRequests);
                Assert.True(Guide.IsTrialMode);
            }
        }

        [Fact]
        public void ASignedInPlayerGetsTheMarketplaceAndTheUpgradeScreenWhileStillATrial()
        {
            using (var h = new GameHarness())
            {
                // A gamer signed in to LIVE who may purchase content is what lets the buy choice
                // reach the marketplace.
                var gamer = new SignedInGamer(PlayerIndex.One) { IsSignedInToLive = true };
                gamer.Privileges.AllowPurchaseContent = true;
                Gamer.SignedInGamers.Gamers.Add(gamer);

                OpenMainMenu(h);
                h.Press(Buttons.Back);
                h.RunUntil<GameOverScreen>();

                h.Press(Buttons.A);
                // The marketplace request is counted as soon as A is pressed, before the thanks
                // popup is shown.
                Assert.Equal(1, Guide.MarketplaceRequests);
                h.RunUntil<LiveThanksActive>();

                // The marketplace bought nothing, so accepting leads to the upgrade screen.
                h.Press(Buttons.A);
                h.RunUntil<LiveIsActive>();
                h.Press(Buttons.A);
                // The upgrade screen's A opens the marketplace a second time; trial mode stays on
                // because nothing was bought.
                Assert.Equal(2, Guide.MarketplaceRequests);
                Assert.True(Guide.IsTrialMode);

                h.Press(Buttons.B);
                h.RunUntil<MainMenuScreen>();
            }
        }

        [Fact]
        public void FullGameExitAsksFirstAndTheMenuMusicPausesUnderTheBox()
        {
            using (var h = new GameHarness())
            {
                Guide.IsTrialMode = false;
                var menu = OpenMainMenu(h);
                // The menu's music cue is a private field, so reflection reads it to check whether
                // it plays or is paused.
                var music = (Cue)typeof(MenuScreen).GetField("musicCue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(menu);
                h.StepSeconds(2);
                Assert.True(music.IsPlaying);

                SelectRow(h, 7);
                h.RunUntil<MessageBoxScreen>();
                h.Step();
                Assert.True(music.IsPaused);

                // B closes the box and the menu's music goes on.
                h.Press(Buttons.B);
                h.RunUntil<MainMenuScreen>();
                Assert.False(music.IsPaused);
                Assert.True(music.IsPlaying);
                Assert.False(h.ExitRequested);

                // With the box closed, the selection still rests on the exit row, so A alone opens
                // the box again.
                h.Press(Buttons.A);
                h.RunUntil<MessageBoxScreen>();
                h.Press(Buttons.A);
                Assert.True(h.ExitRequested);
            }
        }

        [Fact]
        public void AboutCreditsAndNewsReturnToTheirMenus()
        {
            using (var h = new GameHarness())
            {
                OpenMainMenu(h);
                SelectRow(h, 5);
                h.RunUntil<AboutScreen>();
                // About closes on A and Credits on Back; after each, OpenMainMenu waits until the
                // main menu is shown again.
                h.Press(Buttons.A);
                OpenMainMenu(h);

                SelectRow(h, 6);
                h.RunUntil<CreditsScreen>();
                h.Press(Buttons.Back);
                OpenMainMenu(h);

                SelectRow(h, 4);
                h.RunUntil<MiniGameMainMenuScreen>();
                // Row 4 of the main menu opens the mini-games menu, and row 4 of that menu opens
                // the news page.
                SelectRow(h, 4);
                h.RunUntil<NewsScreen>();
                h.Press(Buttons.A);
                h.RunUntil<MiniGameMainMenuScreen>();
            }
        }
    }
}
