/*
 * Installs SteamCMD when its executable is missing, runs SteamCMD or the server update batch with
 * their output appended to log files, and then launches the server batch and reacts to how it
 * exits. Redirect clears CMDIsReady or ServerIsReady and empties the matching log, and
 * StartSteamCMD calls it without waiting, so the feedback step can run a console countdown that
 * polls that log through IsReadyCheck until CompletionText appears. Once the flag is set, chosen
 * or all log lines are echoed to the console and copied to a second log, the original log is
 * deleted and control moves on. StartRustServer runs the main batch, stores its exit code in
 * StringPool and lets RedirectedExitHandler restart, relaunch or exit on it. StartFeedback relies
 * on a preceding StartSteamCMD with the same CMD value to reset the flag and fill the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static Advanced_RustServer_Launcher.Management;

namespace Advanced_RustServer_Launcher
{

    /// <summary>
    /// Static state shared by the install, update and launch steps; Redirect clears a ready flag
    /// when it starts the run that sets it.
    /// </summary>
    public class SteamHandler
    {
        /// <summary>
        /// Text that IsReadyCheck looks for in the log; ServerUpdate_Feedback sets it to "Success!
        /// App" and SteamCMD_Feedback to one of two "[----]" lines before counting, and the
        /// countdowns pass this field as the argument.
        /// </summary>
        public static string CompletionText = "";
        /// <summary>
        /// The log IsReadyCheck polls: the SteamCMD log, or the server log for a CMD false call.
        /// </summary>
        public static string file = StringPool.SteamUpdateLOG;
        public static string UpdateData = "";
        /// <summary>
        /// Set to true only by IsReadyCheck when the SteamCMD log holds CompletionText, and set
        /// back to false only by Redirect when it starts steamcmd.exe; the SteamCMD countdown ends
        /// when it turns true.
        /// </summary>
        public static bool CMDIsReady = false;
        /// <summary>
        /// The server-side counterpart of CMDIsReady: set by IsReadyCheck on the server log and
        /// cleared by Redirect when it starts anything other than steamcmd.exe; it ends the server
        /// countdown.
        /// </summary>
        public static bool ServerIsReady = false;

        //--Will Check Completion Of Update
        public static void IsReadyCheck(string CompletionText, bool CMD = true)
        {
            // Each call picks its own log, so a SteamCMD check after a server check reads the
            // SteamCMD log again.
            if (CMD == false) { file = StringPool.ServerUpdateLOG; } else { file = StringPool.SteamUpdateLOG; }

            //--Get Lines From File--
            List<string> lines = System.IO.File.ReadAllLines(file).ToList();
            // The test below depends on the whole file text, not on the current line, so the
            // flag's value does not depend on which line is reached; a log with no lines gives no
            // iterations and leaves the flag as it was.
            foreach (string line in lines)
            {
                // string.Contains is an ordinal, case-sensitive match, so CompletionText must
                // appear in the log exactly as written; a missing log makes the reads above throw
                // FileNotFoundException, which reaches the caller's catch.
                if (System.IO.File.ReadAllText(file).Contains(CompletionText))
                {
                    // The flag is only ever raised here; lowering it is left to Redirect, so a
                    // flag set by one run stays true until the next run of the same kind starts.
                    if (CMD == false) { ServerIsReady = true; }
                    else { CMDIsReady = true; }
                }
            }
        }//IsReadyCheck();
        /// <summary>
        /// Downloads and unpacks SteamCMD only when its executable is absent, and marks the run as
        /// a first install; the feedback methods read FirstInstall to choose their heading and, for
        /// SteamCMD, the completion text and how the log is echoed.
        /// </summary>
        public static void GetSteamCMD()
        {
            //--If Steamcmd Doesn't Exist--
            if (File.Exists(StringPool.SteamCmd_Exe) == false)
            {
                // Set before the download so that later steps treat this session as an install
                // even if they run after the archive has been extracted.
                StringPool.FirstInstall = true;
                //--Download Latest SteamCMD--
                FileManagement.DownloadFile(StringPool.SteamCMD_URL, StringPool.SteamCmd_zip, "steamcmd.zip");
                //--Extract Selected SteamCMD --
                FileManagement.UnZip_OverWrite(StringPool.SteamCmd_zip, StringPool.STEAM_CMD_DIR);
            }
        }//GetSteamCMD();
        /// <summary>
        /// Starts SteamCMD or the server update batch without waiting for it, so the caller can go
        /// on to StartFeedback with the same CMD value while the process is still writing its log.
        /// </summary>
        public static void StartSteamCMD(bool CMD = true)
        {
            // The "+quit" command makes SteamCMD exit after its startup steps; the path ends with
            // "steamcmd.exe", so Redirect logs to SteamUpdateLOG and clears CMDIsReady.
            if (CMD == true) { Redirect(ProcessWindowStyle.Normal, StringPool.SteamCmd_Exe, "+quit", false); }
            // When the batch file is absent nothing is started, ServerIsReady is not cleared and
            // the server log is not emptied, so a following StartFeedback(false) works on whatever
            // the previous run left.
            if (CMD == false && File.Exists(StringPool.RustServerUpdate_Bat) == true) { Redirect(ProcessWindowStyle.Normal, StringPool.RustServerUpdate_Bat, "", false); }

        }//StartSteamCMD();
        /// <summary>
        /// Only the CMD value picks the feedback path; returnToMenu is handed through unchanged and
        /// decides where control goes after the echo.
        /// </summary>
        public static void StartFeedback(bool CMD = true, bool returnToMenu = true)
        {
            if (CMD == true) { SteamCMD_Feedback(returnToMenu); }
            if (CMD == false) { ServerUpdate_Feedback(returnToMenu); }
        }//StartFeedback();

        //Output Feedback To User
        static void ServerUpdate_Feedback(bool returntomenu = true)
        {
            //--Beta Add Feedback--
            string Source = "\"ServerUpdate_Feedback\"";
            // Source, Method and LineNum are only handed to ErrorHandler in the catch below, to
            // tag the report.
            string Method = "\"ConsolePrint\"";
            string LineNum = "\"040.001.001\"";

            // For each line of the server log that contains MatchToSearch, prints it when
            // toconsole is true and appends it to newupdatelog, pausing 400 ms per match; when the
            // trimmed log text is empty, the warning is printed once for every line.
            void comparetest(string FileToRead, string MatchToSearch, bool toconsole)
            {
                List<string> lines = System.IO.File.ReadAllLines(StringPool.ServerUpdateLOG).ToList();
                // The lines are joined with no separator and trimmed, so a log made only of blank
                // or whitespace lines becomes an empty string; for example three blank lines give
                // "" and the warning appears three times.
                string logText = string.Concat(System.IO.File.ReadAllLines(FileToRead)).Trim();
                foreach (string line in lines)
                {
                    if (logText == "" || logText == " " || logText == "\n")
                    {
                        ProcessManagement.TextColor("Red");
                        ProcessManagement.Writeline(StringPool.newline_x5, "Server Install Went Wrong!", StringPool.newline_x5);
                        ProcessManagement.TextColor("Green");
                        Thread.Sleep(400);
                    }
                    // The match is a case-sensitive substring test, so one log line that holds two
                    // searched texts is echoed once by each comparetest call that finds it.
                    if (line.Contains(MatchToSearch))
                    {
                        // The false argument appends, as in Redirect's handler, so newupdatelog
                        // grows in the order the comparetest calls are made rather than in the
                        // order lines appear in the log.
                        if (toconsole == true) { Console.WriteLine(line); FileManagement.Write_ToFile(StringPool.newupdatelog, line, false); Thread.Sleep(400); }
                        else { FileManagement.Write_ToFile(StringPool.newupdatelog, line, false); Thread.Sleep(400); }
                    }
                }
            }//comparetest();
            
            //--Write Update Output To Console--
            void writeUpdateoutput(bool first_install)
            {
                // A missing log (already echoed and deleted by an earlier run) is passed over.
                if (File.Exists(StringPool.ServerUpdateLOG) == true)
                {
                    // The console is cleared so the echoed log replaces the countdown screen.
                    Console.Clear();
                    ProcessManagement.TextColor("Gray");
                    // This text must match SteamCMD's line exactly, including the separator that
                    // STEAM_CMD_DIR is expected to end with; any difference means the line is not
                    // found and nothing is printed for it.
                    string redirectstring = "Redirecting stderr to '" + StringPool.STEAM_CMD_DIR + "logs\\stderr.txt'";
                    if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains(redirectstring)) { Console.WriteLine(redirectstring); FileManagement.Write_ToFile(StringPool.newupdatelog, redirectstring, false); }

                    ProcessManagement.TextColor("Yellow");
                    // Output order follows these calls: if "Downloading update..." comes before
                    // "Checking for available update..." in the log, the console still shows the
                    // checking line first.
                    comparetest(StringPool.ServerUpdateLOG, "ILocalize::AddFile", true);
                    ProcessManagement.TextColor("Gray");

                    comparetest(StringPool.ServerUpdateLOG, "Checking for available update...", true);
                    comparetest(StringPool.ServerUpdateLOG, "Downloading update...", true);
                    comparetest(StringPool.ServerUpdateLOG, "Download Complete", true);
                    comparetest(StringPool.ServerUpdateLOG, "Update complete, launching Steamcmd...", true);

                    comparetest(StringPool.ServerUpdateLOG, "Applying update", true);
                    comparetest(StringPool.ServerUpdateLOG, "Extracting package", true);
                    comparetest(StringPool.ServerUpdateLOG, "Installing update", true);
                    comparetest(StringPool.ServerUpdateLOG, "Cleaning up", true);
                    comparetest(StringPool.ServerUpdateLOG, "Update complete, launching...", true);

                    // When the server folder has no UnityPlayer.dll, the stderr redirect line is
                    // printed and logged a second time.
                    if (File.Exists(StringPool.SERVERDIR + @"UnityPlayer.dll") == false) { if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains(redirectstring)) { Console.WriteLine(redirectstring); FileManagement.Write_ToFile(StringPool.newupdatelog, redirectstring, false); } }
                    // These two checks print fixed, prefixed texts instead of the log lines, and
                    // only once each, however many matching lines the log holds.
                    if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains("Checking for available updates...")) { Console.WriteLine("[  0%] Checking for available updates..."); FileManagement.Write_ToFile(StringPool.newupdatelog, "[  0%] Checking for available updates...", false); }
                    if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains("Verifying installation")) { Console.WriteLine("[----] Verifying installation..."); FileManagement.Write_ToFile(StringPool.newupdatelog, "[----] Verifying installation...", false); }

                    comparetest(StringPool.ServerUpdateLOG, "Steam Console", true);
                    // With toconsole false the matching lines are only copied to newupdatelog and
                    // not shown.
                    if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains("-- type 'quit' to exit --")) { comparetest(StringPool.ServerUpdateLOG, "-- type 'quit' to exit --", false); }

                    // The full "...OK" text is required, so a step that logged a different result
                    // prints nothing here.
                    string ConnectingAnonymously = "Connecting anonymously to Steam Public...OK";
                    if(System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains(ConnectingAnonymously))
                    {
                        // The real line is logged silently, then a short animation stands in for
                        // it on screen: three dots 250 ms apart followed by a green "OK".
                        comparetest(StringPool.ServerUpdateLOG, ConnectingAnonymously, false);
                        Console.Write("Connecting anonymously to Steam Public");
                        Thread.Sleep(250); Console.Write(".");
                        Thread.Sleep(250); Console.Write(".");
                        Thread.Sleep(250); Console.Write(".");
                        ProcessManagement.TextColor("Green"); Console.Write("OK\n\n"); ProcessManagement.TextColor("Gray");
                    }
                    // Same pattern as the connection step: logged quietly, then shown as an
                    // animated line.
                    string Waiting_For_Client_Config = "Waiting for client config...OK";
                    if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains(Waiting_For_Client_Config))
                    {
                        comparetest(StringPool.ServerUpdateLOG, Waiting_For_Client_Config, false);
                        Console.Write("Waiting for client config");
                        Thread.Sleep(250); Console.Write(".");
                        Thread.Sleep(250); Console.Write(".");
                        Thread.Sleep(250); Console.Write(".");
                        ProcessManagement.TextColor("Green"); Console.Write("OK\n"); ProcessManagement.TextColor("Gray");
                    }
                    // Same pattern again, for the user info step.
                    string Waiting_For_User_Info = "Waiting for user info...OK";
                    if (System.IO.File.ReadAllText(StringPool.ServerUpdateLOG).Contains(Waiting_For_User_Info))
                    {
                        comparetest(StringPool.ServerUpdateLOG, Waiting_For_User_Info, false);
                        Console.Write("Waiting for user info");
                        Thread.Sleep(250); Console.Write(".");
                        Thread.Sleep(250); Console.Write(".");
                        Thread.Sleep(250); Console.Write(".");
                        ProcessManagement.TextColor("Green"); Console.Write("OK\n"); ProcessManagement.TextColor("Gray");
                    }

                    // Progress and verification lines are echoed raw, each line on its own with
                    // its 400 ms pause.
                    comparetest(StringPool.ServerUpdateLOG, "reconfiguring, progress", true);
                    comparetest(StringPool.ServerUpdateLOG, "downloading, progress", true);
                    comparetest(StringPool.ServerUpdateLOG, "verifying update", true);
                    comparetest(StringPool.ServerUpdateLOG, "App '258550'", true);
                    
                    
                    // Leaves the console green for whatever prints next.
                    ProcessManagement.TextColor("Green");
                }
            }//writeUpdateoutput();

            //--Write Completion Time To Console--
            void count(int length)
            {
                // Only 20 and 60 are acted on; any other length returns at once. One pass of the
                // 20 branch is 21 writes of 1100 ms, about 23.1 s, with a log check after every
                // two ticks and after 00:00.
                if (length == 20)
                {
                    // After 00:00 the loop starts again at 00:20 while ServerIsReady is false, so
                    // this call returns only once the flag is true or IsReadyCheck throws.
                    do
                    {
                        write("00:20"); write("00:19");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:18"); write("00:17");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:16"); write("00:15");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:14"); write("00:13");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:12"); write("00:11");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:10"); write("00:09");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:08"); write("00:07");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:06"); write("00:05");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:04"); write("00:03");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:02"); write("00:01");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:00");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                    } while (ServerIsReady == false);
                }
                // One full pass of the 60 branch is 61 writes, about 67.1 s, with 31 log checks
                // before it hands over to the 20-second cycle.
                if (length == 60)
                {
                    // i counts passes; only the first pass steps the cursor back five columns
                    // before "01:00", which puts the first time five columns left of where the
                    // heading lines left the cursor.
                    int i = 0;
                    do
                    {
                        if (i == 0) { removeletter(5); }
                        write("01:00"); write("00:59");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:58"); write("00:57");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:56"); write("00:55");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:54"); write("00:53");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:52"); write("00:51");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:50"); write("00:49");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:48"); write("00:47");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:46"); write("00:45");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:44"); write("00:43");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:42"); write("00:41");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:40"); write("00:39");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:38"); write("00:37");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:36"); write("00:35");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:34"); write("00:33");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:32"); write("00:31");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:30"); write("00:29");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:28"); write("00:27");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:26"); write("00:25");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:24"); write("00:23");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:22"); write("00:21");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:20"); write("00:19");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:18"); write("00:17");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:16"); write("00:15");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:14"); write("00:13");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:12"); write("00:11");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:10"); write("00:09");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:08"); write("00:07");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:06"); write("00:05");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:04"); write("00:03");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:02"); write("00:01");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }
                        write("00:00");
                        IsReadyCheck(CompletionText, false); if (ServerIsReady == true) { break; }

                        // count(20) comes back only when ServerIsReady is true, so after the first
                        // minute the display repeats 00:20 to 00:00 until completion and the check
                        // below then leaves this loop.
                        count(20);
                        if (ServerIsReady == true) { break; }
                        i++;
                    } while (ServerIsReady == false);
                }
                // Prints one five-character time, waits, then moves the cursor back over it so the
                // next time overwrites it in place.
                void write(string newtime)
                {
                    // The assignment hides the cursor, and its value goes to the format-argument
                    // overload; the time text has no placeholders, so it is printed as is.
                    Console.Write(newtime, Console.CursorVisible = false);
                    // Each tick takes 1.1 s, so a displayed 20 seconds lasts about 22 seconds of
                    // real time.
                    Thread.Sleep(1100);
                    removeletter(5);
                }
                void removeletter(int nmbr)
                {
                    // The cursor moves left within the same row; a column that would fall below
                    // zero makes SetCursorPosition throw, which reaches the caller's catch. A
                    // count of zero leaves the cursor where it is.
                    if (nmbr != 0) { Console.SetCursorPosition(Console.CursorLeft - nmbr, Console.CursorTop); }

                }
            }//count();

            //Main function
            //--Manage Output Feedback--

            FileManagement.Write_ToFile(StringPool.newupdatelog, "", true);
            // newupdatelog has just been emptied, so it holds only this run's echoed lines;
            // everything below, including the countdown, the echo and the hand-off, reports errors
            // through ErrorHandler.
            try
            {
                Console.Clear();
                // Set before counting because the countdown's IsReadyCheck calls pass this field
                // as the text to find in the server log.
                CompletionText = "Success! App";

                // When this run's update already set ServerIsReady, the countdown is skipped and
                // the log is echoed straight away.
                if (ServerIsReady == false)
                {
                    // FirstInstall only changes the heading; both branches print the same time
                    // label and run the same 60-second countdown.
                    if (StringPool.FirstInstall == true) { ProcessManagement.Writeline(StringPool.newline_x5, "Installing Server", ""); ProcessManagement.Writeline(StringPool.newline, "   Estimated time: ", ""); ProcessManagement.Writeline(StringPool.newline_x2, "     ", ""); count(60); }
                    else { ProcessManagement.Writeline(StringPool.newline_x5, "Checking for Server Updates", ""); ProcessManagement.Writeline(StringPool.newline, "   Estimated time: ", ""); ProcessManagement.Writeline(StringPool.newline_x2, "     ", ""); count(60); }
                    Thread.Sleep(250);
                }
                // The echo runs only after the countdown has seen the completion text, so the log
                // is read once the update has written its final line.
                writeUpdateoutput(true);

                // The raw log is removed after the echo; its chosen lines remain in newupdatelog.
                FileManagement.DeleteFile(StringPool.ServerUpdateLOG);
                // With returntomenu false the flow goes on to the Oxide update check instead of
                // going back to the menu question.
                if (returntomenu == false)
                {
                    Console.Clear();
                    ServerManagement.Oxide_LastUpdated_Check();
                }
                else
                {
                    Console.Clear();
                    ConsoleMenu.Console_Menu(ConsoleMenu.MenuPart.Question);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the countdown, the echo or the hand-off is reported with the
                // tags above and the full exception text, and the method then returns.
                ProcessManagement.ErrorHandler(Source, Method, LineNum, $"{ex}");
            }
        }


        //--SteamCMD Feedback To User
        static void SteamCMD_Feedback(bool returntomenu = true)
        {
            //--Write Completion Time To Console--
            void count(int length)
            {
                // Mirrors the server countdown but calls IsReadyCheck with its default CMD value,
                // so it reads the SteamCMD log and watches CMDIsReady.
                if (length == 20)
                {
                    // Wraps back to 00:20 after 00:00, so the call ends only once CMDIsReady is
                    // true or the log read throws.
                    do
                    {
                        write("00:20"); write("00:19");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:18"); write("00:17");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:16"); write("00:15");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:14"); write("00:13");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:12"); write("00:11");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:10"); write("00:09");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:08"); write("00:07");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:06"); write("00:05");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:04"); write("00:03");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:02"); write("00:01");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:00");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                    } while (CMDIsReady == false);
                }
                // The 60 branch runs 01:00 down to 00:00, about 67.1 s, then passes to count(20),
                // which returns only when CMDIsReady is true, so this loop body runs a single
                // time.
                if (length == 60)
                {
                    do
                    {
                        // Steps back five columns before the first time so it lands over the five
                        // characters before the cursor.
                        removeletter(5);
                        write("01:00"); write("00:59");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:58"); write("00:57");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:56"); write("00:55");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:54"); write("00:53");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:52"); write("00:51");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:50"); write("00:49");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:48"); write("00:47");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:46"); write("00:45");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:44"); write("00:43");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:42"); write("00:41");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:40"); write("00:39");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:38"); write("00:37");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:36"); write("00:35");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:34"); write("00:33");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:32"); write("00:31");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:30"); write("00:29");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:28"); write("00:27");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:26"); write("00:25");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:24"); write("00:23");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:22"); write("00:21");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }

                        write("00:20"); write("00:19");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:18"); write("00:17");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:16"); write("00:15");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:14"); write("00:13");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:12"); write("00:11");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:10"); write("00:09");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:08"); write("00:07");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:06"); write("00:05");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:04"); write("00:03");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:02"); write("00:01");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }
                        write("00:00");
                        IsReadyCheck(CompletionText);
                        if (CMDIsReady == true) { break; }

                        count(20);
                        if (CMDIsReady == true) { break; }
                    } while (CMDIsReady == false);
                }
                void write(string newtime)
                {
                    // The assignment hides the cursor and its value becomes an unused format
                    // argument; the time text has no placeholders, so it prints as is.
                    Console.Write(newtime, Console.CursorVisible = false);
                    Thread.Sleep(1100);
                    removeletter(5);
                }
                void removeletter(int nmbr)
                {
                    if (nmbr != 0) { Console.SetCursorPosition(Console.CursorLeft - nmbr, Console.CursorTop); }
                }
            }//count();

            // These tags go only to ErrorHandler in the catch below.
            string Source = "\"ServerUpdate_Feedback\"";
            string Method = "\"ConsolePrint\"";
            string LineNum = "\"040.001.001\"";
            // NEW_SteamUpdateLOG is emptied here, so it receives only the lines echoed from this
            // run.
            FileManagement.Write_ToFile(StringPool.NEW_SteamUpdateLOG, "", true);
            try
            {
                Console.Clear();

                // Nothing is printed when CMDIsReady was already true from an earlier call for the
                // same SteamCMD run.
                if (CMDIsReady == false)
                {
                    // A first install watches for the launch line and then echoes the whole log;
                    // an update watches for the verification line and echoes only known lines
                    // through SortCMDoutput.
                    if (StringPool.FirstInstall == true)
                    {
                        // Must match the SteamCMD log line exactly, including the bracketed
                        // prefix, for IsReadyCheck to set CMDIsReady.
                        CompletionText = "[----] Update complete, launching...";
                        ProcessManagement.Writeline(StringPool.newline_x5, "Installing SteamCMD", "");
                        ProcessManagement.Writeline(StringPool.newline, "   Estimated time: ", "");
                        ProcessManagement.Writeline(StringPool.newline_x2, "     ", "");
                        count(60);
                        // Calls the static no-argument writeUpdateoutput of this class, since the
                        // local function of ServerUpdate_Feedback is out of scope here.
                        writeUpdateoutput();
                    }
                    else
                    {
                        // The update path finishes counting when this verification line shows up
                        // in the log.
                        CompletionText = "[----] Verifying installation...";
                        ProcessManagement.Writeline(StringPool.newline_x5, "Checking for SteamCMD Updates", "");
                        ProcessManagement.Writeline(StringPool.newline, "   Estimated time: ", "");
                        ProcessManagement.Writeline(StringPool.newline_x2, "     ", "");
                        count(60);
                        SortCMDoutput();
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessManagement.ErrorHandler(Source, Method, LineNum, $"{ex}");
            }
        }
        /// <summary>
        /// Echoes every SteamCMD log line to the console and to NEW_SteamUpdateLOG with a 400 ms
        /// pause each, so a 30-line log takes about 12 s, then deletes the log; a missing log means
        /// nothing is printed.
        /// </summary>
        static void writeUpdateoutput()
        {
            if (File.Exists(StringPool.SteamUpdateLOG) == true)
            {
                Console.Clear();
                List<string> lines = System.IO.File.ReadAllLines(StringPool.SteamUpdateLOG).ToList();
                foreach (string line in lines) { writeHandler(StringPool.NEW_SteamUpdateLOG, line); Console.WriteLine(line); Thread.Sleep(400); }
                FileManagement.DeleteFile(StringPool.SteamUpdateLOG);
            }
        }//writeUpdateoutput();
        /// <summary>
        /// Echoes only the SteamCMD log lines that contain one of six known texts, then, if none of
        /// those texts occurs anywhere in the log, prints every line, logs it with an "F: " prefix
        /// and shows a message box.
        /// </summary>
        static void SortCMDoutput()
        {
            // Reads the SteamCMD log both for the lines and for the emptiness test, and appends
            // matches to the file given as WriteToFile.
            void comparetest(string WriteToFile, string MatchToSearch, bool toconsole)
            {
                List<string> lines = System.IO.File.ReadAllLines(StringPool.SteamUpdateLOG).ToList();
                string logText = string.Concat(System.IO.File.ReadAllLines(StringPool.SteamUpdateLOG)).Trim();
                foreach (string line in lines)
                {
                    if (logText == "" || logText == " " || logText == "\n")
                    {
                        ProcessManagement.TextColor("Red");
                        ProcessManagement.Writeline(StringPool.newline_x5, "Server Install Went Wrong!", StringPool.newline_x5);
                        ProcessManagement.TextColor("Green");
                        Thread.Sleep(400);
                    }
                    if (line.Contains(MatchToSearch))
                    {
                        if (toconsole == true) { Console.WriteLine(line); FileManagement.Write_ToFile(WriteToFile, line, false); Thread.Sleep(400); }
                        else { FileManagement.Write_ToFile(WriteToFile, line, false); Thread.Sleep(400); }
                    }
                }
            }//comparetest();

            // Becomes true at the first line that reaches the fallback branch and decides whether
            // the message box appears.
            bool errorRaised = false;
            if (File.Exists(StringPool.SteamUpdateLOG) == true)
            {
                Console.Clear();
                // Each known text is echoed in this fixed order, whatever its place in the log.
                if (System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Redirecting stderr to")) { comparetest(StringPool.NEW_SteamUpdateLOG, "Redirecting stderr to", true); }
                if (System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Checking for available updates...")) { comparetest(StringPool.NEW_SteamUpdateLOG, "Checking for available updates...", true); }
                if (System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Verifying installation...")) { comparetest(StringPool.NEW_SteamUpdateLOG, "Verifying installation...", true); }
                if (System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Steam Console Client (c) Valve Corporation")) { comparetest(StringPool.NEW_SteamUpdateLOG, "Steam Console Client (c) Valve Corporation", true); }
                if (System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("-- type 'quit' to exit --")) { comparetest(StringPool.NEW_SteamUpdateLOG, "-- type 'quit' to exit --", true); }
                if (System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Loading Steam API...OK")) { comparetest(StringPool.NEW_SteamUpdateLOG, "Loading Steam API...OK", true); }
                List<string> lines = System.IO.File.ReadAllLines(StringPool.SteamUpdateLOG).ToList();
                foreach (string line in lines)
                {
                    // These tests look at the whole file, not at the current line, so either every
                    // line reaches the fallback or none does; for example a five-line log with
                    // none of the six texts prints five lines and writes five "F: " entries.
                    if (!System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Redirecting stderr to"))
                    {
                        if (!System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Checking for available updates..."))
                        {
                            if (!System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Verifying installation..."))
                            {
                                if (!System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Steam Console Client (c) Valve Corporation"))
                                {
                                    if (!System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("-- type 'quit' to exit --"))
                                    {
                                        if (!System.IO.File.ReadAllText(StringPool.SteamUpdateLOG).Contains("Loading Steam API...OK"))
                                        {
                                            Console.WriteLine(line);
                                            // The "F: " prefix marks in the new log the lines that
                                            // were shown only because no known text was found.
                                            FileManagement.Write_ToFile(StringPool.NEW_SteamUpdateLOG, "F: " + line, false);
                                            Thread.Sleep(400);
                                            if (!errorRaised)
                                            {
                                                errorRaised = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The raw log is deleted before the message box, so only the copies in
                // NEW_SteamUpdateLOG remain while the box is open.
                FileManagement.DeleteFile(StringPool.SteamUpdateLOG);


                string message = "Empty strings in SteamCMD update log,\r\nPlease contact Sam Rivers.";
                // The box appears once, however many lines fell through.
                if (errorRaised)
                {
                    // MessageBox.Show blocks this thread until the user closes the box.
                    MessageBox.Show(message);
                }
            }

        }//SortCMDoutput();
        /// <summary>
        /// Appends one line to the given file; it is the append call used by the full-log echo.
        /// </summary>
        static void writeHandler(string file, string line)
        {
            FileManagement.Write_ToFile(file, line, false);
        }//writeHandler(file, line);

        /// <summary>
        /// Starts a process with its output and error streams appended line by line to a log chosen
        /// by the executable's name, after clearing that log's ready flag; it waits for exit only
        /// when waitFexit is true.
        /// </summary>
        [MTAThread]
        public static void Redirect(ProcessWindowStyle windowStyle, string executable, string Args, bool waitFexit = true)
        {
            // This local shadows the static file field, which stays as IsReadyCheck last set it;
            // EndsWith is case-sensitive, so "SteamCMD.exe" would be logged as a server run.
            string file = null;
            if (executable.EndsWith("steamcmd.exe")) { file = StringPool.SteamUpdateLOG; CMDIsReady = false; } else { file = StringPool.ServerUpdateLOG; ServerIsReady = false; }
            // Truncates or creates the log, and clears its ready flag above, so the feedback
            // methods never read output or completion from an earlier run.
            FileManagement.Write_ToFile(file, "", true); //Creates Empty File
            // Polls every 100 ms until the log exists, so the handlers never append to a missing
            // file.
            while (File.Exists(file) == false)
            {
                Thread.Sleep(100);
                if (File.Exists(file) == true) { break; }
            }

            // Output and error lines arrive on two threads; the lock keeps their appends to the log
            // one at a time.
            object logLock = new object();
            DataReceivedEventHandler data = (object sender, DataReceivedEventArgs DRE) =>
            {
                string Source = "\"Redir_Process\"";
                string Method = "\"cmd_DataReceived\"";
                string LineNum = "\"058.002.002\"";
                try
                {
                    // The handler also runs on the final end-of-stream event, whose Data is null,
                    // and that value is passed on to Write_ToFile as it is.
                    lock (logLock) { FileManagement.Write_ToFile(file, DRE.Data, false); }
                }
                catch (Exception ex)
                {
                    // Errors while appending are reported here so they do not escape into the
                    // stream-reading thread.
                    ProcessManagement.ErrorHandler(Source, Method, LineNum, $"{ex}");
                }
            };

            // UseShellExecute must be false for any of the streams to be redirected.
            var proc = new Process
            {
                StartInfo =
                {
                    FileName = executable,
                    Arguments = Args,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WindowStyle = windowStyle
                }
            };

            // Handlers are attached before Start and both streams are read, so no line is lost
            // and a full error pipe cannot stall the process.
            proc.ErrorDataReceived += data;
            proc.OutputDataReceived += data;
            // Start comes before BeginOutputReadLine and BeginErrorReadLine, since asynchronous
            // reading can only begin once the process is running.
            proc.Start();
            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();

            // When waitFexit is false the method returns at once and the process keeps running and
            // logging on its own.
            if (waitFexit) { proc.WaitForExit(); }

        }//GENERAL FUNCTION

        /// <summary>
        /// Runs an executable either with its streams captured or through the shell; only output
        /// from the main batch is forwarded to the console, and the exit code is stored in
        /// StringPool for RedirectedExitHandler.
        /// </summary>
        [MTAThread]
        public static void GeneralRedirect(string executable, string Args, bool redirect = true, bool WaitForExit = true)
        {
            DataReceivedEventHandler data = (object sender, DataReceivedEventArgs DRE) =>
            {
                // A null Data at end of stream becomes an empty string, so WriteServerOutput's
                // Contains calls always receive a string; lines from any other executable are read
                // and dropped.
                if (executable == StringPool.MainBatLoc) { WriteServerOutput(DRE.Data ?? ""); }
            };
            try
            {
                var proc = new Process
                {
                    StartInfo =
                    {
                        FileName = executable,
                        Arguments = Args,
                        UseShellExecute = (!redirect),
                        RedirectStandardInput = redirect,
                        RedirectStandardOutput = redirect,
                        RedirectStandardError = redirect,
                        WindowStyle = ProcessWindowStyle.Normal
                    }
                };
                if (redirect == true)
                {
                    proc.OutputDataReceived += data;
                    proc.ErrorDataReceived += data;

                    proc.Start();

                    proc.BeginOutputReadLine();
                    proc.BeginErrorReadLine();

                    if (WaitForExit == true) { proc.WaitForExit(); }

                    // The exit code is stored as text, and RedirectedExitHandler compares it with
                    // strings such as "0" and "1".
                    StringPool.server_Exitcode = proc.ExitCode.ToString();
                    // ToShortTimeString formats the exit time with the current culture.
                    StringPool.server_exitTime = proc.ExitTime.ToShortTimeString();

                    // Close frees the process handle and redirected streams; the values needed
                    // later have already been copied to StringPool.
                    proc.Close();
                     
                }
                else
                {
                    proc.Start();
                    // Without redirection the exit code is stored only when the method waits, and
                    // the exit time is not updated.
                    if (WaitForExit == true) { proc.WaitForExit(); StringPool.server_Exitcode = proc.ExitCode.ToString(); }
                    proc.Close();
                }

            }
            catch (Exception ex)
            {
                // Any failure here, such as a missing executable, shows the exception text, waits
                // for a key and exits the application.
                Console.Clear();
                ProcessManagement.Writeline(StringPool.newline, "Error While Starting the Server", "");
                Console.WriteLine($"{ex}");
                Console.ReadKey(); ProcessManagement.ExitApplication();
            }
        }

        /// <summary>
        /// Drops lines that contain either of two directory-related texts and prints every other
        /// line through Writeline; for example a line containing "(current dir: )" is skipped.
        /// </summary>
        internal static void WriteServerOutput(string data)
        {
            if (data.Contains("CreateDirectory '' failed:") || data.Contains("(current dir: )"))
            {
                //Do Nothing
            }
            else
            {
                if (data.Contains("Server Shutting Down"))
                {
                    // A shutdown line is printed and the method returns; the line is printed the
                    // same way as any other line.
                    ProcessManagement.Writeline(StringPool.newline, data, "");
                    return;
                }
                ProcessManagement.Writeline(StringPool.newline, data, "");
            }

        }//GENERAL FUNCTION


        /// <summary>
        /// Plays the start animation, handles the multi-server choice, moves users.cfg into place,
        /// runs the main batch until it exits, then runs up to 100 rounds of exit handling before
        /// returning.
        /// </summary>
        public static void StartRustServer()
        {
            Console.Clear();
            // The animation is called three times in a row with the same arguments.
            ProcessManagement.LoadingAnimation("Starting Rust Server", ".", 350, 3);
            ProcessManagement.LoadingAnimation("Starting Rust Server", ".", 350, 3);
            ProcessManagement.LoadingAnimation("Starting Rust Server", ".", 350, 3);

            //Start Launcher with next Server
            checkmultiserver();

            //This function will check then move Users.cfg
            void CheckUserCfg()
            {
                try
                {
                    // Creates the cfg folder if needed; File.Move throws when the destination file
                    // already exists, and the catch below then shows an error and waits for a key
                    // before the server starts.
                    if (Directory.Exists(StringPool.ServerMap_Source + "cfg") == false) { Directory.CreateDirectory(StringPool.ServerMap_Source + "cfg"); }
                    if (File.Exists(StringPool.TEMP_DIR + "users.cfg") == true) { File.Move(StringPool.TEMP_DIR + "users.cfg", StringPool.ServerMap_Source + @"\cfg\users.cfg"); }
                }
                catch (Exception) { Console.Clear(); ProcessManagement.Writeline(newLine: StringPool.newline, text: "Error While moving users.cfg"); Console.ReadKey(); }
            }
            CheckUserCfg();

            // Blocks until the batch exits, which stores the exit code that the exit handling
            // reads.
            GeneralRedirect(StringPool.MainBatLoc, "", true, true); //This will run the main bat in the ARSL.exe

            // Four calls of 25 rounds each give up to 100 RedirectedExitHandler rounds, each of
            // which may rerun the batch; after the last round control returns to the caller of
            // StartRustServer.
            void OnServerExit()
            {
                OnServerExit25();
                OnServerExit25();
                OnServerExit25();
                OnServerExit25();
            }
            OnServerExit();
        }//StartRustServer();
        /// <summary>
        /// Runs 25 exit-handling rounds in a row.
        /// </summary>
        static void OnServerExit25()
        {
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
            RedirectedExitHandler();
        }
        /// <summary>
        /// Shows the stored exit code and waits for a key; "0" leads to a map-date relaunch or a
        /// restart prompt, one listed code exits the application, and any other code reruns the
        /// batch, whose new code the next round reports.
        /// </summary>
        static void RedirectedExitHandler()
        {
            ProcessManagement.Writeline(newLine: StringPool.newline_x5, text: "Server Exit Code:");
            ProcessManagement.Writeline(newLine: StringPool.newline, text: StringPool.server_Exitcode, StringPool.newline_x5);
            Console.ReadKey();

            // The code is compared as text; "0" means the batch process returned zero.
            if (StringPool.server_Exitcode == "0")
            {
                ARSLMain.ConfigConsole(StringPool.defaultconsolecolor, "", true);

                // An empty NextMapDate means no map date is set; when a date is set but not yet
                // reached, this round ends and the next round shows the same exit code again.
                if (StringPool.NextMapDate.Equals("") == false)
                {
                    //--Map Time Wipe--
                    if (DateTimeMatch())
                    {
                        Console.Clear();
                        ARSLMain.ARSL_Launcher(StringPool.Launcher.appstart);
                    }
                }
                else
                {
                    Console.Clear();
                    ProcessManagement.Writeline(newLine: StringPool.newline_x5, text: "Do You Want To Restart Your Server?");
                    ProcessManagement.Writeline(newLine: StringPool.newline, text: "( Y / N )", StringPool.newline_x5);
                    // A true answer from Y_N_Menu with AutoCancel_YES and 10 enters the restart
                    // loop; any other answer exits the application.
                    if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_YES, 10) == true)
                    {
                        //--What Should Happen If YES Is Selected--
                        // This repeats until ARSL_Launcher does not return or the process ends.
                        while (true)//Keep Restarting Till No Has Been Selected or App Terminates.
                        {
                            //--Start Server And Restart This While Loop--
                            Console.Clear();
                            ARSLMain.ARSL_Launcher(StringPool.Launcher.appstart);//Call this function to just restart server
                        }
                    }
                    else { ProcessManagement.ExitApplication(); }
                }
            }
            else
            {
                // "1" and every unlisted code rerun the main batch in the same way, blocking until
                // it exits and storing its new exit code.
                if (StringPool.server_Exitcode == "1")
                {
                    Console.Clear(); GeneralRedirect(StringPool.MainBatLoc, "", true, true);
                }
                else if (StringPool.server_Exitcode == "-1073741510")
                {
                    ProcessManagement.ExitApplication();
                }
                else
                {
                    Console.Clear();
                    GeneralRedirect(StringPool.MainBatLoc, "", true, true);
                }
            }
        }
        /// <summary>
        /// Reloads the MultiServer setting; with MultiStart set it starts the configured later
        /// servers at once, otherwise it asks the user.
        /// </summary>
        static void checkmultiserver()
        {
            ProcessManagement.ServerCfg_Reload("MultiServer");
            if (StringPool.MultiServer == true)
            {
                if (StringPool.MultiStart == true)
                {
                    startMultiserver();
                }
                else
                {
                    //Ask To Start Another Server
                    Console.Clear();
                    ProcessManagement.Writeline(newLine: StringPool.newline_x5, text: "Do you want to start Another server?");
                    ProcessManagement.Writeline(newLine: StringPool.newline, text: "( Y / N )", StringPool.newline_x5);

                    // A true answer from Y_N_Menu with AutoCancel_NO and 10 takes the YES branch;
                    // otherwise the console is cleared and start-up continues.
                    if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 10) == true)
                    {
                        //--What Should Happen If YES Is Selected--
                        bool loop = false;
                        while (loop == true)
                        {
                            //--Start Server And Restart This While Loop--
                            StartOtherServer();
                        }
                    }
                    else
                    {
                        Console.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Prints a notice, waits Program.WaitTime and clears the console.
        /// </summary>
        static void StartOtherServer()
        {
            Console.Clear();
            ProcessManagement.Writeline(StringPool.newline_x5, "Sorry, Not Implemented yet.");
            Thread.Sleep(Program.WaitTime);
            Console.Clear();
        }
        /// <summary>
        /// Starts further launcher instances for the servers after the current one: for server 2,
        /// servers 3 to 5 are considered; for server 5 none are. Each one starts only when its
        /// AutoStart flag is set and it is not already running.
        /// </summary>
        static void startMultiserver()
        {
            // All four running checks are made up front, before any new instance is started.
            bool serverrunning2 = ProgramIsRunning(StringPool.MAIN_APP_DIR + StringPool.Settings.App_CONFIG_Reader("FolderName2") + @"\RustDedicated.exe");
            bool serverrunning3 = ProgramIsRunning(StringPool.MAIN_APP_DIR + StringPool.Settings.App_CONFIG_Reader("FolderName3") + @"\RustDedicated.exe");
            bool serverrunning4 = ProgramIsRunning(StringPool.MAIN_APP_DIR + StringPool.Settings.App_CONFIG_Reader("FolderName4") + @"\RustDedicated.exe");
            bool serverrunning5 = ProgramIsRunning(StringPool.MAIN_APP_DIR + StringPool.Settings.App_CONFIG_Reader("FolderName5") + @"\RustDedicated.exe");

            // The current server is matched against each folder name with backslashes removed, so
            // "Server1\" and "Server1" compare equal.
            if (StringPool.currentserver == StringPool.Settings.App_CONFIG_Reader("FolderName1").Replace(@"\", ""))
            {
                // Each AutoStart flag is reloaded just before it is read, so the value comes from
                // the current config.
                ProcessManagement.ServerCfg_Reload("AutoStart2");
                // The launcher is started again with a "ServerN" argument for the server to run.
                if (StringPool.Autostart2 == true && serverrunning2 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server2"); }
                ProcessManagement.ServerCfg_Reload("AutoStart3");
                if (StringPool.Autostart3 == true && serverrunning3 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server3"); }
                ProcessManagement.ServerCfg_Reload("AutoStart4");
                if (StringPool.Autostart4 == true && serverrunning4 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server4"); }
                ProcessManagement.ServerCfg_Reload("AutoStart5");
                if (StringPool.Autostart5 == true && serverrunning5 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server5"); }
            }
            if (StringPool.currentserver == StringPool.Settings.App_CONFIG_Reader("FolderName2").Replace(@"\", ""))
            {
                ProcessManagement.ServerCfg_Reload("AutoStart3");
                if (StringPool.Autostart3 == true && serverrunning3 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server3"); }
                ProcessManagement.ServerCfg_Reload("AutoStart4");
                if (StringPool.Autostart4 == true && serverrunning4 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server4"); }
                ProcessManagement.ServerCfg_Reload("AutoStart5");
                if (StringPool.Autostart5 == true && serverrunning5 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server5"); }
            }
            if (StringPool.currentserver == StringPool.Settings.App_CONFIG_Reader("FolderName3").Replace(@"\", ""))
            {
                ProcessManagement.ServerCfg_Reload("AutoStart4");
                if (StringPool.Autostart4 == true && serverrunning4 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server4"); }
                ProcessManagement.ServerCfg_Reload("AutoStart5");
                if (StringPool.Autostart5 == true && serverrunning5 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server5"); }
            }
            if (StringPool.currentserver == StringPool.Settings.App_CONFIG_Reader("FolderName4").Replace(@"\", ""))
            {
                ProcessManagement.ServerCfg_Reload("AutoStart5");
                if (StringPool.Autostart5 == true && serverrunning5 == false) { Process.Start(StringPool.ARSL_EXE_FILE_Dir, "Server5"); }
            }
        }
        /// <summary>
        /// True only when exactly one process has a main window title equal to the given text; no
        /// match or two matches both give false.
        /// </summary>
        static bool ProgramIsRunning(string WindowTitle)
        {
            return Process.GetProcesses().Where(p => p.MainWindowTitle == WindowTitle).Count() == 1;
        }
        /// <summary>
        /// Returns whether the stored map date has been reached.
        /// </summary>
        static bool DateTimeMatch()
        {
            // TryParse uses the current culture; text that does not parse gives false, and a
            // parsed date is compared with the local time.
            return DateTime.TryParse(StringPool.NextMapDate, out DateTime o) && o <= DateTime.Now;
        }
    }


}
