using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// The start, the menus and the input rules they rest on.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void StartShowsTheLogoThenTheMainMenuOverTheBackground()
        {
            using (var h = new GameHarness())
            {
                Assert.IsType<TallevikLogoScreen>(h.Top);
                Assert.IsType<BackgroundScreen>(h.Screens.GetScreens()[0]);

                h.RunUntil<MainMenuScreen>(10);

                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                             h.Screens.GetScreens().Select(s => s.GetType()));
            }
        }

        [Fact]
        public void MiniGamesMenuOpensFromTheMainMenuAndItsExitReturns()
        {
            using (var h = new GameHarness())
            {
                h.RunUntil<MainMenuScreen>(10);
                for (int i = 0; i < 4; i++)
                    h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                h.RunUntil<MiniGameMainMenuScreen>();

                // "Exit Mini Games" is the last of six entries: up once wraps to it.
                h.Press(Buttons.DPadUp);
                h.Press(Buttons.A);
                h.RunUntil<MainMenuScreen>();
            }
        }
    }
}
