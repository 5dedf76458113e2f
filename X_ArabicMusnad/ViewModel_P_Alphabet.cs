/*
 * Holds the selected letter for binding, and updates it whenever a P_Alphabet sender publishes a
 * Letter under the "NewLetter" message through MessagingCenter.
 */
using System;
using Xamarin.Forms;
using System.ComponentModel;

namespace X_ArabicMusnad
{
    class ViewModel_P_Alphabet:ViewModel_Base, INotifyPropertyChanged
    {

        Letter p_SelectedLetter;
        public Letter selectedLetter
        {
            get => p_SelectedLetter;
            set
            {
                p_SelectedLetter = value;
                SetLetter();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        void SetLetter()
        {
            // SetLetter runs on every assignment, so unsubscribing first keeps a single handler
            // registered.
            MessagingCenter.Unsubscribe<P_Alphabet, Letter>(this, "NewLetter");
            MessagingCenter.Subscribe<P_Alphabet, Letter>(this, "NewLetter", (sender, arg) =>
            {
                // Assigning the property here re-enters SetLetter, which re-subscribes and raises
                // PropertyChanged.
                selectedLetter = arg;
            });
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("selectedLetter"));
        }
    }
}
