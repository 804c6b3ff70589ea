using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// Mini game four, "Space Shapes", played through its real screen with a gamepad. The level
    /// is GamesScreens/LevelData/GameFour/Levels/Demo/0.txt: start at (160, 192), shapes a i l n
    /// p z at y 288 and x 224, 416, ... 1184, enemy A at (288, 448), a hole in the floor at
    /// x 448-704, the open right edge at x 1280.
    /// </summary>
    public class SpaceShapesTests
    {
        static readonly Vector2 Start = new Vector2(160, 192);

        static GamePadState Pad(Vector2 leftStick, Vector2 rightStick, params Buttons[] buttons)
        {
            return new GamePadState(leftStick, rightStick, 0, 0, buttons);
        }

        static LevelGameFour LevelOf(PlatformerGameFour game)
        {
            return (LevelGameFour)typeof(PlatformerGameFour)
                .GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        /// <summary>
        /// Opens the game as its menu entry does, passes the first overlay with A and starts play
        /// with a nudge of the left stick.
        /// </summary>
        static PlatformerGameFour Play(GameHarness h)
        {
            MiniLoadingScreen.Load(h.Screens, true, PlayerIndex.One, new PlatformerGameFour());
            var game = h.RunUntil<PlatformerGameFour>();
            // The game runs in Update: the rule tests skip the drawing (the job test draws).
            h.Drawing = false;
            h.Press(Buttons.A);
            h.Pad = Pad(new Vector2(0.2f, 0), Vector2.Zero);
            h.Step();
            h.Pad = GameHarness.Released;
            h.Step();
            return game;
        }

        /// <summary>
        /// Steers the ship with the left stick until it stops near the target (world pixels, the
        /// ship's bottom centre), or until stop says so.
        /// </summary>
        static void FlyTo(GameHarness h, PlatformerGameFour game, Vector2 target, Func<bool> stop = null)
        {
            for (int i = 0; i < 900; i++)
            {
                PlayerGameFour ship = LevelOf(game).Player;
                Vector2 d = target - ship.Position;
                if ((stop != null && stop()) || (d.Length() < 6 && ship.Velocity.Length() < 30))
                    break;
                // Braking ahead of the target; never under the 0.15 dead zone while still off.
                Vector2 u = d - ship.Velocity * 0.35f;
                h.Pad = Pad(new Vector2(Axis(u.X), -Axis(u.Y)), Vector2.Zero);
                h.Step();
            }
            h.Pad = GameHarness.Released;
        }

        static float Axis(float u)
        {
            return Math.Abs(u) < 3 ? 0 : Math.Sign(u) * MathHelper.Clamp(Math.Abs(u) / 40f, 0.2f, 1f);
        }

        /// <summary>
        /// Hovers over a shape's column and holds A until the score changes (or 2 s pass).
        /// </summary>
        static void Collect(GameHarness h, PlatformerGameFour game, float shapeX)
        {
            LevelGameFour level = LevelOf(game);
            FlyTo(h, game, new Vector2(shapeX, 230));
            int before = level.Score;
            for (int i = 0; i < 120 && level.Score == before; i++)
            {
                h.Pad = Pad(Vector2.Zero, Vector2.Zero, Buttons.A);
                h.Step();
            }
            // Let go of A and let the 330 ms pop end before the next shape.
            h.Pad = GameHarness.Released;
            h.StepSeconds(0.4);
        }

        [Fact]
        public void SpaceShapesOpensFromTheMiniGamesMenuAndTheBeamCollectsAShape()
        {
            using (var h = new GameHarness())
            {
                h.RunUntil<MainMenuScreen>(10);
                for (int i = 0; i < 4; i++)
                    h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                h.RunUntil<MiniGameMainMenuScreen>();
                // "Space Shapes" is the fourth entry.
                for (int i = 0; i < 3; i++)
                    h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                var game = h.RunUntil<PlatformerGameFour>();
                LevelGameFour level = LevelOf(game);

                // Trial: the Demo level with the ship at its '1' cell, the clock full, the HUD's
                // yellow TIME and SCORE in the top-left corner.
                Assert.Equal(20, level.Width);
                Assert.Equal(Start, level.Player.Position);
                Assert.Equal(TimeSpan.FromSeconds(210), level.TimeRemaining);
                Assert.True(YellowPixels(h, new Rectangle(0, 0, 160, 60)) > 50);

                // A, then the stick: play starts and the ship flies.
                h.Press(Buttons.A);
                h.Pad = Pad(new Vector2(0.7f, -0.7f), Vector2.Zero);
                h.Step(30);
                Assert.True(level.Player.Position.X > Start.X + 30);
                Assert.True(level.Player.Position.Y > Start.Y + 30);
                Assert.True(level.TimeRemaining < TimeSpan.FromSeconds(210));

                // The beam over the heptagon (i): 30 points.
                Collect(h, game, 416);
                Assert.Equal(30, level.Score);
            }
        }

        static int YellowPixels(GameHarness h, Rectangle area)
        {
            PresentationParameters pp = h.Game.GraphicsDevice.PresentationParameters;
            var data = new Color[pp.BackBufferWidth * pp.BackBufferHeight];
            h.Game.GraphicsDevice.GetBackBufferData(data);
            int count = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (data[y * pp.BackBufferWidth + x] == Color.Yellow)
                        count++;
            return count;
        }

        [Fact]
        public void TheRightStickSteersOnlyOnceItIsPushedOnBothAxes()
        {
            using (var h = new GameHarness())
            {
                MiniLoadingScreen.Load(h.Screens, true, PlayerIndex.One, new PlatformerGameFour());
                var game = h.RunUntil<PlatformerGameFour>();
                LevelGameFour level = LevelOf(game);
                h.Press(Buttons.A);

                // Straight right on the right stick: not chosen, so nothing moves or starts.
                h.Pad = Pad(Vector2.Zero, new Vector2(1, 0));
                h.Step(30);
                Assert.Equal(Start, level.Player.Position);
                Assert.Equal(TimeSpan.FromSeconds(210), level.TimeRemaining);

                // Diagonally: chosen; it steers, and the left stick is ignored from then on.
                h.Pad = Pad(Vector2.Zero, new Vector2(0.7f, 0.7f));
                h.Step(30);
                Vector2 at = level.Player.Position;
                Assert.True(at.X > Start.X + 30 && at.Y < Start.Y);
                h.Pad = Pad(new Vector2(-1, 0), Vector2.Zero);
                h.Step(60);
                Assert.True(level.Player.Position.X > at.X);
            }
        }

        [Fact]
        public void EnemyContactCostsTwoPointsOncePerContact()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameFour level = LevelOf(game);
                Collect(h, game, 224);
                Assert.Equal(30, level.Score);

                FlyTo(h, game, new Vector2(288, 430), () => level.LeftMotor);
                Assert.Equal(28, level.Score);
                FlyTo(h, game, new Vector2(288, 430));
                h.StepSeconds(0.5);
                Assert.True(level.Player.BoundingRectangle.Intersects(new Rectangle(272, 404, 32, 44)));
                Assert.Equal(28, level.Score);
                Assert.True(level.LeftMotor);
            }
        }

        [Fact]
        public void FallingDiesAndTimingOutLosesEachWithContinue()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameFour level = LevelOf(game);
                Collect(h, game, 224);

                // Out through the hole in the floor: dead, the clock stops.
                FlyTo(h, game, new Vector2(576, 800), () => !level.Player.IsAlive);
                Assert.False(level.Player.IsAlive);
                TimeSpan time = level.TimeRemaining;
                h.StepSeconds(0.5);
                Assert.Equal(time, level.TimeRemaining);

                // Continue: alive at the '1' cell, the score kept.
                h.Press(Buttons.A);
                Assert.True(level.Player.IsAlive);
                Assert.Equal(Start, level.Player.Position);
                Assert.Equal(30, level.Score);

                // The clock runs out in the frame after A is pressed: lost; Continue (A again)
                // replays from 0.
                typeof(LevelGameFour).GetField("timeRemaining", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(level, TimeSpan.FromSeconds(0.025));
                h.Press(Buttons.A);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.False(level.ReachedExit);
                h.Press(Buttons.A);
                LevelGameFour again = LevelOf(game);
                Assert.NotSame(level, again);
                Assert.Equal(0, again.Score);
                Assert.True(again.TimeRemaining > TimeSpan.FromSeconds(209.9));
            }
        }

        [Fact]
        public void TheBeamRemovesTheShapeItHitsWhenTwoOfAKindShareTheLevel()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                // The Demo level with its second shape, i, made a second a.
                string path = Path.GetTempFileName();
                File.WriteAllText(path, File.ReadAllText(Path.Combine(AppContext.BaseDirectory,
                    "GamesScreens/LevelData/GameFour/Levels/Demo/0.txt")).Replace("#..a..i", "#..a..a"));
                var level = new LevelGameFour(h.Game.Services, path);
                typeof(PlatformerGameFour).GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, level);

                // The second a goes and scores no more; the first is still there to take.
                Collect(h, game, 416);
                Assert.Equal(30, level.Score);
                Collect(h, game, 416);
                Assert.Equal(30, level.Score);
                Collect(h, game, 224);
                Assert.Equal(60, level.Score);
                File.Delete(path);
            }
        }

        [Fact]
        public void PassingTheRightEdgeAbove100WinsAndContinueLoadsTheNextLevel()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameFour level = LevelOf(game);

                // Square, heptagon, square and the yellow z: 120 points, then out of the right edge.
                foreach (float x in new[] { 224f, 416f, 608f, 1184f })
                    Collect(h, game, x);
                Assert.Equal(120, level.Score);
                FlyTo(h, game, new Vector2(1300, 230), () => level.ReachedExit);
                Assert.True(level.ReachedExit);

                // The time left drains into the score at 5 points a second.
                TimeSpan left = level.TimeRemaining;
                for (int i = 0; i < 120 && level.TimeRemaining > TimeSpan.Zero; i++)
                    h.Step();
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.Equal(120 + 5 * (int)Math.Ceiling(left.TotalSeconds), level.Score);

                // Continue: the next level (only 0.txt in the Demo set, so 0 again), afresh.
                h.Press(Buttons.A);
                LevelGameFour next = LevelOf(game);
                Assert.NotSame(level, next);
                Assert.Equal(0, next.Score);
                Assert.Equal(Start, next.Player.Position);
            }
        }
    }
}
