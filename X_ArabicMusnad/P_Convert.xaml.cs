/*
 * Converts text in both directions between Arabic letters and Musnad glyphs on a page with two
 * editors, and saves, restores or shares that text. The Arabic input is kept in the static _arabic
 * field, so it survives the page being recreated, and OnAppearing re-runs the conversion on it.
 * Btn_Konvert_Clicked splits the input into text elements and looks each one up in two
 * index-paired lists. Storage goes through XStorage as a JSON string in one fixed file, and
 * GetJSON turns missing or unreadable content into an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using X_ArabicMusnad;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace X_ArabicMusnad
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class P_Convert : ContentPage
	{
        internal static string _arabic = "";
        /// <summary>
        /// Static, so the hint below appears once per process rather than once per page instance.
        /// </summary>
        internal static bool _showHint = true;

        /// <summary>
        /// Paired by index with musnad: arabisch[j] converts to musnad[j] and back. The newline, ❌
        /// and Ⓐ entries map to themselves, while the space maps to a Musnad entry.
        /// </summary>
        List<string> arabisch = new List<string> {"ض","ص","ث","ق","ف","غ","ع","ه","خ","ح","ج","ش","س","ي","ب","ل","ا","ت","ن","م","ك","و","س³","ظ","ط","ذ","د","ز","ر"," ","\n","❌","Ⓐ" };
        List<string> musnad = new List<string> { "𐩳", "𐩮", "𐩻", "𐩤", "𐩰", "𐩶", "𐩲", "𐩠", "𐩭", "𐩢", "𐩴", "𐩦", "𐩪", "𐩺", "𐩨", "𐩡", "𐩱", "𐩩", "𐩬", "𐩣", "𐩫", "𐩥", "𐩯", "𐩼", "𐩷", "𐩹", "𐩵", "𐩸", "𐩧", "𐩽", "\n", "❌", "Ⓐ" };

        public P_Convert()
		{
            BindingContext = new ViewModel_Base();
            InitializeComponent();
        }

       

        protected override async void OnAppearing() // Invoked immediately after the page becomes visible
        {
            base.OnAppearing();
            // Hide this hint after the first time.
            if (_showHint)
            {
                await DisplayAlert("", "اصدار تجريبي باللغة العربية فقط!\n\nنود التنويه، بأن الأحرف ال 29 للأبجدية وبالشكل التأريخي فقط سوف يتم تحويلها الى نص المسند وحسب النص المُدخَل باللغة العربية. وبما ان الحرف سامخ 𐩯 مفقود بالعربية الفصحى، فلن يتم التحويل اليه.\n\nAn experimental version ONLY in Aarabic.", "OK");
            }
            // Cleared after the awaited alert, so later appearances skip it.
            _showHint = false;
            Edit_arabic.Text = _arabic;
          
            // Null sender and args are harmless because the handler never reads them; this redraws
            // the Musnad editor from the restored text.
            Btn_Konvert_Clicked(null, null);
        }


        private void Edit_arabic_Completed(object sender, EventArgs e)
        {
            _arabic = Edit_arabic.Text;
        }

        private async void Btn_Konvert_Clicked(object sender, EventArgs e)
        {
            // Re-reads the editor because Completed may not have fired yet.
            _arabic = Edit_arabic.Text; // if user click right now.
            if (string.IsNullOrEmpty(_arabic)) return;
            

            string msnd = "";
            string wrong = "";
            var elements = new List<string>();
            // Text elements keep a Musnad glyph whole. It is two UTF-16 chars outside the Basic
            // Multilingual Plane, so it can match its list entry and allow Musnad-to-Arabic
            // conversion.
            var enumerator = StringInfo.GetTextElementEnumerator(_arabic);
            while (enumerator.MoveNext())
            {
                elements.Add(enumerator.Current.ToString());
            }


            foreach (string i in elements)
            {
                // Arabic-to-Musnad is tried first, then the reverse. For example, "ب" is found at
                // index 14 and becomes musnad[14]. Anything in neither list, such as a digit, goes
                // into wrong.
                int j = arabisch.IndexOf(i);
                if (j >= 0) msnd += musnad[j];
                else
                {
                    int k = musnad.IndexOf(i);
                    if (k >= 0) msnd += arabisch[k];
                    else wrong += i + " ";
                }
            }

            // The output is still written after the warning, without the unmatched elements.
            if (wrong != "") await DisplayAlert(App.GetResxText("warning"), App.GetResxText("convertError") + "\n" + "   " + wrong, App.GetResxText("ok"));
            Edit_musnad.Text = msnd;
        }

        private string GetMusnad()
        {
            string line = _arabic.Replace(" ", "");
            string MsndText = "";
            // Steps two chars at a time because each Musnad glyph takes two UTF-16 chars; spaces
            // were removed first so the pairs line up.
            for (int i = 0; i < line.Length; i += 2)
            {
                string j = line.Substring(i, 2);
                int k = musnad.IndexOf(j);
                if (k >= 0) MsndText += arabisch[k];
            }
            return MsndText;
        }

        async void Btn_localStorage_Clicked(object sender, EventArgs e)
        {
            string[] options = App.GetResxText("localStorageOptions").Split(';');
            // Offers only the first three entries of the semicolon-separated resource string.
            var localStorage = await DisplayActionSheet(App.GetResxText("localStorageMessage"), "cancel", null, new string[] { options[0], options[1], options[2] });

            // The first character of the chosen option selects the action; a cancelled sheet gives
            // null and falls to default.
            switch (localStorage?.Substring(0, 1))
            {
                case "↩":
                    // Save
                    string jsonString = XStorage.SerializeJson(Edit_arabic.Text ?? "");
                    // Overwrites any earlier saved text in the same file.
                    XStorage.WriteStorageFile<string>(jsonString, "arabicConvertText.jsn");
                    break;
                case "↪":
                    // Read Json
                    string textArabic = await GetJSON("arabicConvertText.jsn");
                    if (string.IsNullOrEmpty(textArabic))
                    {
                        await DisplayAlert(App.GetResxText("warning"), App.GetResxText("noData"), App.GetResxText("ok"));
                    }
                    else
                    {
                        // Replaces the editor text, whereas the next case appends the saved text
                        // on a new line.
                        Edit_arabic.Text = textArabic;
                        Btn_Konvert_Clicked(null, null);
                    }
                    break;
                case "↬":
                    // Load
                    string textArabicNew = await GetJSON("arabicConvertText.jsn");
                    if (string.IsNullOrEmpty(textArabicNew))
                    {
                        await DisplayAlert(App.GetResxText("warning"), App.GetResxText("noData"), App.GetResxText("ok"));
                    }
                    else
                    {
                        Edit_arabic.Text += "\n" + textArabicNew;
                        Btn_Konvert_Clicked(null, null);
                    }
                    break;
                default:
                    break;
            }



        }

        async Task<string> GetJSON(string file)
        {
            string content = await XStorage.ReadStorageFile(file);
            try
            {
                string mContent = XStorage.DeserializeJson<string>(content);
                // Content containing the marker counts as no data. Any deserialization exception
                // also yields "", which callers report as noData.
                return content.Contains("**no*data") ? "" : mContent;
            }
            catch(Exception)
            {
                return "";
            }
            
            
        }

        async void Btn_share_Clicked(object sender, EventArgs e)
        {
            string mText = Edit_musnad.Text;
            if (string.IsNullOrEmpty(mText))
            {
                await DisplayAlert(App.GetResxText("warning"), App.GetResxText("noData"), App.GetResxText("ok"));
                return;
            }
            var mShare = new ShareTextRequest
            {
                Text = $"{mText}\n\n{Edit_arabic.Text}\n\n{ App.GetResxText("shareHint") }",
                Title = "Musnad - خط مسند عربي",
                Subject = "Musnad - خط مسند عربي"
            };

            await Share.RequestAsync(mShare);
        }
    }
}
