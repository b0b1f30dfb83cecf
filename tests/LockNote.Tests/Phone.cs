using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace LockNote.Tests
{
    /// <summary>
    /// A fresh phone: its own isolated storage. Run starts the app in the console phone (stubs/Emulator),
    /// types the commands and returns what the screen showed.
    /// </summary>
    internal sealed class Phone
    {
        readonly string DataHome = Directory.CreateTempSubdirectory("locknote").FullName;

        public string Run(params string[] Commands)
        {
            var Start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Emulator.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            Start.Environment["XDG_DATA_HOME"] = DataHome;

            using (var Emulator = Process.Start(Start))
            {
                Emulator.StandardInput.Write(string.Join("\n", Commands) + "\n");
                Emulator.StandardInput.Close();
                var Output = Emulator.StandardOutput.ReadToEnd();
                Emulator.WaitForExit();
                return Output;
            }
        }

        public string SettingsFile
        {
            get { return Directory.GetFiles(DataHome, "settings.xml", SearchOption.AllDirectories).Single(); }
        }

        /// <summary>
        /// The last page the screen showed.
        /// </summary>
        public static string Last(string Output)
        {
            return Output.Substring(Output.LastIndexOf("== "));
        }

        /// <summary>
        /// The rows of a list on the last page, without their index.
        /// </summary>
        public static List<string> Rows(string Output, string List)
        {
            return Last(Output).Split('\n')
                               .SkipWhile(l => !l.StartsWith(List + ":"))
                               .Skip(1)
                               .TakeWhile(l => l.StartsWith("  "))
                               .Select(l => l.Substring(l.IndexOf(": ") + 2))
                               .ToList();
        }
    }
}
