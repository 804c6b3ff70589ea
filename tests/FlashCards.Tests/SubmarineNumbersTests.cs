using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// Mini game two, "Submarine Numbers", played through the real screens with a gamepad.
    /// Trial levels: GameTwo/Levels/Demo/0.txt (start (96, 128)); full levels: 0.txt (numbers 1-15
    /// left of the start at (1248, 128)) and 1.txt (numbers 1-20, start (1568, 192)). In each
    /// the exit sits in a shaft below the top-right corner; in 0.txt the shaft goes on out of the
    /// map.
    /// </summary>
    public class SubmarineNumbersTests
    {
        static readonly Vector2 Left = new Vector2(-1, 0), Right = new Vector2(1, 0), Down = new Vector2(0, -1);
        static readonly TimeSpan FullClock = TimeSpan.FromMinutes(3.5);

        /// <summary>
        /// Opens the game as its menu entry does: through the menus ("New Mini Games", then the
        /// game's entry) for the job test, or straight through the loading screen.
        /// </summary>
        static PlatformerGameTwo Open(GameHarness h, bool viaMenu = false)
        {
            if (!viaMenu)
            {
                MiniLoadingScreen.Load(h.Screens, true, PlayerIndex.One, new PlatformerGameTwo());
                return Shown(h);
            }
            h.RunUntil<MainMenuScreen>();
            for (int i = 0; i < 4; i++)
                h.Press(Buttons.DPadDown);
            h.Press(Buttons.A);
            h.RunUntil<MiniGameMainMenuScreen>();
            h.Press(Buttons.DPadDown);
            h.Press(Buttons.A);
            return Shown(h);
        }

        static PlatformerGameTwo Shown(GameHarness h)
        {
            PlatformerGameTwo game = h.RunUntil<PlatformerGameTwo>();
            // The game is drawn while it fades in; it runs in Update, so skip the drawing after.
            h.Drawing = false;
            return game;
        }

        static LevelGameTwo Level(PlatformerGameTwo game)
        {
            return (LevelGameTwo)typeof(PlatformerGameTwo).GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        /// <summary>
        /// A past the first overlay, then a first move that starts the level and its clock.
        /// </summary>
        static void Start(GameHarness h, LevelGameTwo level)
        {
            h.Press(Buttons.A);
            Hold(h, Right, () => level.TimeRemaining < FullClock, 0.2);
        }

        /// <summary>
        /// Holds the left stick until the condition holds, then lets go; fails after maxSeconds.
        /// </summary>
        static void Hold(GameHarness h, Vector2 stick, Func<bool> until, double maxSeconds)
        {
            h.Pad = new GamePadState(stick, Vector2.Zero, 0, 0, new Buttons[0]);
            for (int i = 0; !until(); i++)
            {
                if (i > maxSeconds * 60)
                    throw new Xunit.Sdk.XunitException("Stick " + stick + " held " + maxSeconds + " s in vain");
                h.Step();
            }
            h.Pad = GameHarness.Released;
        }

        static void HoldFor(GameHarness h, Vector2 stick, double seconds)
        {
            h.Pad = new GamePadState(stick, Vector2.Zero, 0, 0, new Buttons[0]);
            h.StepSeconds(seconds);
            h.Pad = GameHarness.Released;
        }

        [Fact]
        public void SubmarineNumbersOpensFromTheMiniGamesMenuAndTheSubmarineSteersOnlyAfterTheStartOverlays()
        {
            using (var h = new GameHarness())
            {
                var game = Open(h, true);
                var level = Level(game);
                Assert.Equal(new Vector2(96, 128), level.Player.Position);

                // First overlay: the stick does nothing and the clock waits.
                HoldFor(h, Right, 0.5);
                Assert.Equal(new Vector2(96, 128), level.Player.Position);
                Assert.Equal(FullClock, level.TimeRemaining);

                // A opens the second overlay; the first move starts play.
                h.Press(Buttons.A);
                Assert.Equal(FullClock, level.TimeRemaining);
                HoldFor(h, Right, 1);
                Assert.True(level.Player.Position.X > 200);
                Assert.True(level.TimeRemaining < FullClock);

                // Held on, the submarine stops against the right wall (x 576, box half-width 25).
                HoldFor(h, Right, 3);
                Assert.InRange(level.Player.Position.X, 549, 552);

                // Let go, it stays at its depth: no gravity.
                h.StepSeconds(2);
                Assert.Equal(128, level.Player.Position.Y);
                Assert.True(level.Player.IsAlive);
            }
        }

        [Fact]
        public void InTrialTheDemoExitOpensOnFirstTouchWinsAndContinueLoadsTheDemoAgain()
        {
            using (var h = new GameHarness())
            {
                var game = Open(h);
                var level = Level(game);
                Start(h, level);

                Hold(h, Right, () => level.Player.Position.X > 549, 4);
                Hold(h, Down, () => level.ReachedExit, 3);

                // The clock drains at 200 s a second, then the win overlay waits for Continue.
                h.StepSeconds(1.5);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.True(level.Player.IsAlive);

                h.Press(Buttons.A);
                var next = Level(game);
                Assert.NotSame(level, next);
                Assert.Equal(new Vector2(96, 128), next.Player.Position);
                Assert.False(next.ReachedExit);
                Assert.True(next.TimeRemaining > FullClock - TimeSpan.FromSeconds(1));
            }
        }

        [Fact]
        public void FullGameTakesNumbersInOrderAndItsExitOpensOnlyAfterFifteen()
        {
            using (var h = new GameHarness())
            {
                Guide.IsTrialMode = false;
                var game = Open(h);
                var level = Level(game);
                Assert.Equal(new Vector2(1248, 128), level.Player.Position);
                Start(h, level);

                // Through the shut exit with no numbers, down and out of the map: died.
                Hold(h, Right, () => level.Player.Position.X > 1316, 2);
                Hold(h, Down, () => !level.Player.IsAlive, 3);
                Assert.False(level.ReachedExit);
                TimeSpan left = level.TimeRemaining;
                h.StepSeconds(1);
                Assert.Equal(left, level.TimeRemaining);

                // Continue: back at the start with the clock kept, not reset.
                h.Press(Buttons.A);
                Assert.True(level.Player.IsAlive);
                Assert.Equal(new Vector2(1248, 128), level.Player.Position);
                Assert.InRange(level.TimeRemaining, left - TimeSpan.FromSeconds(0.1), left);

                // Flying left over 15 ... 2 takes none of them (no pickup rumble); 1 is taken.
                float firstRumbleAt = float.NaN;
                Hold(h, Left, () =>
                {
                    if (level.rightMotor && float.IsNaN(firstRumbleAt))
                        firstRumbleAt = level.Player.Position.X;
                    return level.Player.Position.X < 91;
                }, 8);
                Assert.InRange(firstRumbleAt, 91, 160);

                // Back to the right the numbers come in order 2 ... 15, so the exit opens now.
                Hold(h, Right, () => level.Player.Position.X > 1316, 8);
                Hold(h, Down, () => level.ReachedExit, 2);
                Assert.True(level.Player.IsAlive);
                h.StepSeconds(1.5);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);

                // Continue after a win loads the next file, 1.txt, with its monsters and grass.
                h.Press(Buttons.A);
                var next = Level(game);
                Assert.NotSame(level, next);
                Assert.Equal(new Vector2(1568, 192), next.Player.Position);
                h.StepSeconds(0.5);
                Assert.True(next.Player.IsAlive);
            }
        }

        [Fact]
        public void TimeOutLosesContinueReplaysTheLevelAndExitLeavesForTheMiniGamesMenu()
        {
            using (var h = new GameHarness())
            {
                Guide.IsTrialMode = false;
                var game = Open(h);
                var level = Level(game);
                Start(h, level);

                // Exit is not read during play.
                h.Press(Buttons.B);
                Assert.Same(game, h.Top);

                // A pressed in the last frame before the time-out must not hold up Continue.
                CutClock(level);
                h.Press(Buttons.A);
                h.StepSeconds(1.5);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.False(level.ReachedExit);

                // At time 0 the stick no longer steers.
                float x = level.Player.Position.X;
                HoldFor(h, Left, 0.5);
                Assert.InRange(level.Player.Position.X, x - 1, x + 1);

                // Continue after a loss replays the same file, 0.txt, from the start.
                h.Press(Buttons.A);
                var again = Level(game);
                Assert.NotSame(level, again);
                Assert.Equal(new Vector2(1248, 128), again.Player.Position);

                CutClock(again);
                h.StepSeconds(1.5);
                h.Press(Buttons.B);
                h.RunUntil<MiniGameMainMenuScreen>();
            }
        }

        /// <summary>
        /// Leaves 25 ms on the level's 3:30 clock, so it runs out in the second frame, not after 12,600.
        /// </summary>
        static void CutClock(LevelGameTwo level)
        {
            typeof(LevelGameTwo).GetField("timeRemaining", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(level, TimeSpan.FromSeconds(0.025));
        }
    }
}
