/*
 * Drives the Write page, a keyboard of Musnad signs with space, backspace, clear and a layout key,
 * under English and Arabic app languages. Each tap adds a sign, and a bracketed transliteration of
 * it below. The text stays when the page is left and entered again within one start. Load/Save
 * keeps both lines in the Phone's home folder.
 */
using Xunit;

namespace X_ArabicMusnad.Tests
{
    public class WriteTests
    {
        [Fact]
        public void Write_KeysAddLettersAndTextStaysWhenReopened()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Write", "tap H", "tap L", "tap ⎵", "tap A", "back", "press Write");

            Assert.Contains("[𐩳] [𐩮] [𐩻] [𐩤]", screens[1]);
            // The keyboard ends with space, backspace, clear and the layout key Ⓐ.
            Assert.EndsWith("[𐩸] [𐩧] [⎵] [⌫] [❌] [Ⓐ]\n\n", screens[1]);
            // A space shows as an empty pair of brackets.
            Assert.Contains("Arabic Musnad\n𐩠𐩡𐩽𐩱\n[H][L][][A]\n", screens[7]);
        }

        [Fact]
        public void Write_BackspaceRemovesLastSignAndClearAsksFirst()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Write", "tap ⌫", "OK", "tap H", "tap ⎵", "tap ⌫", "tap ❌", "No", "tap ❌", "OK");

            // Backspace on empty text alerts; otherwise it removes the last sign, here the space.
            // Clear asks first, and No keeps the text.
            Assert.Contains("--- alert: \nNothing to delete", screens[2]);
            Assert.Contains("Arabic Musnad\n𐩠\n[H]\n", screens[6]);
            Assert.Contains("--- alert: Warning\nReally delete this entry?\n<OK> <No>", screens[7]);
            Assert.Contains("Arabic Musnad\n𐩠\n[H]\n", screens[8]);
            Assert.Contains("Arabic Musnad\n[𐩳]", screens[10]);
        }

        [Fact]
        public void Write_TransliterationFollowsLayoutAndAppLanguage()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Write", "tap H", "tap Ⓐ", "tap ه", "tap Ⓐ", "tap H", "tap Ⓐ");

            // Ⓐ cycles the key labels from Musnad (screens[1]) to Arabic (screens[3]) to Latin
            // (screens[5]) and back (screens[7]). Each tap adds the same sign whatever the layout,
            // and its bracket records the label it was typed with.
            Assert.Contains("[H]\n[ض] [ص] [ث]", screens[3]);
            Assert.Contains("Arabic Musnad\n𐩠𐩠\n[H][ه]\n", screens[4]);
            Assert.Contains("[H][ه]\n[ḍ] [ṣ] [ṯ]", screens[5]);
            Assert.Contains("𐩠𐩠𐩠\n[H][ه][H]\n[𐩳] [𐩮] [𐩻]", screens[7]);

            using var arabicPhone = new Phone("ar_SA.UTF-8");
            screens = arabicPhone.Run("press كتابة", "tap H");
            // With Arabic as app language, the Musnad layout records the transliteration in Arabic
            // letters.
            Assert.Contains("𐩠\n[ه]\n", screens[2]);
        }

        [Fact]
        public void WriteFile_SavesAndOpensTextWithTransliteration()
        {
            using var phone = new Phone();
            string[] screens = phone.Run("press Write", "tap H", "press Load/Save", "↪ Open", "tap L", "press Load/Save", "↩ Save",
                "tap ❌", "OK", "press Load/Save", "↪ Open", "press Load/Save", "back");

            // Unlike the Convert sheet, this one has no Append.
            Assert.Contains("--- action sheet: Load/Store values from Phone-Storage\n<↩ Save> <↪ Open> <cancel>", screens[3]);
            // Nothing saved yet: the text stays.
            Assert.Contains("Arabic Musnad\n𐩠\n[H]\n", screens[4]);
            Assert.Contains("Arabic Musnad\n[𐩳]", screens[9]);
            // After a clear, Open brings back both the signs and their transliteration.
            Assert.Contains("Arabic Musnad\n𐩠𐩡\n[H][L]\n", screens[11]);
            // Back closes the sheet with no choice: the text stays.
            Assert.Contains("Arabic Musnad\n𐩠𐩡\n[H][L]\n", screens[13]);
        }

        [Fact]
        public void Write_CopySharesAndHelpInAppLanguage()
        {
            using var phone = new Phone("ar_SA.UTF-8");
            string[] screens = phone.Run("press كتابة", "tap H", "press نسخ", "حسناً", "press مشاركة", "press الإدخال");

            Assert.StartsWith("=== ر-ح-م ===\ntoolbar: [مشاركة] [تحميل/حفظ] [نسخ] [الإدخال]", screens[1]);
            // Copy puts the text, a blank line and the transliteration on the clipboard and shows
            // the closing line in an alert. Share adds that closing line to the same content.
            Assert.StartsWith("~ clipboard:\n𐩠\n\n[ه]\n~", screens[3]);
            Assert.Contains("--- alert: \nكُتب بواسطة تطبيق المسند.\n<حسناً>", screens[3]);
            Assert.StartsWith("~ share sheet: Musnad - خط مسند عربي / Musnad - خط مسند عربي\n𐩠\n\n[ه]\n\nكُتب بواسطة تطبيق المسند.\n~", screens[5]);
            Assert.StartsWith("=== ر-ح-م ===\nالإدخال\nاضغط على المفاتيح", screens[6]);
        }
    }
}
