using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// The four flash-card modes, started from the main menu: their cards and voices, the card
    /// options, the pause menu and the trial limit.
    /// </summary>
    public class CardTests
    {
        [Theory]
        [InlineData(0, typeof(AbcScreen), true, "A B C", 14)]
        [InlineData(1, typeof(NumbersScreen), true, "1 2 3", 14)]
        [InlineData(2, typeof(ColorsScreen), false, "red green blue yellow white black purple brown orange gray pink", 47)]
        [InlineData(3, typeof(ObjectsScreen), true, "square triangle circle", 14)]
        public void EachModeRunsFromItsMenuEntryBackToTheMainMenu(int row, Type mode, bool trial, string voices, double back)
        {
            using (var h = new GameHarness())
            {
                Guide.IsTrialMode = trial;
                var run = new CardRun(h, row, Buttons.A);

                Assert.IsType(mode, run.Screen);
                Assert.Equal(new[] { mode }, h.Screens.GetScreens().Select(s => s.GetType()));
                run.Step(1);
                // Plain select: the mode's music is stopped on its first input pass.
                Assert.False(run.MusicPlays);

                double end = run.UntilMainMenu(60);

                // Card n speaks one second into its four-second slot (T = 4n - 1). Trial cuts the
                // run in the last second of card 3 (T = 13); the full colour set ends at T = 46.
                // The screens then take about a second to fade out and in.
                Assert.Equal(voices.Split(' ').Select((v, i) => (4 * i + 3) + " " + v), run.Voices);
                Assert.InRange(end, back - 0.5, back + 0.5);
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                             h.Screens.GetScreens().Select(s => s.GetType()));
            }
        }

        [Fact]
        public void CardOptionsSetVoicesMusicAndHoldsForThatRunOnly()
        {
            using (var h = new GameHarness())
            {
                // "Sound off" (X): no voices, the mode's music plays, and it stops at the end; the
                // cards still run, and trial still ends them after three.
                var run = new CardRun(h, 2, Buttons.X);
                run.Step(4);
                Assert.True(run.MusicPlays);
                Assert.InRange(run.UntilMainMenu(), 13.5, 14.5);
                Assert.Empty(run.Voices);
                Assert.Equal(3, run.Cards);
                Assert.False(run.MusicPlays);

                // "Pause cards" (Y): each card waits for pad A; its voice comes a second after the
                // release, and trial cuts the run three seconds after the third release (the menu
                // is back about a second later).
                run = new CardRun(h, 3, Buttons.Y);
                run.Step(6);
                Assert.Empty(run.Voices);
                Assert.False(run.MusicPlays);
                for (int card = 1; card <= 3; card++)
                {
                    run.Press(Buttons.A);
                    run.Step(card < 3 ? 6 : 2);
                    Assert.Equal(card, run.Voices.Count);
                    Assert.Equal((6 * card + 1).ToString(), run.Voices[card - 1].Split(' ')[0]);
                    Assert.IsType<ObjectsScreen>(h.Top);
                }
                Assert.InRange(run.UntilMainMenu() - 18, 3.5, 4.5);

                // Both (B): held and muted, with the music on.
                run = new CardRun(h, 0, Buttons.B);
                run.Step(4);
                Assert.Equal(0, run.Cards);
                Assert.True(run.MusicPlays);
                run.Press(Buttons.A);
                run.Step(2);
                Assert.Equal(1, run.Cards);
                Assert.Empty(run.Voices);
                run.Step(4);
                Assert.Equal(1, run.Cards);
                Assert.Same(run.Screen, h.Top);

                // The options do not carry over: a plain select after them has voices on and no
                // music.
                run.Press(Buttons.Back);
                run.Press(Buttons.DPadDown);
                run.Press(Buttons.A);
                h.RunUntil<MainMenuScreen>();
                run = new CardRun(h, 0, Buttons.A);
                run.Step(4);
                Assert.False(run.MusicPlays);
                Assert.Equal(new[] { "3 A" }, run.Voices);
            }
        }

        [Fact]
        public void PauseMenuFreezesTheCardsAndResumesOrLeaves()
        {
            using (var h = new GameHarness())
            {
                var run = new CardRun(h, 1, Buttons.X);
                run.Step(4);

                run.Press(Buttons.Back);
                Assert.IsType<PauseMenuScreen>(h.Top);
                Assert.Same(run.Screen, h.Screens.GetScreens()[0]);
                run.Step(6);
                Assert.Equal(1, run.Cards);
                Assert.False(run.MusicPlays);

                // "Resume Play" (the first entry) keeps the sound-off option: the music plays on,
                // no number is spoken, and card 2 comes three seconds of play later.
                run.Press(Buttons.A);
                run.Step(3.5);
                Assert.True(run.MusicPlays);
                Assert.Empty(run.Voices);
                Assert.Equal(2, run.Cards);
                Assert.Same(run.Screen, h.Top);

                // Start opens it too; "Main Menu" leaves the cards.
                run.Press(Buttons.Start);
                Assert.IsType<PauseMenuScreen>(h.Top);
                run.Press(Buttons.DPadDown);
                run.Press(Buttons.A);
                h.RunUntil<MainMenuScreen>();
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                             h.Screens.GetScreens().Select(s => s.GetType()));
                // The mode's music, paused with the menu, stays silent.
                Assert.False(run.MusicPlays);
            }
        }

        /// <summary>
        /// One run of a card mode, started from the main menu. T = 0 is the card screen's first
        /// update (the start of its fade-in); each voice that starts playing is noted as
        /// "T name", T in whole seconds.
        /// </summary>
        sealed class CardRun
        {
            readonly GameHarness h;
            public readonly GameScreen Screen;
            public readonly List<string> Voices = new List<string>();
            int frames;
            List<(SoundEffectInstance Instance, SoundEffect Sound)> playing;

            /// <summary>
            /// Chooses the main menu's row with the given button and waits for the card screen.
            /// </summary>
            public CardRun(GameHarness h, int row, Buttons option)
            {
                this.h = h;
                h.RunUntil<MainMenuScreen>(10);
                for (int i = 0; i < row; i++)
                    h.Press(Buttons.DPadDown);
                h.Press(option);
                for (int i = 0; Screen == null; i++)
                {
                    Assert.True(i < 300, "no card screen");
                    h.Step();
                    Screen = h.Screens.GetScreens().FirstOrDefault(s => s is AbcScreen || s is NumbersScreen || s is ColorsScreen || s is ObjectsScreen);
                }
                playing = PlayingVoices().ToList();
            }

            public void Step(double seconds)
            {
                for (int i = 0; i < seconds * 60; i++)
                    Frame(GameHarness.Released);
            }

            public void Press(Buttons button)
            {
                Frame(new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button));
                Frame(GameHarness.Released);
            }

            /// <summary>
            /// Steps until the main menu is back and active; returns T then.
            /// </summary>
            public double UntilMainMenu(double maxSeconds = 30)
            {
                while (!(h.Top is MainMenuScreen && h.Top.ScreenState == ScreenState.Active))
                {
                    Assert.True(frames < maxSeconds * 60, "no main menu by T = " + frames / 60.0);
                    Frame(GameHarness.Released);
                }
                return frames / 60.0;
            }

            void Frame(GamePadState pad)
            {
                h.Pad = pad;
                h.Step();
                frames++;
                var now = PlayingVoices().ToList();
                foreach (var voice in now.Except(playing))
                    Voices.Add(Math.Round(frames / 60.0) + " " + voice.Sound.Name.Split('/').Last().Replace("_female", ""));
                playing = now;
            }

            /// <summary>
            /// True while the mode's music cue (its private field) is heard: MonoGame's paused cue
            /// reports IsPlaying as well.
            /// </summary>
            public bool MusicPlays
            {
                get
                {
                    var music = (Cue)Field(Screen, "cueMusic");
                    return music.IsPlaying && !music.IsPaused;
                }
            }

            /// <summary>
            /// How many cards have reached their voice moment (the private counter), muted or not.
            /// </summary>
            public int Cards
            {
                get { return (int)Field(Screen, "isSoundStarted"); }
            }

            /// <summary>
            /// The SoundEffect voices playing now (MonoGame's pool of playing instances, XACT cues
            /// left out), each with its instance so a new start is told from one still playing.
            /// </summary>
            static IEnumerable<(SoundEffectInstance Instance, SoundEffect Sound)> PlayingVoices()
            {
                var pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
                var list = (System.Collections.IList)pool.GetField("_playingInstances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                foreach (SoundEffectInstance instance in list)
                {
                    var sound = (SoundEffect)Field(instance, "_effect");
                    // Voices are content-loaded SoundEffects and carry their asset name; the
                    // waves of XACT cues have none.
                    if (!string.IsNullOrEmpty(sound.Name))
                        yield return (instance, sound);
                }
            }

            static object Field(object owner, string name)
            {
                return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            }
        }
    }
}
