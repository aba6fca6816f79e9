/*
 * Runs the launcher DLL through dotnet as a child process and checks its exit code and captured
 * standard output. Each test passes a folder path first, then launcher options. Run is the only
 * helper: it starts the process, reads all output and returns it with the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace UpdateLauncher.Tests {
    public class ProgramTests {
        static string Run(out int exitCode, params string[] args) {
            ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            // ArgumentList sends each argument as a separate item, so spaces, quotes and trailing
            // backslashes reach the launcher unchanged.
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "UpdateLauncher.dll"));
            foreach (string arg in args) {
                info.ArgumentList.Add(arg);
            }
            using (Process process = Process.Start(info)) {
                // The stand-in shares the launcher's output, so this reads until both are done.
                string output = process.StandardOutput.ReadToEnd();
                // Reading all output before waiting keeps a full output pipe from blocking the
                // child process.
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        [Fact]
        public void StartsInstallerWithEachArgumentWhole() {
            // Climbs four directories from the test output folder to stubs/bin, which holds the
            // program the launcher starts.
            string stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/bin"));
            string output = Run(out int exitCode, stubs, "-dir", "C:\\Program Files\\GalvoVia\\", "-name", "a \"b\"");
            Assert.Equal(0, exitCode);
            // The expected output puts -jar and the jar path first, then each option on its own
            // line, with the trailing backslash and embedded quotes intact.
            Assert.Equal("-jar\nC:\\GalvoVia\\GalvoViaInstaller.jar\n-dir\nC:\\Program Files\\GalvoVia\\\n-name\na \"b\"\n", output);
        }

        [Fact]
        public void TooFewArgumentsExit() {
            // Passes only the folder and no options, so the launcher should stop before it starts
            // anything.
            string output = Run(out int exitCode, "stubs/bin");
            Assert.Equal(255, exitCode);
            Assert.StartsWith("Insufficient number of arguments passed ... exiting", output);
        }

        [Fact]
        public void MissingJavaReportsException() {
            // Gives a folder that does not exist, so the launcher should report an exception
            // instead of starting anything.
            string output = Run(out int exitCode, "no-such-folder", "-silent");
            Assert.Equal(255, exitCode);
            Assert.StartsWith("Exception:", output);
        }
    }
}
