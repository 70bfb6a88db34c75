/*
 * Runs the launcher's first startup from nothing. The sandbox folder is deleted, CheckDirectories
 * must rebuild the folders and configs, and SteamCMD is downloaded as a zip from a local TestSite
 * and unpacked. The zipped SteamCMD is a compiled program that writes one line to stderr and two
 * to stdout. The test then checks the console title, that the zip was removed after unpacking, and
 * that the SteamCMD log holds lines from both streams.
 */
using System.IO;
using System.Text;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class StartupTests
    {
        [Fact]
        public void Startup_creates_the_folders_and_configs_then_downloads_starts_and_follows_SteamCMD()
        {
            string dir = Sandbox.Create();
            // Create is used only to set the paths and reset the static state. The folder is then
            // deleted, so CheckDirectories must create everything itself.
            Directory.Delete(dir, true);
            string steamcmd = TestSite.Program(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".exe"),
                "System.Console.Error.WriteLine(\"an error line\"); System.Console.WriteLine(\"[  0%] Checking for available updates...\"); System.Console.WriteLine(\"[----] Update complete, launching...\"); return 0;");
            using (var site = new TestSite())
            using (var console = new ConsoleScript("Welcome"))
            {
                site.Files["steamcmd.zip"] = TestSite.Zip(("steamcmd.exe", File.ReadAllBytes(steamcmd)));
                SteamCMD_URL = site.Url + "steamcmd.zip";

                Management.ProcessManagement.CheckDirectories();
                SteamHandler.StartFeedback();

                Assert.True(File.Exists(Serverconfig) && File.Exists(Appconfig) && Directory.Exists(BACKUP_DIR));
                Assert.True(File.Exists(SteamCmd_Exe));
                Assert.False(File.Exists(SteamCmd_zip));
                // ServerNumber is 1 after Sandbox.Create, so the console title ends in Server1.
                Assert.Equal("Advanced RustServer Launcher:    Server1", consolename);
                Assert.Contains("Installing SteamCMD", console.Output);
                Assert.Contains("[----] Update complete, launching...", File.ReadAllText(NEW_SteamUpdateLOG));
                Assert.Contains("an error line", File.ReadAllText(NEW_SteamUpdateLOG));
            }
        }
    }
}
