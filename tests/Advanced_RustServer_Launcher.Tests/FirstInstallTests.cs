/*
 * Drives the first-install, Oxide, RustEdit and startup-wipe screens with scripted console input
 * and a local TestSite that serves the downloads. Site() points the three download addresses at
 * that site. Each test ends the screen chain with ConsoleScript's stop text, so Assert.Throws on
 * Stop marks that the run reached that screen, after which files and config values are checked.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class FirstInstallTests
    {
        static TestSite Site()
        {
            var site = new TestSite();
            // Both archives hold the same entry with different contents, so the extracted
            // Oxide.Rust.dll shows which branch's archive was used.
            site.Files["Oxide.Rust.zip"] = TestSite.Zip(("RustDedicated_Data/Managed/Oxide.Rust.dll", Encoding.ASCII.GetBytes("main")));
            site.Files["Oxide.Rust-staging.zip"] = TestSite.Zip(("RustDedicated_Data/Managed/Oxide.Rust.dll", Encoding.ASCII.GetBytes("staging")));
            site.Files["Oxide.Ext.RustEdit.dll"] = Encoding.ASCII.GetBytes("rustedit");
            Oxide_Main_URL = site.Url + "Oxide.Rust.zip";
            Oxide_Beta_URL = site.Url + "Oxide.Rust-staging.zip";
            RustEditDLL_URL = site.Url + "Oxide.Ext.RustEdit.dll";
            return site;
        }

        [Fact]
        public void First_install_waits_for_the_server_install_then_patches_Oxide_and_writes_the_install_date()
        {
            Sandbox.Create(); // no RustDedicated_Data\Managed yet: the Oxide archive lists its file without that folder
            // A finished-install log is put in place first; the test then expects its text in
            // newupdatelog and the original file gone.
            File.WriteAllText(ServerUpdateLOG, "Success! App '258550' fully installed.\r\n");
            using (Site())
            using (var console = new ConsoleScript("Your New Rust Server Is Ready To Go!", "n2n"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => Management.ServerManagement.Server_First_Install_Check());

                Assert.Contains("First Install Detected!", console.Output);
                Assert.Contains("Success! App '258550' fully installed.", File.ReadAllText(newupdatelog));
                Assert.False(File.Exists(ServerUpdateLOG));
                // The default branch is Mainbranch, so the main archive's content is expected.
                Assert.Equal("main", File.ReadAllText(MANAGED_DIR + "Oxide.Rust.dll"));
                Assert.Equal("true", Settings.Server_CONFIG_Reader("Oxide"));
                Assert.NotEqual("", Settings.Server_CONFIG_Reader("Last Patch"));
                Assert.NotEqual("", Settings.Server_CONFIG_Reader("Install Date"));
            }
        }

        /// <summary>
        /// With 0 days the last patch is the current time and no download is expected; with -2 it
        /// is two days old and the staging archive is fetched, because the branch is set to
        /// Stagingbranch.
        /// </summary>
        [Theory]
        [InlineData(0, "Oxide was already patched today.")]
        [InlineData(-2, "Downloading: Oxide.Rust-staging.zip")]
        public void Oxide_is_patched_again_unless_it_was_patched_within_a_day(int days, string shown)
        {
            Sandbox.Create();
            Settings.Change_ConfigSetting(Serverconfig, "        Oxide: false", "        Oxide: true");
            Settings.Change_ConfigSetting(Serverconfig, "        ServerBranch: Mainbranch", "        ServerBranch: Stagingbranch");
            // DateTime.Now.AddDays(days) is written in the current culture's format.
            Settings.Change_ConfigSetting(Serverconfig, "        Last Patch: \"\"", $"        Last Patch: \"{DateTime.Now.AddDays(days)}\"");
            using (Site())
            using (var console = new ConsoleScript(shown))
            {
                Assert.Throws<ConsoleScript.Stop>(() => Management.ServerManagement.Oxide_LastUpdated_Check());
                // Each case also checks that the other case's text never appeared.
                Assert.DoesNotContain(days == 0 ? "Downloading" : "already patched", console.Output);
            }
        }

        [Fact]
        public void With_RustEdit_on_a_missing_extension_is_downloaded()
        {
            Sandbox.Create();
            Settings.Change_ConfigSetting(Serverconfig, "        RustEdit: false", "        RustEdit: true");
            // The Managed folder exists but holds no extension, so the patcher is expected to
            // download it to RustEditDll.
            Directory.CreateDirectory(MANAGED_DIR);
            using (Site())
            using (new ConsoleScript("Do you want to start the server right away?"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => Management.ServerManagement.RustEdit_Patcher(RustEditPatcher.ModuleIntroduction));
                Assert.Equal("rustedit", File.ReadAllText(RustEditDll));
            }
        }

        [Fact]
        public void Startup_wipe_asks_for_a_new_map_url_and_fixes_a_dropbox_link_in_the_main_bat()
        {
            Sandbox.Create();
            Settings.Change_ConfigSetting(Serverconfig, "        StartupWipe: false", "        StartupWipe: true");
            Settings.Change_ConfigSetting(Serverconfig, "        Install Date: \"\"", "        Install Date: \"1/1/2026 10:00:00 AM\"");
            File.WriteAllLines(MainBatLoc, new[] { "    RustDedicated.exe ^", "    +levelurl \"http://old/map.map\" ^", "    +server.saveinterval 300" });
            // The key answers y; the first line is then rejected as a URL and the second accepted;
            // stopping at the patcher title shows the run went past the wipe.
            using (var console = new ConsoleScript("RustEdit.dll Update Patcher", "y", "not a url", "https://www.dropbox.com/s/a/new.map?dl=0"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => Management.ServerManagement.MapCreator_StartupWipe());
                Assert.Contains("Invallid WebsiteURL", console.Output);
                // Only the levelurl line at index 1 changes, with the link's dl=0 turned into
                // dl=1.
                Assert.Equal("    +levelurl \"https://www.dropbox.com/s/a/new.map?dl=1\" ^", File.ReadAllLines(MainBatLoc)[1]);
            }
        }
    }
}
