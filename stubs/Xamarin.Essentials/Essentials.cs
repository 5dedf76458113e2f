// Stand-in for the device features of Xamarin.Essentials that the pages call. The package's
// netstandard build throws for them; on the Android stand-in each one shows on the screen what the
// device would do.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public abstract class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Subject { get; set; }
        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"~ share sheet: {request.Title} / {request.Subject}\n{request.Text}\n~");
            return Task.CompletedTask;
        }
    }

    public static class Clipboard
    {
        public static Task SetTextAsync(string text)
        {
            Console.WriteLine($"~ clipboard:\n{text}\n~");
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"~ browser opens {uri}");
            return Task.CompletedTask;
        }
    }

    public static class Vibration
    {
        public static void Vibrate()
        {
            Console.WriteLine("~ vibration");
        }
    }
}
