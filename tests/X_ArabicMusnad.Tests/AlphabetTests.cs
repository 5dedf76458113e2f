/*
 * Drives the alphabet pages by commands and checks the printed screens: tapping a tile shows one
 * letter's details and hides the tiles, Overview brings all tiles back, and swiping moves between
 * letters but stops at the first and last.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace X_ArabicMusnad.Tests
{
    public class AlphabetTests
    {
        /// <summary>How many lines show a Musnad letter alone: one a tile, and one for the details.</summary>
        internal static int Letters(string screen) => Regex.Matches(screen, "^\uD802[\uDE60-\uDE7C]$", RegexOptions.Multiline).Count;

        [Fact]
        public void Alphabet_TapShowsDetailsFoldsTilesAndOverviewShowsThem()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Alphabet", "tap 𐩤", "press Overview");

            Assert.Contains("𐩤\n(ana_qoph.png)\nANA Ar - عربي شمالي\nق\n", screens[2]);
            Assert.Contains("Names  قاف      Qoph\nيُنطق مثل الحرف العربي ق.\nUnicode: U+10A64        Transcription: q      IPA: q\n", screens[2]);
            Assert.Contains("(nab_qoph.png)\nNabatean\nቀ\nGeʿez\n𐤒\nPhoenician\nܩ\nSyriac\n𐎖\nUgaritic\nק\nHebrew", screens[2]);
            Assert.Equal(1, Letters(screens[2]));
            // 30 is the 29 tiles, U+10A60 to U+10A7C, plus the letter still open in the details.
            Assert.Equal(30, Letters(screens[3]));
        }

        [Fact]
        public void Alphabet_SwipeShowsNextOrPreviousAndStopsAtEnds()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Alphabet", "tap 𐩠", "swipe left", "swipe right", "press Overview", "tap 𐩼", "swipe right", "swipe left");

            // On the first letter swipe left keeps U+10A60 and swipe right moves on to U+10A61; on
            // the last, U+10A7C, it is the other way round, giving U+10A7B.
            Assert.Contains("Unicode: U+10A60 ", screens[3]);
            Assert.Contains("Unicode: U+10A61 ", screens[4]);
            Assert.Contains("Unicode: U+10A7C ", screens[7]);
            Assert.Contains("Unicode: U+10A7B ", screens[8]);
        }
    }
}
