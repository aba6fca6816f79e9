/*
 * Starts Java from the folder named by the first argument and runs a fixed installer jar, passing
 * each further argument on quoted, in a hidden window. Any exception prints its message and exits
 * with code -1.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace UpdateLauncher {
    class Program {
        static void Main(string[] args) {
            try {
                ProcessStartInfo info = new ProcessStartInfo();
                if (args == null || args.Length < 2) {
                    Console.WriteLine("Insufficient number of arguments passed ... exiting");
                    // Exits before args[0] is read, because both the Java folder and at least one
                    // installer argument are needed.
                    Environment.Exit(-1);
                }
                string executablePath = args[0];
                executablePath = executablePath + "\\Java.exe";
                info.FileName = executablePath;
                int length = 0;
                if (args != null) {
                    length = args.Length;
                    string finalArg = "";
                    // Starts at 1 because args[0] is the Java folder; each argument is appended as
                    // a space and then its quoted text.
                    for (int i = 1; i < length; i++) {
                        // Backslashes before a quote or the end are doubled and each quote escaped,
                        // so the argument reaches the installer as it was given.
                        finalArg = finalArg + " \"" + Regex.Replace(args[i], @"(\\*)(""|\z)", "$1$1$2").Replace("\"", "\\\"") + "\"";
                    }
                    info.Arguments = " -jar C:\\GalvoVia\\GalvoViaInstaller.jar" + finalArg;
                }
                Process process = new Process();
                process.StartInfo = info;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Main returns right after starting Java, without waiting for the installer to
                // finish.
                process.Start();
            } catch (Exception e) {
                Console.WriteLine("Exception:" + e.Message);
                Environment.Exit(-1);
            }
        }
    }
}
