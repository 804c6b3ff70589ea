/*
 * These tests check the game's start-up and menu flow through a GameHarness, and the InputState
 * rules that the menus use. The harness tests press buttons and run frames until a given screen is
 * on top. The input tests replace the static InputState.ReadGamePad delegate so that each player
 * gets a chosen GamePadState. They then reuse one InputState across updates, because new presses
 * and connection history depend on the previous update. The delegate is global state, so each of
 * those tests puts GamePad.GetState back in a finally block before later code reads real pads.
 */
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
        /// <summary>
        /// The logo is on top as soon as the harness exists. Once the main menu is reached, the
        /// stack holds only the background and the menu, so the logo has removed itself.
        /// </summary>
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
                // Four presses down from the first entry land on the fifth entry, which opens the
                // mini-games menu.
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

        /// <summary>
        /// Passing an existing input keeps its previous pad states, so Update can tell a new press
        /// from a held button. Players Three and Four read as default, disconnected pads.
        /// </summary>
        static InputState InputAfter(GamePadState playerOne, GamePadState playerTwo, InputState input = null)
        {
            InputState.ReadGamePad = player => player == PlayerIndex.One ? playerOne :
                                               player == PlayerIndex.Two ? playerTwo : default(GamePadState);
            input = input ?? new InputState();
            input.Update();
            return input;
        }

        static GamePadState Held(params Buttons[] buttons)
        {
            // Both sticks are centred and both triggers are zero, so only the listed buttons
            // count.
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
        }

        [Fact]
        public void InputCountsNewPressesOfTheControllingPlayerOnly()
        {
            try
            {
                PlayerIndex player;
                var input = InputAfter(GameHarness.Released, Held(Buttons.A));

                // A null player lets any pad select, and the out value reports who did. Here that
                // is player Two, the only pad holding A.
                Assert.True(input.IsMenuSelect(null, out player));
                Assert.Equal(PlayerIndex.Two, player);
                Assert.False(input.IsMenuSelect(PlayerIndex.One, out player));

                // Still held on the next update: not a new press.
                InputAfter(GameHarness.Released, Held(Buttons.A), input);
                Assert.False(input.IsMenuSelect(null, out player));

                // A pad that drops counts as unplugged for one update only.
                InputAfter(default(GamePadState), Held(Buttons.A), input);
                Assert.True(input.GamePadWasConnected[0]);
                InputAfter(default(GamePadState), Held(Buttons.A), input);
                Assert.False(input.GamePadWasConnected[0]);
            }
            finally
            {
                InputState.ReadGamePad = GamePad.GetState;
            }
        }

        [Fact]
        public void CardOptionsAreSetByTheirButtonsAndClearedByAPlainSelect()
        {
            try
            {
                PlayerIndex player;
                // These queries set the sound flags as they answer. The flags live on the
                // InputState, so they carry over from one update to the next.
                var input = InputAfter(Held(Buttons.X), GameHarness.Released);
                Assert.True(input.IsSoundOff(null, out player));
                Assert.True(input.soundIsNowOff);
                Assert.False(input.pauseSound);

                InputAfter(Held(Buttons.Y), GameHarness.Released, input);
                Assert.True(input.PauseCards(null, out player));
                Assert.True(input.pauseSound);
                Assert.False(input.soundIsNowOff);

                InputAfter(Held(Buttons.B), GameHarness.Released, input);
                Assert.True(input.PauseCardsMuteSounds(null, out player));
                Assert.True(input.pauseSound && input.soundIsNowOff);

                // Asking without a press changes nothing; a plain select clears both.
                InputAfter(GameHarness.Released, GameHarness.Released, input);
                Assert.False(input.IsMenuSelect(null, out player));
                Assert.True(input.pauseSound && input.soundIsNowOff);
                // A was released in the update before, so this counts as a new press.
                InputAfter(Held(Buttons.A), GameHarness.Released, input);
                Assert.True(input.IsMenuSelect(null, out player));
                Assert.False(input.pauseSound || input.soundIsNowOff);
            }
            finally
            {
                InputState.ReadGamePad = GamePad.GetState;
            }
        }
    }
}
