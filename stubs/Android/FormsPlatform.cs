// Stand-in for Xamarin.Forms' Android platform: it gives Forms its platform services, keeps the
// application's properties in a file, and shows the page on top as text on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            // Posted work is only queued here and runs when Settle drains it, unlike Android's
            // main looper, which runs it as soon as the thread is free.
            SynchronizationContext.SetSynchronizationContext(Platform.Android.Platform.MainThread);
            Device.PlatformServices = new Platform.Android.PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Platform.Android.PropertiesDeserializer>();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Platform.Application = application;
            // Alerts and action sheets are only recorded for the printed screen and answered by
            // typed commands, instead of opening native dialogs as on Android.
            MessagingCenter.Subscribe<Page, AlertArguments>(Platform.Dialogs, Page.AlertSignalName, (page, args) => Platform.Dialogs.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Platform.Dialogs, Page.ActionSheetSignalName, (page, args) => Platform.Dialogs.Add(args));
            application.SendStart();
            Platform.Settle();
        }
    }

    /// <summary>The one main thread: work posted to it runs when the device is idle.</summary>
    class MainThreadContext : SynchronizationContext
    {
        readonly Queue<Action> pending = new Queue<Action>();
        internal readonly Thread Thread = Thread.CurrentThread;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (pending) pending.Enqueue(() => d(state));
        }

        /// <summary>Runs the posted work until none is left; false when there was none.</summary>
        internal bool RunPending()
        {
            bool ran = false;
            while (true)
            {
                Action next;
                lock (pending)
                {
                    if (pending.Count == 0) return ran;
                    next = pending.Dequeue();
                }
                next();
                ran = true;
            }
        }
    }

    static class Platform
    {
        internal static readonly MainThreadContext MainThread = new MainThreadContext();
        internal static Application Application;
        /// <summary>Open alerts and action sheets, the first one on top.</summary>
        internal static readonly List<object> Dialogs = new List<object>();
        static Page shown;

        internal static Page Shown => Application.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.MainPage;

        /// <summary>Runs the pending work and lets a newly shown page appear, until nothing changes.</summary>
        internal static void Settle()
        {
            while (MainThread.RunPending() | ShowTop()) { }
        }

        static bool ShowTop()
        {
            Page top = Shown;
            if (top == shown) return false;
            shown?.SendDisappearing();
            shown = top;
            top.IsPlatformEnabled = true;
            top.SendAppearing();
            return true;
        }

        /// <summary>Prints the screen: title, toolbar, the page's content, then an open dialog.</summary>
        internal static void Render()
        {
            var screen = new List<string> { $"=== {shown.Title} ===" };
            if (shown.ToolbarItems.Count > 0)
                screen.Add("toolbar: " + string.Join(" ", shown.ToolbarItems.Select(item => $"[{item.Text}]")));
            Describe(shown, screen);
            switch (Dialogs.FirstOrDefault())
            {
                case AlertArguments alert:
                    screen.Add($"--- alert: {alert.Title}");
                    screen.Add(alert.Message);
                    screen.Add(string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => $"<{b}>")));
                    break;
                case ActionSheetArguments sheet:
                    screen.Add($"--- action sheet: {sheet.Title}");
                    screen.Add(string.Join(" ", sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(b => b != null).Select(b => $"<{b}>")));
                    break;
            }
            Console.WriteLine(string.Join("\n", screen) + "\n");
        }

        internal static string SourceOf(ImageSource source) =>
            source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri.ToString() : "";

        internal static string TextOf(Label label) =>
            label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(span => span.Text)) : label.Text;

        /// <summary>The visible elements below this one that the screen shows, in order.</summary>
        internal static IEnumerable<Element> Visible(Element element)
        {
            if (element is TabbedPage tabs)
                return new[] { tabs.CurrentPage };
            return element.LogicalChildren.Where(child => !(child is VisualElement view) || view.IsVisible);
        }

        static void Describe(Element element, List<string> screen)
        {
            var buttons = new List<string>();
            if (element is TabbedPage tabs)
                screen.Add("tabs: " + string.Join(" ", tabs.Children.Select(tab => tab == tabs.CurrentPage ? $"({tab.Title})" : tab.Title)));
            foreach (Element child in Visible(element))
            {
                if (child is Button button)
                {
                    buttons.Add($"[{button.Text}]");
                    continue;
                }
                if (buttons.Count > 0) screen.Add(string.Join(" ", buttons));
                buttons.Clear();
                switch (child)
                {
                    case Label label:
                        if (!string.IsNullOrEmpty(TextOf(label))) screen.Add(TextOf(label));
                        break;
                    case Editor editor:
                        screen.Add($"{editor.StyleId}: " + (string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text));
                        break;
                    case ImageButton imageButton:
                        screen.Add($"[{SourceOf(imageButton.Source)}]");
                        break;
                    case Image image:
                        screen.Add($"({SourceOf(image.Source)})");
                        break;
                    case Picker picker:
                        screen.Add($"{picker.Title}: " + string.Join(" | ", picker.Items.Select((item, i) => i == picker.SelectedIndex ? $"*{item}*" : item)));
                        break;
                    default:
                        Describe(child, screen);
                        break;
                }
            }
            if (buttons.Count > 0) screen.Add(string.Join(" ", buttons));
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != Platform.MainThread.Thread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light here, whereas Android reports the device's own light or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Platform.MainThread.Post(_ => action(), null);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// An empty size for every view, whereas Android measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        /// <summary>
        /// Device.StartTimer and Device.OpenUri throw here, while on Android they run a timer and
        /// open the link.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Keeps Application.Properties in a file in the user's local data folder.</summary>
    class PropertiesDeserializer : IDeserializer
    {
        /// <summary>
        /// Properties go to a JSON file in local application data, not to the app's isolated
        /// storage that Forms uses on Android; when read back, Newtonsoft gives a stored bool as
        /// bool but a whole number as long.
        /// </summary>
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : null;
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(file, JsonConvert.SerializeObject(properties));
            return Task.CompletedTask;
        }
    }
}
