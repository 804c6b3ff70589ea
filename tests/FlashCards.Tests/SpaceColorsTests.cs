using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// Mini game three, "Space Colors", played through its real screen with a gamepad. The level
    /// is GamesScreens/LevelData/GameThree/Levels/Demo/0.txt: start at (160, 192), bubbles a b c
    /// d e f at y 288 and x 224, 416, ... 1184, enemy A at (288, 448), a hole in the floor at
    /// x 448-704, the open right edge at x 1280.
    /// </summary>
    public class SpaceColorsTests
    {
        static readonly Vector2 Start = new Vector2(160, 192);

        static GamePadState Pad(Vector2 stick, params Buttons[] buttons)
        {
            return new GamePadState(stick, Vector2.Zero, 0, 0, buttons);
        }

        static LevelGameThree LevelOf(PlatformerGameThree game)
        {
            return (LevelGameThree)typeof(PlatformerGameThree)
                .GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        /// <summary>
        /// Opens the game as its menu entry does, passes the first overlay with A and starts play
        /// with a nudge of the stick.
        /// </summary>
        static PlatformerGameThree Play(GameHarness h)
        {
            MiniLoadingScreen.Load(h.Screens, true, PlayerIndex.One, new PlatformerGameThree());
            var game = h.RunUntil<PlatformerGameThree>();
            // The game runs in Update: the rule tests skip the drawing (the job test draws).
            h.Drawing = false;
            h.Press(Buttons.A);
            h.Pad = Pad(new Vector2(0.2f, 0));
            h.Step();
            h.Pad = GameHarness.Released;
            h.Step();
            return game;
        }

        /// <summary>
        /// Steers the ship with the left stick until it stops near the target (world pixels, the
        /// ship's bottom centre), or until stop says so.
        /// </summary>
        static void FlyTo(GameHarness h, PlatformerGameThree game, Vector2 target, Func<bool> stop = null)
        {
            for (int i = 0; i < 900; i++)
            {
                PlayerGameThree ship = LevelOf(game).Player;
                Vector2 d = target - ship.Position;
                if ((stop != null && stop()) || (d.Length() < 6 && ship.Velocity.Length() < 30))
                    break;
                // Braking ahead of the target; never under the 0.15 dead zone while still off.
                Vector2 u = d - ship.Velocity * 0.35f;
                h.Pad = Pad(new Vector2(Axis(u.X), -Axis(u.Y)));
                h.Step();
            }
            h.Pad = GameHarness.Released;
        }

        static float Axis(float u)
        {
            return Math.Abs(u) < 3 ? 0 : Math.Sign(u) * MathHelper.Clamp(Math.Abs(u) / 40f, 0.2f, 1f);
        }

        /// <summary>
        /// Hovers over a bubble's column and holds A until the score changes (or 2 s pass).
        /// </summary>
        static void Collect(GameHarness h, PlatformerGameThree game, float bubbleX)
        {
            LevelGameThree level = LevelOf(game);
            FlyTo(h, game, new Vector2(bubbleX, 230));
            int before = level.Score;
            for (int i = 0; i < 120 && level.Score == before; i++)
            {
                h.Pad = Pad(Vector2.Zero, Buttons.A);
                h.Step();
            }
            // Let go of A and let the 330 ms pop end before the next bubble.
            h.Pad = GameHarness.Released;
            h.StepSeconds(0.4);
        }

        [Fact]
        public void SpaceColorsOpensFromTheMiniGamesMenuOnTheDemoLevelAndFliesByPad()
        {
            using (var h = new GameHarness())
            {
                h.RunUntil<MainMenuScreen>(10);
                for (int i = 0; i < 4; i++)
                    h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                h.RunUntil<MiniGameMainMenuScreen>();
                // "Space Colors" is the third entry.
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.DPadDown);
                h.Press(Buttons.A);
                var game = h.RunUntil<PlatformerGameThree>();
                LevelGameThree level = LevelOf(game);

                // Trial: the Demo level, 20 x 11 tiles, the ship at its '1' cell, the clock full.
                Assert.Equal(20, level.Width);
                Assert.Equal(Start, level.Player.Position);
                Assert.Equal(TimeSpan.FromSeconds(210), level.TimeRemaining);

                // The HUD: yellow TIME and SCORE text in the top-left corner.
                Assert.True(YellowPixels(h, new Rectangle(0, 0, 160, 60)) > 50);

                // Overlays: the stick does nothing before A, then starts play and the clock.
                h.Pad = Pad(new Vector2(1, 0));
                h.Step(30);
                Assert.Equal(Start, level.Player.Position);
                h.Press(Buttons.A);
                h.Pad = Pad(new Vector2(1, 0));
                h.Step(60);
                Assert.True(level.Player.Position.X > Start.X + 150);
                Assert.Equal(Start.Y, level.Player.Position.Y);
                Assert.True(level.TimeRemaining < TimeSpan.FromSeconds(209.5));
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
        public void HeldBeamCollectsOneBubbleForThirtyPointsThenTheNext()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameThree level = LevelOf(game);

                // Over bubble a without A: no beam, no points.
                FlyTo(h, game, new Vector2(224, 230));
                h.Step(60);
                Assert.Equal(0, level.Score);
                Assert.Equal(Rectangle.Empty.Size, level.Player.BulletBoundingRectangle.Size);

                // A held: the beam grows below the ship until it reaches the bubble.
                h.Pad = Pad(Vector2.Zero, Buttons.A);
                h.Step(5);
                Rectangle beam = level.Player.BulletBoundingRectangle;
                Assert.True(beam.Width > 0 && beam.Top > level.Player.Position.Y);
                for (int i = 0; i < 60 && level.Score == 0; i++)
                    h.Step();
                Assert.Equal(30, level.Score);
                h.Step();
                Assert.True(level.RightMotor);

                // Still holding A over the popped bubble scores nothing more.
                h.Step(60);
                Assert.Equal(30, level.Score);
                Assert.False(level.RightMotor);

                // The next bubble (b, black) scores once the pop is over.
                Collect(h, game, 416);
                Assert.Equal(60, level.Score);
            }
        }

        [Fact]
        public void EnemyContactCostsTwoPointsOncePerContact()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameThree level = LevelOf(game);
                Vector2 onEnemy = new Vector2(288, 430);
                Func<bool> touching = () => level.LeftMotor;

                // At 0 points contact costs nothing (the score never goes below 0).
                FlyTo(h, game, onEnemy, touching);
                Assert.True(level.LeftMotor);
                Assert.Equal(0, level.Score);

                // 3 s away re-arm it.
                Collect(h, game, 224);
                Assert.Equal(30, level.Score);
                for (int i = 0; i < 240 && level.LeftMotor; i++)
                    h.Step();
                Assert.False(level.LeftMotor);

                // One contact, held: -2 once, with the left rumble on.
                FlyTo(h, game, onEnemy, touching);
                FlyTo(h, game, onEnemy);
                h.StepSeconds(0.5);
                Assert.True(level.Player.BoundingRectangle.Intersects(new Rectangle(272, 404, 32, 44)));
                Assert.Equal(28, level.Score);
                Assert.True(level.LeftMotor);

                // Away until re-armed; the next contact costs 2 again.
                FlyTo(h, game, new Vector2(288, 330));
                for (int i = 0; i < 240 && level.LeftMotor; i++)
                    h.Step();
                Assert.Equal(28, level.Score);
                FlyTo(h, game, onEnemy, touching);
                Assert.Equal(26, level.Score);
            }
        }

        [Fact]
        public void FallingThroughTheFloorDiesAndContinueRestartsAtTheStartKeepingTheScore()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameThree level = LevelOf(game);
                Collect(h, game, 224);

                FlyTo(h, game, new Vector2(576, 800), () => !level.Player.IsAlive);
                Assert.False(level.Player.IsAlive);
                TimeSpan time = level.TimeRemaining;
                h.StepSeconds(0.5);
                Assert.Equal(time, level.TimeRemaining);

                // Continue (A): alive again at the '1' cell, score and clock kept.
                h.Press(Buttons.A);
                Assert.True(level.Player.IsAlive);
                Assert.Same(level, LevelOf(game));
                Assert.Equal(Start, level.Player.Position);
                Assert.Equal(30, level.Score);
                Assert.True(time - level.TimeRemaining < TimeSpan.FromSeconds(0.1));
            }
        }

        [Fact]
        public void TheBeamRemovesTheBubbleItHitsWhenTwoOfAKindShareTheLevel()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                // The Demo level with its second bubble, b, made a second a.
                string path = Path.GetTempFileName();
                File.WriteAllText(path, File.ReadAllText(Path.Combine(AppContext.BaseDirectory,
                    "GamesScreens/LevelData/GameThree/Levels/Demo/0.txt")).Replace("#..a..b", "#..a..a"));
                var level = new LevelGameThree(h.Game.Services, path);
                typeof(PlatformerGameThree).GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, level);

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
                LevelGameThree level = LevelOf(game);
                Func<bool> atEdge = () => level.Player.BoundingRectangle.Right >= 1280;

                // 90 points are not enough: the right edge is a wall.
                foreach (float x in new[] { 224f, 416f, 608f })
                    Collect(h, game, x);
                Assert.Equal(90, level.Score);
                FlyTo(h, game, new Vector2(1300, 230), atEdge);
                h.StepSeconds(0.25);
                Assert.Equal(1280, level.Player.BoundingRectangle.Right);
                Assert.False(level.ReachedExit);

                // 120 points: the edge finishes the level and the time left turns into points.
                Collect(h, game, 1184);
                Assert.Equal(120, level.Score);
                FlyTo(h, game, new Vector2(1300, 230), () => level.ReachedExit);
                Assert.True(level.ReachedExit);
                TimeSpan left = level.TimeRemaining;
                for (int i = 0; i < 120 && level.TimeRemaining > TimeSpan.Zero; i++)
                    h.Step();
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
                Assert.Equal(120 + 5 * (int)Math.Ceiling(left.TotalSeconds), level.Score);

                // Continue: the next level (the Demo set has only 0.txt, so 0 again), afresh.
                h.Press(Buttons.A);
                LevelGameThree next = LevelOf(game);
                Assert.NotSame(level, next);
                Assert.Equal(0, next.Score);
                Assert.Equal(Start, next.Player.Position);
                Assert.True(next.TimeRemaining > TimeSpan.FromSeconds(209.9));
            }
        }

        [Fact]
        public void RunningOutOfTimeLosesContinueReplaysTheLevelAndExitLeaves()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameThree level = LevelOf(game);
                Collect(h, game, 224);

                // The clock is wound to its last frames rather than run for 3:30.
                RunOutOfTime(h, level);
                Assert.False(level.ReachedExit);
                Assert.True(level.Player.IsAlive);

                // The ship no longer answers the stick.
                Vector2 at = level.Player.Position;
                h.Pad = Pad(new Vector2(1, 0));
                h.StepSeconds(0.5);
                Assert.True(Vector2.Distance(at, level.Player.Position) < 1);

                // Continue (A): the same level again from 0 points and a full clock.
                h.Pad = GameHarness.Released;
                h.Step();
                h.Press(Buttons.A);
                LevelGameThree again = LevelOf(game);
                Assert.NotSame(level, again);
                Assert.Equal(0, again.Score);
                Assert.True(again.TimeRemaining > TimeSpan.FromSeconds(209.9));

                // Lost again, B leaves for the mini-games menu.
                RunOutOfTime(h, again);
                h.Press(Buttons.B);
                h.RunUntil<MiniGameMainMenuScreen>();
            }
        }

        /// <summary>
        /// Winds the clock to its last frames and presses A (the beam) in the last one, which
        /// must not hold up the Continue press that follows.
        /// </summary>
        static void RunOutOfTime(GameHarness h, LevelGameThree level)
        {
            typeof(LevelGameThree).GetField("timeRemaining", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(level, TimeSpan.FromSeconds(0.025));
            h.Press(Buttons.A);
            Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
        }

        [Fact]
        public void StartOrAnUnpluggedPadPausesTheLevel()
        {
            using (var h = new GameHarness())
            {
                var game = Play(h);
                LevelGameThree level = LevelOf(game);

                h.Press(Buttons.Start);
                h.RunUntil<MiniPauseMenuScreen>();
                TimeSpan time = level.TimeRemaining;
                Vector2 at = level.Player.Position;
                h.Pad = Pad(new Vector2(1, 0));
                h.StepSeconds(0.5);
                Assert.Equal(time, level.TimeRemaining);
                Assert.Equal(at, level.Player.Position);

                // "Resume Play" gives the level back.
                h.Pad = GameHarness.Released;
                h.Step();
                h.Press(Buttons.A);
                h.RunUntil<PlatformerGameThree>();
                h.StepSeconds(0.5);
                Assert.True(level.TimeRemaining < time);

                // A pad that goes away pauses too.
                h.Pad = default(GamePadState);
                h.Step(2);
                h.RunUntil<MiniPauseMenuScreen>();
            }
        }

        [Fact]
        public void TheFullVersionReadsTheLevelsFolder()
        {
            using (var h = new GameHarness())
            {
                Guide.IsTrialMode = false;
                var game = Play(h);
                Assert.Equal(30, LevelOf(game).Width);
            }
        }
    }
}
