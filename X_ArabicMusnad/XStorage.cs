/*
 * Static storage helpers. They load XML embedded in the App assembly, read and write files at
 * paths resolved by the platform IFileHelper from DependencyService, convert XML strings and
 * files, and wrap Newtonsoft JSON calls. The work runs synchronously, and results come back as
 * already-completed Tasks. Failure handling differs by method: some return default(T) or a fixed
 * string, while others let the exception reach the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace X_ArabicMusnad
{
    //*********************************************************************
    public class XStorage
    {
        internal static Task<T> GetEmbeddedXML<T>(string file)
        {
            file = file.ToLower();
            var assembly = typeof(App).GetTypeInfo().Assembly;
            // The match is a case-insensitive substring test that takes the first match in
            // manifest order. If nothing matches, the name is null.
            var resourceName = assembly.GetManifestResourceNames().Where(f => f.ToLower().Contains(file)).FirstOrDefault();
            // This lookup runs before the try, so an error here reaches the caller instead of
            // becoming default(T).
            Stream stream = assembly.GetManifestResourceStream(resourceName);

            try
            {
                using (TextReader sr = new StreamReader(stream))
                {
                    var serial = new XmlSerializer(typeof(T));
                    return Task.FromResult((T)serial.Deserialize(sr));
                }
            }
            catch (Exception)
            {
                return Task.FromResult(default(T));
            }
        }

        internal static Task<string> ReadStorageFile(string localFilename)
        {
            try
            {
                var backFilename = DependencyService.Get<IFileHelper>().GetLocalFilePath(localFilename);
                return Task.FromResult(File.ReadAllText(backFilename));
            }
            catch (Exception)
            {
                // Every failure, including a missing file, returns this exact string. That string
                // is the only thing that tells a failure apart from real file content.
                return Task.FromResult("**no*data");
            }
        }

        internal static Task<bool> WriteStorageFile<T>(string data, string localFilename)
        {
            var backFilename = DependencyService.Get<IFileHelper>().GetLocalFilePath(localFilename);
            // Any existing file is overwritten. There is no try, so I/O errors propagate;
            // otherwise the method returns true.
            File.WriteAllText(backFilename, data);
            return Task.FromResult(true);
        }

        internal static Task<T> DeserializeXML<T>(string stringData)
        {
            var serial = new XmlSerializer(typeof(T));
            try
            {
                using (TextReader sr = new StringReader(stringData))
                {
                    return Task.FromResult((T)serial.Deserialize(sr));
                }
            }
            catch (Exception)
            {
                return Task.FromResult(default(T));
            }
        }
        internal static Task SerializeXML<T>(string file, T content)
        {
            var writer = new XmlSerializer(typeof(T));
            // FileMode.Create truncates an existing file. The path is used as given, without
            // IFileHelper.
            using (Stream stream = new FileStream(file, FileMode.Create))
            {
                writer.Serialize(stream, content);
                return Task.FromResult<object>(null);
            }
        }

        internal static string SerializeJson<T>(T data)
        {
            return JsonConvert.SerializeObject(data);
        }
        internal static T DeserializeJson<T>(string text)
        {
            // Malformed JSON throws instead of returning default(T).
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
