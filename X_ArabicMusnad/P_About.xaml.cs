/*
 * Tabbed about page that selects the tab given to its constructor whenever it appears, and opens
 * an external web page when one tagged image is tapped.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace X_ArabicMusnad
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class P_About : TabbedPage
	{
		private int ziel;

		public P_About (int pZiel)
		{
			BindingContext = new ViewModel_About();
			InitializeComponent ();
			ziel = pZiel;
		}

        private void Page_Appearing(object sender, EventArgs e)
        {
            // Runs on every appearance, so returning to the page resets the selected tab to ziel.
            CurrentPage = Children[ziel];
		}

		private async void Img_Clicked(object sender, EventArgs e)
        {
			if ((sender as Image).ClassId == "myArabic")
            {
				await Xamarin.Essentials.Launcher.OpenAsync(new Uri("https://www.facebook.com/ExampleSeries-000000000000000/"));
            }
        }
    }
}
