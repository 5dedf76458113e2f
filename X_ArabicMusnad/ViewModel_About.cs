/*
 * Lets the user pick a UI language from a fixed list. Choosing one stores its code as the app
 * language, saves it to application properties and broadcasts the culture name through
 * MessagingCenter.
 */
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace X_ArabicMusnad
{
    class ViewModel_About : ViewModel_Base
    {
        public List<string> Languages { get; set; } = new List<string>
        {
            "en English",
            "de Deutsch",
            "ar اللغة العربية",
        };

        string p_selectedLanguage;
        public string selectedLanguage {
            get { return p_selectedLanguage; }
            set { p_selectedLanguage = value;  SetLanguage(); }
        }
        void SetLanguage()
        {
            // Takes the first two characters, so "ar اللغة العربية" gives "ar"; every list entry
            // must start with its two-letter code.
            App._currentLanguage = selectedLanguage.Substring(0, 2);
            Application.Current.Properties["language"] = App._currentLanguage;
            Application.Current.SavePropertiesAsync();
            MessagingCenter.Send<object, string>(this, string.Empty, new CultureInfo(App._currentLanguage).ToString());
        }



        public ViewModel_About()
        {
            // Writes the field directly, so constructing does not save or broadcast.
            p_selectedLanguage = App._currentLanguage;
        }



    }
}
