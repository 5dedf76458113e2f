/*
 * Holds an app-wide ResourceManager field and a helper that sets the current thread's formatting
 * culture and UI culture together to one given culture.
 */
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

        public static void SetCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

    }
}
