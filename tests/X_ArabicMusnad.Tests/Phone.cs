using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace X_ArabicMusnad.Tests
{
    /// <summary>
    /// A phone for the tests: the Android stand-in program, started as its own process with a home
    /// folder of its own, so that what the app saves lasts from one start to the next.
    /// </summary>
    sealed class Phone : IDisposable
    {
        static readonly string program = typeof(Phone).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "Droid").Value;
        readonly string home = Directory.CreateTempSubdirectory("musnad").FullName;
        readonly string language;

        public Phone(string language = "en_US.UTF-8")
        {
            this.language = language;
        }

        /// <summary>Starts the app, types the commands and returns the screens: the first one, then one a command.</summary>
        public string[] Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardInputEncoding = new UTF8Encoding(false),
                StandardOutputEncoding = Encoding.UTF8,
            };
            start.ArgumentList.Add(program);
            start.Environment["HOME"] = home;
            start.Environment["LANG"] = language;
            foreach (string name in new[] { "LC_ALL", "LC_MESSAGES", "LANGUAGE", "XDG_DATA_HOME", "XDG_CONFIG_HOME" })
                start.Environment.Remove(name);

            using var process = Process.Start(start);
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000), "the app did not end");
            Assert.True(process.ExitCode == 0, error.Result);
            string[] screens = Regex.Split(output, "^> .*\n", RegexOptions.Multiline);
            Assert.Equal(commands.Length + 1, screens.Length);
            return screens;
        }

        public void Dispose() => Directory.Delete(home, true);
    }
}
