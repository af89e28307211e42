/*
 * Runs TranslateExample.exe from the test output folder under mono and checks the version in its
 * output. Without ver.txt the version is 1.0. Once ver.txt is written there, only its first line
 * is used, and the program must also translate a phrase into German when given lang=de.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SapsCommonResources.Tests
{
    public class AssemblyInfoTests
    {
        private static readonly string OutputDir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void ProgramNameAndVersionComeFromTheEntryAssemblyOrVerTxt()
        {
            Assert.Contains("TranslateExample 1.0" + Environment.NewLine, RunExample("Close"));

            string versionFile = Path.Combine(OutputDir, "ver.txt");
            File.WriteAllText(versionFile, "7.3.1 (build 42)\nignored\n");
            try
            {
                string output = RunExample("lang=de", "Alarm settings");
                Assert.Contains("TranslateExample 7.3.1 (build 42)" + Environment.NewLine, output);
                Assert.Contains("Alarm settings -> Alarmeinstellungen", output);
            }
            finally
            {
                // Deleting in finally removes ver.txt even when an assertion fails, so a later run
                // starts without it.
                File.Delete(versionFile);
            }
        }

        private static string RunExample(params string[] args)
        {
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(OutputDir, "TranslateExample.exe") + "\" \"" + string.Join("\" \"", args) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            startInfo.EnvironmentVariables["LC_ALL"] = "C";
            using (Process process = Process.Start(startInfo))
            {
                // Output is read to the end before WaitForExit, so a full pipe buffer cannot block
                // the child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }
    }
}
