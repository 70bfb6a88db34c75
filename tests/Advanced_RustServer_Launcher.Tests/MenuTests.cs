/*
 * Drives the console menus through scripted key strings against a fake server installation built
 * by Installed. The tests cover redoing the bats, the Oxide, RustIO and Discord installs, branch
 * validation, the link and multi-server menus, client and server wipes, a reinstall, and the
 * shared rules for Q, Esc, unknown keys, timeouts and yes/no prompts. Each test starts from a
 * fresh Sandbox, so the StringPool paths point into its own temp folder. Downloads come from a
 * local TestSite, and programs the launcher starts are small compiled executables.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class MenuTests
    {
        const string StartQuestion = "Do You Want To Enter The Menu?";

        /// <summary>
        /// Rewrites one config line from one value to another, using the eight-space indent of the
        /// config entries. The old value must be the one currently in the file, which for a fresh
        /// sandbox is the default written by Server_CONFIG_BuildCheck.
        /// </summary>
        static void Set(string file, string key, string from, string to) => Settings.Change_ConfigSetting(file, $"        {key}: {from}", $"        {key}: {to}");

        /// <summary>
        /// Lays out a server install in a new sandbox: the folders a wipe or reinstall touches, the
        /// server exe, a blueprint db, and a map and sav under server\RustServer. Each file's
        /// content is its own relative path. The main and next bats contain "main" and "next", so a
        /// test can tell whether they were kept, rewritten or backed up.
        /// </summary>
        static string Installed()
        {
            string dir = Sandbox.Create();
            foreach (string folder in new[] { "Bundles", "cfg", "MonoBleedingEdge", @"RustDedicated_Data\Managed", @"oxide\config", @"oxide\data" })
                Directory.CreateDirectory(SERVERDIR + folder);
            Directory.CreateDirectory(ServerMap_Source);
            foreach (string file in new[] { "RustDedicated.exe", @"server\RustServer\player.blueprints.5.db", @"server\RustServer\map.4000.1.map", @"server\RustServer\map.4000.1.sav" })
                File.WriteAllText(SERVERDIR + file, file);
            File.WriteAllText(MainBatLoc, "main");
            File.WriteAllText(NextBatLoc, "next");
            return dir;
        }

        /// <summary>
        /// "11" redoes only the main bat, so the next bat is kept and FinalBatLoc ends on the main
        /// bat. "12" redoes only the next bat. "13" deletes both, and FinalBatLoc ends on the next
        /// bat, the one written last.
        /// </summary>
        [Theory]
        [InlineData("11", false, true)]
        [InlineData("12", true, false)]
        [InlineData("13", false, false)]
        public void Bat_redo_deletes_the_chosen_bats_and_runs_the_wizard_for_them(string keys, bool mainKept, bool nextKept)
        {
            Installed();
            using (new ConsoleScript("Welcome To The Start Example Creator!", keys))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                Assert.Equal(mainKept, File.Exists(MainBatLoc));
                Assert.Equal(nextKept, File.Exists(NextBatLoc));
                Assert.Equal(nextKept ? MainBatLoc : NextBatLoc, FinalBatLoc);
            }
        }

        [Fact]
        public void A_redone_main_bat_gets_the_custom_map_url_and_the_next_map_bat_is_left_alone()
        {
            Installed();
            // Puts the state in place of a redo of only the main bat, which is missing and is the
            // final target, before MapChoice is called directly.
            File.Delete(MainBatLoc);
            FinalBatLoc = MainBatLoc;
            using (new ConsoleScript("Printing Startup Bat", "3n", "https://example.com/custom.map"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => StartExampleCreator.MapChoice(ConsoleMenu.MenuPart.Question));
                Assert.Contains("    +levelurl \"https://example.com/custom.map\" ^", File.ReadAllLines(MainBatLoc));
                Assert.Equal("next", File.ReadAllText(NextBatLoc));
            }
        }

        /// <summary>
        /// Oxide is installed in three cases: when the server is vanilla, when it is modded with no
        /// Last Patch date, or when the last patch was two days ago. When the server is modded and
        /// was patched today, only the two extensions are installed. In every case the served dlls
        /// must land in MANAGED_DIR under their Oxide.Ext. names.
        /// </summary>
        [Theory]
        [InlineData(false, 0, true)]
        [InlineData(true, null, true)]
        [InlineData(true, -2, true)]
        [InlineData(true, 0, false)]
        public void Modded_options_install_the_extension_after_Oxide_when_vanilla_or_not_patched_within_a_day(bool oxide, int? patchedDaysAgo, bool oxideInstalled)
        {
            Installed();
            if (oxide) Set(Serverconfig, "Oxide", "false", "true");
            if (patchedDaysAgo != null) Set(Serverconfig, "Last Patch", "\"\"", $"\"{DateTime.Now.AddDays(patchedDaysAgo.Value)}\"");
            // Called after the config edits so that StringPool values read from the config are
            // rebuilt before the menu runs.
            stringReset();
            using (var site = new TestSite())
            using (new ConsoleScript("Successfull Installed the Discord Extension", "21y2y"))
            {
                // The zip places Oxide.Rust.dll under RustDedicated_Data/Managed, so an extraction
                // into the server folder puts it at MANAGED_DIR.
                site.Files["Oxide.Rust.zip"] = TestSite.Zip(("RustDedicated_Data/Managed/Oxide.Rust.dll", Encoding.ASCII.GetBytes("oxide")));
                site.Files["RustIO.dll"] = Encoding.ASCII.GetBytes("rustio");
                site.Files["Discord.dll"] = Encoding.ASCII.GetBytes("discord");
                Oxide_Main_URL = site.Url + "Oxide.Rust.zip";
                Rust_IOWeblink = site.Url + "RustIO.dll";
                discord_dllWeblink = site.Url + "Discord.dll";

                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                Assert.Equal("rustio", File.ReadAllText(MANAGED_DIR + "Oxide.Ext.RustIO.dll"));
                Assert.Equal("discord", File.ReadAllText(MANAGED_DIR + "Oxide.Ext.Discord.dll"));
                Assert.Equal(oxideInstalled, File.Exists(MANAGED_DIR + "Oxide.Rust.dll"));
            }
        }

        [Fact]
        public void Switching_to_modded_sets_Oxide_and_to_vanilla_validates_the_server_files_of_its_branch()
        {
            Installed();
            using (new ConsoleScript(StartQuestion, "32"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                Assert.Equal("true", Settings.Server_CONFIG_Reader("Oxide"));
            }
            // The branch is switched to staging before the vanilla switch, so the validation bat
            // must carry "-beta staging" along with -validate.
            Set(Serverconfig, "ServerBranch", "Mainbranch", "Stagingbranch");
            using (new ConsoleScript(StartQuestion, "31"))
            {
                // The validating bat is started at once; here, without the cmd stand-in, that start fails.
                Assert.ThrowsAny<Win32Exception>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                Assert.Equal("false", Settings.Server_CONFIG_Reader("Oxide"));
                // The check made after the Win32Exception shows that Oxide was set to false and
                // the update bat was written before the start of the bat failed.
                Assert.Contains("+app_update 258550 -beta staging -validate +quit", File.ReadAllText(RustServerUpdate_Bat));
            }
        }

        [Fact]
        public void After_the_validation_feedback_the_startup_goes_on_to_the_server_start()
        {
            Installed();
            Set(Serverconfig, "Install Date", "\"\"", "\"1/1/2026 10:00:00 AM\"");
            // A success line is written to the update log in advance, as if SteamCMD had already
            // finished, so StartFeedback has a log to echo.
            File.WriteAllText(ServerUpdateLOG, "Success! App '258550' fully installed.\r\n");
            using (var console = new ConsoleScript("Starting Rust Server", "qn"))
            {
                // As after the validating bat: its log is echoed and deleted, then the menu, Q and N.
                Assert.Throws<ConsoleScript.Stop>(() => SteamHandler.StartFeedback(false, true));
                Assert.Contains("Starting Rust Server", console.Output);
            }
        }

        /// <summary>
        /// The branch name maps to the beta flag. Mainbranch has none, Stagingbranch gives
        /// "staging", and Staging_aux01 gives the part after the underscore, "aux01".
        /// </summary>
        [Theory]
        [InlineData("Mainbranch", "+app_update 258550 +quit")]
        [InlineData("Stagingbranch", "+app_update 258550 -beta staging +quit")]
        [InlineData("Staging_aux01", "+app_update 258550 -beta aux01 +quit")]
        public void After_the_validation_the_normal_update_bat_of_the_branch_is_written(string branch, string update)
        {
            Installed();
            Set(Serverconfig, "ServerBranch", "Mainbranch", branch);
            // Cleared before ServerValidation, so the call writes the normal update bat for the
            // branch and not the validating one.
            validate_serverupdate_removeOxide = false;
            ConsoleMenu.ServerValidation();
            Assert.Contains($"\"{SteamCmd_Exe}\" +force_install_dir \"%cd%\" +login anonymous {update}", File.ReadAllText(RustServerUpdate_Bat));
        }

        [Fact]
        public void The_multi_server_options_redraw_their_menu()
        {
            Installed();
            using (var console = new ConsoleScript(StartQuestion, "41z3q"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                // Splitting on the header gives one more piece than there are matches, so Length -
                // 1 counts how many times the multi-server menu was drawn for these keys.
                Assert.Equal(4, console.Output.Split(new[] { "Enable/Disable Multi-Server Support" }, StringSplitOptions.None).Length - 1);
            }
        }

        [Fact]
        public void The_link_menu_opens_each_link()
        {
            string opened = Path.Combine(Installed(), "opened");
            Directory.CreateDirectory(opened);
            // The program is placed in the sandbox folder. Each time it runs it creates a new
            // GUID-named file in `opened`, so five runs leave five files even if they overlap.
            string browser = TestSite.Program(Path.Combine(opened, "..", "browser.exe"), $"System.IO.File.WriteAllText(@\"{opened}/\" + System.Guid.NewGuid(), \"\"); return 0;");
            // All five link targets point at the same program, so each link the menu opens starts
            // it once.
            ARSL_Discord_inv = RustEdit_inv = Umod_inv = RustEdit_WebURL = Umod_WebURL = browser;
            using (new ConsoleScript(StartQuestion, "512345q"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                // The links are started without waiting for them to finish, so the folder is
                // polled up to 100 times at 100 ms intervals, about 10 seconds, until five files
                // are there.
                for (int i = 0; i < 100 && Directory.GetFiles(opened).Length < 5; i++) System.Threading.Thread.Sleep(100);
                Assert.Equal(5, Directory.GetFiles(opened).Length);
            }
        }

        [Fact]
        public void Client_map_wipe_asks_for_the_client_and_moves_its_maps_to_the_backup()
        {
            string dir = Installed();
            Set(Serverconfig, "LocalServer", "false", "true");
            // A fake Rust client is built under dir/client with one procedural map and one
            // unrelated file in its maps folder.
            string rust = Path.Combine(dir, "client", "steamapps", "common", "Rust");
            Directory.CreateDirectory(Path.Combine(rust, "maps"));
            File.WriteAllText(Path.Combine(rust, "RustClient.exe"), "");
            File.WriteAllText(Path.Combine(rust, "maps", "proceduralmap.4000.1.map"), "");
            File.WriteAllText(Path.Combine(rust, "maps", "keep.txt"), "");
            // After the confirming "y", the first path typed does not exist, so the
            // client-not-found message must appear. The second path is accepted, and from it
            // clientinstall_loc is built with \steamapps\common\Rust\ appended.
            using (var console = new ConsoleScript("1) Set Next Map Execution Date", "y", Path.Combine(dir, "nowhere"), Path.Combine(dir, "client")))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Client_Wipe_Menu());
                Assert.Contains("I Can Not Find Your Rust Client.", console.Output);
                Assert.True(File.Exists(Client_Map_Destin + "proceduralmap.4000.1.map"));
                // Only the map file is moved out, and keep.txt stays in the client maps folder.
                Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(Path.Combine(rust, "maps")).Select(Path.GetFileName));
                Assert.Equal(Path.Combine(dir, "client") + @"\steamapps\common\Rust\", clientinstall_loc());
            }
        }

        [Fact]
        public void Client_map_wipe_is_for_local_servers_only()
        {
            Installed();
            // LocalServer stays at its default, false, so the client wipe must refuse with the
            // local-only message.
            using (var console = new ConsoleScript("1) Set Next Map Execution Date", "y"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Client_Wipe_Menu());
                Assert.Contains("This function is for Local Servers Only!", console.Output);
            }
        }

        [Fact]
        public void Server_wipes_move_player_data_maps_and_saves_and_the_Oxide_folders_to_the_backup()
        {
            Installed();
            // The key string picks the wipe options, and the test then checks that player data,
            // the map and sav, and the Oxide config and data folders were all moved to the backup
            // and their sources emptied.
            using (new ConsoleScript("1) Set Next Map Execution Date", "129q"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Server_Wipe_Menu(ConsoleMenu.MenuPart.Question));
                Assert.True(File.Exists(PlayerData_Destin + "player.blueprints.5.db"));
                Assert.True(File.Exists(ServerMap_Destin + "map.4000.1.map") && File.Exists(ServerMap_Destin + "map.4000.1.sav"));
                Assert.True(Directory.Exists(Oxide_Destin + "config") && Directory.Exists(Oxide_Destin + "data"));
                Assert.Empty(Directory.GetFiles(ServerMap_Source));
                Assert.Empty(Directory.GetDirectories(Oxide_Source));
            }
        }

        /// <summary>
        /// Each row starts from the opposite value, so a "y" must turn the startup wipe on and an
        /// "n" must turn it off, each with its own message.
        /// </summary>
        [Theory]
        [InlineData("false", "y", "true", "Map Creator Module Enabled!")]
        [InlineData("true", "n", "false", "Map Creator Module Disabled!")]
        public void The_startup_map_wipe_is_switched_on_or_off(string from, string key, string to, string message)
        {
            Installed();
            Set(Serverconfig, "StartupWipe", "false", from);
            using (var console = new ConsoleScript("1) Wipe Player Data", key))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.MapCreatorMenu_Module());
                Assert.Equal(to, Settings.Server_CONFIG_Reader("StartupWipe"));
                Assert.Contains(message, console.Output);
            }
        }

        [Fact]
        public void Cleaning_a_folder_by_a_file_pattern_deletes_only_the_matching_files()
        {
            string dir = Sandbox.Create();
            File.WriteAllText(Path.Combine(dir, "server.log"), "");
            File.WriteAllText(Path.Combine(dir, "keep.txt"), "");
            Management.FileManagement.Clean_Dir_Module(dir, "*.log");
            Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName));
        }

        [Fact]
        public void Re_install_backs_up_removes_the_server_and_starts_the_install_again()
        {
            Installed();
            Directory.CreateDirectory(STEAM_CMD_DIR);
            // A SteamCMD program is compiled at the exe path with platform separators. It prints a
            // verification line and exits 0, so the reinstall can run the install again.
            TestSite.Program(SteamCmd_Exe.Replace('\\', Path.DirectorySeparatorChar), "System.Console.WriteLine(\"[----] Verifying installation...\"); return 0;");
            SteamHandler.CMDIsReady = true;
            Program.Update_Enabled = false;
            Set(Serverconfig, "Install Date", "\"\"", "\"1/1/2026 10:00:00 AM\"");
            // The backup destinations are read before the call, and the assertions below use those
            // folders afterwards.
            string bats = Batchfile_Destin, players = PlayerData_Destin, oxide = Oxide_Destin;
            using (var console = new ConsoleScript("Welcome To The Start Example Creator!", "y"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Server_ReInstall_Module());
                // The main and next bats are backed up under the names (Main) and (Backup), with
                // their contents unchanged.
                Assert.Equal("main", File.ReadAllText(bats + "Start_Rust_Server(Main).bat"));
                Assert.Equal("next", File.ReadAllText(bats + "Start_Rust_Server(Backup).bat"));
                Assert.True(File.Exists(players + "player.blueprints.5.db"));
                Assert.True(Directory.Exists(oxide + "config"));
                // After the reinstall the server folder is empty and Install Date is blank again.
                Assert.Empty(Directory.GetFileSystemEntries(SERVERDIR));
                Assert.Equal("", Settings.Server_CONFIG_Reader("Install Date"));
            }
        }

        /// <summary>
        /// "7q" draws the main menu once. "9", then Esc or "3qqq", returns to the main menu, which
        /// is drawn a second time. An empty key string draws the main menu once and must be the
        /// only case that prints No_Input.
        /// </summary>
        [Theory]
        [InlineData("7q", 1)]
        [InlineData("9\u001bq", 2)]
        [InlineData("93qqq", 2)]
        [InlineData("", 1)]
        public void Every_menu_goes_back_on_Q_or_Esc_waits_again_on_an_unknown_key_and_times_out(string keys, int mainMenus)
        {
            Installed();
            using (var console = new ConsoleScript(StartQuestion, keys))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                Assert.Equal(mainMenus, console.Output.Split(new[] { "1) StartExample Options" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(keys == "", console.Output.Contains(No_Input));
            }
        }

        [Fact]
        public void A_feature_switched_off_shows_Process_Disabled_and_goes_back()
        {
            Installed();
            // Client_Wipe is a static flag shared by all tests, so the finally block sets it back
            // to true whether or not the test passes.
            Program.Client_Wipe = false;
            try
            {
                using (var console = new ConsoleScript(No_Input, "92"))
                {
                    Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                    Assert.Contains("Process Disabled", console.Output);
                    Assert.DoesNotContain("This Will Delete All Map Data From Your Client!", console.Output);
                }
            }
            finally { Program.Client_Wipe = true; }
        }

        /// <summary>
        /// With no keys, the AutoCancel types return their default: yes for AutoCancel_YES and no
        /// for AutoCancel_NO. An "x" is not accepted, so the next "y" or "n" decides the answer,
        /// including for NoAutoCancel.
        /// </summary>
        [Theory]
        [InlineData(ConsoleMenu.YN_Menu.AutoCancel_YES, "", true)]
        [InlineData(ConsoleMenu.YN_Menu.AutoCancel_NO, "", false)]
        [InlineData(ConsoleMenu.YN_Menu.AutoCancel_NO, "xy", true)]
        [InlineData(ConsoleMenu.YN_Menu.NoAutoCancel, "xn", false)]
        public void Yes_no_questions_take_only_Y_or_N_and_fall_back_to_their_default(ConsoleMenu.YN_Menu type, string keys, bool answer)
        {
            using (new ConsoleScript("never shown", keys))
                Assert.Equal(answer, ConsoleMenu.Y_N_Menu(type, 1));
        }
    }
}
