/*
 * Drives the launcher's startup: updating the launcher executable, a timed map switch, the
 * optional server update, creating the start batch files and a first-run or credits screen before
 * the Rust server starts. ARSL_Launcher is the entry point; its startup types chain
 * MapSwitchCheck, update_exe, SteamHandler.StartFeedback, the server-update prompt and
 * StartExampleCheck in that order. StartExampleCheck either opens the start example creator or
 * continues through SwitchMapCheck and BatchCheckComplete into the first-install check. State is
 * shared through static StringPool fields and the server config file, which is edited by replacing
 * whole lines whose text must match exactly, including the eight-space indent.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using static Advanced_RustServer_Launcher.ConsoleMenu;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Static console flow; every method prints through Management.ProcessManagement and most
    /// branches end by handing control to another step rather than returning a result.
    /// </summary>
    public static class ARSLMain
    {
        /// <summary>
        /// With Enabled false it only reports the step as disabled; otherwise it compares the
        /// running executable against a fresh download unless StringPool.UPDATE_OK exists, in which
        /// case that marker and any leftover update batch are removed and the compare is skipped
        /// for this run.
        /// </summary>
        public static void update_exe(bool Enabled = true)
        {
            // Downloads the published executable into the temp directory and chooses by file
            // version: newer download triggers updateEXE, otherwise the download is deleted and
            // the current one kept.
            void exeCompare()
            {
                // Any earlier download at this path is deleted first so the version read below
                // comes from this run's file.
                string tempLoc = StringPool.TEMP_DIR + StringPool.ARSL_EXE_FILE_NAME;

                if (File.Exists(tempLoc))
                {
                    _ = Management.FileManagement.DeleteFile(tempLoc);
                }

                Management.FileManagement.DownloadFile(StringPool.GITHUB_EXE_URL, tempLoc, StringPool.ARSL_EXE_FILE_NAME);

                var versionCurrent = new Version(FileVersionInfo.GetVersionInfo(StringPool.ARSL_EXE_FILE_Dir).FileVersion);
                var versionNew = new Version(FileVersionInfo.GetVersionInfo(tempLoc).FileVersion);

                if (versionCurrent < versionNew)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Downloaded version is newer:", "");
                    Management.ProcessManagement.Writeline(StringPool.newline, versionCurrent + "   VS   " + versionNew, "");
                    Thread.Sleep(Program.WaitTime);
                    Management.ProcessManagement.LoadingAnimation("I'm going to update the Server Tool", ".", 333, 3, false, true);

                    updateEXE();
                }
                else if (versionCurrent > versionNew)
                {
                    // A local build newer than the published one is kept, so the downloaded copy
                    // is discarded.
                    _ = Management.FileManagement.DeleteFile(tempLoc);
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Current version is newer:", "");
                    Management.ProcessManagement.Writeline(StringPool.newline, versionCurrent + "   VS   " + versionNew, "");
                    Thread.Sleep(Program.WaitTime);
                    Management.ProcessManagement.LoadingAnimation("Manual patch confirmed", ".", 333, 3, false, true);
                    Management.ProcessManagement.LoadingAnimation("Server Tool is up-to-date, I guess", ".", 333, 3, false, true);
                }
                else
                {
                    _ = Management.FileManagement.DeleteFile(tempLoc);
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Versions are Equal:", "");
                    Management.ProcessManagement.Writeline(StringPool.newline, versionCurrent + "   VS   " + versionNew, "");
                    Thread.Sleep(Program.WaitTime);
                    Management.ProcessManagement.LoadingAnimation("Server Tool is up-to-date", ".", 333, 3, false, true);
                }
            }

            // Writes a hidden batch into the temp directory, starts it and exits this process,
            // because a running executable cannot be replaced while it is loaded.
            void updateEXE()
            {
                string tempLoc = StringPool.TEMP_DIR + "Update.bat";
                // The batch deletes the current exe, copies the downloaded exe into the app
                // directory, deletes the temp copy, writes Up-To-Date.txt into the check-files
                // directory and starts the new exe; the dot after each ROBOCOPY directory keeps a
                // trailing backslash from escaping the closing quote.
                string batFile = "@title " + StringPool.consolename + @"
     ::======================================================================::
     :start
        cls
        @echo off
        set ""curdir=" + StringPool.MAIN_APP_DIR + @"""
        set ""checkfilesdir=" + StringPool.CHECKFILES_DIR + @"""
        set ""Downloadloc=" + StringPool.TEMP_DIR + @"""
        set ""exename=Advanced RustServer Launcher.exe""
     :spinner
       set mSpinner=%mSpinner%.
       if %mSpinner%'==....' (set mSpinner=.)
       cls
        echo.
        echo                                                          Package Update in progress%mSpinner%
        ping 127.0.0.1 -n 2 >nul
        cls
        del /f /q ""%curdir%Advanced RustServer Launcher.exe"" >nul

        set mSpinner=%mSpinner%.
       if %mSpinner%'==....' (set mSpinner=.)
       cls
        echo.
        echo                                                          Package Update in progress%mSpinner%
        ping 127.0.0.1 -n 2 >nul
        ROBOCOPY ""%Downloadloc%."" ""%curdir%."" ""%exename%"" >nul
        cls


        set mSpinner=%mSpinner%.
       if %mSpinner%'==....' (set mSpinner=.)
       cls
        echo.
        echo                                                          Package Update in progress%mSpinner%
        ping 127.0.0.1 -n 2 >nul
        del /f /q ""%Downloadloc%Advanced RustServer Launcher.exe"" >nul
        cls


        echo.
        echo.
        echo.
        echo.
        echo.
        echo                                                                  Up-To-Date !
        echo Up-To-Date>""%checkfilesdir%\Up-To-Date.txt""
        @timeout /t 1 /nobreak > nul
        start """" ""%curdir%Advanced RustServer Launcher.exe"" 
        ";

                Management.FileManagement.Write_ToFile(tempLoc, batFile);
                Management.FileManagement.HideFile(tempLoc, "hide");
                // Starts the batch; its ping pauses of about a second give this process time to
                // exit before the batch deletes the exe.
                SteamHandler.GeneralRedirect(tempLoc, "", false, false);
                Console.Clear();
                // Must come last: the batch's delete of the executable succeeds only once this
                // process has ended.
                Management.ProcessManagement.ExitApplication(true);
            }

            if (!Enabled)
            {
                Management.ProcessManagement.ProcessDisabled(!Enabled, "update_exe", false);
                return;
            }
            else
            {

                if (!File.Exists(StringPool.UPDATE_OK))
                {
                    exeCompare();
                    return;
                }
                _ = Management.FileManagement.DeleteFile(filePath: StringPool.UPDATE_OK);

                // The leftover update batch was hidden when written, so it is unhidden before
                // deletion.
                if (File.Exists(StringPool.TEMP_DIR + "Update.bat"))
                {
                    Management.FileManagement.HideFile(StringPool.TEMP_DIR + "Update.bat", "unhide");
                    Management.FileManagement.DeleteFile(filePath: StringPool.TEMP_DIR + "Update.bat");
                }
                return;
            }
        }

        /// <summary>
        /// Sets the console title and text colour; an empty text selects the default launcher title
        /// followed by StringPool.multifoldername, anything else becomes the title as given.
        /// </summary>
        public static void ConfigConsole(string textcolor, string text, bool checkConTitle = true)
        {
            // Set on every call, before the title logic, so other code sees console mode even when
            // the title is unchanged.
            StringPool.IsConsole = true;

            if (text == "")
            {
                StringPool.consolename = "Advanced RustServer Launcher:    " + StringPool.multifoldername;
                Management.ProcessManagement.TextColor(textcolor);

                if (checkConTitle && Console.Title != StringPool.consolename)
                {
                    Console.Title = StringPool.consolename;
                }
                return;
            }
            else
            {
                // A null text reaches this branch because null is not equal to "", and it yields
                // an empty title.
                StringPool.consolename = text ?? "";
                Management.ProcessManagement.TextColor(textcolor);

                // The title is only written when checkConTitle is true and it differs, so repeated
                // calls with the same text leave it untouched.
                if (checkConTitle && Console.Title != StringPool.consolename)
                {
                    Console.Title = StringPool.consolename;
                }
                return;
            }
        }

        /// <summary>
        /// Dispatches on type; the checks are independent ifs, but each call carries one Launcher
        /// value so at most one branch runs, and with Enabled false nothing runs except the
        /// disabled notice.
        /// </summary>
        public static void ARSL_Launcher(StringPool.Launcher type, bool Enabled = true)
        {
            // When StringPool.updates() is true the server update starts without asking; otherwise
            // the user is asked, and a No answer or the AutoCancel_NO default skips it.
            void start_serverUpdate()
            {
                if (StringPool.updates())
                {
                    // SteamCMD is only started for an existing install: UnityPlayer.dll in the
                    // server directory and both start batch files must be present, otherwise
                    // nothing happens.
                    if (File.Exists(path: StringPool.SERVERDIR + "UnityPlayer.dll") && File.Exists(StringPool.NextBatLoc) && File.Exists(StringPool.MainBatLoc))
                    {
                        SteamHandler.StartSteamCMD(false);
                        return;
                    }
                }
                else
                {
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Do you want to update the server?", "");
                    Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )", StringPool.newline_x5);

                    if (Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 7))
                    {
                        if (File.Exists(path: StringPool.SERVERDIR + "UnityPlayer.dll") && File.Exists(StringPool.NextBatLoc) && File.Exists(StringPool.MainBatLoc))
                        {
                            SteamHandler.StartSteamCMD(false);
                        }
                    }
                }
            }

            // Blanks every config line containing NextMapDate whose value is not already an empty
            // quoted string.
            void NextMapDate_Clear()
            {
                foreach (string line in File.ReadAllLines(path: StringPool.Serverconfig).ToList())
                {
                    if (line.Contains("NextMapDate"))
                    {
                        // The offset 21 is the eight-space indent plus "NextMapDate: " (8 + 13),
                        // so what remains is the value, for example "\"\"" when already cleared.
                        if (line.Remove(0, 21) != "\"\"")
                        {
                            // The whole line is replaced, so the new text carries the same indent
                            // for later exact-line matches to find it.
                            StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, line, "        NextMapDate: \"\"");
                        }
                    }
                }
            }

            // Runs only when Program.Timed_MapSwitch is on and StringPool.NextMapDate is
            // non-empty; a date at or before now marks a match in the config, otherwise it just
            // reports that no date matched.
            void MapSwitchCheck()
            {
                if (Program.Timed_MapSwitch && !StringPool.NextMapDate.Equals(""))
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot read.
                    if (DateTime.Parse(StringPool.NextMapDate) <= DateTime.Now)
                    {
                        // Only an exact "        DateMatch: false" line is replaced; the flag is
                        // turned back to false by SwitchMapCheck after the batch swap.
                        StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        DateMatch: false", "        DateMatch: true");
                        // The date is cleared after a match so the same date does not trigger
                        // another switch on the next start.
                        NextMapDate_Clear();
                        Management.ProcessManagement.ServerCfg_Reload(nameof(StringPool.Btstrap.NextMapDate));
                        return;
                    }
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "No Date Match Found", StringPool.newline_x5);
                    Thread.Sleep(Program.WaitTime);
                    Console.Clear();
                    return;
                }
                return;
            }

            // Map switch check runs first, so any DateMatch change it writes to the config happens
            // before StartExampleCheck reaches SwitchMapCheck.
            void appstart()
            {
                ARSL_Launcher(type: StringPool.Launcher.mapswitchcheck);
                update_exe(Enabled: Program.Update_Enabled);
                SteamHandler.StartFeedback();
                start_serverUpdate();
                StartExampleCheck();
            }

            // Runs the same sequence as appstart for the steamfailhandle type.
            void steamfailhandle()
            {
                ARSL_Launcher(type: StringPool.Launcher.mapswitchcheck);
                update_exe(Enabled: Program.Update_Enabled);
                SteamHandler.StartFeedback();
                start_serverUpdate();
                StartExampleCheck();
            }

            if (Enabled)
            {
                if (type == StringPool.Launcher.appstart)
                {
                    appstart();
                }

                if (type == StringPool.Launcher.steamfailhandle)
                {
                    steamfailhandle();
                }

                if (type == StringPool.Launcher.mapswitchcheck)
                {
                    MapSwitchCheck();
                }

                // Same as appstart minus the map switch check and the launcher update.
                if (type == StringPool.Launcher.exefailhandle)
                {   // the launcher download failed: startup goes on without the update
                    SteamHandler.StartFeedback();
                    start_serverUpdate();
                    StartExampleCheck();
                }
                return;
            }
            else
            {
                // Reports the launcher as disabled through ProcessDisabled and returns without
                // running any step.
                Management.ProcessManagement.ProcessDisabled(!Enabled, "ARSL_Launcher", true);
                return;
            }
        }

        /// <summary>
        /// Sends the user to the start example creator for the first missing batch file, NextBatLoc
        /// before MainBatLoc, recording it in StringPool.FinalBatLoc; only with both present does
        /// it go on to SwitchMapCheck.
        /// </summary>
        public static void StartExampleCheck()
        {
            if (!File.Exists(StringPool.NextBatLoc))
            {
                // StartExampleCreator.HostType is expected to write the batch to FinalBatLoc, so
                // this field must be set before the call.
                StringPool.FinalBatLoc = StringPool.NextBatLoc;
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "Welcome To The Start Example Creator!", StringPool.newline_x5);
                Thread.Sleep(Program.WaitTime);
                Console.Clear();
                StartExampleCreator.HostType();
                return;
            }
            else if (!File.Exists(StringPool.MainBatLoc))
            {
                StringPool.FinalBatLoc = StringPool.MainBatLoc;
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "Welcome To The Start Example Creator!", StringPool.newline_x5);
                Thread.Sleep(Program.WaitTime);
                Console.Clear();
                StartExampleCreator.HostType();
                return;
            }
            else
            {
                SwitchMapCheck();
                return;
            }
        }

        /// <summary>
        /// Records the first-run install date or starts the server; StringPool.installMusic chooses
        /// whether the credits screen runs before an already-installed server starts.
        /// </summary>
        public static void Install_Date_Check()
        {
            if (!StringPool.installMusic)
            {
                // An empty Install Date marks the first run: the current StringPool.Date_Time_Now
                // is stored and the first-run end screen follows.
                if (StringPool.Settings.Server_CONFIG_Reader("Install Date").Equals(""))
                {
                    // The replacement matches only "        Install Date: \"\"", the exact empty
                    // line with its eight-space indent.
                    StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        Install Date: \"\"", "        Install Date: " + "\"" + StringPool.Date_Time_Now + "\"");
                    Console.Clear();
                    ShutDownTitle(StringPool.EndTitle.FirstEndTitle);
                }
                else
                {
                    // Already installed and installMusic off: the server starts straight away with
                    // no end screen.
                    SteamHandler.StartRustServer();
                    return;
                }
            }
            else
            {
                if (StringPool.Settings.Server_CONFIG_Reader("Install Date").Equals(""))
                {
                    Console.Clear();
                    StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        Install Date: \"\"", "        Install Date: " + "\"" + StringPool.Date_Time_Now + "\"");
                    ShutDownTitle(StringPool.EndTitle.FirstEndTitle);
                }
                else
                {
                    // Already installed and installMusic on: MainEndTitle shows the credits and
                    // then starts the server itself.
                    Console.Clear();
                    ShutDownTitle(StringPool.EndTitle.MainEndTitle);
                    return;
                }
            }
        }

        /// <summary>
        /// When StringPool.DateMatch is set, the next-map batch replaces the main batch and the
        /// flag is reset; both branches finish in BatchCheckComplete.
        /// </summary>
        public static void SwitchMapCheck()
        {
            if (StringPool.DateMatch)
            {
                Management.ProcessManagement.LoadingAnimation("Changing To New Map", ".", 350, 3, true, true);
                // The switchmap file is deleted first and its result discarded, like the other
                // deletes here.
                _ = Management.FileManagement.DeleteFile(StringPool.switchmap);
                Management.ProcessManagement.LoadingAnimation("Changing To New Map", ".", 350, 3, true, true);
                // The main batch must be gone before the copy, because File.Copy without overwrite
                // throws when the target exists.
                _ = Management.FileManagement.DeleteFile(StringPool.MainBatLoc);
                Management.ProcessManagement.LoadingAnimation("Changing To New Map", ".", 350, 3, true, true);
                File.Copy(StringPool.NextBatLoc, StringPool.MainBatLoc);
                // Resetting DateMatch to false and reloading the config keeps the swap from
                // repeating on the next start until MapSwitchCheck finds a new date match.
                StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        DateMatch: true", "        DateMatch: false");
                Management.ProcessManagement.ServerCfg_Reload(nameof(StringPool.Btstrap.NextMapDate));
                BatchCheckComplete();
            }
            else
            {
                BatchCheckComplete();
                return;
            }
        }

        /// <summary>
        /// Final step of the batch checks; it hands control to the server first-install check.
        /// </summary>
        public static void BatchCheckComplete()
        {
            Console.Clear();
            Management.ProcessManagement.LoadingAnimation("Start Example Is Present", ".", 350, 3, true, false);
            Console.Clear();
            Management.ServerManagement.Server_First_Install_Check(true);
        }

        /// <summary>
        /// MainEndTitle shows a credits screen with 750 ms pauses and then starts the server;
        /// FirstEndTitle asks whether to start now; any other value does nothing.
        /// </summary>
        public static void ShutDownTitle(StringPool.EndTitle Type)
        {
            if (Type == StringPool.EndTitle.MainEndTitle)
            {
                int delayshort = 750;
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "RustEdit.dll Update Patcher (Early Batch Version): Morwen", "");
                Management.ProcessManagement.Writeline(StringPool.newline, "(Extraction, Patching)", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Oxide Update Patcher (Early Batch Version): Morwen", "");
                Management.ProcessManagement.Writeline(StringPool.newline, "(Extraction, Patching)", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Server Wipe Menu + Functionality: ValreTix", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Client Map Wipe Menu + Functionality: ValreTix", "");
                Management.ProcessManagement.Writeline(StringPool.newline, "(Only on local hosted servers)", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Automated Pre-Set Map Switch: ValreTix", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Complete Re-Install Functionality: ValreTix", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Vanilla / Modded Option + Functionality: ValreTix", "");
                Thread.Sleep(delayshort);
                Management.ProcessManagement.Writeline(StringPool.newline_x2, "Advanced Server Starter Main System: ValreTix", "");
                Thread.Sleep(delayshort);
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "Advanced RustServer Launcher", "");
                Management.ProcessManagement.Writeline(StringPool.newline, "The Ultimatimate Must-Have For Rust Server Owners!", StringPool.newline_x3);
                Thread.Sleep(Program.WaitTime);
                Management.ProcessManagement.Writeline(StringPool.newline_x3, "Made by potato", "");
                Thread.Sleep(Program.WaitTime);
                Management.ProcessManagement.Writeline(StringPool.newline, "For potato", StringPool.newline_x5);
                Thread.Sleep(Program.WaitTime);
                SteamHandler.StartRustServer();
            }
            else
            {
                // First-run screen: Yes starts the server, No or the AutoCancel_NO default shows
                // shutdown instructions and ends the launcher.
                if (Type == StringPool.EndTitle.FirstEndTitle)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Do you want to start the server right away?", "");
                    Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )", StringPool.newline_x5);

                    if (Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 7))
                    {
                        while (true)
                        {
                            SteamHandler.StartRustServer();
                        }
                    }
                    else
                    {
                        // The same three messages are shown and cleared several times with
                        // Program.WaitTime pauses so the user has time to read them before the
                        // exit.
                        Console.Clear();
                        Management.ProcessManagement.Writeline(StringPool.newline_x5, "Your New Rust Server Is Ready To Go!", "");
                        Thread.Sleep(Program.WaitTime);
                        Management.ProcessManagement.Writeline(StringPool.newline_x2, "I Will Shut Down So You Can Adjust Your Personal Info.", "");
                        Thread.Sleep(Program.WaitTime);
                        Management.ProcessManagement.Writeline(StringPool.newline, "Check The Manual If You Dont Know What To Do Next!", "");
                        Thread.Sleep(Program.WaitTime);
                        Console.Clear();
                        Thread.Sleep(Program.WaitTime);
                        Management.ProcessManagement.Writeline(StringPool.newline_x5, "Your New Rust Server Is Ready To Go!", "");
                        Management.ProcessManagement.Writeline(StringPool.newline_x2, "I Will Shut Down So You Can Adjust Your Personal Info.", "");
                        Management.ProcessManagement.Writeline(StringPool.newline, "Check The Manual If You Dont Know What To Do Next!", "");
                        Thread.Sleep(Program.WaitTime);
                        Console.Clear();
                        Thread.Sleep(Program.WaitTime);
                        Management.ProcessManagement.Writeline(StringPool.newline_x5, "Your New Rust Server Is Ready To Go!", "");
                        Management.ProcessManagement.Writeline(StringPool.newline_x2, "I Will Shut Down So You Can Adjust Your Personal Info.", "");
                        Management.ProcessManagement.Writeline(StringPool.newline, "Check The Manual If You Dont Know What To Do Next!", "");
                        Thread.Sleep(Program.WaitTime);
                        Console.Clear();
                        Thread.Sleep(Program.WaitTime);
                        Management.ProcessManagement.Writeline(StringPool.newline_x5, "Your New Rust Server Is Ready To Go!", "");
                        Management.ProcessManagement.Writeline(StringPool.newline_x2, "I Will Shut Down So You Can Adjust Your Personal Info.", "");
                        Management.ProcessManagement.Writeline(StringPool.newline, "Check The Manual If You Dont Know What To Do Next!", "");
                        Thread.Sleep(Program.WaitTime);
                        Console.Clear();
                        Thread.Sleep(Program.WaitTime);
                        Management.ProcessManagement.Writeline(StringPool.newline_x5, "Your New Rust Server Is Ready To Go!", "");
                        Management.ProcessManagement.Writeline(StringPool.newline_x2, "I Will Shut Down So You Can Adjust Your Personal Info.", "");
                        Management.ProcessManagement.Writeline(StringPool.newline, "Check The Manual If You Dont Know What To Do Next!", "");
                        Thread.Sleep(Program.WaitTime);
                        Console.Clear();

                        // Hands the server directory to Process.Start before exiting, so the user
                        // can adjust the settings the message refers to.
                        _ = Process.Start(StringPool.SERVERDIR);
                        Management.ProcessManagement.ExitApplication(true);
                    }
                }
            }
        }

        /// <summary>
        /// Same decision as the server-update prompt inside ARSL_Launcher: automatic when
        /// StringPool.updates() is true, otherwise a Y/N prompt that defaults to No.
        /// </summary>
        internal static void ServerUpdateCheck()
        {
            if (StringPool.updates())
            {
                // An update only runs for an existing install with UnityPlayer.dll and both start
                // batch files in place; otherwise the call returns doing nothing.
                if (File.Exists(path: StringPool.SERVERDIR + "UnityPlayer.dll") && File.Exists(StringPool.NextBatLoc) && File.Exists(StringPool.MainBatLoc))
                {
                    SteamHandler.StartSteamCMD(false);
                    return;
                }
            }
            else
            {
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "Do you want to update the server?", "");
                Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )", StringPool.newline_x5);

                if (Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 7))
                {
                    if (File.Exists(path: StringPool.SERVERDIR + "UnityPlayer.dll") && File.Exists(StringPool.NextBatLoc) && File.Exists(StringPool.MainBatLoc))
                    {
                        SteamHandler.StartSteamCMD(false);
                    }
                }
            }
        }
    }
}
