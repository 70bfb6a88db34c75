/*
 * Console plumbing for the launcher: centred text output, timed dot and spinner animations, cursor
 * placement, colour selection, error and exit screens, and the startup routine that prepares
 * folders, config and SteamCMD. Writeline is the building block that most other output here goes
 * through. ExitApplication and the install-location check both end the process with exit code 1.
 * ServerCfg_Reload maps a setting name to the StringPool call that re-reads it, so callers can
 * refresh one cached value just before testing it. Many writes here also hide the cursor as a side
 * effect of their Console.Write arguments.
 */
using System;
using System.IO;
using System.Threading;
using static Advanced_RustServer_Launcher.Management.FileManagement;

using CMD = System.Console;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Advanced_RustServer_Launcher
{
    public static partial class Management
    {
        public static class ProcessManagement
        {
            /// <summary>
            /// Uses the same gate as CheckAndCreateDirectories. The enabled path additionally
            /// resets StringPool strings, configures the console, refuses to run from a Desktop
            /// folder, and fetches and starts SteamCMD, in that order.
            /// </summary>
            public static void CheckDirectories(bool CCDEnabled = true, bool Close = true)
            { // Checks/Creates Directories.

                // Internal Methods
                void InvalidInstallLocation()
                {
                    string Exit_reason = "\nPrograms are know to behave weird when installed in \"\\Desktop\".\nPlease Install the Server Tool somewhere else.";
                    // Contains is case-sensitive here, so a path containing "\desktop" in lower
                    // case is not caught.
                    if (StringPool.MAIN_APP_DIR.Contains("\\Desktop"))
                    {
                        MessageBox.Show(Exit_reason, "Invalid Instal Location Detected!", MessageBoxButtons.OK);
                        // Ends the process with code 1 once the dialog is dismissed, so the
                        // SteamCMD steps never run.
                        Environment.Exit(1);
                    }
                }

                // Check if CCD is disabled
                if (!CCDEnabled)
                {
                    ProcessDisabled(!CCDEnabled, nameof(StringPool.Processes.AppUpdateProcess), Close);
                }
                else
                {
                    // Check To make sure all directories Exist
                    Directory.CreateDirectory(StringPool.SERVERDIR);
                    Directory.CreateDirectory(StringPool.TEMP_DIR);
                    Directory.CreateDirectory(StringPool.CHECKFILES_DIR);
                    Directory.CreateDirectory(StringPool.BACKUP_DIR);
                    StringPool.Settings.Server_CONFIG_BuildCheck();

                    // Runs after Server_CONFIG_BuildCheck and before ConfigConsole is given
                    // StringPool values.
                    StringPool.stringReset(); // *must
                    ARSLMain.ConfigConsole(StringPool.defaultconsolecolor, "", true);

                    // Check if Desktop, Display warning / Terminate
                    InvalidInstallLocation();

                    // Get SteamCMD
                    SteamHandler.GetSteamCMD();
                    SteamHandler.StartSteamCMD(true);
                }

                // CCD is disabled loading
                if (!CCDEnabled)
                {
                    // Wait to continue
                    Management.ProcessManagement.LoadingAnimation("Skipping to the next step", ".", 333, 3);
                    CMD.Clear();
                }
            }

            /// <summary>
            /// Returns false for "" and for pure integers, true for any file-style URI, and
            /// otherwise true only for an absolute http or https URI. A null input throws at
            /// Equals. Text that Uri cannot parse as absolute, such as a bare example.com, makes
            /// new Uri throw UriFormatException, which the caller must catch.
            /// </summary>
            public static bool ValidURL(string InputURL)
            { // checks if a URL is Valid

                // Local Methods
                bool checkURL(string URL)
                {
                    // url www.****
                    if (Uri.TryCreate(URL, UriKind.Absolute, out Uri validatedUri)
                        && (validatedUri.Scheme == Uri.UriSchemeHttp ||
                            validatedUri.Scheme == Uri.UriSchemeHttps))
                    {
                        return true;
                    }
                    return false;
                }

                // check to see if the URL is empty
                if (InputURL.Equals(""))
                    return false; // is empty

                // Check if input is file.
                if (Int32.TryParse(InputURL, out _))
                    return false; // it is not a file.

                // A Windows path such as C:\maps\a.map parses as a file URI, so local paths count
                // as valid.
                if (new Uri(InputURL).IsFile)
                    return new Uri(InputURL).IsFile; // is a file

                // check the url for errors
                if (InputURL.StartsWith("www.") || !(InputURL.StartsWith("http://") || InputURL.StartsWith("https://")))
                {
                    // no scheme: check it as http
                    InputURL = "http://" + InputURL;
                    return checkURL(InputURL);
                }
                return checkURL(InputURL); // has its own http or https scheme
            }

            /// <summary>
            /// Each if is independent and compares against a nameof string, so an unknown part does
            /// nothing. Each known part refreshes the values called on its own line; NextMapDate
            /// and MultiServer refresh two each.
            /// </summary>
            public static void ServerCfg_Reload(string part)
            { // Reloads Serverconfig.ini variables
                #region Reload(part)
                if (part == nameof(StringPool.Btstrap.LocalServer)) { StringPool.localserver_True(); }
                if (part == nameof(StringPool.Btstrap.ServerBranch)) { StringPool.cfg_ServerBranch(); }
                if (part == nameof(StringPool.Btstrap.Updates)) { StringPool.updates(); }
                if (part == nameof(StringPool.Btstrap.Oxide)) { StringPool.cfg_Oxide_True(); }
                if (part == nameof(StringPool.Btstrap.LastOxidePatch)) { StringPool.oxide_lastpatched(); }
                if (part == nameof(StringPool.Btstrap.RustEdit)) { StringPool.RustEdit_True(); }
                if (part == nameof(StringPool.Btstrap.StartupWipe)) { StringPool.StartupWipe_True(); }
                if (part == nameof(StringPool.Btstrap.ClientLoc)) { StringPool.clientinstall_loc(); }
                if (part == nameof(StringPool.Btstrap.NextMapDate)) { StringPool.cfg_nextmapdate(); StringPool.cfg_DateMatch(); }

                if(part == nameof(StringPool.Btstrap.MultiServer)) { StringPool.cfg_MultiServer_Enabled(); StringPool.cfg_MultiStart(); }

                if(part == nameof(StringPool.Btstrap.ServerPriority)) { StringPool.cfg_ServerPriority(); }

                if(part == nameof(StringPool.Btstrap.AutoStart2)) { StringPool.cfg_Autostart2(); }
                if(part == nameof(StringPool.Btstrap.AutoStart3)) { StringPool.cfg_Autostart3(); }
                if(part == nameof(StringPool.Btstrap.AutoStart4)) { StringPool.cfg_Autostart4(); }
                if(part == nameof(StringPool.Btstrap.AutoStart5)) { StringPool.cfg_Autostart5(); }

                // The FolderName entries are read through App_CONFIG_Reader using the key text
                // rather than a StringPool refresh method.
                if(part == nameof(StringPool.Btstrap.FolderName1)) { StringPool.Settings.App_CONFIG_Reader("FolderName1"); }
                if(part == nameof(StringPool.Btstrap.FolderName2)) { StringPool.Settings.App_CONFIG_Reader("FolderName2"); }
                if(part == nameof(StringPool.Btstrap.FolderName3)) { StringPool.Settings.App_CONFIG_Reader("FolderName3"); }
                if(part == nameof(StringPool.Btstrap.FolderName4)) { StringPool.Settings.App_CONFIG_Reader("FolderName4"); }
                if(part == nameof(StringPool.Btstrap.FolderName5)) { StringPool.Settings.App_CONFIG_Reader("FolderName5"); }
                #endregion
            }

            /// <summary>
            /// Matches the exact ConsoleColor name or its all-lowercase form, so "DarkRed" and
            /// "darkred" work but "DARKRED" and "Darkred" do not. The chosen colour is applied to
            /// the console right away as well as returned.
            /// </summary>
            public static ConsoleColor TextColor(string type)
            {
                // Checks for Enterd console font color
                #region ValidColorCheck, else Green
                if (type == nameof(ConsoleColor.Black) ||
                type == nameof(ConsoleColor.Black).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Black; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkBlue) ||
                type == nameof(ConsoleColor.DarkBlue).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkBlue; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkGreen) ||
                type == nameof(ConsoleColor.DarkGreen).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkGreen; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkCyan) ||
                type == nameof(ConsoleColor.DarkCyan).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkCyan; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkRed) ||
                type == nameof(ConsoleColor.DarkRed).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkRed; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkMagenta) ||
                type == nameof(ConsoleColor.DarkMagenta).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkMagenta; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkYellow) ||
                type == nameof(ConsoleColor.DarkYellow).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkYellow; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Gray) ||
                type == nameof(ConsoleColor.Gray).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Gray; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.DarkGray) ||
                type == nameof(ConsoleColor.DarkGray).ToLower()) { ConsoleColor consoleColor = ConsoleColor.DarkGray; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Blue) ||
                type == nameof(ConsoleColor.Blue).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Blue; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Green) ||
                type == nameof(ConsoleColor.Green).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Green; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Cyan) ||
                type == nameof(ConsoleColor.Cyan).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Cyan; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Red) ||
                type == nameof(ConsoleColor.Red).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Red; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Magenta) ||
                type == nameof(ConsoleColor.Magenta).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Magenta; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.Yellow) ||
                type == nameof(ConsoleColor.Yellow).ToLower()) { ConsoleColor consoleColor = ConsoleColor.Yellow; CMD.ForegroundColor = consoleColor; return consoleColor; }

                if (type == nameof(ConsoleColor.White) ||
                type == nameof(ConsoleColor.White).ToLower()) { ConsoleColor consoleColor = ConsoleColor.White; CMD.ForegroundColor = consoleColor; return consoleColor; }

                // Any unmatched text, including "" and null, gives Green.
                ConsoleColor defaultcolor = ConsoleColor.Green; CMD.ForegroundColor = defaultcolor; return defaultcolor;
                #endregion
            }

            /// <summary>
            /// Moves the cursor back nmbr columns on the same row so the next write covers earlier
            /// characters. A move past column 0 makes SetCursorPosition throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public static void removeletter(int nmbr)
            {
                if (nmbr != 0)
                {
                    CMD.SetCursorPosition(CMD.CursorLeft - nmbr, CMD.CursorTop);
                }
            }

            /// <summary>
            /// Only the countdown-false path draws anything. One Dots pass takes about 1.05 s (30 +
            /// 3×330 + 30 ms).
            /// </summary>
            public static void countdown(int time1, int time2, int time3, int time4, bool countdown = true, bool dots = true, bool oneline = true)
            {
                StringPool.counter = 0;
                var slp_time_dots = 330;
                var slp_time_turn = 100;

                void Dots()
                {
                    if (oneline)
                    {
                        // The loop starts at 0 and stops below 0, so it runs exactly one pass.
                        for (int index = 0; index >= 0; --index)
                        {
                            Thread.Sleep(30);
                            CMD.Write(".", CMD.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            CMD.Write(".", CMD.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            CMD.Write(".", CMD.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            // The first removeletter(3) steps back over the dots, the three spaces
                            // blank them, and the second removeletter(3) leaves the cursor where
                            // the first dot was.
                            removeletter(3);
                            CMD.Write("   ", CMD.CursorVisible = false);
                            Thread.Sleep(30);
                            removeletter(3);
                        }
                    }
                    else
                    {
                        // Runs time4 + 1 passes; for example, time4 = 2 gives three passes, about
                        // 3.2 s.
                        for (int index = time4; index >= 0; --index)
                        {
                            Thread.Sleep(30);
                            CMD.Write(".", CMD.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            CMD.Write(".", CMD.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            CMD.Write(".", CMD.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            removeletter(3);
                            CMD.Write("   ", CMD.CursorVisible = false);
                            Thread.Sleep(30);
                            removeletter(3);
                        }
                    }
                }
                void Turn()
                {
                    // 234 passes of four frames at 100 ms each, about 93.6 s spinning in one
                    // column.
                    for (int index = 233; index >= 0; --index)
                    {
                        CMD.Write("/", CMD.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        // removeletter(1) after each character makes the next frame overwrite it
                        // in place.
                        removeletter(1);
                        CMD.Write("—", CMD.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                        CMD.Write("\\", CMD.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                        CMD.Write("|", CMD.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                    }
                }

                if (!countdown)
                {
                    if (dots)
                    {
                        if (oneline)
                            Dots();
                        else
                        {
                            StringPool.counter++;
                            // counter was reset to 0 at entry, so the increment makes it 1 and
                            // case 1 runs.
                            switch (StringPool.counter % 4)
                            {
                                case 1: Dots(); break;
                                case 2: Dots(); break;
                                case 3: Dots(); break;
                            }
                        }
                    }
                    else
                    {
                        StringPool.counter++;
                        // As above, counter is 1 at this point, so Turn runs through case 1.
                        switch (StringPool.counter % 4)
                        {
                            case 1: Turn(); break;
                            case 2: Turn(); break;
                            case 3: Turn(); break;
                        }
                    }
                }
            }

            /// <summary>
            /// With oneline true, the screen is cleared and the text starts five lines down; with
            /// false, the text goes on the next line without clearing. counter is then written
            /// times times, once every speed ms. For example, (".", 333, 3) prints three dots over
            /// about 1 s. clear wipes the screen afterwards.
            /// </summary>
            public static void LoadingAnimation(string text, string counter, int speed, int times, bool oneline = true, bool clear = true)
            {
                if (oneline)
                {
                    CMD.Clear();
                    Writeline(StringPool.newline_x5, $"{text} ", "");
                }

                if (!oneline)
                {
                    Writeline(StringPool.newline, $"{text} ", "");
                }

                for (int i = 0; i < times; i++)
                {
                    Thread.Sleep(speed);
                    CMD.Write(counter);
                }

                if (clear)
                {
                    CMD.Clear();
                }
            }

            public static void Writeline(string newLine, string text = "", string endspace = "")
            {
                // Right-aligns text in a field WindowWidth/2 + text.Length/2 wide, which centres
                // it. With a 120-column window and 20-character text, the field is 70 wide, so the
                // text starts at column 50. Longer text is written unpadded. The CursorVisible
                // assignment hides the cursor, and its value becomes an ignored format argument.
                if (endspace != "")
                { CMD.Write(string.Format(newLine + "{0," + ((CMD.WindowWidth / 2) + text.Length / 2) + "}", text) + endspace, CMD.CursorVisible = false); }
                else
                { CMD.Write(string.Format(newLine + "{0," + ((CMD.WindowWidth / 2) + text.Length / 2) + "}", text), CMD.CursorVisible = false); }
            }

            public static void inputlocation(bool visible)
            { // Places the cursor where the answer is typed, under the centred question
                CMD.CursorVisible = visible;
                CMD.SetCursorPosition(CMD.WindowWidth / 2, CMD.CursorTop);
            }

            /// <summary>
            /// Does nothing when Process_Disabled is false. Otherwise it shows three full
            /// LoadingAnimation screens of about 1 s each, then ends the process if close is true;
            /// with close false, control returns to the caller.
            /// </summary>
            public static void ProcessDisabled(bool Process_Disabled, string Process, bool close = true)
            {
                if (Process_Disabled)
                {
                    LoadingAnimation("Process Disabled", ".", 350, 3);
                    LoadingAnimation("Process Disabled", ".", 350, 3);
                    LoadingAnimation("Process Disabled", ".", 350, 3);
                    ExitApplication(close);
                }
            }

            /// <summary>
            /// With Exit false, this does nothing. When it does exit, a 0.5 s closing screen is
            /// shown first and the exit code is 1 for every caller.
            /// </summary>
            public static void ExitApplication(bool Exit = true)
            {
                if (Exit)
                {
                    CMD.Clear();
                    Writeline(StringPool.newline_x5, "C L O S I N G - D O W N", StringPool.newline_x3);
                    Thread.Sleep(500);
                    Environment.Exit(1);
                }
            }

            /// <summary>
            /// Prints the process, part and trace code, an extra hint for update_exe, and then the
            /// exception text. It then waits for a key and ends the process, so callers never
            /// regain control.
            /// </summary>
            public static void ErrorHandler(string ProcessName, string ProcessPartName, string TraceCode, string exception)
            {
                #region Error Handler Method
                Writeline(StringPool.newline_x5, $"Something went wrong while trying to run:", "");
                Writeline(StringPool.newline, $"Process: {ProcessName}", "");
                Writeline(StringPool.newline, $"PartName: {ProcessPartName}", "");
                Writeline(StringPool.newline, $"TraceCode: {TraceCode}", StringPool.newline_x3);

                // The name is compared with its surrounding quote marks, matching quoted names
                // such as "\"Server-Updates\"" that Server_Updates passes.
                if (ProcessName == "\"update_exe\"")
                {
                    Writeline(StringPool.newline_x3, $"Cause: Unable to automatically download, or connection to Github", StringPool.newline_x3);
                    Writeline(StringPool.newline, $"Please check if your internet browser is set to ask where to save files,", StringPool.newline_x3);
                    Writeline(StringPool.newline, $"And Disable this if enabled.", StringPool.newline_x3);
                }

                CMD.WriteLine(exception, CMD.CursorVisible = false);
                Writeline(StringPool.newline_x2, $"Press a key to exit.", StringPool.newline_x3);
                CMD.ReadKey();
                ExitApplication();
                #endregion
            }

            /// <summary>
            /// Uses the same layout as ErrorHandler but without the exception text, and it returns
            /// after a key press instead of exiting.
            /// </summary>
            public static void debug(string ProcessName, string ProcessPartName, string TraceCode)
            {
                #region Debug_Tester
                Writeline(StringPool.newline_x5, $"Debug Tester", StringPool.newline_x3);
                Writeline(StringPool.newline, $"Process: {ProcessName}", "");
                Writeline(StringPool.newline, $"PartName: {ProcessPartName}", "");
                Writeline(StringPool.newline_x2, $"TraceCode: {TraceCode}", "");
                CMD.ReadKey();
                #endregion
            }
        }
    }
}
