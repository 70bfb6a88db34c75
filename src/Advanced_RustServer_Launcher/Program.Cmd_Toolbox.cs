/*
 * Console and file helpers for a server launcher. ProcessManagement handles the console side:
 * window handles, directory setup, URL checks, text colour, dot, spinner and countdown animations,
 * centred text output, and the exit and error paths. FileManagement handles the file side: it
 * creates folders, downloads with WebClient, extracts zips with overwrite, and sets file access
 * rules, attributes and contents. On first setup CheckDirectories creates the Program folders and
 * config, then, when the SteamCMD executable is absent, calls DownloadFile and UnZip_OverWrite,
 * which deletes the zip once extraction finishes. Shared state lives on Program: ConsoleSpiner
 * steps Program.counter and DownloadFile reads Program.random, while Writeline renders almost
 * every message.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Media;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Static console toolbox; every method writes straight to the process console, so callers see
    /// its output interleaved with their own.
    /// </summary>
    public static class ProcessManagement
    {
        #region Window Show/Hide

        /// <summary>
        /// Win32 nCmdShow values for ShowWindow: 0 hides the window and 5 shows it in its current
        /// size and position.
        /// </summary>
        public const int SW_HIDE = 0;
        public const int SW_SHOW = 5;

        /// <summary>
        /// Returns the handle of the console window attached to this process, or IntPtr.Zero when
        /// there is none, for use with ShowWindow.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetConsoleWindow();

        /// <summary>
        /// Returns whether the window was visible before the call, not whether the call succeeded.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        #endregion Window Show/Hide

        #region CheckDirectories
        // Check all Main Dirs
        public static void CheckDirectories(bool CCDEnabled = true, bool Close = true) // Checks and Creates Local server directories if one doesn't exist
        {
            // When disabled, ProcessDisabled shows the notice and closes when Close is set.
            if (!CCDEnabled) { ProcessDisabled(!CCDEnabled, "AppUpdateProcess", Close); }
            // When CCDEnabled is false and Close is true, ProcessDisabled has already ended the
            // process, so this block and the skip message below are reached only in the other
            // cases.
            if (CCDEnabled)
            {
                // Checks and Creates server files io
                Directory.CreateDirectory(Program.SERVERDIR);
                // CreateDirectory does nothing for a folder that already exists, so repeat runs
                // are harmless; the folders are made before the config check and the SteamCMD
                // download, which write into them.
                Directory.CreateDirectory(Program.TEMP_DIR);
                Directory.CreateDirectory(Program.CHECKFILES_DIR);
                Directory.CreateDirectory(Program.BACKUP_DIR);
                // Checks and Creates server file Configs
                Program.Settings.Server_CONFIG_BuildCheck();
                // Downloads and unzip steamcmd
                if (!File.Exists(Program.SteamCmd_Exe))
                {
                    // The zip is saved to Program.SteamCmd_zip; the "steamcmd.zip" label also
                    // picks the Steam failure handler inside DownloadFile if the request throws a
                    // WebException.
                    FileManagement.DownloadFile(Program.SteamCMD_URL, Program.SteamCmd_zip, "steamcmd.zip");
                    // Overwrite mode replaces any partial SteamCMD files and deletes the zip once
                    // every entry is extracted.
                    FileManagement.UnZip_OverWrite(Program.SteamCmd_zip, Program.STEAM_CMD_DIR, true);
                }
            }
            if (!CCDEnabled)
            {
                // Three dots at 333 ms each give about one second of notice before moving on.
                ProcessManagement.LoadingAnimation("Skipping to the next step", ".", 333, 3);
                Console.Clear();
            }
        }

        #endregion CheckDirectories

        #region URLChecker

        public static bool ValidURL(string InputURL)
        {
            bool checkURL(string URL)
            {
                // Only absolute URIs whose scheme is http or https count.
                if (Uri.TryCreate(URL, UriKind.Absolute, out Uri uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
                { return true; }
                return false;
            }
            if (InputURL.Equals("")) { return false; }
            if (int.TryParse(InputURL, out _)) { return false; }
            // Absolute file paths such as C:\x parse as file URIs and are accepted here before the
            // http rules apply.
            if (Uri.TryCreate(InputURL, UriKind.Absolute, out Uri fileUri) && fileUri.IsFile) { return fileUri.IsFile; }
            if (InputURL.StartsWith("www.") || !(InputURL.StartsWith("http://") || InputURL.StartsWith("https://"))) { InputURL = "http://" + InputURL; return checkURL(InputURL); }
            return checkURL(InputURL);
        }

        #endregion URLChecker

        #region Color/VisualEffects

        // Sets the TextColor
        public static ConsoleColor TextColor(string type)
        {
            // Sets Console.ForegroundColor as a side effect and returns the colour; only the exact
            // PascalCase or all-lowercase spellings match, so "RED" or "ReD" fall through to
            // Green.
            ConsoleColor COLOR;
            if (type == "Black" || type == "black")
            { COLOR = ConsoleColor.Black; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkBlue" || type == "darkblue")
            { COLOR = ConsoleColor.DarkBlue; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkGreen" || type == "darkgreen")
            { COLOR = ConsoleColor.DarkGreen; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkCyan" || type == "darkcyan")
            { COLOR = ConsoleColor.DarkCyan; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkRed" || type == "darkred")
            { COLOR = ConsoleColor.DarkRed; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkMagenta" || type == "darkmagenta")
            { COLOR = ConsoleColor.DarkMagenta; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkYellow" || type == "darkyellow")
            { COLOR = ConsoleColor.DarkYellow; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Gray" || type == "gray")
            { COLOR = ConsoleColor.Gray; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "DarkGray" || type == "darkgray")
            { COLOR = ConsoleColor.DarkGray; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Blue" || type == "blue")
            { COLOR = ConsoleColor.Blue; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Green" || type == "green")
            { COLOR = ConsoleColor.Green; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Cyan" || type == "cyan")
            { COLOR = ConsoleColor.Cyan; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Red" || type == "red")
            { COLOR = ConsoleColor.Red; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Magenta" || type == "magenta")
            { COLOR = ConsoleColor.Magenta; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "Yellow" || type == "yellow")
            { COLOR = ConsoleColor.Yellow; Console.ForegroundColor = COLOR; return COLOR; }
            if (type == "White" || type == "white")
            { COLOR = ConsoleColor.White; Console.ForegroundColor = COLOR; return COLOR; }
            // Fallback for any unknown name, including null and "".
            COLOR = ConsoleColor.Green; Console.ForegroundColor = COLOR; return COLOR;
        }

        /// <summary>
        /// Console animations that draw in place by writing characters and then stepping the cursor
        /// back over them.
        /// </summary>
        public class ConsoleSpiner
        {
            public ConsoleSpiner()
            {
                // Resets the shared Program.counter, so a new spinner restarts the four-step cycle
                // used by countdown.
                Program.counter = 0;
            }

            /// <summary>
            /// Draws only when countdown is false; dots chooses dots over the spinner, oneline
            /// chooses one dot cycle over a counted one, and time4 sets the counted cycles.
            /// </summary>
            public void countdown(int time1, int time2, int time3, int time4, bool countdown = true, bool dots = true, bool oneline = true)
            {
                // One dot cycle takes 30 + 3×330 + 30 = 1050 ms.
                int slp_time_dots = 330;
                int slp_time_turn = 100;
                if (!countdown)
                {
                    if (dots) // Dots: Dots go from 3 - 1
                    {
                        if (oneline)// oneline is use catagory If: Is it loading on the same line
                        {
                            Dots();
                        }
                        if (!oneline) // oneline is use catagory If: Is it loading on the same line: False Will run the following
                        {
                            // Counter values 1 to 3 draw and 0 skips, so after a fresh spinner the
                            // first three calls animate and every fourth call returns at once.
                            Program.counter++; // Moves the Counter one forward for the switch, so it will only run one DOT
                            switch (Program.counter % 4)
                            {
                                case 1:
                                    Dots();
                                    break;

                                case 2:
                                    Dots();
                                    break;

                                case 3:
                                    Dots();
                                    break;
                            }
                        }
                    }
                    if (!dots)
                    {
                        Program.counter++; // Moves the Counter one forward for the switch, so it will only run one turn
                        switch (Program.counter % 4)
                        {
                            case 1:
                                Turn();
                                break;

                            case 2:
                                Turn();
                                break;

                            case 3:
                                Turn();
                                break;
                        }
                    }
                }
                void Dots()
                {
                    if (oneline)
                    {
                        // Starts at 0 and stops below 0, so the oneline path draws exactly one
                        // cycle.
                        for (int t = 0; t >= 0; t--)
                        {
                            Thread.Sleep(30);
                            // Console.Write(string, object) is called with the assignment as its
                            // argument: it hides the cursor and passes false as an unused format
                            // argument.
                            Console.Write(".", Console.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            Console.Write(".", Console.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            Console.Write(".", Console.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            // Steps back over the three dots, blanks them with spaces, then steps
                            // back again so the next cycle starts in the same column.
                            removeletter(3);
                            Console.Write("   ", Console.CursorVisible = false);
                            Thread.Sleep(30);
                            removeletter(3);
                        }
                    }
                    if (!oneline)
                    {
                        // Counts from time4 down to 0, so time4 = 2 gives three cycles, about 3.15
                        // s.
                        for (int t = time4; t >= 0; t--)
                        {
                            Thread.Sleep(30);
                            Console.Write(".", Console.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            Console.Write(".", Console.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            Console.Write(".", Console.CursorVisible = false);
                            Thread.Sleep(slp_time_dots);
                            removeletter(3);
                            Console.Write("   ", Console.CursorVisible = false);
                            Thread.Sleep(30);
                            removeletter(3);
                        }
                    }
                }
                void Turn()
                {
                    // 234 passes of four frames at 100 ms each keep the spinner going for about
                    // 93.6 seconds on every drawing call.
                    for (int t = 233; t >= 0; t--)
                    {
                        Console.Write("/", Console.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                        Console.Write("—", Console.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                        Console.Write(@"\", Console.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                        Console.Write("|", Console.CursorVisible = false);
                        Thread.Sleep(slp_time_turn);
                        removeletter(1);
                    }
                }
            }

            /// <summary>
            /// Shows an mm:ss countdown only for time 60 or 20; any other value draws nothing.
            /// </summary>
            public void count(int time, int slp_time_count)
            {
                // the nmbr 5 here means how many characters it will remove so it perfectly overwrites it
                void write(string newtime)
                {
                    // Every mm:ss value is five characters, which is why removeletter(5) moves
                    // back just enough for the next value to overwrite it.
                    Console.Write(newtime, Console.CursorVisible = false);
                    Thread.Sleep(slp_time_count);
                    removeletter(5);
                }
                // Counts down to 00:00, every ten steps it checks the update log and skips the writing once the update succeeded
                void countfrom(int start)
                {
                    bool finished = false;
                    for (int t = start; t >= 0; t--)
                    {
                        // The log is read when t = start, start−10, and so on, so count60 reads it
                        // seven times; Program.ServerUpdateLOG must exist, since File.ReadAllText
                        // throws otherwise.
                        if ((start - t) % 10 == 0)
                        { finished = File.ReadAllText(Program.ServerUpdateLOG).Contains("Success! App"); }
                        // Once the log holds "Success! App" the remaining steps skip write and its
                        // sleep, so the loop finishes at once; a later read can flip finished back
                        // if the text disappears.
                        if (!finished)
                        { write(string.Format("{0:00}:{1:00}", t / 60, t % 60)); }
                    }
                }
                void count60()
                {
                    // Moves to a new centred position with five spaces, then steps back so the
                    // first "01:00" lands exactly on them.
                    ProcessManagement.Writeline(Program.newline, "     ", "");
                    removeletter(5);
                    countfrom(60);
                }
                void count20()
                {
                    countfrom(20);
                }

                // 60 counts from 01:00 to 00:00 in 61 steps; 20 counts from 00:20 in 21 steps,
                // each lasting slp_time_count ms.
                if (time == 60) { count60(); }
                if (time == 20) { count20(); }
            }

            /// <summary>
            /// Only moves the cursor left and erases nothing; the next write does the overwriting,
            /// and a column smaller than nmbr makes SetCursorPosition throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public void removeletter(int nmbr)
            {
                if (nmbr != 0)
                {// This controls how many leters will be erase
                    Console.SetCursorPosition(Console.CursorLeft - nmbr, Console.CursorTop);
                }
            }
        }

        #endregion Color/VisualEffects

        #region Loading Animation

        // Oneline: This is use to create the Spinn going on the same line
        // And the backSpace is for the counter
        public static void LoadingAnimation(string text, string counter, int speed, int times, bool oneline = true, bool clear = true)
        {
            // Oneline
            if (oneline)
            {
                // The oneline form starts on a cleared screen so the centred text sits at a fixed
                // place.
                Console.Clear();
                Writeline(Program.newline_x5, text + " ", "");
            }
            if (!oneline)
            {
                Writeline(Program.newline, text + " ", "");
            }
            // Writes the counter with set amount of times with a set speed
            for (int i = 0; i < times; i++)
            {
                // Total delay is speed × times, for example 333 × 3 = 999 ms; times of 0 or less
                // prints no counter.
                System.Threading.Thread.Sleep(speed);
                Console.Write(counter);
            }
            // Clear the Console at end of effect
            if (clear)
            {
                // With the default clear, the message vanishes afterwards, so callers that need it
                // kept pass clear false.
                Console.Clear();
            }
        }

        /// <summary>
        /// Re-reads one config setting chosen by exact, case-sensitive name; an unknown name does
        /// nothing and never throws.
        /// </summary>
        public static void ServerCfg_Reload(string part)
        {
            if (part == "LocalServer") { Program.localserver_True(); }
            if (part == "ServerBranch") { Program.cfg_ServerBranch(); }
            if (part == "Updates") { Program.updates(); }
            if (part == "Oxide") { Program.cfg_Oxide_True(); }
            if (part == "LastOxidePatch") { Program.oxide_lastpatched(); }
            if (part == "RustEdit") { Program.RustEdit_True(); }
            if (part == "StartupWipe") { Program.StartupWipe_True(); }
            if (part == "ClientLoc") { Program.clientinstall_loc(); }
            // The next map date is read before the date match runs, which depends on it.
            if (part == "NextMapDate") { Program.cfg_nextmapdate(); Program.cfg_DateMatch(); }
            // The multi-server flag is read before the start settings that follow it.
            if (part == "MultiServer") { Program.cfg_MultiServer_Enabled(); Program.cfg_MultiStart(); }
            if (part == "ServerPriority") { Program.cfg_ServerPriority(); }
            if (part == "AutoStart2") { Program.cfg_Autostart2(); }
            if (part == "AutoStart3") { Program.cfg_Autostart3(); }
            if (part == "AutoStart4") { Program.cfg_Autostart4(); }
            if (part == "AutoStart5") { Program.cfg_Autostart5(); }
            // FolderName keys are passed unchanged to App_CONFIG_Reader.
            if (part == "FolderName1") { Program.Settings.App_CONFIG_Reader("FolderName1"); }
            if (part == "FolderName2") { Program.Settings.App_CONFIG_Reader("FolderName2"); }
            if (part == "FolderName3") { Program.Settings.App_CONFIG_Reader("FolderName3"); }
            if (part == "FolderName4") { Program.Settings.App_CONFIG_Reader("FolderName4"); }
            if (part == "FolderName5") { Program.Settings.App_CONFIG_Reader("FolderName5"); }
        }

        #endregion Loading Animation

        #region LineWriter

        // The one that actually writes your console messages
        public static void Writeline(string vertical, string textToEnter, string endspace)
        {
            // Both branches centre the text; this one adds endspace after the padded text.
            if (endspace != "")
            {
                // Builds the alignment item {0,N} with N = WindowWidth/2 + length/2,
                // right-aligning the text so its middle lands near the window centre: width 120
                // and a 10-character text give N = 65, 55 spaces, then the text. vertical becomes
                // part of the format string, so a brace in it throws FormatException.
                string StringToWrite = string.Format(vertical + "{0," + ((Console.WindowWidth / 2) + ((textToEnter).Length / 2)).ToString() + "}", textToEnter) + endspace;
                Console.Write(StringToWrite, Console.CursorVisible = false);
            }
            if (endspace == "") // EndSpace was empty
            {
                string StringToWrite = string.Format(vertical + "{0," + ((Console.WindowWidth / 2) + ((textToEnter).Length / 2)).ToString() + "}", textToEnter);
                Console.Write(StringToWrite, Console.CursorVisible = false);
            }
        }

        #endregion LineWriter

        #region ExitProgram/ErrorHandler

        /// <summary>
        /// Shows "Process Disabled" three times, about 3.15 s in all as each call clears the
        /// screen, then exits when close is true; nothing happens when Process_Disabled is false.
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

        // Error Handling
        public static void ExitApplication(bool Exit = true)
        {
            // With Exit false the call returns without output, so callers keep running.
            if (Exit == true)
            {
                Console.Clear();
                Console.WriteLine("\r\n\r\n\r\n\r\n\r\n                                              C L O S I N G - D O W N");
                Thread.Sleep(500);
                // Ends the whole process with exit code 1 after a 500 ms pause; no later code in
                // the caller runs.
                Environment.Exit(1);
            }
        }

        // Error Handling
        public static void ErrorHandler(string ProcessName, string ProcessPartName, string TraceCode, string exception)
        {
            // Prints the failure details and then always ends the process after a key press, since
            // ExitApplication is called with its default.
            Writeline(Program.newline_x5, "Something went wrong while trying to run:", "");
            Writeline(Program.newline, "Process: " + ProcessName, "");
            Writeline(Program.newline, "PartName: " + ProcessPartName, "");
            Writeline(Program.newline, "TraceCode: " + TraceCode, Program.newline_x3);
            // The comparison includes the quote characters, so a caller must pass "\"update_exe\""
            // quotes and all to get the extra download advice.
            if (ProcessName == "\"update_exe\"")
            {
                Writeline(Program.newline_x3, "Cause: Unable to automatically download, or connection to Github", Program.newline_x3);
                Writeline(Program.newline, "Please check if your internet browser is set to ask where to save files,", Program.newline_x3);
                Writeline(Program.newline, "And Disable this if enabled.", Program.newline_x3);
            }
            // The exception text is printed raw, uncentred.
            Console.WriteLine(exception, Console.CursorVisible = false);
            Writeline(Program.newline_x2, "Press a key to exit.", Program.newline_x3);
            Console.ReadKey();
            ExitApplication();
        }

        #endregion ExitProgram/ErrorHandler

        #region Debug
        /// <summary>
        /// Prints trace details and waits for a key, then returns so the caller can continue.
        /// </summary>
        public static void debug(string ProcessName, string ProcessPartName, string TraceCode)
        {
            Writeline(Program.newline_x5, "Debug Tester", Program.newline_x3);
            Writeline(Program.newline, "Process: " + ProcessName, "");
            Writeline(Program.newline, "PartName: " + ProcessPartName, "");
            Writeline(Program.newline_x2, "TraceCode: " + TraceCode, "");
            Console.ReadKey();
        }
        #endregion

    }//END ProcessMangement CMD Toolbox & Visual Effects

    /// <summary>
    /// Static helpers for folders, downloads, zip extraction, access rules, attributes and file
    /// writes.
    /// </summary>
    internal class FileManagement
    {
        #region Main Directory Managment

        /// <summary>
        /// Same result as File.Exists.
        /// </summary>
        public static bool FileExists(string FileToWatch)
        { if (File.Exists(FileToWatch)) { return true; } return false; }

        // Check and Create Directories
        public static void CheckAndCreateDirectories(bool CCDEnabled = true, bool Close = true)
        {
            // Checks and Creates App io
            if (!CCDEnabled) { ProcessManagement.ProcessDisabled(CCDEnabled, "AppUpdateProcess", Close); }
            // Creates the same folders, config check and SteamCMD install as
            // ProcessManagement.CheckDirectories; the two are separate copies, so changing one
            // leaves the other as it is.
            if (CCDEnabled)
            {
                // Checks and Creates server files io
                Directory.CreateDirectory(Program.SERVERDIR);
                Directory.CreateDirectory(Program.TEMP_DIR);
                Directory.CreateDirectory(Program.CHECKFILES_DIR);
                Directory.CreateDirectory(Program.BACKUP_DIR);
                // Checks and Creates server file Configs
                Program.Settings.Server_CONFIG_BuildCheck();
                // Downloads and unzip steamcmd
                if (!File.Exists(Program.SteamCmd_Exe))
                {
                    DownloadFile(Program.SteamCMD_URL, Program.SteamCmd_zip, "steamcmd.zip");
                    UnZip_OverWrite(Program.SteamCmd_zip, Program.STEAM_CMD_DIR, true);
                }
            }
            if (!CCDEnabled)
            {
                ProcessManagement.LoadingAnimation("Skipping to the next step", ".", 333, 3);
                Console.Clear();
            }
        }

        /// <summary>
        /// Reads the file's access list, adds one rule for account and writes it back; the caller
        /// needs permission to change access rules on that file.
        /// </summary>
        public static void AddFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
        {
            FileSecurity fSecurity = File.GetAccessControl(fileName);
            fSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
            File.SetAccessControl(fileName, fSecurity);
        }

        public static void SetSecurityProtocol()
        {
            // Sets the process-wide protocol list to exactly TLS 1.1 and 1.2, replacing earlier
            // flags, and applies to every later WebClient request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        #region CleanDir_Module

        // Clean Directory of PHP and EXE files when finished
        // Remove FileType *like: .exe Or *.* for everything
        //If the filetype is left off it will only delet files if they match the secific file like: AutoStart
        public static void Clean_Dir_Module(string SourceDir, string FileType, bool FileSpecific = true)
        {
            // Deletes every file in the top level of SourceDir whatever FileType holds; subfolders
            // and their files stay.
            if (!FileSpecific)
            {
                DirectoryInfo oDir = new DirectoryInfo(SourceDir);
                foreach (FileInfo file in oDir.GetFiles())
                {
                    DeleteFile(file.FullName);
                }
            }
            else
            {
                // The literal text "FileType" means no pattern was given, and nothing is deleted.
                if (FileType != "FileType")
                {
                    DirectoryInfo oDir = new DirectoryInfo(SourceDir);
                    // GetFiles searches only the top level; a pattern with no wildcard, such as
                    // "AutoStart", matches only a file of that exact name.
                    foreach (FileInfo file in oDir.GetFiles(FileType))
                    {
                        // After GetFiles has matched the pattern, the name is tested against the
                        // pattern text without its wildcard, so "*.exe" deletes a.exe.
                        if (file.Name.Contains(FileType.Replace("*", "")))
                        {
                            DeleteFile(file.FullName);
                        }
                    }
                }
            }
        }

        #endregion CleanDir_Module

        #region DownloadFile

        public static void DownloadFile(string downloadUrl, string outputFile, string downloadfile)
        {
            // Adds a query value from Program.random so a repeat request gets a different URL, for
            // example "…zip?random=12345".
            string addrandom = downloadUrl + "?random=" + Program.random.Next().ToString();
            WebClient client = new WebClient();
            try
            {
                Console.Clear();
                ProcessManagement.Writeline(Program.newline_x5, "Downloading: " + downloadfile, Program.newline_x5);
                Thread.Sleep(500);
                FileManagement.SetSecurityProtocol();
                // The Oxide staging zip is fetched from its plain URL, without the random query.
                if (downloadfile == "Oxide.Rust-staging.zip")
                {
                    client.DownloadFile(downloadUrl, outputFile);
                }
                else
                {
                    client.DownloadFile(addrandom, outputFile);
                }
                // Gives Program.myUserName full control over the saved file so later steps can
                // overwrite or delete it.
                FileManagement.AddFileSecurity(outputFile, Program.myUserName, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
            }
            catch (WebException ex)
            {
                // The handler is chosen by a substring of the display name, tested in this order,
                // so the first matching label wins.
                if (downloadfile.Contains(Program.ARSL_EXE_FILE_NAME))
                {
                    Console.Clear();
                    ProcessManagement.Writeline(Program.newline_x5, "Failed to connect to Github...", "");
                    Thread.Sleep(Program.WaitTime);
                    Console.Clear();
                    // A partial download is removed so later existence checks don't find a
                    // truncated file.
                    if (File.Exists(outputFile))
                    {
                        FileManagement.DeleteFile(outputFile);
                    }
                    // Passes control to the launcher with the executable failure value, marked by
                    // the true flag.
                    ARSLMain.ARSL_Launcher(Program.Launcher.exefailhandle, true);
                }
                else if (downloadfile.Contains("steamcmd.zip"))
                {
                    Console.Clear();
                    ProcessManagement.Writeline(Program.newline_x5, "Failed to connect to Steam...", "");
                    Thread.Sleep(Program.WaitTime);
                    Console.Clear();
                    if (File.Exists(outputFile))
                    {
                        FileManagement.DeleteFile(outputFile);
                    }
                    ARSLMain.ARSL_Launcher(Program.Launcher.steamfailhandle, true);
                }
                else if (downloadfile.Contains("Oxide"))
                {
                    Console.Clear();
                    ProcessManagement.Writeline(Program.newline_x5, "Failed to Download to Oxide...", "");
                    Thread.Sleep(Program.WaitTime);
                    Console.Clear();
                    if (File.Exists(outputFile))
                    {
                        FileManagement.DeleteFile(outputFile);
                    }
                    // Oxide failures go to the update handler's fallback instead of exiting.
                    ServerUpdateHandler.OxideFailFallbackHandler();
                }
                else
                {
                    // Any other failure prints the error and ends the process after a key press;
                    // only WebException is caught here, while other exceptions still dispose the
                    // client through finally.
                    Console.Write($"Error downloading the script.\n  Message: {ex.Message}\n  Status: {ex.Status}\n  Response: {ex.Response}");
                    Console.ReadKey();
                    ProcessManagement.ExitApplication();
                }
            }
            finally { client.Dispose(); }
        }

        #endregion DownloadFile

        #region UnZip

        public static void UnZip_OverWrite(string sourceZipFilePath, string destinationDirectoryName, bool overwrite)
        {
            // Opens the archive read-only; the using block closes it before the zip is deleted
            // below.
            using (var archive = System.IO.Compression.ZipFile.Open(sourceZipFilePath, System.IO.Compression.ZipArchiveMode.Read))
            {
                if (!overwrite)
                {
                    // This form throws IOException if a target file already exists, and the return
                    // skips the delete below, so the zip is kept.
                    archive.ExtractToDirectory(destinationDirectoryName);
                    return;
                }
                else
                {
                    // Normalizes the path.
                    destinationDirectoryName = Directory.CreateDirectory(destinationDirectoryName).FullName;
                    // Each entry is resolved and checked before it is written, one at a time.
                    foreach (System.IO.Compression.ZipArchiveEntry file in archive.Entries)
                    {
                        // Gets the full path to ensure that relative segments are removed.
                        string destinationPath = Path.GetFullPath(Path.Combine(destinationDirectoryName, file.FullName));

                        // Ordinal match is safest, case-insensitive volumes can be mounted within volumes that
                        // are case-sensitive, meaning the file can be unzipped into a directory that's not actually case-insensitive.
                        if (destinationPath.StartsWith(destinationDirectoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            // Entries whose name is empty are folder entries ending in a slash, so
                            // only the folder is created.
                            if (file.Name == "")
                            {
                                // Directory
                                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                            }
                            else
                            {
                                // Overwrites, in a folder made first, as an archive may list a
                                // file without an entry for its folder.
                                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                                // The true flag replaces an existing file of the same name.
                                file.ExtractToFile(destinationPath, true);
                            }
                        }
                        else
                        {
                            // Stops on the first entry that resolves outside the target; entries
                            // already written stay on disk and the zip is not deleted.
                            throw new IOException("Trying to extract file outside of destination directory.");
                        }
                    }
                }
            }

            // Reached only after every entry is written in overwrite mode.
            DeleteFile(sourceZipFilePath);
        }

        #endregion UnZip

        #region HideFile

        /// <summary>
        /// "unhide" exactly clears ReadOnly and Hidden; any other value sets both and keeps the
        /// other attributes.
        /// </summary>
        public static void HideFile(string file, string un_hide)
        {
            FileAttributes attributes;
            if (un_hide == "unhide")
            {
                attributes = File.GetAttributes(file);
                attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly | FileAttributes.Hidden);
                File.SetAttributes(file, attributes);
            }
            else
            { attributes = File.GetAttributes(file); File.SetAttributes(file, attributes | FileAttributes.ReadOnly | FileAttributes.Hidden); }
        }

        public static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // Clears only the given bits: Archive|Hidden|ReadOnly with ReadOnly|Hidden removed
            // leaves Archive.
            return attributes & ~attributesToRemove;
        }

        #endregion HideFile

        #region DeleteFile

        /// <summary>
        /// File.Delete does not throw for a missing file; the 50 ms pause is added to every delete,
        /// so clearing 40 files waits about 2 s.
        /// </summary>
        public static void DeleteFile(string FileDir)
        {
            File.Delete(FileDir);
            Thread.Sleep(50);
        }

        #endregion DeleteFile

        #region Write_ToFile

        /// <summary>
        /// Appending adds the text plus a line break and creates the file if needed; overwrite
        /// replaces the whole file with the text and no trailing line break.
        /// </summary>
        public static void Write_ToFile(string FileP, string Txt_ToWrite, bool overwrite = true)
        {
            if (!overwrite)
            {
                using (StreamWriter writeText = File.AppendText(FileP))
                {
                    writeText.WriteLine(Txt_ToWrite);
                }
            } else { File.WriteAllText(FileP, Txt_ToWrite); }
        }

        #endregion Write_ToFile


        #endregion Main Directory Managment

    }//END Dir_Managment
}
