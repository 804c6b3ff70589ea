using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Flash_Cards.Tests
{
    /// <summary>
    /// The game's XACT sound: every cue the code asks for is in the banks, music loops until it is
    /// stopped and the effects end by themselves.
    /// </summary>
    public class SoundTests
    {
        [Fact]
        public void EveryCueTheCodePlaysIsInTheBanksAndOnlyMusicLoops()
        {
            string src = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(src, "src", "FlashCards.csproj")))
                src = Path.GetDirectoryName(src);
            var names = Directory.GetFiles(Path.Combine(src, "src"), "*.cs")
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), @"(?:PlayCue|GetCue)\(""([^""]+)""\)").Select(m => m.Groups[1].Value))
                .Distinct().ToList();
            Assert.Contains("Menu_Music", names);

            using (var h = new GameHarness())
            {
                var cues = names.ToDictionary(name => name, AudioManager.GetCue);
                foreach (Cue cue in cues.Values)
                    cue.Play();

                // The placeholder wave lasts 0.1 s of real time.
                System.Threading.Thread.Sleep(500);
                h.Step();

                string[] looping = { "Menu_Music", "AlienShipEngineLoop", "Gameplay_Music_Letters", "Gameplay_Music_Numbers", "Gameplay_Music_Colors", "Gameplay_Music_Shapes" };
                Assert.Equal(looping.OrderBy(n => n), cues.Where(c => c.Value.IsPlaying).Select(c => c.Key).OrderBy(n => n));

                cues["Menu_Music"].Stop(AudioStopOptions.Immediate);
                Assert.False(cues["Menu_Music"].IsPlaying);
            }
        }
    }
}
