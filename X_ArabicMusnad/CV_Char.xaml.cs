/*
 * A tappable view for one letter. Its tap handler stores its bound Letter in a static field that
 * every instance shares, then passes that same object to P_Alphabet._colvAlphabet.SelectedItem.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace X_ArabicMusnad
{
    //*********************************************************************
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CV_Char : ContentView
    {
        public static Letter _selectedChar;
        public CV_Char()
        {
            InitializeComponent();
        }
        private void Char_Tapped(object sender, EventArgs e)
        {
            // If the binding context is not a Letter, the as-cast gives null, so null is stored
            // and assigned as the selection.
            _selectedChar = BindingContext as Letter;
            P_Alphabet._colvAlphabet.SelectedItem = _selectedChar;
        }
    }
}
