using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One MonoGame Game at a time per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flash_Cards.Tests
{
    /// <summary>
    /// Runs the real FlashCardsGame, as Program.Main builds it, one 1/60 s frame at a time,
    /// with player one's gamepad handed to InputState as a pad would report it.
    /// </summary>
    sealed class GameHarness : IDisposable
    {
        public static readonly TimeSpan Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        /// <summary>
        /// A connected pad with nothing pressed.
        /// </summary>
        public static readonly GamePadState Released = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, new Buttons[0]);

        public readonly FlashCardsGame Game;
        public readonly ScreenManager Screens;

        /// <summary>
        /// Player one's pad; the other players have none.
        /// </summary>
        public GamePadState Pad = Released;

        /// <summary>
        /// Whether Step draws the screens. The card screens run their cards from Draw; the mini
        /// games run in Update, so their tests may skip the drawing once the game is shown.
        /// RunUntil turns it back on.
        /// </summary>
        public bool Drawing = true;

        TimeSpan total;

        public GameHarness()
        {
            InputState.ReadGamePad = player => player == PlayerIndex.One ? Pad : default(GamePadState);
            // MonoGame's Game.Dispose closes OpenAL but leaves it marked as initialised, so the
            // next game in this process would have no sound: open it again.
            typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController")
                .GetMethod("EnsureInitialized", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
            // MonoGame takes the first thread that touches it for the UI thread; xunit may run
            // each test on another one, and the graphics calls would wait for the first.
            typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
                .GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Environment.CurrentManagedThreadId);
            Game = new FlashCardsGame();
            Game.RunOneFrame();
            Screens = Game.Components.OfType<ScreenManager>().Single();
        }

        /// <summary>
        /// Updates every component and draws the screens, as a frame of the game does.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                total += Frame;
                var gameTime = new GameTime(total, Frame);
                FrameworkDispatcher.Update();
                foreach (IUpdateable component in Game.Components.OfType<IUpdateable>().ToList())
                    component.Update(gameTime);
                if (Drawing)
                    Screens.Draw(gameTime);
            }
        }

        public void StepSeconds(double seconds)
        {
            Step((int)Math.Ceiling(seconds * 60));
        }

        /// <summary>
        /// Holds the buttons down for one frame and lets them go for one.
        /// </summary>
        public void Press(params Buttons[] buttons)
        {
            Pad = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
            Step();
            Pad = Released;
            Step();
        }

        /// <summary>
        /// The topmost screen.
        /// </summary>
        public GameScreen Top
        {
            get { return Screens.GetScreens().Last(); }
        }

        /// <summary>
        /// Steps until a screen of type T is active and on top, or fails. It turns the drawing
        /// back on: the loading screen loads only after a frame drawn alone.
        /// </summary>
        public T RunUntil<T>(double maxSeconds = 20) where T : GameScreen
        {
            Drawing = true;
            for (int i = 0; i < maxSeconds * 60; i++)
            {
                if (Top is T screen && screen.ScreenState == ScreenState.Active)
                    return screen;
                Step();
            }
            throw new Xunit.Sdk.XunitException("No active " + typeof(T).Name + "; on top: " + Top.GetType().Name);
        }

        /// <summary>
        /// True once Game.Exit has been asked for.
        /// </summary>
        public bool ExitRequested
        {
            get { return (bool)typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        }

        public void Dispose()
        {
            Game.Dispose();
            InputState.ReadGamePad = GamePad.GetState;
            Guide.IsTrialMode = true;
            Guide.MarketplaceRequests = 0;
            Gamer.SignedInGamers.Gamers.Clear();
        }
    }
}
