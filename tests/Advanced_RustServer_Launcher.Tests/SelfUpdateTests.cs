/*
 * Tests the launcher's self-update. A launcher exe is served from a local TestSite with a chosen
 * file version and compared against the running one. A stale update marker and bat must be removed
 * without any download. A failed download must let startup go on.
 */
using System.IO;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class SelfUpdateTests
    {
        [Theory]
        [InlineData("1.0.0.0", "Versions are Equal:")]
        [InlineData("0.1.0.0", "Current version is newer:")]
        [InlineData("9.0.0.0", "Downloaded version is newer:")]
        public void The_downloaded_launcher_is_compared_with_the_running_one(string version, string message)
        {
            string dir = Sandbox.Create();
            // Compiles a minimal exe whose AssemblyFileVersion is the version under test. Its
            // bytes are then served as launcher.exe.
            string served = TestSite.Program(Path.Combine(dir, "served.exe"), "return 0;",
                $"[assembly: System.Reflection.AssemblyFileVersion(\"{version}\")]");
            using (var site = new TestSite())
            using (var console = new ConsoleScript("I'm going to update the Server Tool"))
            {
                site.Files["launcher.exe"] = File.ReadAllBytes(served);
                GITHUB_EXE_URL = site.Url + "launcher.exe";
                // Only some paths of update_exe end in ConsoleScript.Stop, so that exception is
                // caught instead of being expected.
                try { ARSLMain.update_exe(); } catch (ConsoleScript.Stop) { }

                Assert.Contains(message, console.Output);
                Assert.Contains(" VS   " + version, console.Output);
                Assert.Equal(version == "9.0.0.0", File.Exists(TEMP_DIR + ARSL_EXE_FILE_NAME));
            }
        }

        [Fact]
        public void After_an_update_the_marker_and_the_update_bat_are_removed_without_a_download()
        {
            Sandbox.Create();
            File.WriteAllText(UPDATE_OK, "Up-To-Date");
            File.WriteAllText(TEMP_DIR + "Update.bat", "rem");
            // The bat is hidden before the call, so the test also covers the removal of a hidden
            // file.
            Management.FileManagement.HideFile(TEMP_DIR + "Update.bat", "hide");
            // The URL points at a loopback port that no test serves, so a download attempt could
            // not succeed. The test expects only the two files to be gone.
            GITHUB_EXE_URL = "http://127.0.0.1:9/unreachable.exe";

            ARSLMain.update_exe();

            Assert.False(File.Exists(UPDATE_OK));
            Assert.False(File.Exists(TEMP_DIR + "Update.bat"));
        }

        [Fact]
        public void A_failed_launcher_download_lets_the_startup_go_on()
        {
            Sandbox.Create();
            SteamHandler.CMDIsReady = true;
            using (var site = new TestSite())
            using (var console = new ConsoleScript("Welcome To The Start Example Creator!"))
            {
                // The site has no missing.exe, so the download gets a 404 and must print the
                // GitHub failure message. Startup then continues to the start example creator.
                GITHUB_EXE_URL = site.Url + "missing.exe";
                Assert.Throws<ConsoleScript.Stop>(() => ARSLMain.update_exe());
                Assert.Contains("Failed to connect to Github...", console.Output);
            }
        }
    }
}
