/*
 * Base for view models: each instance builds its LocalizedResources for the language current when
 * it is constructed, and raises PropertyChanged on request.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace X_ArabicMusnad
{
    public class ViewModel_Base : INotifyPropertyChanged
    {
        public LocalizedResources resources { get; private set; }

        public ViewModel_Base()
        {
            this.resources = new LocalizedResources(typeof(Resx.MyResources), App._currentLanguage);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
