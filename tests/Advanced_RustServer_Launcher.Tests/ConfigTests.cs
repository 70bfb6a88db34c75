/*
 * Checks the config layer against files on disk: writing defaults and stripping quotes, whole-line
 * replacement, reloading of selected values, rebuilding paths after a server-number change, and
 * swapping a map-URL line in a bat. Each test starts with Sandbox.Create, after which Serverconfig
 * and Appconfig are expected to hold the eight-space-indented defaults.
 */
using System.IO;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void BuildCheck_writes_the_defaults_once_and_the_readers_drop_the_quotes()
        {
            Sandbox.Create();
            Assert.Contains("        Install Date: \"\"", File.ReadAllLines(Serverconfig));
            Assert.Equal("", Settings.Server_CONFIG_Reader("Install Date"));
            Assert.Equal("Mainbranch", Settings.Server_CONFIG_Reader("ServerBranch"));
            Assert.Equal("Server3", Settings.App_CONFIG_Reader("FolderName3"));
            // Updates is the only flag whose default is written as true, so this confirms the
            // loaded fields reflect the freshly written file.
            Assert.True(Updates);

            Settings.Change_ConfigSetting(Serverconfig, "        Oxide: false", "        Oxide: true");
            // A second BuildCheck leaves the existing file alone, so the changed Oxide line
            // survives it.
            Settings.Server_CONFIG_BuildCheck();
            Assert.Equal("true", Settings.Server_CONFIG_Reader("Oxide"));
        }

        [Fact]
        public void Change_ConfigSetting_replaces_only_the_exact_line()
        {
            Sandbox.Create();
            // Without the eight-space indent no line matches, so both the file and the value read
            // back stay unchanged.
            Settings.Change_ConfigSetting(Serverconfig, "LocalServer: false", "LocalServer: true");
            Assert.Equal("false", Settings.Server_CONFIG_Reader("LocalServer"));
            Settings.Change_ConfigSetting(Serverconfig, "        LocalServer: false", "        LocalServer: true");
            Assert.Equal("true", Settings.Server_CONFIG_Reader("LocalServer"));
        }

        [Fact]
        public void ServerCfg_Reload_loads_each_part_into_its_value()
        {
            Sandbox.Create();
            Settings.Change_ConfigSetting(Serverconfig, "        Last Patch: \"\"", "        Last Patch: \"1/2/2026 10:00:00 AM\"");
            Settings.Change_ConfigSetting(Serverconfig, "        NextMapDate: \"\"", "        NextMapDate: \"5/6/2026 8:00:00 PM\"");
            Settings.Change_ConfigSetting(Serverconfig, "        DateMatch: false", "        DateMatch: true");
            Settings.Change_ConfigSetting(Serverconfig, "        ServerBranch: Mainbranch", "        ServerBranch: Staging_aux01");
            Settings.Change_ConfigSetting(Appconfig, "        MultiStart: false", "        MultiStart: true");
            Settings.Change_ConfigSetting(Appconfig, "        AutoStart4: false", "        AutoStart4: true");

            // Only five parts are reloaded, yet DateMatch and MultiStart are expected true, so the
            // test requires NextMapDate to bring DateMatch along and MultiServer to bring
            // MultiStart; MultiServer itself stays false as in the file.
            foreach (var part in new[] { "LastOxidePatch", "NextMapDate", "ServerBranch", "MultiServer", "AutoStart4" })
                Management.ProcessManagement.ServerCfg_Reload(part);

            Assert.Equal("1/2/2026 10:00:00 AM", LastOxidePatch);
            Assert.Equal("5/6/2026 8:00:00 PM", NextMapDate);
            Assert.True(DateMatch);
            Assert.Equal("Staging_aux01", ServerBranch);
            Assert.True(MultiStart);
            Assert.False(MultiServer);
            Assert.True(Autostart4);
            Assert.False(Autostart3);
        }

        [Fact]
        public void Paths_follow_the_server_number_and_its_folder_name()
        {
            Sandbox.Create();
            Settings.Change_ConfigSetting(Appconfig, "        FolderName2: \"Server2\"", "        FolderName2: \"PvP\"");
            // ServerNumber must be set before stringReset, which derives every path from it.
            ServerNumber = 2;
            stringReset();
            Assert.Equal("PvP", currentserver);
            Assert.StartsWith(MAIN_APP_DIR + @"RustServers\PvP\", MainBatLoc);
            // The source paths are built from SERVERDIR, so they follow the folder name as well.
            Assert.Equal(SERVERDIR + @"server\RustServer\", ServerMap_Source);
        }

        [Fact]
        public void AdjustBatURL_swaps_the_map_url_line_and_leaves_a_bat_without_one()
        {
            string dir = Sandbox.Create();
            string bat = Path.Combine(dir, "start.bat");
            File.WriteAllLines(bat, new[] { "", "    +levelurl \"http://old/map.map\" ^", "" });
            StartExampleAdjuster.AdjustBatURL(bat, "    +levelurl \"http://old/map.map\" ^", "    +levelurl \"http://new/map.map\" ^");
            Assert.Equal(new[] { "", "    +levelurl \"http://new/map.map\" ^", "" }, File.ReadAllLines(bat));

            // An empty oldLine is ignored; otherwise the blank lines at index 0 and 2 would both
            // equal it and be replaced.
            StartExampleAdjuster.AdjustBatURL(bat, "", "    +levelurl \"http://x\" ^");
            Assert.Equal(new[] { "", "    +levelurl \"http://new/map.map\" ^", "" }, File.ReadAllLines(bat));
        }
    }
}
