/*
 * Drives the server setup chain that follows startup: first-install detection, the vanilla or
 * modded choice, update checks, Oxide patching, the RustEdit extension, and an optional map URL
 * change in the start script. Each stage hands over by calling the next one rather than returning,
 * so the call stack grows through the whole chain, and many branches end in
 * ARSLMain.Install_Date_Check. Cached StringPool settings are refreshed through ServerCfg_Reload
 * just before each flag is tested, because earlier stages can rewrite the config file. Downloads
 * go through FileManagement, whose failure routing can itself jump back into this chain.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

using CMD = System.Console;
using static Advanced_RustServer_Launcher.Management.ProcessManagement;
using static Advanced_RustServer_Launcher.Management.FileManagement;

namespace Advanced_RustServer_Launcher
{
    public static partial class Management
    {
        public static class ServerManagement
        {
            /// <summary>
            /// With Enabled false, control goes through ProcessDisabled with close true, which ends
            /// the process. An empty "Install Date" in the server config marks a first install and
            /// starts the setup chain; any stored date sends the user to the main menu instead.
            /// </summary>
            public static void Server_First_Install_Check(bool Enabled = true)
            {
                if (!Enabled)
                {
                    ProcessDisabled(!Enabled, nameof(StringPool.Processes.Batch_Creator_Menu), true);
                }
                else
                {
                    if (StringPool.Settings.Server_CONFIG_Reader("Install Date").Equals(""))
                    {
                        CMD.Clear();
                        Writeline(StringPool.newline_x5, $"First Install Detected!", StringPool.newline_x5);
                        Thread.Sleep(Program.WaitTime);
                        CMD.Clear();

                        // The music question appears only when installMusic is set. Either answer
                        // leads to the same first-install step, and yes also opens Music_Link_1
                        // with Process.Start.
                        if (StringPool.installMusic)
                        {
                            Writeline(StringPool.newline_x5, $"Do You Want Some Music While I Install Your Server?", "");
                            Writeline(StringPool.newline, $"( Y / N )", StringPool.newline_x5);
                            if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 7))
                            { Process.Start(StringPool.Music_Link_1); CMD.Clear(); Server_First_Install(StringPool.FirstServerInstall.ModuleIntroduction); }
                            else
                            { CMD.Clear(); Server_First_Install(StringPool.FirstServerInstall.ModuleIntroduction); }
                        }
                        else
                        { CMD.Clear(); Server_First_Install(StringPool.FirstServerInstall.ModuleIntroduction); }
                    }
                    else
                    { ConsoleMenu.ARSL_MainMenuOpt(); }
                }
            }
            /// <summary>
            /// ModuleIntroduction offers the vanilla or modded choice unless Oxide is already
            /// enabled. SetOxideTrue rewrites the config setting. Both paths end in
            /// Server_Updates(false).
            /// </summary>
            public static void Server_First_Install(StringPool.FirstServerInstall Type)
            {
                if (Type == StringPool.FirstServerInstall.ModuleIntroduction)
                {
                    CMD.Clear();
                    if (!StringPool.Oxide_True)
                    {
                        Writeline(StringPool.newline_x5, $"1)  Vanilla", "");
                        Writeline(StringPool.newline, $"2)  Modded", "");
                        Writeline(StringPool.newline_x3, $"Do You Want a Modded Server or Vanilla?", StringPool.newline_x5);

                        // ReadKey(true) keeps the pressed key from being echoed.
                        ConsoleKey key = CMD.ReadKey(true).Key;
                        CMD.Clear();
                        switch (key)
                        {
                            case ConsoleKey.D1:
                            case ConsoleKey.NumPad1:
                                Server_Updates(false); break;
                            case ConsoleKey.D2:
                            case ConsoleKey.NumPad2:
                                Server_First_Install(StringPool.FirstServerInstall.SetOxideTrue); break;
                            // Case Defaul / Other Keys: wait again
                            default:
                                // Any other key redraws the menu through recursion, adding one
                                // stack frame per wrong key.
                                Server_First_Install(Type); break;
                        }
                    }
                    else
                    {
                        Server_Updates(false);
                    }
                }

                if (Type == StringPool.FirstServerInstall.SetOxideTrue)
                {
                    CMD.Clear();
                    Writeline(StringPool.newline_x5, "Server Will Be Set To Modded!", StringPool.newline_x5);
                    // This is a plain text replacement that matches only a line written exactly as
                    // eight spaces followed by "Oxide: false". Oxide_True is not updated here;
                    // Oxide_LastUpdated_Check re-reads it before use.
                    StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, $"        Oxide: false", $"        Oxide: true");
                    Thread.Sleep(Program.WaitTime);
                    Server_Updates(false);
                }
            }

            /// <summary>
            /// The three quoted strings are passed to ErrorHandler, which ends the process, so any
            /// exception thrown in the chain started here stops the launcher.
            /// </summary>
            public static void Server_Updates(bool returntomenu = true)
            {
                string Updating_Proc = "\"Server-Updates\"";
                string Updating_Comp = "\"ServerUpdate_Feedback\"";
                string Update_TrCODE = "\"032.002.013\"";

                #region Check to see updates
                try
                {
                    #region Check to validate the server
                    // The flag acts once: it is cleared before validation runs, so the next call
                    // takes the normal route.
                    if (!StringPool.validate_serverupdate_removeOxide)
                    {
                        // updates() is both the refresh that ServerCfg_Reload uses and the boolean
                        // tested here. True goes straight to SteamHandler feedback; false moves on
                        // to the Oxide check.
                        if (StringPool.updates())
                        { SteamHandler.StartFeedback(false, false); }
                        else
                        { Oxide_LastUpdated_Check(); }
                    }
                    else
                    {
                        StringPool.validate_serverupdate_removeOxide = false;
                        ConsoleMenu.ServerValidation();
                        SteamHandler.StartFeedback(false, false);
                    }
                    #endregion
                }

                #region Errors
                catch (Exception ex)
                { ErrorHandler(Updating_Proc, Updating_Comp, Update_TrCODE, $"{ex}"); }
                #endregion
                #endregion
            }

            /// <summary>
            /// LastPatchDate_Compare is true when the stored patch time is later than exactly 24
            /// hours ago. For example, a patch 2 hours ago gives true and one 30 hours ago gives
            /// false. DateTime.Parse uses the current culture and throws FormatException for text
            /// it cannot read.
            /// </summary>
            public static void Oxide_LastUpdated_Check()
            {
                bool LastPatchDate_Compare()
                {
                    if (DateTime.Parse(StringPool.oxide_lastpatched()) < DateTime.Now.AddDays(-1))
                    { return false; } else { return true; }
                }
                #region Checks the last time the server was updatted
                // There is no return after this call, so if Install_Date_Check returns, the Oxide
                // checks below still run.
                if (!StringPool.updates())
                { ARSLMain.Install_Date_Check(); }                                      // If Updates = false Skip This

                ServerCfg_Reload(nameof(StringPool.Btstrap.Oxide));
                // Oxide is re-read first because Server_First_Install may have just switched it on
                // in the config.
                if (!StringPool.Oxide_True)
                { ARSLMain.Install_Date_Check(); return; }

                ServerCfg_Reload(nameof(StringPool.Btstrap.LastOxidePatch));
                // An empty Last Patch value skips the question and patches straight away.
                if (StringPool.LastOxidePatch != "")
                {
                    if (LastPatchDate_Compare())
                    {
                        CMD.Clear();
                        Writeline(StringPool.newline_x3, $"Oxide was already patched today.", "");
                        Writeline(StringPool.newline, $"Do you want to patch Oxide again?", "");
                        Writeline(StringPool.newline, $"( Y / N )", StringPool.newline_x5);
                        // Yes runs Oxide_Patcher again each time it returns, so this path ends
                        // only when a call inside it does not return or throws.
                        if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_YES, 7)) { while (true) { CMD.Clear(); Oxide_Patcher(); } } // Forgot to patch before, patch again.
                        else
                        {
                            CMD.Clear();
                            // StartupWipe is refreshed so that the map question follows the
                            // current config.
                            ServerCfg_Reload(nameof(StringPool.Btstrap.StartupWipe));
                            if (StringPool.StartupWipe) { MapCreator_StartupWipe(); }    // Go Back
                            else { ARSLMain.Install_Date_Check(); }                      // Go Back
                        }
                    }
                    else
                    { Oxide_Patcher(); } // Patches, then forces downlading rustedit and steamhandler feedback         
                }
                else
                { Oxide_Patcher(); }    // Patches, then forces downlading rustedit and steamhandler feedback
                #endregion
            }

            /// <summary>
            /// Any ServerBranch other than Mainbranch gets the staging build. The chosen zip is
            /// downloaded and extracted over Oxide_UnZipToLocation, the Last Patch line is set to
            /// the current time, and the RustEdit stage follows.
            /// </summary>
            public static void Oxide_Patcher()
            {
                void LastPatchDate_ReWrite()
                {
                    // Every line containing "Last Patch: " is replaced with the indented, quoted
                    // current time in the current culture's format, which DateTime.Parse in
                    // Oxide_LastUpdated_Check reads back under the same culture.
                    foreach (string line in File.ReadAllLines(StringPool.Serverconfig).ToList())
                    { if (line.Contains("Last Patch: ")) { StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, line, $"        Last Patch: \"{DateTime.Now}\""); } }
                }
                #region Selects Which Oxide Patch
                ServerCfg_Reload(nameof(StringPool.Btstrap.ServerBranch));
                if (!StringPool.ServerBranch.Equals(nameof(StringPool.ServerBranches.Mainbranch)))
                {
                    // This display name is the one DownloadFile fetches without the random query.
                    // Its "Oxide" text also routes a failed download to OxideFailFallbackHandler.
                    DownloadFile(StringPool.Oxide_Beta_URL, StringPool.Oxide_BetaZIP_Temp, "Oxide.Rust-staging.zip");                // Download Latest Beta Oxide
                    UnZip_OverWrite(StringPool.Oxide_BetaZIP_Temp, StringPool.Oxide_UnZipToLocation, true);                        // Unzip to Rust Dir
                    LastPatchDate_ReWrite();                                                                                        // Change last patch line to date now
                    RustEdit_Patcher(StringPool.RustEditPatcher.ModuleIntroduction);                                                // Downloads RustEdit if Missing, then forces download of steamhandler feedback
                }
                else
                {
                    DownloadFile(StringPool.Oxide_Main_URL, StringPool.Oxide_MainZIP_Temp, "Oxide.Latest.Windows.zip");             // Download Latest Main-branch Oxide
                    UnZip_OverWrite(StringPool.Oxide_MainZIP_Temp, StringPool.Oxide_UnZipToLocation, true);                         // Unzip to Rust Dir
                    LastPatchDate_ReWrite();                                                                                        // Change last patch line to date now
                    RustEdit_Patcher(StringPool.RustEditPatcher.ModuleIntroduction);                                                // Downloads RustEdit if Missing, then forces download of steamhandler feedback
                }
                #endregion
            }
            public static void OxideFailFallbackHandler()
            { // Fail safe handler incase Oxide Fails to download
                RustEdit_Patcher(StringPool.RustEditPatcher.ModuleIntroduction);
            }

            /// <summary>
            /// ModuleIntroduction checks the RustEdit setting and the DLL. PatchRustEdit downloads
            /// the DLL straight to its final path with no zip step. Both routes end in
            /// MapCreator_StartupWipe, except when RustEdit is disabled, which goes to
            /// Install_Date_Check.
            /// </summary>
            public static void RustEdit_Patcher(StringPool.RustEditPatcher Type)
            {
                #region Adding RustEdit
                if (Type == StringPool.RustEditPatcher.ModuleIntroduction)
                {
                    ServerCfg_Reload(nameof(StringPool.Btstrap.RustEdit));   // Reloads the <setting> from ServerConfig.ini
                    if (StringPool.RustEdit)
                    {
                        CMD.Clear();
                        LoadingAnimation("Checking for the Oxide.Ext.RustEdit.dll", ".", 350, 3);
                        if (File.Exists(StringPool.RustEditDll))
                        {// If DLL File Exists.
                            MapCreator_StartupWipe();
                        }
                        else
                        {// False / Missing RustEdit.dll File
                            RustEdit_Patcher(StringPool.RustEditPatcher.PatchRustEdit);
                        }
                    }
                    else
                    { ARSLMain.Install_Date_Check(); }
                }

                if (Type == StringPool.RustEditPatcher.PatchRustEdit)
                {
                    // A failed download of this name matches DownloadFile's Oxide branch, which
                    // re-enters this method at ModuleIntroduction. With the DLL still missing,
                    // that leads back here for another attempt.
                    DownloadFile(StringPool.RustEditDLL_URL, StringPool.RustEditDll, "Oxide.Ext.RustEdit.dll");
                    Thread.Sleep(Program.WaitTime); CMD.Clear();
                    MapCreator_StartupWipe();                                                                                   // Forces download of steamhandler feedback
                } 
                #endregion
            }
            /// <summary>
            /// An empty Install Date calls Install_Date_Check first; if that returns, the
            /// StartupWipe question still follows. With StartupWipe on, yes runs ChangeURL in a
            /// loop; both no and StartupWipe off go to Install_Date_Check.
            /// </summary>
            public static void MapCreator_StartupWipe()
            {
                #region Setting map option to a URL
                void ChangeURL()
                {
                    // Grab Correct Map Line from .bat file, and store it as a string
                    string Grab_ServerStart_BATfile_Line = "";
                    // Keeps the last line that starts with four spaces and +levelurl ", which is
                    // the line replaced below. If the script has no such line, the old-line
                    // argument stays "".
                    foreach (string line in File.ReadAllLines(StringPool.MainBatLoc).ToList())
                    { if (line.StartsWith("    +levelurl \"")) { Grab_ServerStart_BATfile_Line = line; } }
                    //Basic Questions
                    CMD.Clear();
                    Writeline(StringPool.newline_x5, $"What Is The New Server Map URL?", StringPool.newline_x5);
                    string Ask_NEW_Map_URL = CMD.ReadLine();
                    // Replaces Line only if line == startswith
                    try
                    {
                        // A double quote would close the quoted +levelurl argument early, so such
                        // input is refused. Invalid input asks again through recursion and then
                        // returns, so the code after this block runs only for the accepted answer.
                        if (!ValidURL(Ask_NEW_Map_URL) || Ask_NEW_Map_URL.Contains("\""))
                        {
                            CMD.Clear(); Writeline(StringPool.newline_x5, $"Invallid Map Link / Location:", "");
                            Thread.Sleep(Program.WaitTime); Writeline(StringPool.newline, $"\"{Ask_NEW_Map_URL}\"", "");
                            Thread.Sleep(Program.WaitTime); ChangeURL(); return;
                        }
                        else if (Ask_NEW_Map_URL.Contains("dropbox"))
                        {
                            // Example: ...map.map?dl=0 loses its final 0 and gains a 1, giving
                            // ...map.map?dl=1.
                            if (Ask_NEW_Map_URL.EndsWith("?dl=0"))
                            {
                                LoadingAnimation("You forgot to change the 0 to 1", ".", 333, 3, true, false);
                                Thread.Sleep(Program.WaitTime);
                                Writeline(StringPool.newline, $"I will change it for you.", ""); Thread.Sleep(Program.WaitTime);
                                CMD.Clear();
                                // The new line keeps the indentation and ends with ^, the batch
                                // line-continuation mark, so it stays part of the start command.
                                StartExampleAdjuster.AdjustBatURL(StringPool.MainBatLoc, Grab_ServerStart_BATfile_Line, $"    +levelurl \"{Ask_NEW_Map_URL.Remove(Ask_NEW_Map_URL.Length - 1, 1)}1\" ^");
                            }
                            else
                            { StartExampleAdjuster.AdjustBatURL(StringPool.MainBatLoc, Grab_ServerStart_BATfile_Line, $"    +levelurl \"{Ask_NEW_Map_URL}\" ^"); }
                        }
                        else
                        { StartExampleAdjuster.AdjustBatURL(StringPool.MainBatLoc, Grab_ServerStart_BATfile_Line, $"    +levelurl \"{Ask_NEW_Map_URL}\" ^"); }

                        ARSLMain.Install_Date_Check();
                    }
                    catch (UriFormatException)
                    {
                        // ValidURL throws UriFormatException for text that new Uri cannot parse,
                        // such as a bare host name; that case also asks again.
                        CMD.Clear();
                        Writeline(StringPool.newline_x5, $"Invallid WebsiteURL", "");
                        Thread.Sleep(Program.WaitTime);
                        ChangeURL(); //Repeat
                    }
                }
                #endregion
                // Forces the first open of Arsl to go through Main Menu Options first
                if (StringPool.Settings.Server_CONFIG_Reader("Install Date").Equals(""))
                {
                    ARSLMain.Install_Date_Check();
                }

                ServerCfg_Reload(nameof(StringPool.Btstrap.StartupWipe)); // reloads setting from the <setting>
                if (StringPool.StartupWipe)                               // If Startup-Wipe == Enabled
                {
                    CMD.Clear();
                    Writeline(StringPool.newline_x5, $"Do You Want To Change The MapURL?", "");
                    Writeline(StringPool.newline, $"( Y / N )", StringPool.newline_x5);
                    // Yes runs ChangeURL again each time it returns, so this path ends only when a
                    // call inside it does not return or throws.
                    if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 7))
                    { while (true) { CMD.Clear(); ChangeURL(); } }
                    else
                    { CMD.Clear(); ARSLMain.Install_Date_Check(); }
                }
                else
                { ARSLMain.Install_Date_Check(); }
            }
        }
    }
}
