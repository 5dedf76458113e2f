// Stand-in of the Android device: its launcher starts the activity marked MainLauncher, then the
// user's touches arrive as typed commands, one a line, and the screen is printed after each.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace X_ArabicMusnad.Droid
{
    static class Phone
    {
        static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            // Android gives the app a personal folder of its own.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            Type launcher = typeof(Phone).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ((Activity)Activator.CreateInstance(launcher)).Create();
            Platform.Render();

            string line;
            // Touches come only as typed lines, and posted work and newly shown pages are handled
            // only by the Settle after each one, not continuously as on a device.
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                Console.WriteLine("> " + line);
                if (Platform.Dialogs.Count > 0) Answer(line.Trim());
                else Touch(line.Trim());
                Platform.Settle();
                Platform.Render();
            }

            // The end of the input sends the app to sleep and waits until its properties are saved.
            var saved = Platform.Application.SendSleepAsync();
            // Polls in 10 ms steps and settles each time, because the save's continuation is
            // posted to the main-thread queue and runs only when that queue is drained.
            while (!saved.IsCompleted)
            {
                Platform.Settle();
                Thread.Sleep(10);
            }
            Platform.Settle();
        }

        static void Answer(string button)
        {
            switch (Platform.Dialogs[0])
            {
                case AlertArguments alert when button == alert.Accept || button == alert.Cancel:
                    Platform.Dialogs.RemoveAt(0);
                    alert.SetResult(button == alert.Accept);
                    break;
                case ActionSheetArguments sheet when sheet.Buttons.Append(sheet.Cancel).Append(sheet.Destruction).Contains(button):
                    Platform.Dialogs.RemoveAt(0);
                    sheet.SetResult(button);
                    break;
                // Android's back button closes a dialog with no choice.
                case AlertArguments alert when button == "back":
                    Platform.Dialogs.RemoveAt(0);
                    alert.SetResult(false);
                    break;
                case ActionSheetArguments sheet when button == "back":
                    Platform.Dialogs.RemoveAt(0);
                    sheet.SetResult(null);
                    break;
                default:
                    Console.WriteLine($"! the dialog has no button '{button}'");
                    break;
            }
        }

        static void Touch(string line)
        {
            string verb = line.Split(' ')[0], what = line.Substring(verb.Length).Trim();
            Page page = Platform.Shown;
            switch (verb)
            {
                case "press":
                    var item = page.ToolbarItems.FirstOrDefault(t => t.Text == what);
                    if (item == null) { Missing(what); return; }
                    ((IMenuItemController)item).Activate();
                    break;
                case "tap":
                    Tap(Find(page, e => e.StyleId == what || e.ClassId == what || Shows(e, what)) ?? page.FindByName(what) as Element, what);
                    break;
                case "type":
                    string name = what.Split(' ')[0];
                    if (!(page.FindByName(name) is Editor editor)) { Missing(name); return; }
                    editor.Text = what.Substring(name.Length).TrimStart();
                    ((IEditorController)editor).SendCompleted();
                    break;
                case "swipe":
                    var direction = what == "left" ? SwipeDirection.Left : SwipeDirection.Right;
                    var view = (View)Find(page, e => e is View v && v.GestureRecognizers.OfType<SwipeGestureRecognizer>().Any(s => s.Direction == direction));
                    view?.GestureRecognizers.OfType<SwipeGestureRecognizer>().First(s => s.Direction == direction).SendSwiped(view, direction);
                    break;
                case "pick":
                    var picker = (Picker)Find(page, e => e is Picker p && p.Items.Contains(what));
                    if (picker == null) { Missing(what); return; }
                    picker.SelectedIndex = picker.Items.IndexOf(what);
                    break;
                case "tab":
                    var tab = (page as TabbedPage)?.Children.FirstOrDefault(c => c.Title == what);
                    if (tab == null) { Missing(what); return; }
                    ((TabbedPage)page).CurrentPage = tab;
                    break;
                case "back":
                    // Android's back button: the page goes back, or the app leaves the screen.
                    if (!Platform.Application.MainPage.SendBackButtonPressed()) Platform.Application.SendSleep();
                    break;
                case "sleep":
                    Platform.Application.SendSleep();
                    break;
                case "resume":
                    Platform.Application.SendResume();
                    break;
                default:
                    Console.WriteLine("! commands: press, tap, type, swipe, pick, tab, back, sleep, resume");
                    break;
            }
        }

        static bool Shows(Element element, string text) =>
            element is Button button ? button.Text == text :
            element is Label label ? label.Text == text || label.FormattedText?.Spans.Any(s => s.Text == text) == true :
            element is Image image ? Platform.SourceOf(image.Source) == text : false;

        /// <summary>The first visible element on the screen that matches, depth first.</summary>
        static Element Find(Element root, Func<Element, bool> match)
        {
            foreach (Element child in Platform.Visible(root))
            {
                if (match(child)) return child;
                Element found = Find(child, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A tap reaches the element's own handler, or the nearest tap gesture around it.</summary>
        static void Tap(Element target, string what)
        {
            for (Element element = target; element != null; element = element.Parent)
            {
                if (element is IButtonController button)
                {
                    button.SendClicked();
                    return;
                }
                if (element is MenuItem menuItem)
                {
                    ((IMenuItemController)menuItem).Activate();
                    return;
                }
                var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)element);
                    return;
                }
            }
            Missing(what);
        }

        static void Missing(string what) => Console.WriteLine($"! nothing to touch named '{what}'");
    }
}
