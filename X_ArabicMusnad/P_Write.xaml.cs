/*
 * Builds an on-screen Old South Arabian (Musnad) keyboard and keeps two running texts: the Musnad
 * string and a bracketed transliteration of each key pressed. On appearing, the page builds a 3×11
 * grid, places one button per entry of the parallel key lists, and labels the letter buttons in
 * the active script. Every click goes through X_Clicked, which uses the button's ClassId to edit
 * both texts or run a control key. The texts and the active script are static, so they survive the
 * page being rebuilt. The toolbar handlers save, load, copy and share the same two-line text.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace X_ArabicMusnad
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class P_Write : ContentPage
    {
        #region IV. Deklarationen
        /// <summary>
        /// Holds one "[x]" group per typed key ("[]" for a space), which is what lets backspace cut
        /// from the last "[".
        /// </summary>
        static string _lateinText = "";
        /// <summary>
        /// Starts as null, and C# concatenation treats it as empty on the first key. Each Musnad
        /// character lies outside the Basic Multilingual Plane, so it takes two UTF-16 chars.
        /// </summary>
        static string _oldCharText;
        /// <summary>
        /// Built once from the app language, so every resource string on this page resolves in that
        /// culture.
        /// </summary>
        private System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(App._currentLanguage);
        private System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(Resx.MyResources));
        #endregion

        #region V.0 Arrays
        /**************************************************************/
        /****************   Layout Arrays        **********************/
        /**************************************************************/
        private int rows = 3;
        private int clms = 11;
        List<string> keyboard;
        /// <summary>
        /// The three lists are parallel: index k is the same key in each, 29 letters (0–28) then
        /// four control keys (29–32). Together that is 33 entries, exactly rows × clms.
        /// </summary>
        private List<string> latein = new List<string>() { "ḍ", "ṣ", "ṯ", "Q", "F", "ġ", "ʿ", "H", "ḫ", "ḥ", "G", "š", "S", "Y", "B", "L", "A", "T", "N", "M", "K", "W", "s³", "ẓ", "ṭ", "ḏ", "D", "Z", "R", "⎵", "⌫", "❌", "Ⓐ" };
        private List<string> arabisch = new List<string>() { "ض", "ص", "ث", "ق", "ف", "غ", "ع", "ه", "خ", "ح", "ج", "ش", "س", "ي", "ب", "ل", "ا", "ت", "ن", "م", "ك", "و", "س³", "ظ", "ط", "ذ", "د", "ز", "ر", "⎵", "⌫", "❌", "Ⓐ" };
        private List<string> musnad = new List<string>() { "𐩳", "𐩮", "𐩻", "𐩤", "𐩰", "𐩶", "𐩲", "𐩠", "𐩭", "𐩢", "𐩴", "𐩦", "𐩪", "𐩺", "𐩨", "𐩡", "𐩱", "𐩩", "𐩬", "𐩣", "𐩫", "𐩥", "𐩯", "𐩼", "𐩷", "𐩹", "𐩵", "𐩸", "𐩧", "⎵", "⌫", "❌", "Ⓐ" };
        #endregion

        #region I. Ressourcen und Page-Event-Handler
        /// <summary>
        /// Cycles "mu" → "ar" → "lt"; any other value is treated as "lt". Being static, the chosen
        /// script persists across visits.
        /// </summary>
        public static string aktivKeyboard = "mu";
        public P_Write()
        {
            BindingContext = new ViewModel_Base();
            InitializeComponent();
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            // SetTastatur reads keyboard.Count and keyboard[k], so keyboard must be non-null
            // before it runs; BelegKeyboard then picks the real script.
            keyboard = musnad;
            CreateKeyboard(rows, clms);
            SetTastatur();
            // Must come after SetTastatur, because it indexes the grid's children that SetTastatur
            // just added.
            BelegKeyboard();
            // Restores the texts kept in the static fields, for example after returning from the
            // help page.
            Lbl_input.Text = _oldCharText;
            Lbl_latein.Text = _lateinText;

            if (App._currentLanguage != "ar")
            {
                Lbl_latein.FlowDirection = FlowDirection.LeftToRight;
                Lbl_latein.FontSize = 12;
            }
            else
            {
                Lbl_latein.FlowDirection = FlowDirection.RightToLeft;
                Lbl_latein.FontSize = 14;
            }
        }
        #endregion

        #region II. Tastaturfunktionen
        /// <summary>
        /// Rebuilds the rows and columns from scratch, so calling it on every appearance never
        /// stacks extra definitions.
        /// </summary>
        private void CreateKeyboard(int rows, int clms)
        {
            Grd_tastatur.RowDefinitions.Clear();
            Grd_tastatur.ColumnDefinitions.Clear();

            for (int i = 0; i < rows; i++)
            {
                Grd_tastatur.RowDefinitions.Add(new RowDefinition { });
            }

            for (int i = 0; i < clms; i++)
            {
                Grd_tastatur.ColumnDefinitions.Add(new ColumnDefinition { });
            }
        }

        private void SetTastatur()
        {
            // Clearing first makes the child order match the key index, which BelegKeyboard relies
            // on.
            Grd_tastatur.Children.Clear();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < clms; j++)
                {
                    // Stops a row early if the list is shorter than the grid; with 33 entries and
                    // 33 cells, every cell gets a button.
                    if ((i * clms + j) >= keyboard.Count)
                    {
                        break;
                    }

                    {
                        // Row-major index: for example, row 2, column 7 gives 2 × 11 + 7 = 29, the
                        // first control key.
                        int k = i * clms + j;
                        if (keyboard[k] != "") { CreateButton(k, i, j, keyboard[k], 1); }
                    }
                }
            }
        }

        private void CreateButton(int tstNr, int i, int j, string zeichen, int cSpan)
        {
            var btn = new Button
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                Margin = new Thickness(1),
                BackgroundColor = Color.Transparent,
                TextColor = Color.White,
                HeightRequest = 18
            };
            if (Device.RuntimePlatform == "Android") { btn.Style = (Style)Application.Current.Resources["MusnadButton"]; }

            Grd_tastatur.Children.Add(btn);
            // ClassId is always the Latin entry, so X_Clicked can identify a key whichever script
            // is displayed.
            btn.ClassId = latein[tstNr];
            btn.SetValue(Grid.ColumnProperty, j);
            btn.SetValue(Grid.RowProperty, i);
            btn.SetValue(Grid.ColumnSpanProperty, cSpan);
            btn.Padding = new Thickness(-1);
            btn.BorderWidth = 0;

            // Only control keys get their text here; letter texts are set by BelegKeyboard so they
            // can change with the script.
            if (tstNr >= 29)
            {
                btn.HeightRequest = 14;
                btn.TextColor = Color.FromHex("#03A9F4");
                btn.Text = zeichen;
            }

            btn.Clicked += X_Clicked;
        }

        private void BelegKeyboard()
        {
            if (aktivKeyboard == "mu") { keyboard = musnad; } else if (aktivKeyboard == "ar") { keyboard = arabisch; } else { keyboard = latein; }

            // Touches only the 29 letter buttons; the control keys keep their fixed symbols.
            for (int i = 0; i < 29; i++)
            {
                Button btn = (Grd_tastatur.Children[i] as Button);
                btn.Text = keyboard[i];

                if (aktivKeyboard == "lt") { btn.FontAttributes = FontAttributes.None; } else { btn.FontAttributes = FontAttributes.Bold; }
            }
        }
        #endregion

        #region III. Klick-Event-Handler Tastatur
        async void X_Clicked(object sender, EventArgs e)
        {
            string key = (sender as Button).ClassId;

            switch (key)
            {
                case "Ⓐ":
                    // Switching only relabels the buttons; it does not change what gets typed.
                    if (aktivKeyboard == "mu") { aktivKeyboard = "ar"; } else { if (aktivKeyboard == "ar") { aktivKeyboard = "lt"; } else aktivKeyboard = "mu"; }
                    BelegKeyboard();
                    break;

                case "⌫":
                    // Fewer than two chars means there is no whole Musnad character to remove, so
                    // a hint is shown instead.
                    if (string.IsNullOrEmpty(_oldCharText) || _oldCharText.Length < 2)
                    {
                        await DisplayAlert("", resourceManager.GetString("deleteCharHint", ci), resourceManager.GetString("ok", ci));
                    }
                    else
                    {
                        // Removes one surrogate pair, which is one Musnad character or one space
                        // marker.
                        _oldCharText = _oldCharText.Remove(_oldCharText.Length - 2, 2);
                        Lbl_input.Text = _oldCharText;
                        // Drops the last "[..]" group, keeping the transliteration in step with
                        // the Musnad text.
                        _lateinText = _lateinText.Remove(_lateinText.LastIndexOf("["));
                        Lbl_latein.Text = _lateinText;
                    }
                    break;

                case "❌":
                    // DisplayAlert with two buttons returns true only for the accept button, so
                    // cancelling leaves everything intact.
                    if (await this.DisplayAlert(resourceManager.GetString("warning", ci), resourceManager.GetString("realyDelete", ci), resourceManager.GetString("ok", ci), resourceManager.GetString("no", ci)))
                    {
                        Lbl_latein.Text = Lbl_input.Text = _lateinText = _oldCharText = "";
                    }
                    break;

                case "⎵":
                    // The space marker is also a two-char character, so backspace removes it like
                    // a letter.
                    _oldCharText += "𐩽";
                    Lbl_input.Text = _oldCharText;
                    _lateinText += "[]";
                    Lbl_latein.Text = _lateinText;
                    break;

                case "📋":
                    if (!string.IsNullOrEmpty(Lbl_input.Text))
                    {
                        await Xamarin.Essentials.Clipboard.SetTextAsync(Lbl_input.Text + "\n\n" + Lbl_latein.Text);
                    }
                    try { Xamarin.Essentials.Vibration.Vibrate(); } catch (Exception) { }
                    break;

                default:
                    // Key is a Latin entry taken from ClassId, so the index is valid for all three
                    // lists.
                    int musnadNr = latein.IndexOf(key);
                    // The Musnad character is always appended; only the bracketed transliteration
                    // depends on the active script.
                    _oldCharText = _oldCharText + musnad[musnadNr];

                    if (aktivKeyboard == "mu")
                    {
                        // On the Musnad keyboard, the transliteration follows the app language.
                        // For example, key "B" (index 14) adds "[B]", or "[ب]" when the language
                        // is Arabic.
                        if (App._currentLanguage != "ar")
                        {
                            _lateinText = _lateinText + "[" + latein[musnadNr] + "]";
                        }
                        else
                        {
                            _lateinText = _lateinText + "[" + arabisch[musnadNr] + "]";
                        }
                    }
                    else
                    {
                        if (aktivKeyboard == "ar")
                        {
                            _lateinText = _lateinText + "[" + arabisch[musnadNr] + "]";
                        }
                        else
                        {
                            _lateinText = _lateinText + "[" + latein[musnadNr] + "]";
                        }
                    }

                    Lbl_input.Text = _oldCharText;
                    Lbl_latein.Text = _lateinText;
                    break;
            }
        }
        #endregion

        #region IV. Klick-Event-Handler Buttons
        /// <summary>
        /// Saves and loads the same "Musnad, blank line, transliteration" layout that copy and
        /// share produce.
        /// </summary>
        async void Btn_folder_Clicked(object sender, EventArgs e)
        {
            string[] items = App.GetResxText("localStorageOptions").Split(';');
            var res = await this.DisplayActionSheet(App.GetResxText("localStorageMessage"), "cancel", null, items[0], items[1]);

            // Only the first char of the choice is checked, so "cancel", or no choice (null), matches no case.
            switch (res?[0].ToString())
            {
                // Lokale Datei anlegen bzw. überschreiben ...
                case "↩":
                    // Schreibe String in JSON-String:
                    string jsonString = XStorage.SerializeJson<string>(_oldCharText + "\n\n" + Lbl_latein.Text);
                    // Schreibe JSON-String als Datei in Interner Speicher:
                    XStorage.WriteStorageFile<string>(jsonString, "keilschriftText.jsn");
                    // Overwrites any earlier save, because the file name is fixed.
                    break;

                // Lokale Datei laden ...
                case "↪":
                    // Datei aus Interner Speicher laden:
                    string _jsnOutput = await XStorage.ReadStorageFile("keilschriftText.jsn");
                    // Ist Datei vorhanden, dann JSON-String in String umformatiert:
                    if (!_jsnOutput.Contains("**no*data"))
                    {
                        // JSON-String in Schriftstring konvertieren ...
                        string output = XStorage.DeserializeJson<string>(_jsnOutput);                        
                        // String zeilenweise öffnen ...
                        string[] outputLines = output.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);

                        // Both parts are required; otherwise the current texts are left unchanged.
                        if (outputLines.Length > 1)
                        {
                            _oldCharText = outputLines[0];
                            _lateinText = outputLines[1];
                            Lbl_input.Text = _oldCharText;
                            Lbl_latein.Text = _lateinText;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the hint only when something was copied; the vibration runs either way.
        /// </summary>
        async void Btn_copy_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Lbl_input.Text))
            {
                await Xamarin.Essentials.Clipboard.SetTextAsync(Lbl_input.Text + "\n\n" + Lbl_latein.Text);
                await DisplayAlert("", resourceManager.GetString("shareHint", ci), resourceManager.GetString("ok", ci));
            }
            // Any exception from vibration is swallowed so that a missing feature does not break
            // the click.
            try { Xamarin.Essentials.Vibration.Vibrate(); } catch (Exception) { }
        }

        async void Btn_help_Clicked(object sender, EventArgs e)
        {
            // The help page reads its title, heading, text and flow direction from this anonymous
            // binding object.
            await Navigation.PushAsync(new P_Help { BindingContext = new { title = resourceManager.GetString("appName", ci), head = resourceManager.GetString("helpUsePad", ci), flowdirection = resourceManager.GetString("flowDirection", ci), text = resourceManager.GetString("helpUsePadText", ci) } });
        }

        async void Btn_share_Clicked(object sender, EventArgs e)
        {
            // Shares the static Musnad text plus the transliteration label and a localized hint,
            // separated by blank lines.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
            {
                Text = _oldCharText + "\n\n" + Lbl_latein.Text + "\n\n" + resourceManager.GetString("shareHint", ci),
                Title = "Musnad - خط مسند عربي",
                Subject = "Musnad - خط مسند عربي"
            });
        }
        #endregion
    }
}
