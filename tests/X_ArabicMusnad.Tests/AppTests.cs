/*
 * Starts the app on a simulated phone under a chosen locale, sends it commands and checks the
 * printed screens for the language choice, the menu's pages, the help texts, the About and
 * Settings tabs, and what survives sleep and a new start.
 */
using Xunit;

namespace X_ArabicMusnad.Tests
{
    public class AppTests
    {
        /// <summary>
        /// The welcome page's toolbar in English, used where a test only needs to see the main menu
        /// back on screen.
        /// </summary>
        const string Menu = "toolbar: [Convert] [Write] [Alphabet] [Numbers] [Arrangement] [Info] [Settings] [About]";

        [Fact]
        public void Start_ShowsWelcomeInDeviceLanguageAndLoadsTheLetters()
        {
            // de from de_DE is in the ar/en/de list, so German texts are chosen on the first
            // start.
            using var phone = new Phone("de_DE.UTF-8");
            string[] screens = phone.Run("press Alphabet");

            Assert.StartsWith("=== Ra-Ha-Ma ===\ntoolbar: [Umwandeln] [Schreiben] [Alphabet] [Zahlen] [Anordnung] [Info] [Einstellungen] [Über]", screens[0]);
            Assert.Contains("Willkommen\nSeien Sie gegrüßt.", screens[0]);
            // One tile a letter: the Musnad letter on a line of its own, then its Arabic letter and name.
            Assert.Equal(29, AlphabetTests.Letters(screens[1]));
            Assert.Contains("𐩠\nه\nHe\n𐩡\nل\nLamedh", screens[1]);
        }

        [Fact]
        public void Start_FallsBackToEnglishForAnotherDeviceLanguage()
        {
            // fr is not in that list, so the app falls back to en.
            using var phone = new Phone("fr_FR.UTF-8");
            string[] screens = phone.Run();

            Assert.Contains(Menu, screens[0]);
            Assert.Contains("Welcome\nGreetings to you.", screens[0]);
        }

        [Fact]
        public void Menu_OpensEachPage()
        {
            using var phone = new Phone();
            // OK dismisses the alert that opening Convert shows; each back returns to the welcome
            // page, so screens 3 and 17 show the menu again.
            string[] screens = phone.Run("press Convert", "OK", "back", "press Write", "back", "press Alphabet", "back",
                "press Numbers", "back", "press Arrangement", "back", "press Info", "back", "press Settings", "back", "press About", "back");

            Assert.StartsWith("=== Convert ===\ntoolbar: [Share] [Load/Save]", screens[1]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\ntoolbar: [Share] [Load/Save] [Copy] [Input]", screens[4]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\ntoolbar: [Overview]", screens[6]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\nNumbers\n", screens[8]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\nArrangement\n", screens[10]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\nInfo\n", screens[12]);
            // Settings and About open the same tabbed page, each on its own tab.
            Assert.StartsWith("=== Ra-Ha-Ma ===\ntabs: About (Settings)", screens[14]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\ntabs: (About) Settings", screens[16]);
            Assert.All(new[] { screens[3], screens[17] }, screen => Assert.Contains(Menu, screen));
        }

        [Fact]
        public void HelpPages_ShowHeadingAndTextInAppLanguage()
        {
            using var phone = new Phone("de_DE.UTF-8");
            string[] screens = phone.Run("press Zahlen", "back", "press Anordnung", "back", "press Info");

            Assert.StartsWith("=== Ra-Ha-Ma ===\nZahlen\nMusnad verwendet verschiedene Zahlzeichen.", screens[1]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\nAnordnung\nEs gibt mehrere Anordnungen.", screens[3]);
            Assert.StartsWith("=== Ra-Ha-Ma ===\nInfo\nMusnad ist die Schrift", screens[5]);
        }

        [Fact]
        public void About_OpensOnTabAskedForAndOpensThePlatformPage()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press About", "tap myArabic", "back", "press Settings");

            Assert.Contains("tabs: (About) Settings", screens[1]);
            Assert.Contains("This app teaches the Musnad", screens[1]);
            // Tapping myArabic opens a link, and the Launcher prints the link it opens ahead of
            // the screen.
            Assert.StartsWith("~ browser opens https://www.facebook.com/", screens[2]);
            Assert.Contains("tabs: About (Settings)", screens[4]);
            Assert.Contains("Language change: en English | de Deutsch | ar اللغة العربية", screens[4]);
        }

        [Fact]
        public void Settings_LanguageSwitchesOpenPagesAndIsKeptAfterRestart()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Settings", "pick de Deutsch", "back");

            Assert.Contains("tabs: Über (Einstellungen)", screens[2]);
            Assert.Contains("Sprachwechsel: en English | *de Deutsch* | ar اللغة العربية", screens[2]);
            // The welcome page below was open all the time.
            Assert.Contains("toolbar: [Umwandeln] [Schreiben]", screens[3]);

            // A second run starts the app again; it shows German only because the constructor
            // reads back the language saved by the first run.
            screens = phone.Run();
            Assert.Contains("Willkommen", screens[0]);
        }

        [Fact]
        public void Sleep_KeepsConvertTextAndHintFlagForNextStart()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Convert", "OK", "type Edit_arabic سلام", "tap Btn_Konvert", "sleep", "resume");
            // The first visit to Convert opens this hint alert, which the OK command answers.
            Assert.Contains("--- alert: \nاصدار تجريبي", screens[1]);

            // The hint is gone and both texts are back because OnSleep wrote H_arabic and ShowHint
            // and OnStart read them back.
            screens = phone.Run("press Convert");
            Assert.DoesNotContain("--- alert", screens[1]);
            Assert.Contains("Edit_musnad: 𐩪𐩡𐩱𐩣\n", screens[1]);
            Assert.Contains("Edit_arabic: سلام\n", screens[1]);
        }
    }
}
