using System;
using System.IO;
using Xamarin.Forms;
using X_ArabicMusnad.Droid;

[assembly: Dependency(typeof(FileHelper))]
namespace X_ArabicMusnad.Droid
{
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename)
        {
            // The app's personal folder, where its saved texts stay between starts.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(path, filename);
        }
    }
}
