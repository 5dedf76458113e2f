/*
 * Main menu page: each button handler pushes a new page onto the navigation stack. Three handlers
 * reuse one help page with different content. That content is an anonymous object whose strings
 * are looked up from resources in the culture captured when this page last appeared. The about
 * page is opened from two buttons, with a different integer argument each time.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;

using X_ArabicMusnad.Resx;
using System.Text;

namespace X_ArabicMusnad
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Culture used for all resource lookups here. It is reset in OnAppearing, so it follows
        /// App._currentLanguage each time this page shows again.
        /// </summary>
        CultureInfo ci;
        ResourceManager resourceManager = new ResourceManager(typeof(MyResources));
        public MainPage()
        {
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against ViewModel_Base as soon as they are built.
            BindingContext = new ViewModel_Base();
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ci = new CultureInfo(App._currentLanguage);
        }

        async void Btn_alphabet_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new P_Alphabet());
        }
        async void Btn_write_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new P_Write());
        }
        async void Btn_settings_Clicked(object sender, EventArgs e)
        {
            // This opens the same page as the about button, but with argument 1 instead of 0.
            await Navigation.PushAsync(new P_About(1));
        }
        async void Btn_info_Clicked(object sender, EventArgs e)
        {
            // Bindings resolve by property name, so title, head, flowdirection and text are what
            // the help page can read. The flow direction is passed as a resource string.
            await Navigation.PushAsync(new P_Help
            {
                BindingContext = new
                {
                    title = resourceManager.GetString("appName", ci),
                    head = resourceManager.GetString("info", ci),
                    flowdirection = resourceManager.GetString("flowDirection", ci),
                    text = resourceManager.GetString("infoMusnad", ci),
                }
            });
        }
        async void Btn_about_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new P_About(0));
        }

        async void Btn_numbers_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new P_Help
            {
                BindingContext = new
                {
                    title = resourceManager.GetString("appName", ci),
                    head = resourceManager.GetString("helpNumbers", ci),
                    flowdirection = resourceManager.GetString("flowDirection", ci),
                    text = resourceManager.GetString("helpNumbersText", ci),
                }
            });
        }
        async void Btn_OSA_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new P_Help
            {
                BindingContext = new
                {
                    title = resourceManager.GetString("appName", ci),
                    head = resourceManager.GetString("helpOSA", ci),
                    flowdirection = resourceManager.GetString("flowDirection", ci),
                    text = resourceManager.GetString("helpOSAText", ci),
                }
            });
        }
        async void Btn_Convert_Clicked(Object sender, EventArgs e)
        {
            await Navigation.PushAsync(new P_Convert());
        }

    }
}
