/*
 * LocalizedResources wraps a ResourceManager for a given resource type and serves strings through
 * an indexer in the current culture. It subscribes to MessagingCenter messages sent with an empty
 * message name and a culture-name string. On each message it swaps the culture and raises a change
 * for the indexer, so bound text is looked up again. L2R_Options is a one-way value converter that
 * turns any value's text into a FlowDirection.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;

namespace X_ArabicMusnad
{
    //*********************************************************************
    public class LocalizedResources : INotifyPropertyChanged
    {
        const string defaultLanguage = "en";
        private readonly ResourceManager resourceManager;
        private CultureInfo currentCultureInfo;

        public string this[string key]
        {
            // GetString falls back through parent cultures to the neutral resources and returns
            // null when the key exists nowhere.
            get { return resourceManager.GetString(key, currentCultureInfo); }
        }

        /// <summary>
        /// A null language becomes "en". A name that CultureInfo does not recognize throws here.
        /// </summary>
        public LocalizedResources(System.Type resource, string language = null)
            : this(resource, new CultureInfo(language ?? defaultLanguage))
        { }

        public LocalizedResources(System.Type resource, CultureInfo cultureInfo)
        {
            currentCultureInfo = cultureInfo;
            resourceManager = new ResourceManager(resource);

            // Any sender that sends an object/string message with an empty name switches the
            // culture of every instance subscribed this way.
            MessagingCenter.Subscribe<object, string>(this, string.Empty, (s, newCult) => { OnCultureChanged(s, newCult); });
        }

        private void OnCultureChanged(object s, string newCult)
        {
            currentCultureInfo = new CultureInfo(newCult);
            // "Item" is the CLR name of the indexer, so bindings on any key re-read their value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item"));
        }
        public event PropertyChangedEventHandler PropertyChanged;
   }

    //*********************************************************************
    class L2R_Options : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The check is on lowercased text: "LeftToRight" gives "lefttoright", which contains
            // "leftto", so the result is LeftToRight. "RightToLeft" gives "righttoleft", which
            // does not, so the result is RightToLeft. A null value throws.
            if(value.ToString().ToLower().Contains("leftto"))
                return FlowDirection.LeftToRight;
            else
                return FlowDirection.RightToLeft;
        }
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new System.NotImplementedException();
        }
    }
}
