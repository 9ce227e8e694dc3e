using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class KeyDriverInstallTests
    {
        // The build puts KeyDriverInstall.exe and haspdinst.exe beside the tests.
        private static readonly string Built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KeyDriverInstall.exe");

        private static string Run(string exe, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(exe, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                // Reads to the end, so the installer that KeyDriverInstall starts and leaves
                // running has written its line too.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        [Fact]
        public void InstallerBesideItReceivesBothArguments()
        {
            Assert.Equal("-i -kp", Run(Built, "-i -kp"));
        }

        [Fact]
        public void WithoutInstallerItPrintsTheError()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string exe = Path.Combine(folder, "KeyDriverInstall.exe");
                File.Copy(Built, exe);
                // Error 2 is "file not found", what starting a missing haspdinst.exe raises.
                Assert.Equal(new Win32Exception(2).Message, Run(exe, "-i -kp"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
