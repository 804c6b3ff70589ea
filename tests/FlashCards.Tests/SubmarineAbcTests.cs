using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// Mini game one, "Submarine ABCs", played through the real screens with a pad. Maps:
    /// Demo/0.txt (trial) is 12x5 with the start at cell (1, 2), letters a-c at (4-6, 2), the exit
    /// at (10, 2) and a gap in the floor at (5-6, 4); Demo/1.txt is 14x6; 0.txt (full) is 20x8
    /// with a-m at (2-14, 2), n-z at (2-14, 4), the exit at (16, 4) and the start at (1, 6).
    /// </summary>
    public class SubmarineAbcTests
    {
        static readonly Buttons[] None = new Buttons[0];

        /// <summary>
        /// Opens the game as its menu entry does: through the menus ("New Mini Games", then the
        /// game's entry) for the job test, or straight through the loading screen.
        /// </summary>
        static PlatformerGame Open(GameHarness h, bool viaMenu = false)
        {
            if (!viaMenu)
            {
                MiniLoadingScreen.Load(h.Screens, true, PlayerIndex.One, new PlatformerGame());
                return Shown(h);
            }
            h.RunUntil<MainMenuScreen>();
            for (int i = 0; i < 4; i++)
                h.Press(Buttons.DPadDown);
            h.Press(Buttons.A);
            h.RunUntil<MiniGameMainMenuScreen>();
            h.Press(Buttons.A);
            return Shown(h);
        }

        static PlatformerGame Shown(GameHarness h)
        {
            PlatformerGame game = h.RunUntil<PlatformerGame>();
            // The game is drawn while it fades in; it runs in Update, so skip the drawing after.
            h.Drawing = false;
            return game;
        }

        static Level LevelOf(PlatformerGame game)
        {
            return (Level)typeof(PlatformerGame).GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        static int LettersTaken(Level level)
        {
            return (int)typeof(Level).GetField("letterCount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level);
        }

        /// <summary>
        /// The centre of map cell (x, y) in pixels.
        /// </summary>
        static Vector2 Cell(int x, int y)
        {
            return new Vector2(x * 64 + 32, y * 64 + 32);
        }

        static void Stick(GameHarness h, Vector2 screenDirection)
        {
            // The stick's Y points up, the screen's down.
            h.Pad = new GamePadState(new Vector2(screenDirection.X, -screenDirection.Y), Vector2.Zero, 0, 0, None);
        }

        /// <summary>
        /// Steers with the left stick, as a player watching the screen would, until the centre
        /// of the submarine's box rests on the point or play stops (exit, death, time out).
        /// </summary>
        static void SteerTo(GameHarness h, PlatformerGame game, Vector2 point)
        {
            for (int i = 0; i < 15 * 60; i++)
            {
                Level level = LevelOf(game);
                Player player = level.Player;
                Point centre = player.BoundingRectangle.Center;
                Vector2 offset = point - new Vector2(centre.X, centre.Y);
                if ((offset.Length() < 4 && player.Velocity.Length() < 30) ||
                    level.ReachedExit || !player.IsAlive || level.TimeRemaining == TimeSpan.Zero)
                {
                    h.Pad = GameHarness.Released;
                    return;
                }
                Vector2 stick = offset / 20f - player.Velocity / 100f;
                if (stick.Length() > 1)
                    stick.Normalize();
                Stick(h, stick);
                h.Step();
            }
            throw new Xunit.Sdk.XunitException("The submarine did not reach " + point + ": it is at " + LevelOf(game).Player.Position);
        }

        /// <summary>
        /// Holds the stick one way, then lets it go.
        /// </summary>
        static void Hold(GameHarness h, Vector2 direction, double seconds)
        {
            Stick(h, direction);
            h.StepSeconds(seconds);
            h.Pad = GameHarness.Released;
        }

        /// <summary>
        /// Winds the clock to its last frames and presses A in the last one, which must not hold
        /// up the Continue press that follows.
        /// </summary>
        static void RunOut(GameHarness h, Level level)
        {
            typeof(Level).GetField("timeRemaining", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(level, TimeSpan.FromSeconds(0.025));
            h.Press(Buttons.A);
        }

        [Fact]
        public void SubmarineAbcsOpensFromTheMiniGamesMenuOnTheDemoLevel()
        {
            using (var h = new GameHarness())
            {
                PlatformerGame game = Open(h, true);
                h.StepSeconds(1);

                Level level = LevelOf(game);
                Assert.Equal(new Point(12, 5), new Point(level.Width, level.Height));
                Assert.Equal(new Vector2(96, 192), level.Player.Position);
                Assert.True(level.Player.IsAlive);
                // The clock waits behind the start overlays.
                Assert.Equal(TimeSpan.FromMinutes(3.5), level.TimeRemaining);
            }
        }

        [Fact]
        public void TheClockStartsWithTheFirstMoveAndWallsStopTheSubmarine()
        {
            using (var h = new GameHarness())
            {
                PlatformerGame game = Open(h);
                Level level = LevelOf(game);

                // A passes the first overlay; the level still waits for a move.
                h.Press(Buttons.A);
                h.StepSeconds(1);
                Assert.Equal(TimeSpan.FromMinutes(3.5), level.TimeRemaining);
                Assert.Equal(new Vector2(96, 192), level.Player.Position);

                // Up: the submarine rises until the ceiling (row 0) stops it, and the clock runs.
                Hold(h, new Vector2(0, -1), 1.5);
                Assert.Equal(64, level.Player.BoundingRectangle.Top);
                Assert.Equal(96, level.Player.Position.X);
                Assert.True(level.TimeRemaining < TimeSpan.FromMinutes(3.5));

                // Left: the wall in column 0 stops it, and it stays against the walls.
                Hold(h, new Vector2(-1, 0), 1);
                h.StepSeconds(0.5);
                Assert.Equal(new Point(64, 64), level.Player.BoundingRectangle.Location);

                // Pause opens the mini pause menu and the clock stands still under it.
                h.Press(Buttons.Start);
                h.RunUntil<MiniPauseMenuScreen>();
                TimeSpan paused = level.TimeRemaining;
                h.StepSeconds(1);
                Assert.Equal(paused, level.TimeRemaining);
            }
        }

        [Fact]
        public void SteeringOutBelowTheMapDiesAndContinueRestartsKeepingTheLetters()
        {
            using (var h = new GameHarness())
            {
                PlatformerGame game = Open(h);
                Level level = LevelOf(game);
                h.Press(Buttons.A);

                SteerTo(h, game, Cell(4, 2));
                Assert.Equal(1, LettersTaken(level));

                // Down through the gap in the floor until the box leaves the map.
                SteerTo(h, game, Cell(5, 3) + new Vector2(32, 0));
                Stick(h, new Vector2(0, 1));
                for (int i = 0; i < 120 && level.Player.IsAlive; i++)
                    h.Step();
                Assert.False(level.Player.IsAlive);
                Assert.True(level.Player.BoundingRectangle.Top >= 5 * 64);
                h.Pad = GameHarness.Released;

                // The clock stops while dead; continue puts the submarine back at the start.
                TimeSpan left = level.TimeRemaining;
                int taken = LettersTaken(level);
                h.StepSeconds(1);
                Assert.Equal(left, level.TimeRemaining);

                h.Press(Buttons.A);
                Assert.Same(level, LevelOf(game));
                Assert.True(level.Player.IsAlive);
                Assert.Equal(new Vector2(96, 192), level.Player.Position);
                Assert.Equal(taken, LettersTaken(level));
                Assert.InRange(level.TimeRemaining, left - TimeSpan.FromSeconds(0.1), left);
            }
        }

        [Fact]
        public void InTrialTheExitWinsAtOnceAndContinueLoadsTheNextLevel()
        {
            using (var h = new GameHarness())
            {
                PlatformerGame game = Open(h);
                Level level = LevelOf(game);
                h.Press(Buttons.A);

                SteerTo(h, game, Cell(10, 2));
                Assert.True(level.ReachedExit);

                // The rest of the clock drains fast, then the win overlay waits for continue.
                h.StepSeconds(1.5);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.True(level.Player.IsAlive);

                h.Press(Buttons.A);
                Level next = LevelOf(game);
                Assert.NotSame(level, next);
                Assert.Equal(new Point(14, 6), new Point(next.Width, next.Height));
                Assert.InRange(next.TimeRemaining, TimeSpan.FromSeconds(209.9), TimeSpan.FromMinutes(3.5));
                Assert.False(next.ReachedExit);
            }
        }

        [Fact]
        public void TimeRunningOutLosesContinueReplaysTheLevelAndExitLeaves()
        {
            using (var h = new GameHarness())
            {
                PlatformerGame game = Open(h);
                Level level = LevelOf(game);
                h.Press(Buttons.A);
                SteerTo(h, game, Cell(4, 2));
                Assert.Equal(1, LettersTaken(level));

                // The clock wound down to its last frames runs out.
                RunOut(h, level);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.False(level.ReachedExit);
                Assert.True(level.Player.IsAlive);

                // Continue replays the same map from the start, letters back in place.
                h.Press(Buttons.A);
                Level replay = LevelOf(game);
                Assert.NotSame(level, replay);
                Assert.Equal(new Point(12, 5), new Point(replay.Width, replay.Height));
                Assert.Equal(0, LettersTaken(replay));
                Assert.Equal(new Vector2(96, 192), replay.Player.Position);

                // After another loss, exit goes back to the mini-games menu.
                RunOut(h, replay);
                Assert.Equal(TimeSpan.Zero, replay.TimeRemaining);
                h.Press(Buttons.B);
                h.RunUntil<MiniGameMainMenuScreen>();
            }
        }

        [Fact]
        public void FullLevelTakesTheLettersInOrderAndOpensTheExitAfterZ()
        {
            using (var h = new GameHarness())
            {
                Guide.IsTrialMode = false;
                PlatformerGame game = Open(h);
                Level level = LevelOf(game);
                Assert.Equal(new Point(20, 8), new Point(level.Width, level.Height));
                h.Press(Buttons.A);

                // B before A is not taken.
                SteerTo(h, game, Cell(3, 2));
                Assert.Equal(0, LettersTaken(level));

                // Round above the row to its left end, then along it: A to M in turn.
                SteerTo(h, game, Cell(3, 1));
                SteerTo(h, game, Cell(1, 1));
                SteerTo(h, game, Cell(1, 2));
                SteerTo(h, game, Cell(15, 2));
                Assert.Equal(13, LettersTaken(level));

                // N to Y; with Z still missing the exit does not count.
                SteerTo(h, game, Cell(1, 3));
                SteerTo(h, game, Cell(1, 4));
                SteerTo(h, game, Cell(13, 4));
                Assert.Equal(25, LettersTaken(level));
                SteerTo(h, game, Cell(13, 5));
                SteerTo(h, game, Cell(16, 5));
                SteerTo(h, game, Cell(16, 4));
                Assert.False(level.ReachedExit);

                // Z, then the exit counts.
                SteerTo(h, game, Cell(14, 4));
                Assert.Equal(26, LettersTaken(level));
                SteerTo(h, game, Cell(16, 4));
                Assert.True(level.ReachedExit);
                h.StepSeconds(1.5);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);

                // The full set has one level: continue starts it again.
                h.Press(Buttons.A);
                Level next = LevelOf(game);
                Assert.NotSame(level, next);
                Assert.Equal(new Point(20, 8), new Point(next.Width, next.Height));
                Assert.Equal(0, LettersTaken(next));
            }
        }
    }
}
