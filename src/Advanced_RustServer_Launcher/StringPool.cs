/*
 * Holds the launcher's shared state as static fields: console text, outside addresses read once
 * from AppSettings, the file paths of one server, and flags loaded from two config files. The
 * static constructor runs stringReset once with ServerNumber 1. Whenever ServerNumber changes,
 * stringReset must be called again, since it rebuilds every path from that number's FolderName
 * entry and then reloads each config value. Settings reads a key from the first trimmed line that
 * starts with "Key: ". It writes each config file with its defaults only when that file is
 * missing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Shared text, state, paths, outside addresses and the two config files of the launcher.
    /// </summary>
    public static class StringPool
    {
        #region Console text and state
        public static string newline = "\n";
        public static string newline_x2 = "\n\n";
        public static string newline_x3 = "\n\n\n";
        public static string newline_x4 = "\n\n\n\n";
        public static string newline_x5 = "\n\n\n\n\n";
        public static string consolename = "Advanced RustServer Launcher";
        public static string defaultconsolecolor = "Green";
        public static string No_Input = "No Input Received, Going Back.";
        /// <summary>
        /// Evaluated on every read, so each use gets the current time, formatted by the current
        /// culture.
        /// </summary>
        public static string Date_Time_Now => DateTime.Now.ToString();
        public static int counter = 0;
        public static string server_Exitcode = "";
        public static string server_exitTime = "";
        public static bool FirstInstall = false;
        public static bool IsConsole = false;
        public static bool validate_serverupdate_removeOxide = false;
        public static bool installMusic = true;
        public static Random random = new Random();
        public static string myUserName = Environment.UserDomainName + @"\" + Environment.UserName;

        public static int GetRandomNumber(int min, int max)
        {
            // Random.Next excludes max, so GetRandomNumber(1, 5) yields 1 to 4; one shared Random
            // instance serves all callers.
            return random.Next(min, max);
        }
        #endregion

        #region Outside addresses (App.config, or local.config beside the exe)
        /// <summary>
        /// A key missing from AppSettings gives "", so none of the address fields below is ever
        /// null.
        /// </summary>
        static string Setting(string key) => ConfigurationManager.AppSettings[key] ?? "";

        public static string SteamCMD_URL = Setting("SteamCMD_URL");
        public static string GITHUB_EXE_URL = Setting("GITHUB_EXE_URL");
        public static string Oxide_Main_URL = Setting("Oxide_Main_URL");
        public static string Oxide_Beta_URL = Setting("Oxide_Beta_URL");
        public static string RustEditDLL_URL = Setting("RustEditDLL_URL");
        public static string Rust_IOWeblink = Setting("Rust_IOWeblink");
        public static string discord_dllWeblink = Setting("discord_dllWeblink");
        public static string NoxHapis_URL = Setting("NoxHapis_URL");
        public static string Music_Link_1 = Setting("Music_Link_1");
        public static string ARSL_Discord_inv = Setting("ARSL_Discord_inv");
        public static string RustEdit_inv = Setting("RustEdit_inv");
        public static string Umod_inv = Setting("Umod_inv");
        public static string RustEdit_WebURL = Setting("RustEdit_WebURL");
        public static string Umod_WebURL = Setting("Umod_WebURL");
        public static string PublicIP_URL = Setting("PublicIP_URL");
        public static string RouteProbe_IP = Setting("RouteProbe_IP");
        #endregion

        #region Paths
        /// <summary>
        /// The server this launcher runs (1 to 5), from the Server1..Server5 start argument.
        /// </summary>
        public static int ServerNumber = 1;

        /// <summary>
        /// Ends with a backslash, which every path built from it relies on when names are appended
        /// directly.
        /// </summary>
        public static string MAIN_APP_DIR = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
        public static string ARSL_EXE_FILE_NAME = "Advanced RustServer Launcher.exe";
        public static string ARSL_EXE_FILE_Dir = MAIN_APP_DIR + ARSL_EXE_FILE_NAME;

        /// <summary>
        /// All of these are assigned by stringReset, and the static constructor fills them before
        /// any first use.
        /// </summary>
        public static string Appconfig, multifoldername, currentserver;
        public static string SERVERDIR, TEMP_DIR, CHECKFILES_DIR, BACKUP_DIR, BACKUP_DIR_Gen, STEAM_CMD_DIR;
        public static string SteamCmd_Exe, SteamCmd_zip, SteamUpdateLOG, NEW_SteamUpdateLOG, ServerUpdateLOG, newupdatelog;
        public static string RustServerUpdate_Bat, MainBatLoc, NextBatLoc, FinalBatLoc, switchmap, PortForwardBat;
        public static string Serverconfig, UPDATE_OK, MANAGED_DIR, RustEditDll;
        public static string Oxide_UnZipToLocation, Oxide_MainZIP_Temp, Oxide_BetaZIP_Temp;
        public static string PlayerData_Source, PlayerData_Destin, ServerMap_Source, ServerMap_Destin;
        public static string Oxide_Source, Oxide_Destin, Batchfile_Destin, Client_Map_Destin;

        static StringPool()
        {
            stringReset();
        }

        /// <summary>
        /// Derives every path from the current server's folder name, then loads the config values.
        /// </summary>
        public static void stringReset()
        {
            string root = MAIN_APP_DIR + @"RustServers\";
            // Appconfig is set first because the FolderName lookup on the next line reads that
            // file.
            Appconfig = root + "AppConfig.ini";
            string folder = Settings.App_CONFIG_Reader("FolderName" + ServerNumber);
            // An empty or missing entry falls back to the default name: with ServerNumber 2 and no
            // FolderName2 the folder is Server2, while FolderName2 set to PvP makes SERVERDIR end
            // in RustServers\PvP\.
            multifoldername = folder == "" ? "Server" + ServerNumber : folder;
            // multifoldername may contain backslashes and then nests the server folders;
            // currentserver drops them, so a name A\B gives AB.
            currentserver = multifoldername.Replace(@"\", "");

            SERVERDIR = root + multifoldername + @"\";
            // Temp, CheckFiles and OldServerData each keep one subfolder per server, while the
            // SteamCMD folder is shared by all servers.
            TEMP_DIR = root + @"Temp\" + multifoldername + @"\";
            CHECKFILES_DIR = root + @"CheckFiles\" + multifoldername + @"\";
            BACKUP_DIR_Gen = root + @"OldServerData\";
            BACKUP_DIR = BACKUP_DIR_Gen + multifoldername + @"\";
            STEAM_CMD_DIR = root + @"SteamCMD\";

            SteamCmd_Exe = STEAM_CMD_DIR + "steamcmd.exe";
            SteamCmd_zip = TEMP_DIR + "steamcmd.zip";
            SteamUpdateLOG = TEMP_DIR + "SteamCMD_Update.log";
            NEW_SteamUpdateLOG = TEMP_DIR + "SteamCMD_Feedback.log";
            ServerUpdateLOG = TEMP_DIR + "Server_Update.log";
            newupdatelog = TEMP_DIR + "Server_Feedback.log";

            RustServerUpdate_Bat = SERVERDIR + "Update_Rust_Server.bat";
            MainBatLoc = SERVERDIR + "Start_Rust_Server(Main).bat";
            NextBatLoc = SERVERDIR + "Start_Rust_Server(NextMap).bat";
            // FinalBatLoc starts as the NextMap bat on every reset.
            FinalBatLoc = NextBatLoc;
            switchmap = CHECKFILES_DIR + "SwitchMap.txt";
            PortForwardBat = TEMP_DIR + "PortForward.bat";
            Serverconfig = CHECKFILES_DIR + "ServerConfig.ini";
            UPDATE_OK = CHECKFILES_DIR + "Up-To-Date.txt";

            MANAGED_DIR = SERVERDIR + @"RustDedicated_Data\Managed\";
            RustEditDll = MANAGED_DIR + "Oxide.Ext.RustEdit.dll";
            Oxide_UnZipToLocation = SERVERDIR;
            Oxide_MainZIP_Temp = TEMP_DIR + "Oxide.Rust.zip";
            Oxide_BetaZIP_Temp = TEMP_DIR + "Oxide.Rust-staging.zip";

            // The identity folder of +server.identity "RustServer": maps, saves, player data, cfg.
            ServerMap_Source = SERVERDIR + @"server\RustServer\";
            // Player data and maps come from the same identity folder; only their backup
            // destinations differ.
            PlayerData_Source = ServerMap_Source;
            Oxide_Source = SERVERDIR + @"oxide\";
            // Each start backs up into its own dated folder, so a later wipe finds no same names.
            string backup = BACKUP_DIR + DateTime.Now.ToString("yyyy-MM-dd_HH.mm.ss") + @"\";
            // The stamp is fixed when stringReset runs, so every destination below shares one
            // folder until the next reset; two resets within the same second give the same folder
            // name.
            PlayerData_Destin = backup + @"PlayerData\";
            ServerMap_Destin = backup + @"ServerMaps\";
            Oxide_Destin = backup + @"Oxide\";
            Batchfile_Destin = backup + @"BatchFiles\";
            Client_Map_Destin = backup + @"ClientMaps\";

            // The loaders run after the paths because they read Serverconfig and Appconfig; if
            // either file is missing, every reader returns "", so flags load false and strings
            // load empty.
            updates(); localserver_True(); cfg_ServerBranch(); cfg_Oxide_True(); oxide_lastpatched(); RustEdit_True();
            StartupWipe_True(); clientinstall_loc(); cfg_nextmapdate(); cfg_DateMatch(); cfg_MultiServer_Enabled();
            cfg_MultiStart(); cfg_ServerPriority(); cfg_Autostart2(); cfg_Autostart3(); cfg_Autostart4(); cfg_Autostart5();
        }
        #endregion

        #region Config values
        public static bool Updates, LocalServer, Oxide_True, RustEdit, StartupWipe, DateMatch;
        public static bool MultiServer, MultiStart, Autostart2, Autostart3, Autostart4, Autostart5;
        public static string ServerBranch, LastOxidePatch, ClientInstallLoc, NextMapDate, ServerPriority;

        /// <summary>
        /// Each loader stores its value in its field, and some also return it; flags compare
        /// exactly against lowercase "true", so "True" or "yes" loads false.
        /// </summary>
        public static bool updates() => Updates = Settings.Server_CONFIG_Reader("Updates") == "true";
        public static bool localserver_True() => LocalServer = Settings.Server_CONFIG_Reader("LocalServer") == "true";
        public static void cfg_ServerBranch() => ServerBranch = Settings.Server_CONFIG_Reader("ServerBranch");
        public static void cfg_Oxide_True() => Oxide_True = Settings.Server_CONFIG_Reader("Oxide") == "true";
        public static string oxide_lastpatched() => LastOxidePatch = Settings.Server_CONFIG_Reader("Last Patch");
        public static bool RustEdit_True() => RustEdit = Settings.Server_CONFIG_Reader("RustEdit") == "true";
        public static bool StartupWipe_True() => StartupWipe = Settings.Server_CONFIG_Reader("StartupWipe") == "true";
        public static string clientinstall_loc() => ClientInstallLoc = Settings.Server_CONFIG_Reader("ClientInstallLoc");
        public static void cfg_nextmapdate() => NextMapDate = Settings.Server_CONFIG_Reader("NextMapDate");
        public static void cfg_DateMatch() => DateMatch = Settings.Server_CONFIG_Reader("DateMatch") == "true";
        /// <summary>
        /// These five read AppConfig.ini, which sits in the RustServers root and is shared by all
        /// servers, unlike the per-server values above.
        /// </summary>
        public static void cfg_MultiServer_Enabled() => MultiServer = Settings.App_CONFIG_Reader("MultiServer") == "true";
        public static void cfg_MultiStart() => MultiStart = Settings.App_CONFIG_Reader("MultiStart") == "true";
        public static void cfg_ServerPriority() => ServerPriority = Settings.App_CONFIG_Reader("ServerPriority");
        public static void cfg_Autostart2() => Autostart2 = Settings.App_CONFIG_Reader("AutoStart2") == "true";
        public static void cfg_Autostart3() => Autostart3 = Settings.App_CONFIG_Reader("AutoStart3") == "true";
        public static void cfg_Autostart4() => Autostart4 = Settings.App_CONFIG_Reader("AutoStart4") == "true";
        public static void cfg_Autostart5() => Autostart5 = Settings.App_CONFIG_Reader("AutoStart5") == "true";
        #endregion

        /// <summary>
        /// The config files hold lines of the form "        Key: value"; text values are quoted.
        /// </summary>
        public static class Settings
        {
            /// <summary>
            /// Writes each file only when it is absent, so existing values survive repeated calls;
            /// it creates no folders, so File.WriteAllLines throws if CHECKFILES_DIR or the
            /// RustServers folder does not exist.
            /// </summary>
            public static void Server_CONFIG_BuildCheck()
            {
                if (!File.Exists(Serverconfig))
                {
                    File.WriteAllLines(Serverconfig, new[] { "Install Date: \"\"", "Oxide: false", "Last Patch: \"\"",
                        "ServerBranch: Mainbranch", "LocalServer: false", "RustEdit: false", "StartupWipe: false",
                        "ClientInstallLoc: \"\"", "NextMapDate: \"\"", "DateMatch: false", "Updates: true" }.Select(Line));
                }
                if (!File.Exists(Appconfig))
                {
                    // Range(1, 5) gives FolderName1 to FolderName5 holding Server1 to Server5, and
                    // Range(2, 4) gives AutoStart2 to AutoStart5; there is no AutoStart1.
                    File.WriteAllLines(Appconfig, Enumerable.Range(1, 5).Select(n => $"FolderName{n}: \"Server{n}\"")
                        .Concat(new[] { "MultiServer: false", "MultiStart: false", "ServerPriority: \"\"" })
                        .Concat(Enumerable.Range(2, 4).Select(n => $"AutoStart{n}: false")).Select(Line));
                }
            }

            /// <summary>
            /// Every default line gets eight leading spaces, and Change_ConfigSetting matches whole
            /// lines, so callers must pass that indent too.
            /// </summary>
            static string Line(string setting) => "        " + setting;

            public static string Server_CONFIG_Reader(string key) => Reader(Serverconfig, key);

            public static string App_CONFIG_Reader(string key) => Reader(Appconfig, key);

            static string Reader(string file, string key)
            {
                if (!File.Exists(file)) { return ""; }
                // Lines are trimmed before matching, so indentation does not matter when reading;
                // the ": " suffix stops a key like Oxide from matching a longer key that merely
                // starts with it, and the first match wins if a key repeats.
                string line = File.ReadAllLines(file).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(key + ": "));
                // Drops "Key: " and any quotes at either end: the default Install Date: "" reads
                // as "", and ServerBranch: Mainbranch reads as Mainbranch.
                return line == null ? "" : line.Substring(key.Length + 2).Trim('"');
            }

            public static void Change_ConfigSetting(string file, string oldLine, string newLine)
            {
                // Replaces every line exactly equal to oldLine, indentation included, and rewrites
                // the whole file; a missing file makes File.ReadAllLines throw
                // FileNotFoundException.
                File.WriteAllLines(file, File.ReadAllLines(file).Select(line => line == oldLine ? newLine : line));
            }
        }

        #region Enums
        public enum Launcher { appstart, steamfailhandle, mapswitchcheck, exefailhandle }
        public enum EndTitle { MainEndTitle, FirstEndTitle }
        public enum FirstServerInstall { ModuleIntroduction, SetOxideTrue }
        public enum RustEditPatcher { ModuleIntroduction, PatchRustEdit }
        public enum Btstrap
        {
            LocalServer, ServerBranch, Updates, Oxide, LastOxidePatch, RustEdit, StartupWipe, ClientLoc, NextMapDate,
            MultiServer, ServerPriority, AutoStart2, AutoStart3, AutoStart4, AutoStart5,
            FolderName1, FolderName2, FolderName3, FolderName4, FolderName5
        }
        public enum Processes { AppUpdateProcess, Batch_Creator_Menu }
        public enum ServerBranches { Mainbranch, Stagingbranch, Staging_aux01, Staging_aux02 }
        public enum FolderFileType { FileType }
        public enum FileHideState { hide, unhide }
        #endregion
    }
}
