/*
 * Help page with no logic of its own; its layout comes from compiled XAML, which the constructor
 * loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace X_ArabicMusnad
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class P_Help : ContentPage
    {
        public P_Help()
        {
            InitializeComponent();
        }
    }
}
