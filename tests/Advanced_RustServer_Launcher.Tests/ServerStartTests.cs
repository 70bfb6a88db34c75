/*
 * Tests the server start and the update feedback around it, replacing the main bat, the update bat
 * and the launcher exe with small compiled programs. Server compiles a server that logs each run
 * and exits with a code taken from a comma list, so a test can count restarts. The tests check the
 * order of the startup messages, a second update in one session, the start of the other servers
 * with the users.cfg move, restarts on exit codes other than 0, and the exit handler.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher.Tests
{
    public class ServerStartTests
    {
        /// <summary>
        /// Puts a server in place of the main bat: each run is logged and exits with the next code.
        /// </summary>
        static string Server(string dir, string codes)
        {
            // Each run appends one line to runs.txt and then counts the lines to find its run
            // number n, and it exits with the nth code. For example, with "1,0" the first run
            // exits with 1 and the second with 0.
            string runs = Path.Combine(dir, "runs.txt");
            TestSite.Program(MainBatLoc, $"System.IO.File.AppendAllText(@\"{runs}\", \"run\\n\"); int n = System.IO.File.ReadAllLines(@\"{runs}\").Length;" +
                $"string[] codes = \"{codes}\".Split(','); System.Console.WriteLine(\"Server Shutting Down\"); return int.Parse(codes[n - 1]);");
            return runs;
        }

        [Fact]
        public void Returning_start_without_the_menu_updates_checks_shows_the_credits_and_starts_the_server()
        {
            Sandbox.Create();
            // An install date and a successful update log are put in place, so the start goes
            // through the normal update check rather than a first install.
            Settings.Change_ConfigSetting(Serverconfig, "        Install Date: \"\"", "        Install Date: \"1/1/2026 10:00:00 AM\"");
            File.WriteAllText(ServerUpdateLOG, "Success! App '258550' fully installed.\r\n");
            using (var console = new ConsoleScript("Starting Rust Server", "n"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => ConsoleMenu.ARSL_MainMenuOpt());
                string output = console.Output;
                // The four messages must appear in this order: the menu question, the update
                // check, the credits and the server start.
                Assert.True(output.IndexOf("Do You Want To Enter The Menu?") < output.IndexOf("Checking for Server Updates"));
                Assert.True(output.IndexOf("Checking for Server Updates") < output.IndexOf("Made by potato"));
                Assert.True(output.IndexOf("Made by potato") < output.IndexOf("Starting Rust Server"));
            }
        }

        [Fact]
        public void A_second_server_update_in_the_same_session_waits_for_its_own_completion()
        {
            Sandbox.Create();
            // ServerIsReady is already true before this update starts. The feedback must still
            // wait for the new update to finish, which here takes about 3 seconds, before its log
            // is read.
            SteamHandler.ServerIsReady = true; // set by an earlier update of this session
            TestSite.Program(RustServerUpdate_Bat, "System.Threading.Thread.Sleep(3000); System.Console.WriteLine(\"Success! App '258550' fully installed.\"); return 0;");
            using (new ConsoleScript("Do you want to start the server right away?"))
            {
                SteamHandler.StartSteamCMD(false);
                Assert.Throws<ConsoleScript.Stop>(() => SteamHandler.StartFeedback(false, false));
                Assert.Contains("Success! App '258550' fully installed.", File.ReadAllText(newupdatelog));
            }
        }

        [Fact]
        public void The_server_start_starts_the_other_servers_moves_users_cfg_runs_the_bat_and_asks_to_restart()
        {
            string dir = Sandbox.Create();
            string runs = Server(dir, "0");
            string started = Path.Combine(dir, "started.txt");
            // The launcher exe is replaced by a program that writes its arguments to started.txt,
            // so the test can see which other server was started and with what.
            ARSL_EXE_FILE_Dir = TestSite.Program(Path.Combine(dir, "launcher.exe"), $"System.IO.File.WriteAllText(@\"{started}\", string.Join(\" \", args)); return 0;");
            // Multi-server support, starting several servers, and autostart of server 3 are turned
            // on, so the start must launch the launcher with "Server3".
            foreach (var setting in new[] { "MultiServer", "MultiStart", "AutoStart3" })
                Settings.Change_ConfigSetting(Appconfig, $"        {setting}: false", $"        {setting}: true");
            File.WriteAllText(TEMP_DIR + "users.cfg", "ownerid 1 \"a\" \"Owner\"");
            using (var console = new ConsoleScript("C L O S I N G - D O W N", "xn"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => SteamHandler.StartRustServer());

                // users.cfg must be moved from TEMP_DIR into the server's cfg folder before the
                // server runs.
                Assert.Equal("ownerid 1 \"a\" \"Owner\"", File.ReadAllText(ServerMap_Source + @"cfg\users.cfg"));
                Assert.Contains("Server Shutting Down", console.Output);
                Assert.Contains("Do You Want To Restart Your Server?", console.Output);
                // Exit code 0 means a single run, followed by the restart question.
                Assert.Single(File.ReadAllLines(runs));
                // The other server is started without waiting for it, so started.txt is polled for
                // up to about 10 seconds.
                for (int i = 0; i < 100 && !File.Exists(started); i++) Thread.Sleep(100);
                Assert.Equal("Server3", File.ReadAllText(started));
            }
        }

        /// <summary>
        /// The first run exits with 1 or 3, which must cause a second run. That run exits with 0,
        /// so there are exactly two runs before the restart question.
        /// </summary>
        [Theory]
        [InlineData("1,0")]
        [InlineData("3,0")]
        public void A_server_that_exits_with_another_code_than_0_is_run_again(string codes)
        {
            string dir = Sandbox.Create();
            string runs = Server(dir, codes);
            using (var console = new ConsoleScript("C L O S I N G - D O W N", "xxn"))
            {
                Assert.Throws<ConsoleScript.Stop>(() => SteamHandler.StartRustServer());
                Assert.Equal(2, File.ReadAllLines(runs).Length);
                Assert.Contains("Do You Want To Restart Your Server?", console.Output);
            }
        }

        [Fact]
        public void A_server_closed_with_its_window_ends_the_launcher()
        {
            Sandbox.Create();
            // The exit code is set as if the server had exited this way, which the test name ties
            // to closing the server window.
            server_Exitcode = "-1073741510";
            using (var console = new ConsoleScript("never shown", "x"))
            {
                // RedirectedExitHandler is private, so it is reached through reflection. Invoke
                // wraps what the handler throws in a TargetInvocationException, so the Stop is
                // checked as its inner exception.
                var handler = typeof(SteamHandler).GetMethod("RedirectedExitHandler", BindingFlags.NonPublic | BindingFlags.Static);
                var thrown = Assert.Throws<TargetInvocationException>(() => handler.Invoke(null, null));
                Assert.IsType<ConsoleScript.Stop>(thrown.InnerException);
                Assert.Contains("C L O S I N G - D O W N", console.Output);
            }
        }
    }
}
