/*
 * Drives the Rust server install and update chain. A first install is detected from an empty
 * "Install Date" setting, and the config can be switched to modded before the update batch runs.
 * The batch runs as a redirected process whose output lines are appended to ServerUpdateLOG, and
 * selected lines are then echoed to the console and to newupdatelog. Most later steps end by
 * calling the next one instead of returning: Oxide date check, Oxide download and unzip, the
 * RustEdit DLL check, the map URL prompt, and usually Install_Date_Check. Decisions read static
 * fields from the imported classes, which are refreshed through ServerCfg_Reload just before use.
 * Failures in the update, feedback and redirect methods are caught and passed to ErrorHandler with
 * source, method and ID strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Threading;
using static Advanced_RustServer_Launcher.Program;
using static Advanced_RustServer_Launcher.ProcessManagement;
using static Advanced_RustServer_Launcher.ConsoleMenu;
using static Advanced_RustServer_Launcher.FileManagement;
using static Advanced_RustServer_Launcher.StartExampleAdjuster;
using static Advanced_RustServer_Launcher.ARSLMain;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Each method hands control forward by calling the next step, so one install run nests every
    /// step inside the frames of the steps before it.
    /// </summary>
    public static class ServerUpdateHandler
    {
        #region Server First Install

        /// <summary>
        /// Entry point of the install check. With Enabled false it hands off to ProcessDisabled and
        /// returns. Otherwise an empty "Install Date" starts the first-install flow, and any other
        /// value goes straight to the main menu.
        /// </summary>
        public static void Server_First_Install_Check(bool Enabled = true)
        {
            //This checks if the Server Update Module is disabled.
            if (!Enabled)
            {
                // Enabled is false here, so ProcessDisabled always receives true.
                ProcessDisabled(!Enabled, "Batch_Creator_Menu");
                return;
            }

            // Only an exactly empty value counts as never installed; any non-empty text, in any
            // format, skips the install path.
            bool need_to_install = Settings.Server_CONFIG_Reader("Install Date").Equals("");

            if (need_to_install)
            {
                Console.Clear();
                Writeline(newline_x5, "First Install Detected!", newline_x5);
                Thread.Sleep(WaitTime);
                Console.Clear();


                // All three branches reach the same ModuleIntroduction call. Answering Y only adds
                // opening Music_Link_1 through Process.Start beforehand.
                if (installMusic)
                {
                    Writeline(newline_x5, "Do You Want Some Music While I Install Your Server?", "");
                    Writeline(newline, "( Y / N )", newline_x5);

                    if (Y_N_Menu())
                    {
                        Process.Start(Music_Link_1);

                        Console.Clear();
                        Server_First_Install(FirstServerInstall.ModuleIntroduction);
                    }
                    else
                    {
                        Console.Clear();
                        Server_First_Install(FirstServerInstall.ModuleIntroduction);
                    }
                }
                else
                {
                    Console.Clear();
                    Server_First_Install(FirstServerInstall.ModuleIntroduction);
                }
            }
            else
            {
                ARSL_MainMenuOpt();
            }
        }

        /// <summary>
        /// Runs in two stages chosen by Type. ModuleIntroduction asks for vanilla or modded only
        /// when Oxide_True is false. SetOxideTrue rewrites the config and then updates. The two
        /// tests are separate ifs, so a frame entered with one Type never runs the other block.
        /// </summary>
        public static void Server_First_Install(FirstServerInstall Type)
        {
            if (Type == FirstServerInstall.ModuleIntroduction)
            {
                Console.Clear();

                if (!Oxide_True)
                {
                    Writeline(newline_x5, "1)  Vanilla", "");
                    Writeline(newline, "2)  Modded", "");
                    Writeline(newline_x3, "Do You Want a Modded Server or Vanilla?", newline_x5);

                    // ReadKey(true) keeps the pressed key off the screen. The 1 keys start a
                    // vanilla update, the 2 keys switch to modded, and any other key calls this
                    // method again to redraw the prompt. Each stray key therefore adds one stack
                    // frame.
                    ConsoleKey key = Console.ReadKey(true).Key;
                    Console.Clear();
                    switch (key)
                    {
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Server_Updates(returntomenu: false);
                            return;

                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Server_First_Install(FirstServerInstall.SetOxideTrue);
                            return;

                        // Other keys: wait again
                        default:
                            Server_First_Install(Type);
                            return;
                    }
                }
                else { Server_Updates(returntomenu: false); }
            }

            if (Type == FirstServerInstall.SetOxideTrue)
            {
                Console.Clear();

                Writeline(newline_x5, "Server Will Be Set To Modded!", newline_x5);
                // Both the old and the new line text are passed whole, including the eight-space
                // indent used for lines in Serverconfig.
                Settings.Change_ConfigSetting(Serverconfig, "        Oxide: false", "        Oxide: true");

                Thread.Sleep(WaitTime);
                // returntomenu false makes the feedback step continue into the Oxide chain instead
                // of returning to the console menu.
                Server_Updates(returntomenu: false);
            }
        }
        #endregion

        /// <summary>
        /// When validate_serverupdate_removeOxide is set, it is cleared before ServerValidation
        /// runs, so the validation path is taken once per setting of the flag. Otherwise updates()
        /// decides: true reads back the batch log through ServerUpdate_Feedback, and false goes
        /// straight to the Oxide date check.
        /// </summary>
        public static void Server_Updates(bool returntomenu = true)
        {
            // These three strings identify this method in ErrorHandler reports.
            string err_mod_source = "\"Server-Updates\"";
            string err_mod_method = "\"ServerUpdate_Feedback\"";
            string err_mod_ID = "\"032.002.013\"";

            try
            {
                if (!validate_serverupdate_removeOxide)
                {
                    if (updates())
                    {
                        ServerUpdate_Feedback(returntomenu);
                    }
                    else
                    {
                        Oxide_LastUpdated_Check();
                    }
                }
                else { validate_serverupdate_removeOxide = false; ServerValidation(); ServerUpdate_Feedback(returntomenu); }
            }
            catch (Exception E)
            {
                ErrorHandler(err_mod_source, err_mod_method, err_mod_ID, $"{E}");
            }
        }

        /// <summary>
        /// Runs RustServerUpdate_Bat with all three streams redirected. Every output line lands in
        /// ServerUpdateLOG, and the call blocks until the batch exits.
        /// </summary>
        public static void StartServerInstall()
        {
            ServerInstall_Redir_Process(GetConfiguredProcess(ProcessWindowStyle.Normal,
                RustServerUpdate_Bat, "", Assembly.GetExecutingAssembly().Location), true);
        }

        /// <summary>
        /// Reads back the log written by ServerInstall_Redir_Process. If the log lacks "Success!
        /// App", a spinner is shown first, sized by the install flag. The method then echoes chosen
        /// log lines to the console and to newupdatelog, deletes the log, and continues into the
        /// Oxide chain or the console menu.
        /// </summary>
        public static void ServerUpdate_Feedback(bool returntomenu = true)
        {
            // Lines are always taken from ServerUpdateLOG; FileToRead is used only for the
            // emptiness test, and every call here passes ServerUpdateLOG. With toconsole false a
            // matching line goes only to newupdatelog. Example: in a log holding "Downloading
            // update..." and "Cleaning up", a search for "Cleaning up" echoes and appends one line
            // and pauses 400 ms.
            void comparetest(string FileToRead, string MatchToSearch, bool toconsole)
            {
                List<string> sequentialRead = File.ReadAllLines(ServerUpdateLOG).ToList();
                // The file's lines joined and trimmed, so a log of blank lines counts as empty.
                string logText = string.Concat(File.ReadAllLines(FileToRead)).Trim();

                foreach (string line in sequentialRead)
                {
                    // The test does not depend on the current line. A log of three blank lines
                    // gives logText "", so the warning prints three times with a 400 ms pause
                    // each, while a log of zero lines prints nothing.
                    if (logText == "" || logText == " " || logText == "\n")
                    {
                        TextColor("Red");
                        Writeline(newline_x5, "Server Install Went Wrong!", newline_x5);
                        TextColor("Green");
                        Thread.Sleep(400);
                    }
                    // A null MatchToSearch becomes "", which every line contains, so every log
                    // line would be echoed.
                    if (line.Contains(MatchToSearch ?? ""))
                    {
                        if (toconsole)
                        {
                            Console.WriteLine(line);
                            Write_ToFile(newupdatelog, line);
                            Thread.Sleep(400);
                        }
                        else
                        {
                            Write_ToFile(newupdatelog, line);
                            Thread.Sleep(400);
                        }
                    }
                }
            }

            // Prints in the fixed order of the calls below, not in the order lines appear in the
            // log. Each check re-reads the whole log file.
            void writeUpdateoutput(bool first_install)
            {
                // A missing log (already echoed and deleted by an earlier run) is passed over.
                if (File.Exists(ServerUpdateLOG))
                {
                    Console.Clear();
                    TextColor("Gray");

                    // Built from STEAM_CMD_DIR, so it matches only a log written with that same
                    // directory. With STEAM_CMD_DIR ending in a backslash, the text reads "...to
                    // '<dir>logs\stderr.txt'".
                    string line_to_compare = $"Redirecting stderr to '{STEAM_CMD_DIR}logs\\stderr.txt'";
                    if (File.ReadAllText(ServerUpdateLOG).Contains(line_to_compare))
                    {
                        Console.WriteLine(line_to_compare);
                        Write_ToFile(newupdatelog, line_to_compare);
                    }

                    TextColor("Yellow");
                    comparetest(ServerUpdateLOG, $"ILocalize::AddFile", true);

                    TextColor("Gray");
                    comparetest(ServerUpdateLOG, "Checking for available update...", true);
                    comparetest(ServerUpdateLOG, "Downloading update...", true);
                    comparetest(ServerUpdateLOG, "Download Complete", true);
                    comparetest(ServerUpdateLOG, "Update complete, launching Steamcmd...", true);
                    comparetest(ServerUpdateLOG, "Applying update", true);
                    comparetest(ServerUpdateLOG, "Extracting package", true);
                    comparetest(ServerUpdateLOG, "Installing update", true);
                    comparetest(ServerUpdateLOG, "Cleaning up", true);
                    comparetest(ServerUpdateLOG, "Update complete, launching...", true);

                    // When UnityPlayer.dll is absent from SERVERDIR, the stderr line above is
                    // printed and logged a second time.
                    if (!File.Exists(SERVERDIR + "UnityPlayer.dll"))
                    {
                        if (File.ReadAllText(ServerUpdateLOG).Contains(line_to_compare))
                        {
                            Console.WriteLine(line_to_compare);
                            Write_ToFile(newupdatelog, line_to_compare);
                        }
                    }

                    // These two lines are written as fixed text with progress prefixes, not as the
                    // log's own wording.
                    if (File.ReadAllText(ServerUpdateLOG).Contains("Checking for available updates..."))
                    {
                        Console.WriteLine("[  0%] Checking for available updates...");
                        Write_ToFile(newupdatelog, "[  0%] Checking for available updates...");
                    }
                    if (File.ReadAllText(ServerUpdateLOG).Contains("Verifying installation"))
                    {
                        Console.WriteLine("[----] Verifying installation...");
                        Write_ToFile(newupdatelog, "[----] Verifying installation...");
                    }

                    comparetest(ServerUpdateLOG, "Steam Console", true);

                    // The quit hint is copied only to newupdatelog and never shown on screen.
                    if (File.ReadAllText(ServerUpdateLOG).Contains("-- type 'quit' to exit --"))
                    {
                        comparetest(ServerUpdateLOG, "-- type 'quit' to exit --", false);
                    }

                    // The "...OK" lines are copied verbatim to newupdatelog, but on screen they
                    // are replayed as the text, three dots 250 ms apart and a green OK. That adds
                    // about 750 ms per matched line.
                    string line_to_search = "Connecting anonymously to Steam Public...OK";
                    if (File.ReadAllText(ServerUpdateLOG).Contains(line_to_search))
                    {
                        comparetest(ServerUpdateLOG, line_to_search, false);
                        Console.Write("Connecting anonymously to Steam Public");
                        Thread.Sleep(250);
                        Console.Write(".");
                        Thread.Sleep(250);
                        Console.Write(".");
                        Thread.Sleep(250);
                        Console.Write(".");

                        TextColor("Green");
                        Console.Write("OK\n\n");
                        TextColor("Gray");
                    }

                    string line_to_search_two = "Waiting for client config...OK";
                    if (File.ReadAllText(ServerUpdateLOG).Contains(line_to_search_two))
                    {
                        comparetest(ServerUpdateLOG, line_to_search_two, false);
                        Console.Write("Waiting for client config");
                        Thread.Sleep(250);
                        Console.Write(".");
                        Thread.Sleep(250);
                        Console.Write(".");
                        Thread.Sleep(250);
                        Console.Write(".");

                        TextColor("Green");
                        Console.Write("OK\n");
                        TextColor("Gray");
                    }

                    string line_to_serach_three = "Waiting for user info...OK";
                    if (File.ReadAllText(ServerUpdateLOG).Contains(line_to_serach_three))
                    {
                        comparetest(ServerUpdateLOG, line_to_serach_three, false);
                        Console.Write("Waiting for user info");
                        Thread.Sleep(250);
                        Console.Write(".");
                        Thread.Sleep(250);
                        Console.Write(".");
                        Thread.Sleep(250);
                        Console.Write(".");

                        TextColor("Green");
                        Console.Write("OK\n");
                        TextColor("Gray");
                    }

                    // Progress lines are echoed as they appear in the log, each with its 400 ms
                    // pause.
                    comparetest(ServerUpdateLOG, "reconfiguring, progress", true);
                    comparetest(ServerUpdateLOG, "downloading, progress", true);
                    comparetest(ServerUpdateLOG, "verifying update", true);

                    comparetest(ServerUpdateLOG, "App '258550'", true);

                    TextColor("Green");
                }
            }

            string err_mod_source = "\"ServerUpdate_Feedback\"";
            string err_mod_method = "\"ConsolePrint\"";
            string err_mod_ID = "\"040.001.001\"";

            Write_ToFile(newupdatelog, "", true);

            try
            {
                Console.Clear();
                Thread.Sleep(250);
                // The log must exist here, because a missing file makes ReadAllText throw into the
                // catch below. The install branch makes four spin.count calls, and the plain
                // update check makes one.
                if (!File.ReadAllText(ServerUpdateLOG).Contains("Success! App"))
                {
                    if (install)
                    {
                        Writeline(newline_x5, "Installing Server", "");
                        Writeline(newline, "   Estimated time: ", "");
                        Writeline(newline_x2, "", "");
                        spin.count(60, 1100);
                        spin.count(20, 1100);
                        spin.count(20, 1100);
                        spin.count(20, 1100);
                    }
                    else
                    {
                        Writeline(newline_x5, "Checking for Server Updates", "");
                        Writeline(newline, "   Estimated time: ", "");
                        Writeline(newline_x2, "", "");
                        spin.count(20, 1100);
                    }
                    Thread.Sleep(250);
                }

                writeUpdateoutput(install);

                // Deletion happens only after every echo above has read the log, and the next
                // batch run writes a fresh one.
                DeleteFile(ServerUpdateLOG);

                // returntomenu false continues the install chain; true clears the screen and shows
                // the console menu's Question part.
                if (!returntomenu)
                {
                    Oxide_LastUpdated_Check();
                }
                else
                {
                    Console.Clear();
                    Console_Menu(MenuPart.Question);
                }
            }
            catch (Exception E)
            {
                ErrorHandler(err_mod_source, err_mod_method, err_mod_ID, $"{E}");
            }
        }

        #region Oxide Last time updated
        /// <summary>
        /// When updates() is false, Install_Date_Check runs first and this method then carries on.
        /// Modded servers with a stored patch date from the last 24 hours are asked whether to
        /// patch again. An older or empty date goes straight to the patcher, and vanilla servers go
        /// to Install_Date_Check.
        /// </summary>
        public static void Oxide_LastUpdated_Check()
        {
            bool LastPatchDate_Compare()
            {
                // Example: a patch 30 hours ago is earlier than now minus one day, so this returns
                // false and Oxide is patched. A patch 5 hours ago returns true, which triggers the
                // question. Parse uses the current culture, the same culture DateTime.Now used
                // when LastPatchDate_ReWrite stored the value.
                if (DateTime.Parse(oxide_lastpatched()) < DateTime.Now.AddDays(-1))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            if (!updates()) { Install_Date_Check(); }
            ServerCfg_Reload("Oxide");

            if (Oxide_True)
            {
                ServerCfg_Reload("LastOxidePatch");
                // The config keeps the date inside quotes, so a value of two quote marks is the
                // stored form of no date.
                if (LastOxidePatch != "\"\"")
                {
                    if (LastPatchDate_Compare())
                    {
                        Console.Clear();
                        Writeline(newline_x3, "Oxide was already patched today.", "");
                        Writeline(newline, "Do you want to patch Oxide again?", "");
                        Writeline(newline, "( Y / N )", newline_x5);
                        if (Y_N_Menu(YN_Menu.AutoCancel_YES))
                        {
                            // Patching repeats until Oxide_Patcher leaves through another path.
                            while (true)
                            {
                                Console.Clear();
                                Oxide_Patcher();
                            }
                        }
                        else
                        {
                            Console.Clear();
                            // A declined re-patch skips the RustEdit step. It goes to the map
                            // prompt when StartupWipe is set, and otherwise to Install_Date_Check.
                            ServerCfg_Reload("StartupWipe");
                            if (StartupWipe) { MapCreator_StartupWipe(); }
                            else { Install_Date_Check(); }
                        }
                    }
                    else
                    {
                        Oxide_Patcher();
                    }
                }
                else
                {
                    Oxide_Patcher();
                }
            }
            else { Install_Date_Check(); }
        }
        #endregion

        #region Oxide Patcher
        /// <summary>
        /// Any ServerBranch other than exactly "Mainbranch" takes the staging build; string Equals
        /// is ordinal and case-sensitive, so "mainbranch" also gets staging. Both branches
        /// download, unzip with overwrite, stamp the date, and then move to the RustEdit step.
        /// </summary>
        public static void Oxide_Patcher()
        {
            // Rewrites every line containing "Last Patch: " with the current local time in quotes.
            // The time uses DateTime's default string form, which LastPatchDate_Compare parses
            // back.
            void LastPatchDate_ReWrite()
            {
                List<string> sequentialRead = File.ReadAllLines(Serverconfig).ToList();
                foreach (string line in sequentialRead)
                {
                    if (line.Contains("Last Patch: "))
                    {
                        Settings.Change_ConfigSetting(Serverconfig, line, $"        Last Patch: \"{DateTime.Now}\"");
                    }
                }
            }

            ServerCfg_Reload("ServerBranch");
            if (!ServerBranch.Equals("Mainbranch"))
            {
                DownloadFile(Oxide_Beta_URL, Oxide_BetaZIP_Temp, "Oxide.Rust-staging.zip");
                UnZip_OverWrite(Oxide_BetaZIP_Temp, Oxide_UnZipToLocation, true);
                // The date is stamped after extraction, so it is recorded only when the download
                // and unzip returned without throwing.
                LastPatchDate_ReWrite();
                RustEdit_Patcher(RustEditPatcher.ModuleIntroduction);
                return;
            }
            else
            {
                DownloadFile(Oxide_Main_URL, Oxide_MainZIP_Temp, "Oxide.Latest.Windows.zip");
                UnZip_OverWrite(Oxide_MainZIP_Temp, Oxide_UnZipToLocation, true);
                LastPatchDate_ReWrite();
                RustEdit_Patcher(RustEditPatcher.ModuleIntroduction);
                return;
            }
        }

        /// <summary>
        /// Skips the Oxide download and resumes the chain at the RustEdit check.
        /// </summary>
        public static void OxideFailFallbackHandler()
        {
            RustEdit_Patcher(RustEditPatcher.ModuleIntroduction);
        }
        #endregion

        #region RustEdit Patcher
        /// <summary>
        /// ModuleIntroduction reloads the RustEdit flag. When it is enabled and RustEditDll exists,
        /// the map prompt follows. When the DLL is missing, the PatchRustEdit stage downloads it
        /// and then shows the map prompt. When disabled, Install_Date_Check runs. The PatchRustEdit
        /// stage runs in a nested call, so the outer frame's second test fails on its unchanged
        /// Type.
        /// </summary>
        public static void RustEdit_Patcher(RustEditPatcher Type)
        {
            if (Type == RustEditPatcher.ModuleIntroduction)
            {
                ServerCfg_Reload("RustEdit");
                if (RustEdit)
                {
                    Console.Clear();
                    LoadingAnimation("Checking for the Oxide.Ext.RustEdit.dll", ".", 350, 3);
                    if (File.Exists(RustEditDll)) { MapCreator_StartupWipe(); }
                    else { RustEdit_Patcher(RustEditPatcher.PatchRustEdit); }
                }
                else { Install_Date_Check(); }
            }

            if (Type == RustEditPatcher.PatchRustEdit)
            {
                DownloadFile(RustEditDLL_URL, RustEditDll, "Oxide.Ext.RustEdit.dll");
                // The pause keeps the download result on screen before it is cleared.
                Thread.Sleep(WaitTime);
                Console.Clear();
                MapCreator_StartupWipe();
            }
        }
        #endregion

        #region MapCreator Startupwipe
        /// <summary>
        /// When "Install Date" is still empty, Install_Date_Check runs first and control then
        /// returns here. Only servers with StartupWipe set are offered the map URL change.
        /// </summary>
        public static void MapCreator_StartupWipe()
        {
            // Finds the bat line starting with four spaces and +levelurl. Later matches overwrite
            // earlier ones, so the last such line wins, and with no match fullbatline stays "".
            // The new URL is then read, checked with ValidURL, and asked for again through
            // recursion when rejected or when a UriFormatException is thrown.
            void ChangeURL()
            {
                string fullbatline = "";
                List<string> sequentialRead = File.ReadAllLines(MainBatLoc).ToList();

                foreach (string line in sequentialRead)
                {
                    if (line.StartsWith("    +levelurl \""))
                    {
                        fullbatline = line;
                    }
                }

                Console.Clear();
                Writeline(newline_x5, "What Is The New Server Map URL?", newline_x5);
                string URLnew = Console.ReadLine();

                try
                {
                    if (!ValidURL(URLnew))
                    {
                        Console.Clear();
                        Writeline(newline_x5, "Invallid Map Link / Location:", "");
                        Thread.Sleep(WaitTime);
                        Writeline(newline, $"\"{URLnew}\"", "");
                        Thread.Sleep(WaitTime);
                        ChangeURL();
                    }
                    else
                    {
                        //wrong url handler
                        if (URLnew.Contains("dropbox"))
                        {

                            // A Dropbox share link ending in ?dl=0 has its final character
                            // replaced with 1. Example: map.map?dl=0 becomes map.map?dl=1.
                            if (URLnew.EndsWith("?dl=0"))
                            {
                                LoadingAnimation("You forgot to change the 0 to 1", ".", 333, 3, true, false);
                                Thread.Sleep(WaitTime);
                                Writeline(newline, "I will change it for you.", "");
                                Thread.Sleep(WaitTime);
                                Console.Clear();
                                // The written line keeps the trailing caret, which continues the
                                // batch command onto the bat file's next line.
                                AdjustBatURL(MainBatLoc, fullbatline, $"    +levelurl \"{URLnew.Remove(URLnew.Length - 1, 1)}1\" ^");
                            }
                            else
                            {
                                AdjustBatURL(MainBatLoc, fullbatline, $"    +levelurl \"{URLnew}\" ^");
                            }
                        }
                        else
                        {
                            AdjustBatURL(MainBatLoc, fullbatline, $"    +levelurl \"{URLnew}\" ^");
                        }

                        // Install_Date_Check is reached only after a URL passed validation and was
                        // written to the bat.
                        Install_Date_Check();
                    }
                }
                catch (UriFormatException)
                {
                    Console.Clear();
                    Writeline(newline_x5, "Invallid WebsiteURL", "");
                    Thread.Sleep(WaitTime);
                    ChangeURL();
                }
            }

            if (Settings.Server_CONFIG_Reader("Install Date").Equals(""))
            {
                Install_Date_Check();
            }

            ServerCfg_Reload("StartupWipe");
            if (StartupWipe)
            {
                Console.Clear();
                Writeline(newline_x5, "Do You Want To Change The MapURL?", "");
                Writeline(newline, "( Y / N )", newline_x5);

                if (Y_N_Menu())
                {
                    // Leaving the loop relies on ChangeURL's own follow-on calls.
                    while (true)
                    {
                        Console.Clear();
                        ChangeURL();
                    }
                }
                else
                {
                    Console.Clear();
                    Install_Date_Check();
                }
            }
            else
            {
                Install_Date_Check();
            }

        }
        #endregion

        #region ARSL Process Redirect Code
        /// <summary>
        /// Builds the Process without starting it. redirect true turns off UseShellExecute, which
        /// .NET requires for redirecting streams; redirect false uses the shell and leaves the
        /// streams alone.
        /// </summary>
        [MTAThread]
        public static Process GetConfiguredProcess(ProcessWindowStyle windowStyle, string executable, string Args, string workingDir, bool redirect = true)
        {
            Process process = new Process()
            {
                StartInfo = new ProcessStartInfo(executable, Args)
                {
                    UseShellExecute = !redirect,
                    RedirectStandardInput = redirect,
                    RedirectStandardOutput = redirect,
                    RedirectStandardError = redirect,
                    WindowStyle = windowStyle
                }
            };
            return process;
        }

        /// <summary>
        /// Attaches the log handlers, starts the process and begins asynchronous reads of both
        /// streams. With waitFexit false the method returns while handlers may still be appending
        /// lines to ServerUpdateLOG, and the Process object is left open.
        /// </summary>
        public static void ServerInstall_Redir_Process(Process process, bool waitFexit = true)
        {
            string Pname = "\"ServerUpdate_Redir_Process\"";
            string err_mod_source = "\"Start Process\"";
            string err_mod_method = "\"058.002.001\"";

            try
            {
                // Called with the true flag on the log before the process starts, so the handlers'
                // appends follow this write.
                Write_ToFile(ServerUpdateLOG, "", true);
                // Both handlers are attached before the start and both streams are read, so no
                // line is dropped and a full error pipe cannot stall the updater. The two streams'
                // lines arrive on two threads, so the lock keeps their appends one at a time.
                object logLock = new object();
                process.ErrorDataReceived += delegate (object s, DataReceivedEventArgs DRE)
                {
                    cmd_DataReceived(datareceived.Error_out, s, DRE);
                };
                process.OutputDataReceived += delegate (object s, DataReceivedEventArgs DRE)
                {
                    cmd_DataReceived(datareceived.Stand_out, s, DRE);
                };
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Waiting lets the handlers finish the log before the caller reads it; Close then
                // releases the process handle.
                if (waitFexit) { process.WaitForExit(); process.Close(); }
                // A local function may be declared after its use inside the same block. Data is
                // null on the final event of each stream when it closes, and that null is passed
                // to Write_ToFile unchanged.
                void cmd_DataReceived(datareceived type, object sender, DataReceivedEventArgs DRE)
                {
                    string Psource = "\"cmd_DataReceived\"";
                    string err_mod_method_cmd = "\"058.002.002\"";
                    try
                    {
                        lock (logLock) { Write_ToFile(ServerUpdateLOG, DRE.Data); }
                    }
                    catch (Exception E)
                    {
                        // A failed write is reported on its own and does not stop the handler from
                        // receiving later lines.
                        ErrorHandler(Pname, Psource, err_mod_method_cmd, $"{E}");
                    }
                }
            }
            catch (Exception E)
            {
                ErrorHandler(Pname, err_mod_source, err_mod_method, $"{E}");
            }
        }

        /// <summary>
        /// Runs a process without redirection. Close runs even when not waiting, and it releases
        /// only this Process object's resources; it does not end the child process.
        /// </summary>
        public static void Start_UnRedir_Process(Process process, bool waitFexit = true)
        {
            process.Start();
            if (waitFexit) { process.WaitForExit(); }
            process.Close();
        }
        #endregion
    }
}
