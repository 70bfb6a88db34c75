using System;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// The start of the launcher, its timings and the switches of its features.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Pause after a message, in milliseconds.
        /// </summary>
        public static int WaitTime = 1500;
        /// <summary>
        /// How long a menu waits for a key, in seconds.
        /// </summary>
        public static int menutime = 15;

        public static bool SideFunction_Menu = true;
        public static bool Multi_Server_Menu = true;
        public static bool Wipe_Menu = true;
        public static bool Client_Wipe = true;
        public static bool Server_Wipe = true;
        public static bool Server_ReInstall = true;
        public static bool Timed_MapSwitch = true;
        public static bool starupwipe = true;
        public static bool VanillaSwitch = true;
        public static bool Update_Enabled = StringPool.GITHUB_EXE_URL != "";
        public static bool Aux1_Enabled = true;
        public static bool Hapis_Enabled = true;
        /// <summary>
        /// Off: the address of the custom Hapis map is not known.
        /// </summary>
        public static bool Hapis_Nox = false;

        /// <summary>
        /// Optional argument Server1..Server5 picks the server; none means the first.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0) { StringPool.ServerNumber = int.Parse(args[0].Replace("Server", "")); }
            StringPool.stringReset();
            Management.ProcessManagement.CheckDirectories();
            ARSLMain.ARSL_Launcher(StringPool.Launcher.appstart);
        }
    }
}
