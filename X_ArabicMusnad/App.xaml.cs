/*
 * Sets up the app's shared state. The constructor picks the interface language (the saved
 * "language" property, or else the device culture limited to ar, en or de, with en as fallback)
 * and shows the main page. OnStart loads the letter list from embedded XML, marks letters whose
 * ids appear in the saved "done" list as learned, and restores two P_Convert settings. OnSleep
 * writes these values back, and GetResxText looks up resource strings in the chosen language.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Resources;
using System.Globalization;
using Newtonsoft.Json;
using X_ArabicMusnad.Resx;

namespace X_ArabicMusnad
{
    public partial class App : Application
    {
        /// <summary>
        /// Default language, replaced in the constructor before any page is built and read by
        /// GetResxText.
        /// </summary>
        public static string _currentLanguage = "en";

        public static AppSettings _mySettings;
        /// <summary>
        /// Null until OnStart's awaited load finishes, so code such as OnSleep must handle null.
        /// </summary>
        public static List<Letter> _alphabet;
        public App()
        {
            // get app language
            if (Current.Properties.ContainsKey("language"))
            {
                // get saved language
                _currentLanguage = Current.Properties["language"].ToString();
            }
            else
            {
                var lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                List<string> supportedLangs = new List<string>
                {
                    "ar",// Arabic
                    "en",// English
                    "de"// German
                };
                // For example, a French device gives "fr", which is not in the list, so English is
                // used.
                lang = (supportedLangs.Contains(lang)) ? lang : "en";
                // Save default language
                Current.Properties["language"] = _currentLanguage = lang;
                Current.SavePropertiesAsync();
            }
            InitializeComponent();

            MainPage = new NavigationPage(new MainPage());
        }

        protected override async void OnStart()
        {
            // load letters
            _alphabet = await XStorage.GetEmbeddedXML<List<Letter>>("letters.xml");

            if (Current.Properties.ContainsKey("done"))
            {
                // The saved value is the JSON array of learned letter ids written by OnSleep.
                List<string> allDone = JsonConvert.DeserializeObject<List<string>>(Current.Properties["done"] as string);
                // mark all as done
                if (allDone.Count > 0)
                {
                    foreach (var item in _alphabet)
                    {
                        if (allDone.Contains(item.id))
                        {
                            item.learned = true;
                        }
                    }
                }
            }
            if (Current.Properties.ContainsKey("H_arabic"))
            {
                P_Convert._arabic = Current.Properties["H_arabic"].ToString();
            }
            if (Current.Properties.ContainsKey("ShowHint"))
            {
                // OnSleep stores this as a bool, so the cast reads it back directly.
                P_Convert._showHint = (bool)Current.Properties["ShowHint"];
            }
        }
        protected override async void OnSleep()
        {
            // save letters
            List<string> allDone = new List<string>();
            foreach (Letter l in _alphabet ?? new List<Letter>())
            {
                if (l.learned)
                {
                    allDone.Add(l.id);
                }
            }
            // Only learned letters are written, so a letter missing from the list is read back as
            // not learned; while the letters are not loaded, the saved list stays.
            if (_alphabet != null) Current.Properties["done"] = JsonConvert.SerializeObject(allDone);
            Current.Properties["H_arabic"] = P_Convert._arabic;
            Current.Properties["ShowHint"] = P_Convert._showHint;
            // Persists the properties dictionary so the values survive the app being closed.
            await Current.SavePropertiesAsync();
        }

        protected override void OnResume()
        {
        }


        public static string GetResxText(string text)
        {
            // Reference to the text of the select language
            var resource = new ResourceManager(typeof(MyResources));
            // A missing key returns the key text itself, so an untranslated entry shows its name
            // instead of null.
            return resource.GetString(text, new CultureInfo(_currentLanguage)) ?? text;
        }
    }
}
