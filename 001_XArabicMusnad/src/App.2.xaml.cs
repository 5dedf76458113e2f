using System.Text;

using Xamarin.Forms;
using X_ArabicMusnad;

using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using Xamarin.Essentials;

namespace X_ArabicMusnad
{
    public partial class App : Application
    {
        public static ResourceManager resources;

        public App()
        {
            InitializeComponent();

            resources = new ResourceManager(
              "X_ArabicMusnad.Resources.AppResources", typeof(IApp).GetTypeInfo().Assembly);

            MainPage = new NavigationPage(new P_Convert() { Title = "Musnad - مسند", Padding = new Thickness(7) });
        }

        public static void SetCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// Returns the key itself when the resource has no entry, so a missing key shows as its own
        /// name instead of null.
        /// </summary>
        public static dynamic GetResxText(string text)
        {
            string mText = resources.GetString(text);

            if (mText == null) return text;
            else return mText;
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            if (Current.Properties.ContainsKey("H_arabic"))
            {
                // These keys must match the ones written in OnSleep, or the saved text and hint
                // state are lost between runs.
                P_Convert._arabic = Current.Properties["H_arabic"].ToString();
            }
            if (Current.Properties.ContainsKey("ShowHint"))
            {
                // The cast holds only while OnSleep stores a bool under this key.
                P_Convert._showHint = (bool)Current.Properties["ShowHint"];
            }
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            Current.Properties["H_arabic"] = P_Convert._arabic;
            Current.Properties["ShowHint"] = P_Convert._showHint;
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

    }
}
