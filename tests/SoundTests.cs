/*
 * Checks that voice clips take the language suffix and that an unknown clip name only prints a
 * warning.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SoundTests
    {
        [Fact]
        public void VoicesTakeTheLanguageSuffixAndAMissingClipOnlyWarns()
        {
            Game.Open("Bow");
            GameManager.language = "Pt";
            string output = Game.Output(() => BowTests.Shoot(BowTests.Bullseye, 3));
            GameManager.language = "En";
            Assert.Contains("audio: GreatHitPt", output);
            SoundEvent sounds = GameObject.Find("Player").GetComponent<SoundEvent>();
            // Carriage returns are stripped so the check works with either line ending.
            Assert.Equal("warning: nao foi encontrado o audio NoSuchClip\n", Game.Output(() => sounds.PlayEffect("NoSuchClip")).Replace("\r", ""));
        }
    }
}
