/*
 * Tests the map switch: a stored NextMapDate already in the past makes the launcher copy the
 * next-map bat over the main bat, while a future date leaves the main bat as it is. SetNextMapDate
 * prepares the config, the install date and both bats before each run, and then calls stringReset.
 * The wipe-menu test types two dates in a row and expects the second one to be stored. The last
 * test lets a server exit after the date has passed and expects DateMatch to be set without the
 * restart question being asked.
 */
using System;
using System.IO;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class MapSwitchTests
    {
        /// <summary>
        /// Fills the empty NextMapDate and Install Date entries that Sandbox.Create leaves in the
        /// fresh config. The old text carries the eight-space indent of the config line. The main
        /// and next bats get different contents, so a test can tell afterwards which one ended up
        /// as the main bat.
        /// </summary>
        static void SetNextMapDate(DateTime date)
        {
            Settings.Change_ConfigSetting(Serverconfig, "        NextMapDate: \"\"", $"        NextMapDate: \"{date}\"");
            Settings.Change_ConfigSetting(Serverconfig, "        Install Date: \"\"", "        Install Date: \"1/1/2026 10:00:00 AM\"");
            File.WriteAllText(MainBatLoc, "old map");
            File.WriteAllText(NextBatLoc, "next map");
            stringReset();
        }

        /// <summary>
        /// With -1 the date lies a day in the past, so the main bat must read "next map" and
        /// NextMapDate is cleared. With +1 nothing is switched and "No Date Match Found" is
        /// printed. DateMatch stays "false" in both cases.
        /// </summary>
        [Theory]
        [InlineData(-1, "next map")]
        [InlineData(1, "old map")]
        public void Once_the_set_date_is_reached_the_next_map_bat_replaces_the_main_bat(int days, string mainBat)
        {
            Sandbox.Create();
            SetNextMapDate(DateTime.Now.AddDays(days));
            using (var console = new ConsoleScript("Start Example Is Present"))
            {
                ARSLMain.ARSL_Launcher(Launcher.mapswitchcheck);
                Assert.Throws<ConsoleScript.Stop>(() => ARSLMain.StartExampleCheck());

                Assert.Equal(mainBat, File.ReadAllText(MainBatLoc));
                Assert.Equal(days > 0, console.Output.Contains("No Date Match Found"));
                Assert.Equal(days < 0, Settings.Server_CONFIG_Reader("NextMapDate") == "");
                Assert.Equal("false", Settings.Server_CONFIG_Reader("DateMatch"));
            }
        }

        [Fact]
        public void The_date_typed_in_the_wipe_menu_is_stored_and_shown_and_can_be_set_again()
        {
            Sandbox.Create();
            // Both dates go through DateTime.ToString, so each one compares against the text the
            // launcher prints and stores with the same culture.
            string date = new DateTime(2030, 1, 2, 3, 4, 5).ToString(), later = new DateTime(2031, 6, 7, 8, 9, 10).ToString();
            // The wipe menu is opened twice by the same key sequence. The first entry sets `date`
            // and the second sets `later`, so the first "Set To:" message must show `date` and the
            // last one `later`.
            using (var console = new ConsoleScript(later, "91y1y", date, later))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question));
                Assert.Equal(later, Settings.Server_CONFIG_Reader("NextMapDate"));
                Assert.Contains(date, console.Output.Substring(console.Output.IndexOf("Next Map Execution Date Set To:")));
                Assert.Contains(later, console.Output.Substring(console.Output.LastIndexOf("Next Map Execution Date Set To:")));
            }
        }

        [Fact]
        public void A_server_exit_after_the_set_date_restarts_the_launcher_into_the_map_switch()
        {
            string dir = Sandbox.Create();
            // The date is set one minute back, so the check made when the server exits already
            // finds a match.
            SetNextMapDate(DateTime.Now.AddMinutes(-1));
            // The main bat is replaced by a compiled program that exits with code 0, so the server
            // run ends at once.
            TestSite.Program(MainBatLoc, "return 0;");
            Program.Update_Enabled = false;
            using (var console = new ConsoleScript("Process Disabled", "x"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => SteamHandler.StartRustServer());
                Assert.Equal("true", Settings.Server_CONFIG_Reader("DateMatch"));
                Assert.DoesNotContain("Do You Want To Restart Your Server?", console.Output);
            }
        }
    }
}
