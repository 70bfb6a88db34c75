/*
 * Gives each test a fresh launcher folder under the system temp path, laid out as the launcher's
 * own startup would lay it out, without SteamCMD. It also resets the static StringPool,
 * SteamHandler and Program state that tests change. Parallel test runs are turned off for the
 * assembly, because every test works through this shared static state.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Advanced_RustServer_Launcher.Tests
{
    /// <summary>
    /// Points the launcher at a fresh folder and lays it out as CheckDirectories does, without SteamCMD.
    /// </summary>
    static class Sandbox
    {
        /// <summary>
        /// Captures the launcher exe path once, when the class is first used, before any test
        /// points ARSL_EXE_FILE_Dir at a compiled program.
        /// </summary>
        static readonly string LauncherExe = StringPool.ARSL_EXE_FILE_Dir;

        public static string Create(int server = 1)
        {
            // Restores the captured path, so an ARSL_EXE_FILE_Dir replaced by one test does not
            // carry over to the next.
            StringPool.ARSL_EXE_FILE_Dir = LauncherExe;
            string dir = Path.Combine(Path.GetTempPath(), "arsl-" + Path.GetRandomFileName());
            StringPool.MAIN_APP_DIR = dir + Path.DirectorySeparatorChar;
            StringPool.ServerNumber = server;
            // Called once so the folder paths are derived from the new MAIN_APP_DIR and
            // ServerNumber before the folders are created. It is called again after
            // Server_CONFIG_BuildCheck so values read from the new config are picked up.
            StringPool.stringReset();
            Directory.CreateDirectory(StringPool.SERVERDIR);
            Directory.CreateDirectory(StringPool.TEMP_DIR);
            Directory.CreateDirectory(StringPool.CHECKFILES_DIR);
            Directory.CreateDirectory(StringPool.BACKUP_DIR);
            StringPool.Settings.Server_CONFIG_BuildCheck();
            StringPool.stringReset();
            StringPool.FirstInstall = false;
            SteamHandler.CMDIsReady = SteamHandler.ServerIsReady = false;
            // WaitTime and menutime are set back to 1 on every Create, so a value left by one test
            // cannot carry into the next.
            Program.WaitTime = 1;
            Program.menutime = 1;
            return dir;
        }
    }
}
