using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flash_Cards
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class FlashCardsGame : Game
    {
        /// <summary>
        /// Created in the constructor so the back buffer size set below is applied when the device
        /// is first created.
        /// </summary>
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;            // manages our screens

        public FlashCardsGame()
        {
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);

            // Add the GamerServicesComponent so that your game can use GamerServices methods
            Components.Add(new GamerServicesComponent(this));

            // Set the preferred back buffer size
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // Create the screen manager component
            screenManager = new ScreenManager(this);
            // The screen manager must be registered as a component before screens are added, so
            // that it updates and draws them through the game's component loop.
            Components.Add(screenManager);

            // Activate the first screens (the background created with a screen, and then our 
            // logo screen). The order is important because we want the background
            // to be drawn first, then the logo.
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new TallevikLogoScreen(), null);

            // this is where we load all the audio for the game once for all the levels
            AudioManager.Initialize(this, @"Content/Audio/audioFlashCards.xgs", @"Content/Audio/audioFlashCards.xwb", @"Content/Audio/audioFlashCards.xsb");

            // clear the presence mode of every signed-in gamer
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                gamer.Presence.PresenceMode = GamerPresenceMode.None;
        }

        protected override void Draw(GameTime gameTime)
        {
            // The clear must come before base.Draw, because base.Draw is where components such as
            // the screen manager draw; clearing afterwards would wipe their output.
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }

    static class Program
    {
        static void Main()
        {
            // The using block disposes the game and its graphics and content resources when Run
            // returns.
            using (FlashCardsGame game = new FlashCardsGame())
            {
                game.Run();
            }
        }
    }
}
