/*
 * Two static string helpers. RemoveDiacritics strips combining marks by decomposing, filtering and
 * recomposing the text. GetArabicNummbers swaps each Arabic-Indic digit for its ASCII counterpart
 * and leaves other characters unchanged.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace X_ArabicMusnad
{
    //*********************************************************************
    public class XMethoden
    {
        internal static string RemoveDiacritics(string text)
        {
            // FormD splits a precomposed character into its base and marks, for example "é" into
            // "e" plus U+0301. Dropping NonSpacingMark characters and recomposing with FormC then
            // gives "cafe" from "café".
            return string.Concat(
                text.Normalize(NormalizationForm.FormD).Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark)
            ).Normalize(NormalizationForm.FormC);
        }
        internal static string GetArabicNummbers(string text)
        {
            List<char> arabic = new List<char>() { '٠', '١', '٢', '٣', '٤', '٥', '٦', '٧', '٨', '٩',
                                                    '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
            // Entry i is paired with entry i + 10, so "١٢" becomes "12". Null text throws.
            for (int i = 0; i < 10; i++)
                text = text.Replace(arabic[i], arabic[i + 10]);
            return text;
        }
    }
}
