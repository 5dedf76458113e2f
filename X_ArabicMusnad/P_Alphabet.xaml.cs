/*
 * Shows the alphabet: on first appearance it fills a flex layout with one CV_Char view per letter
 * in App._alphabet. Swipes move the shared selection CV_Char._selectedChar one letter and push it
 * to the collection view. A side menu column is toggled by a button and closed after a selection
 * when the recorded page width is narrow.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace X_ArabicMusnad
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class P_Alphabet : ContentPage
    {
        /// <summary>
        /// Static so other code can reach the collection view; it is assigned only after
        /// InitializeComponent has created ColV_alphabet.
        /// </summary>
        public static CollectionView _colvAlphabet;
        double width;
        double height;


        public P_Alphabet()
        {
            BindingContext = new ViewModel_P_Alphabet();
            InitializeComponent();
            _colvAlphabet = ColV_alphabet;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Stops later appearances from adding the letters a second time.
            if (FlexLayout_Alphabet.Children.Count < 1)
            {
                foreach (Letter letter in App._alphabet)
                {
                    FlexLayout_Alphabet.Children.Add(new CV_Char { BindingContext = letter, MinimumHeightRequest = 75 });
                }
            }
        }

        void Deteils_Swiped(object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    // A right swipe goes to the next letter and a left swipe to the previous one.
                    Blätter(1);
                    break;
                case SwipeDirection.Left:
                    Blätter(-1);
                    break;
            }
        }

        void Blätter(int inc)
        {
            if (CV_Char._selectedChar == null)
                return;
            int i = App._alphabet.IndexOf(CV_Char._selectedChar) + inc;

            // Stops at either end; for example, a left swipe at index 0 gives -1 and nothing
            // changes.
            if (i < 0 || i >= App._alphabet.Count)
                return;

            CV_Char._selectedChar = App._alphabet[i];
            ColV_alphabet.SelectedItem = CV_Char._selectedChar;
        }

        void ColV_alphabet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Width stays 0 until the grid's SizeChanged fires, so a selection before then also
            // hides the menu.
            if (width < 480)
            {
                col01.Width = 0;
                Grd_Menue.IsVisible = false;
            }
        }

        void Btn_overview_Clicked(object sender, System.EventArgs e)
        {
            ManageMenue();
        }

        void Grd_Page_SizeChanged(object sender, System.EventArgs e)
        {
            width = (sender as Grid).Width;
        }

        void ManageMenue()
        {
            // A zero-width column opens to 285; any other width collapses it.
            if (col01.Width.Value == 0)
            {
                col01.Width = 285;
                Grd_Menue.IsVisible = true;
            }
            else
            {
                col01.Width = 0;
                Grd_Menue.IsVisible = false;
            }
        }
    }
}
