/*
 * Drives the Convert page through Phone, which starts the app fresh on each Run and returns one
 * screen per command after the first, so screens[n] is what command n left. Btn_Konvert fills
 * Edit_musnad from Edit_arabic. Load/Save keeps the input in the Phone's home folder, which lasts
 * across Run calls on one Phone.
 */
using Xunit;

namespace X_ArabicMusnad.Tests
{
    public class ConvertTests
    {
        [Fact]
        public void Convert_ShowsHintOnceAndConvertsArabicToMusnad()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Convert", "OK", "type Edit_arabic سلام عليكم", "tap Btn_Konvert", "back", "press Convert");

            // The hint alert shows on the first press of Convert; screens[6], after back and a
            // second press, has none.
            Assert.Contains("--- alert: \nاصدار تجريبي", screens[1]);
            Assert.Contains("Edit_musnad: 𐩪𐩡𐩱𐩣𐩽𐩲𐩡𐩺𐩫𐩣\n", screens[4]);
            Assert.DoesNotContain("--- alert", screens[6]);
        }

        [Fact]
        public void Convert_ConvertsBothWaysAndListsWhatHasNoCounterpart()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Convert", "OK", "type Edit_arabic سل𐩱𐩣 x?", "tap Btn_Konvert", "OK",
                "type Edit_arabic", "tap Btn_Konvert");

            // x and ? have no counterpart, so the warning lists them. screens[5] shows that Arabic
            // letters became Musnad, Musnad letters became Arabic and the space became a Musnad
            // sign.
            Assert.Contains("--- alert: Warning\nCan not convert:\n   x ? \n<OK>", screens[4]);
            Assert.Contains("Edit_musnad: 𐩪𐩡ام𐩽\n", screens[5]);
            // Empty input leaves the last result.
            Assert.DoesNotContain("--- alert", screens[7]);
            Assert.Contains("Edit_musnad: 𐩪𐩡ام𐩽\n", screens[7]);
        }

        [Fact]
        public void ConvertFile_SavesInputAndOpensItAfterRestart()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Convert", "OK", "type Edit_arabic بيت", "press Load/Save");
            Assert.Contains("--- action sheet: Load/Store values from Phone-Storage\n<↩ Save> <↪ Open> <↬ Append> <cancel>", screens[4]);
            phone.Run("press Convert", "press Load/Save", "↩ Save");

            // The third start clears the field before opening, so the word comes from what the
            // second start saved. Open also fills in its Musnad form.
            screens = phone.Run("press Convert", "type Edit_arabic", "press Load/Save", "↪ Open");
            Assert.Contains("Edit_arabic: بيت\n", screens[4]);
            Assert.Contains("Edit_musnad: 𐩨𐩺𐩩\n", screens[4]);
        }

        [Fact]
        public void ConvertFile_AppendsOnNewLineAndWarnsWhenNothingWasSaved()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Convert", "OK", "press Load/Save", "↪ Open", "OK", "press Load/Save", "↬ Append", "OK",
                "type Edit_arabic بيت", "press Load/Save", "↩ Save", "type Edit_arabic باب", "press Load/Save", "cancel",
                "press Load/Save", "↬ Append", "press Load/Save", "back");

            // In a fresh home folder nothing is saved yet, so both Open and Append warn.
            Assert.Contains("--- alert: Warning\nNo data available.\n<OK>", screens[4]);
            Assert.Contains("--- alert: Warning\nNo data available.\n<OK>", screens[7]);
            Assert.Contains("Edit_arabic: باب\n", screens[14]);
            // Append keeps the current text, adds the saved text on a new line and converts both
            // lines.
            Assert.Contains("Edit_arabic: باب\nبيت\n", screens[16]);
            Assert.Contains("Edit_musnad: 𐩨𐩱𐩨\n𐩨𐩺𐩩\n", screens[16]);
            // Back closes the sheet with no choice: the text stays.
            Assert.Contains("Edit_arabic: باب\nبيت\n", screens[18]);
        }

        [Fact]
        public void Share_SharesMusnadInputAndHintOrWarnsWithNothingConverted()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Convert", "OK", "press Share", "OK", "type Edit_arabic بيت", "tap Btn_Konvert", "press Share");

            // Share warns while nothing is converted. Afterwards the sheet carries the Musnad
            // text, then the Arabic input, then a closing line.
            Assert.Contains("--- alert: Warning\nNo data available.", screens[3]);
            Assert.StartsWith("~ share sheet: Musnad - خط مسند عربي / Musnad - خط مسند عربي\n𐩨𐩺𐩩\n\nبيت\n\nWritten with the Musnad app.\n~", screens[7]);
        }
    }
}
