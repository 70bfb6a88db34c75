/*
 * Drives the console wizard in StartExampleCreator through scripted answers and checks what it
 * writes to disk and to the server config. Each file-based test first calls Sandbox.Create, then
 * wraps the call in a ConsoleScript that feeds keys and typed lines and halts the wizard by
 * throwing ConsoleScript.Stop. The assertions read back the generated start bat, users.cfg, the
 * update bat and the config values. The URL check calls ProcessManagement.ValidURL directly with
 * no script.
 */
using System.ComponentModel;
using System.IO;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class WizardTests
    {
        [Fact]
        public void The_wizard_writes_the_start_bat_from_the_answers_and_copies_it_to_the_main_bat()
        {
            Sandbox.Create();
            using (var site = new TestSite())
            using (var console = new ConsoleScript("Start Example Is Present", "y11n",
                "", "", "not a url", "https://example.com", "abc", "", "28116", "", "x1", "",
                "abc", "76561198000000001", "Tester", "8000", ""))
            {
                site.Files["ip"] = System.Text.Encoding.ASCII.GetBytes("127.0.0.1\n");
                PublicIP_URL = site.Url + "ip";
                RouteProbe_IP = "127.0.0.1";

                Assert.Throws<ConsoleScript.Stop>(() => StartExampleCreator.ServerName());

                // Comparing the two files line by line shows that the main bat is a copy of the
                // generated one.
                string[] bat = File.ReadAllLines(MainBatLoc);
                Assert.Equal(File.ReadAllLines(NextBatLoc), bat);
                foreach (string line in new[] { "    +server.hostname \"My Rust Server\" ^",
                    "    +server.description \"Hosted with the Advanced RustServer Launcher by ValreTix.\" ^",
                    "    +server.headerimage \"\" ^", "    +server.url \"https://example.com\" ^", "    +server.maxplayers 0 ^",
                    "    +app.publicip 127.0.0.1 ^", "    +server.port 28015 ^", "    +server.queryport 28116 ^", "    +app.port 28017 ^",
                    "    +rcon.port \"28018\" ^", "    +server.gamemode vanilla ^", "    +server.level \"Procedural Map\" ^",
                    "    +server.worldsize 6000 ^", "    +server.saveinterval 300", "  if %errorlevel% == 0 (Exit /b 0)" })
                    Assert.Contains(line, bat);
                // The rcon password keeps a fixed prefix followed by exactly 20 word or hyphen
                // characters, so only the shape is checked and the generated suffix is not.
                Assert.Contains(bat, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"^    \+rcon\.password ""My\$3rv3rP@s\$w0rd[\w-]{20}"" \^$"));
                Assert.Equal("ownerid 76561198000000001 \"Tester\" \"Owner\"", File.ReadAllLines(TEMP_DIR + "users.cfg")[0]);
                // The "not a url" answer must be refused at least once for the run to count.
                Assert.Contains("Invalid Input.", console.Output);
            }
        }

        [Fact]
        public void Restoring_the_admin_list_replaces_an_earlier_users_cfg_and_adds_the_owner()
        {
            Sandbox.Create();
            // The backup holds owner 1, and users.cfg still holds owner 9 from a previous run.
            File.WriteAllText(BACKUP_DIR_Gen + "users.cfg", "ownerid 1 \"a\" \"Owner\"" + System.Environment.NewLine);
            File.WriteAllText(TEMP_DIR + "users.cfg", "ownerid 9 \"left from an earlier run\" \"Owner\"" + System.Environment.NewLine);
            using (new ConsoleScript("Successfull added your SteamID", "yy", "2", "b"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => StartExampleCreator.setadmin());
                // The leftover owner 9 is gone, the backup line comes first, and the newly typed
                // owner 2 is appended after it.
                Assert.Equal(new[] { "ownerid 1 \"a\" \"Owner\"", "ownerid 2 \"b\" \"Owner\"" }, File.ReadAllLines(TEMP_DIR + "users.cfg"));
            }
        }

        [Theory]
        [InlineData("1", "    +server.worldsize 1000 ^", "500", "123")]
        [InlineData("1", "    +server.seed 123 ^", "6000", "123")]
        [InlineData("1", "    +server.worldsize *000 ^", "a size", "")]
        [InlineData("2", "    +server.level \"HapisIsland\" ^")]
        [InlineData("3y", "    +levelurl \"https://www.dropbox.com/s/a/m.map?dl=1\" ^", "www.dropbox.com/s/a/m.map", "https://www.dropbox.com/s/a/m.map?dl=0")]
        public void The_map_choice_writes_its_lines(string keys, string expected, params string[] lines)
        {
            Sandbox.Create();
            // Pointing FinalBatLoc at NextBatLoc makes MapChoice write into the file this test
            // reads, and emptying it first leaves only the map lines.
            FinalBatLoc = NextBatLoc;
            File.WriteAllText(NextBatLoc, "");
            using (var console = new ConsoleScript("Printing Startup Bat", keys, lines))
            {
                Assert.Throws<ConsoleScript.Stop>(() => StartExampleCreator.MapChoice(ConsoleMenu.MenuPart.Question));
                // Escaping the pattern turns each star into "\*", which is then swapped for [1-5];
                // "worldsize *000" thus matches 1000 up to 5000.
                Assert.Contains(File.ReadAllLines(NextBatLoc), line => System.Text.RegularExpressions.Regex.IsMatch(line,
                    "^" + System.Text.RegularExpressions.Regex.Escape(expected).Replace("\\*", "[1-5]") + "$"));
                // The RustEdit setting and the startup wipe are both expected only for the "3y"
                // row, which takes a custom map URL.
                Assert.Equal(keys == "3y", Settings.Server_CONFIG_Reader("RustEdit") == "true" && StartupWipe_True());
            }
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("28015", false)]
        [InlineData("https://example.com/header.png", true)]
        [InlineData("http://www.example.com", true)]
        public void Only_web_addresses_are_valid_urls(string url, bool valid)
        {
            // An empty string and a bare port number fail, while http and https addresses pass.
            Assert.Equal(valid, Management.ProcessManagement.ValidURL(url));
        }

        [Theory]
        [InlineData("11", "+app_update 258550 +quit", "Mainbranch", "true")]
        [InlineData("22", "+app_update 258550 -beta staging +quit", "Stagingbranch", "false")]
        [InlineData("13", "+app_update 258550 -beta aux01 +quit", "Staging_aux01", "true")]
        [InlineData("24", "+app_update 258550 -beta aux02 +quit", "Staging_aux02", "false")]
        public void Host_and_branch_set_the_config_and_write_the_update_bat_that_is_started(string keys, string update, string branch, string local)
        {
            Sandbox.Create();
            using (new ConsoleScript("How Do You Want To Name Your Server?", keys))
            {
                // The bat is started at once; here, without the cmd stand-in, that start fails.
                Assert.ThrowsAny<Win32Exception>(() => StartExampleCreator.HostType());
                // From the data rows, the second key picks the branch: 1 main, 2 staging, 3 aux01,
                // 4 aux02. The first key sets LocalServer, where 1 gives true and 2 gives false;
                // for example "13" yields Staging_aux01 with true.
                Assert.Contains($"\"{SteamCmd_Exe}\" +force_install_dir \"%cd%\" +login anonymous {update}", File.ReadAllText(RustServerUpdate_Bat));
                Assert.Equal(branch, Settings.Server_CONFIG_Reader("ServerBranch"));
                Assert.Equal(local, Settings.Server_CONFIG_Reader("LocalServer"));
                Assert.True(File.Exists(ServerUpdateLOG));
            }
        }
    }
}
