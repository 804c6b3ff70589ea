using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Flash_Cards
{
    /// <summary>
    /// Loads the game's XACT audio (global settings, wave bank and sound bank) once for all the
    /// screens and levels, and hands out its cues by name. The audio engine is updated every frame
    /// by a small component added to the game.
    /// </summary>
    static class AudioManager
    {
        #region Fields
        static AudioEngine audioEngine;
        static WaveBank waveBank;
        static SoundBank soundBank;
        #endregion Fields

        #region Initialization

        /// <summary>
        /// Loads the three XACT files (paths relative to the program folder) and registers the
        /// component that updates the audio engine. Called from the game's constructor.
        /// </summary>
        public static void Initialize(Game game, string settingsFile, string waveBankFile, string soundBankFile)
        {
            audioEngine = new AudioEngine(settingsFile);
            waveBank = new WaveBank(audioEngine, waveBankFile);
            soundBank = new SoundBank(audioEngine, soundBankFile);

            game.Components.Add(new AudioUpdater(game));
        }

        #endregion Initialization

        #region Cues

        /// <summary>
        /// Plays a cue and forgets it.
        /// </summary>
        public static void PlayCue(string name)
        {
            soundBank.PlayCue(name);
        }

        /// <summary>
        /// Returns a new cue that has not been played yet; the caller plays, pauses and stops it.
        /// </summary>
        public static Cue GetCue(string name)
        {
            return soundBank.GetCue(name);
        }

        #endregion Cues

        #region Update

        /// <summary>
        /// Runs AudioEngine.Update once a frame, as XACT requires (it ends finished cues and
        /// restarts repeating ones).
        /// </summary>
        class AudioUpdater : GameComponent
        {
            public AudioUpdater(Game game) : base(game) { }

            public override void Update(GameTime gameTime)
            {
                audioEngine.Update();
                base.Update(gameTime);
            }
        }

        #endregion Update
    }
}
