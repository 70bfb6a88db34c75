/*
 * Collects a game server's settings through a chain of console prompts and turns the answers into
 * batch scripts: an update script, a start script and, on request, a firewall script. Each prompt
 * method stores its answer in a public static field and then calls the next step itself, so one
 * call to HostType walks the whole wizard down to FinalBatchCheck. Along the way it sets the host
 * type and branch, runs the update, asks for name, description, URLs, player count, IPs, ports,
 * RCON password, owner, game mode and map. The start-script lines are written in a fixed order by
 * PrintBatch_1, the map helpers in MapChoice, then PrintBatch_2. Config-file flags are changed
 * through StringPool.Settings.Change_ConfigSetting as choices are made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;


namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Stateless apart from its static fields: every answer lives in a static field until the print
    /// methods read it. Running the wizard twice in one process therefore starts from the previous
    /// run's values, not from empty strings.
    /// </summary>
    public class StartExampleCreator
    {
        /* strings for the server settings*/
        public static string bat_ServerName = "";
        /// <summary>
        /// Each bat_ field, bat_ServerName included, holds one answer as raw text. Some are checked
        /// before they are stored: the numeric ones must pass int.TryParse and the URL ones must
        /// pass ValidURL. PrintBatch_1, PrintBatch_2 and Forward_Ports read them, so a prompt must
        /// have run before the script that uses its field is printed.
        /// </summary>
        public static string bat_ServerDescription = "";
        public static string bat_HeaderURL = "";
        public static string bat_WebsiteURL = "";
        public static string bat_MaxPlayers = "";
        /// <summary>
        /// bat_PublicIP comes from a web lookup parsed by IPAddress.Parse, and bat_ServerIP from
        /// the local interface chosen for an outbound route. They go into app.publicip and
        /// server.ip.
        /// </summary>
        public static string bat_PublicIP = "";
        public static string bat_ServerIP = "";
        public static string bat_ServerPort = "";
        /// <summary>
        /// The four port fields also name the firewall rules in Forward_Ports, so a port typed here
        /// is the port opened there.
        /// </summary>
        public static string bat_QuerryPort = "";
        public static string bat_RconPort = "";
        public static string bat_RustPlusPort = "";
        /// <summary>
        /// Gets either the typed text or the generated random password. PrintBatch_1 writes it
        /// through EscapeBatchValue, so double quotes are dropped and % is doubled.
        /// </summary>
        public static string bat_RconPassword = "";

        /// <summary>
        /// BranchType maps the pressed key to one of these values, and printupdatebat picks the
        /// update command and config text from it.
        /// </summary>
        public enum branchname
        {
            Mainbranch,
            Beta_Staging,
            Beta_aux01,
            Beta_aux02
        }

        /// <summary>
        /// Filled only by the game-mode setters in GameMode. It can hold several lines, each ending
        /// in a caret, and is written as one block by PrintBatch_1. bat_TeamSize is written later,
        /// by PrintBatch_2.
        /// </summary>
        public static string bat_GameMode = "";
        public static string bat_TeamSize = "";

        /* print lines settings*/
        public static string printbat_GlobalChat = "    +server.globalchat true ^";
        /// <summary>
        /// This is the one start-script argument with no trailing caret. Because PrintBatch_2
        /// writes it last among the server arguments, it ends the continued server command, and the
        /// exit handling after it runs as separate lines.
        /// </summary>
        public static string printbat_SaveInterval = "    +server.saveinterval 300";

        /* end bat settings*/
        public static string bat_exithandle1 = "\n\n  if %errorlevel% gtr 0 (Exit /b %errorlevel%)";
        /// <summary>
        /// Together these make the script exit with the server's error level when it is above 0,
        /// and with 0 otherwise. PrintBatch_2 joins them with a CRLF.
        /// </summary>
        public static string bat_exithandle2 = "  if %errorlevel% == 0 (Exit /b 0)";

        //for the admin list.

        public static string bat_ownerid = "";
        /// <summary>
        /// Set by the nested ownerid and ownername prompts in setadmin and joined into one
        /// users.cfg line.
        /// </summary>
        public static string bat_ownername = "";

        

        /// <summary>
        /// GameMode draws its menu for M1Q and reads the key for M1A. GameMode itself does not
        /// branch on the other two values.
        /// </summary>
        public enum gmode
        {
            M1Q,
            M1A,
            M2Q,
            M2A
        }

        //this are menu categories.
        public static void HostType(ConsoleMenu.MenuPart type = ConsoleMenu.MenuPart.Question)
        {
            // Two-phase menu: the Question pass prints the options and then calls the Getkey pass,
            // which reads one key without echoing it.
            if (type == ConsoleMenu.MenuPart.Question)
            {
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "1)  Local Hosted Server");
                Management.ProcessManagement.Writeline(StringPool.newline, "2)  Rented/Other Server");

                Management.ProcessManagement.Writeline(StringPool.newline_x5, "Is This Server Local Hosted?");
                Management.ProcessManagement.Writeline(StringPool.newline, "(1: Same Machine As your Rust Game-Client)",
                    StringPool.newline_x5);
                HostType(ConsoleMenu.MenuPart.Getkey);
            }

            if (type == ConsoleMenu.MenuPart.Getkey)
            {
                var key = Console.ReadKey(true).Key;
                switch (key)
                {
                    case ConsoleKey.D1:
                    case ConsoleKey.NumPad1:
                        // Only a local host changes the config, swapping the LocalServer false
                        // text for true. Both choices then continue to BranchType.
                        StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        LocalServer: false",
                            "        LocalServer: true");
                        BranchType(ConsoleMenu.MenuPart.Question);
                        break;
                    case ConsoleKey.D2:
                    case ConsoleKey.NumPad2:
                        Console.Clear();
                        BranchType(ConsoleMenu.MenuPart.Question);
                        break;
                    default:
                        // Any other key reads again, recursively, so the menu stays until 1 or 2
                        // is pressed.
                        HostType(ConsoleMenu.MenuPart.Getkey);
                        break;
                }
            }
        }

        public static void BranchType(ConsoleMenu.MenuPart menutype)
        {
            if (menutype == ConsoleMenu.MenuPart.Question)
            {
                // Program.Aux1_Enabled decides whether two or four branches are offered. The
                // Getkey pass checks the same flag, so the keys that are accepted match the
                // options shown.
                if (Program.Aux1_Enabled == false)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "1)  Main Branch");
                    Management.ProcessManagement.Writeline(StringPool.newline, "2)  Beta Staging");

                    Management.ProcessManagement.Writeline(StringPool.newline_x5,
                        "What Type Of Server Do You Want To Run?");
                    Management.ProcessManagement.Writeline(StringPool.newline,
                        "(Beta is Pre-Release and can only be played with Rust Beta)",
                        StringPool.newline_x5);
                    BranchType(ConsoleMenu.MenuPart.Getkey);
                }
                else
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "1)  Main Branch");
                    Management.ProcessManagement.Writeline(StringPool.newline_x2, "2)  Beta Staging");
                    Management.ProcessManagement.Writeline(StringPool.newline, "3)  Beta Aux01 (Pre-Staging)");
                    Management.ProcessManagement.Writeline(StringPool.newline, "4)  Beta Aux02 (Up-and-Coming)");

                    Management.ProcessManagement.Writeline(StringPool.newline_x5,
                        "What Type Of Server Do You Want To Run?");
                    Management.ProcessManagement.Writeline(StringPool.newline,
                        "(2, 3 & 4 Are Pre-Release and can only be played with Rust Beta)", StringPool.newline_x5);
                    BranchType(ConsoleMenu.MenuPart.Getkey);
                }
            }

            if (menutype == ConsoleMenu.MenuPart.Getkey)
            {
                // With aux enabled, keys 1 to 4 map to Mainbranch, Beta_Staging, Beta_aux01 and
                // Beta_aux02. Without it only 1 and 2 are read, and 3 or 4 fall to the default
                // re-read.
                if (Program.Aux1_Enabled == true)
                {
                    var key = Console.ReadKey(true).Key;
                    switch (key)
                    {
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            printupdatebat(branchname.Mainbranch);
                            break;
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            printupdatebat(branchname.Beta_Staging);
                            break;
                        case ConsoleKey.D3:
                        case ConsoleKey.NumPad3:
                            Console.Clear();
                            printupdatebat(branchname.Beta_aux01);
                            break;
                        case ConsoleKey.D4:
                        case ConsoleKey.NumPad4:
                            Console.Clear();
                            printupdatebat(branchname.Beta_aux02);
                            break;
                        default:
                            BranchType(ConsoleMenu.MenuPart.Getkey);
                            break;
                    }
                }
                else
                {
                    var key = Console.ReadKey(true).Key;
                    switch (key)
                    {
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            printupdatebat(branchname.Mainbranch);
                            break;
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            printupdatebat(branchname.Beta_Staging);
                            break;

                        default:
                            BranchType(ConsoleMenu.MenuPart.Getkey);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the update script for the chosen branch and runs it, then moves on to ServerName.
        /// The four cases differ only in the beta flag after app_update (none, staging, aux01 or
        /// aux02) and in the ServerBranch text stored in the config.
        /// </summary>
        public static void printupdatebat(branchname branch)
        {
            if (branch == branchname.Mainbranch)
            {
                // The script changes to its own folder (%~dp0), installs into that folder, updates
                // anonymously and then returns to StringPool.MAIN_APP_DIR.
                string printbat1 =
                    $" @echo off\r\n    cd /d %~dp0\r\n    \"{StringPool.SteamCmd_Exe}\" +force_install_dir \"%cd%\" +login anonymous +app_update 258550 +quit\r\n    cd /d {StringPool.MAIN_APP_DIR}\r\n    exit /b\r\n";
                // The script is written before the 500 ms pause and the StartSteamCMD call, which
                // run the update once the file is in place.
                Management.FileManagement.Write_ToFile(StringPool.RustServerUpdate_Bat, printbat1);
                Thread.Sleep(500);
                SteamHandler.StartSteamCMD(false);
                ServerName();
            }

            if (branch == branchname.Beta_Staging)
            {
                var printbat1 =
                    $" @echo off\r\n    cd /d %~dp0\r\n    \"{StringPool.SteamCmd_Exe}\" +force_install_dir \"%cd%\" +login anonymous +app_update 258550 -beta staging +quit\r\n    cd /d {StringPool.MAIN_APP_DIR}\r\n    exit /b\r\n";
                Management.FileManagement.Write_ToFile(StringPool.RustServerUpdate_Bat, printbat1);
                // For the main branch the config keeps its ServerBranch text. Beta choices replace
                // the Mainbranch text with the branch name, so the replacement only takes effect
                // while the config still reads Mainbranch.
                StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        ServerBranch: Mainbranch",
                    "        ServerBranch: Stagingbranch");
                Thread.Sleep(500);
                SteamHandler.StartSteamCMD(false);
                ServerName();
            }

            if (branch == branchname.Beta_aux01)
            {
                var printbat1 =
                    $" @echo off\r\n    cd /d %~dp0\r\n    \"{StringPool.SteamCmd_Exe}\" +force_install_dir \"%cd%\" +login anonymous +app_update 258550 -beta aux01 +quit\r\n    cd /d {StringPool.MAIN_APP_DIR}\r\n    exit /b\r\n";
                Management.FileManagement.Write_ToFile(StringPool.RustServerUpdate_Bat, printbat1);
                StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        ServerBranch: Mainbranch",
                    "        ServerBranch: Staging_aux01");
                Thread.Sleep(500);
                SteamHandler.StartSteamCMD(false);
                ServerName();
            }

            if (branch == branchname.Beta_aux02)
            {
                var printbat1 =
                    $" @echo off\r\n    cd /d %~dp0\r\n    \"{StringPool.SteamCmd_Exe}\" +force_install_dir \"%cd%\" +login anonymous +app_update 258550 -beta aux02 +quit\r\n    cd /d {StringPool.MAIN_APP_DIR}\r\n    exit /b\r\n";
                Management.FileManagement.Write_ToFile(StringPool.RustServerUpdate_Bat, printbat1);
                StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        ServerBranch: Mainbranch",
                    "        ServerBranch: Staging_aux02");
                Thread.Sleep(500);
                SteamHandler.StartSteamCMD(false);
                ServerName();
            }
        }

        /// <summary>
        /// Empty input or a single space becomes "My Rust Server". Any other text, including longer
        /// blanks, is kept as typed and later escaped by EscapeBatchValue.
        /// </summary>
        public static void ServerName()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5, "How Do You Want To Name Your Server?");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "This is the name people will see when clicking your server in the list");
            Management.ProcessManagement.Writeline(StringPool.newline_x5, "Type your Server Name and Press Enter.",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_ServerName = Console.ReadLine();
            if (bat_ServerName == "" || bat_ServerName == " ")
            {
                bat_ServerName = "My Rust Server";
                ServerDescription();
            }
            else
            {
                ServerDescription();
            }
        }

        public static void ServerDescription()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5, "Type Your Server Description Below,");
            Management.ProcessManagement.Writeline(StringPool.newline, "\\n Will Create a New Line In Client");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set Noting",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_ServerDescription = Console.ReadLine();
            // Only exact empty input gets the default text. A typed \n stays as the two
            // characters, and the prompt says the client shows it as a new line.
            if (bat_ServerDescription == "")
            {
                bat_ServerDescription =
                    $"Hosted with the Advanced RustServer Launcher by ValreTix.";
            }

            HeaderURL();
        }

        public static void HeaderURL()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Type Your Server HeaderImage URL Below");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "(This is the Picture people see when clicking your server)");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set Noting",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);


            bat_HeaderURL = Console.ReadLine();
            // A URL failing ValidURL, or making it throw, is stored as an empty string.
            // PrintBatch_2 then writes server.headerimage "" rather than dropping the argument.
            try
            {
                if (Management.ProcessManagement.ValidURL(bat_HeaderURL))
                {

                }
                else
                {
                    bat_HeaderURL = "";
                }
            }
            catch (Exception)
            {
                bat_HeaderURL = "";
            }

           
            WebsiteURL();
        }

        public static void WebsiteURL()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5, "Type Your Server Website URL Below");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "(This will set the button on your server page)");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set Noting",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);


            bat_WebsiteURL = Console.ReadLine();
            try
            {
                // Same rule as HeaderURL: a URL that is rejected, or that throws, becomes empty,
                // and server.url is written with "".
                if (Management.ProcessManagement.ValidURL(bat_WebsiteURL))
                {

                }
                else
                {
                    bat_WebsiteURL = "";
                }
            }
            catch (Exception)
            {
                bat_WebsiteURL = "";
            }

            MaxPlayers();
        }

        public static void MaxPlayers()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "What Is The Max PlayerCount Of Your Server?");
            Management.ProcessManagement.Writeline(StringPool.newline, "0 (Empty) Will Make it Admin Only",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_MaxPlayers = Console.ReadLine();
            try
            {
                // Anything int.TryParse accepts is kept unchanged. For example, "50" stays "50"
                // while "fifty" or empty input becomes "0", which the prompt describes as admin
                // only.
                if (int.TryParse(bat_MaxPlayers, out _))
                {
                }
                else
                {
                    bat_MaxPlayers = "0";
                }
            }
            catch (Exception)
            {
                bat_MaxPlayers = "0";
            }

            ServerIP();
        }

        public static void ServerIP()
        {
            // Downloads text from StringPool.PublicIP_URL and trims it. The Replace calls remove
            // the literal two-character sequences \r\n and \n, and Trim removes real whitespace.
            // IPAddress.Parse then throws on anything that is not an address, which sends control
            // to the catch below.
            void publicIP()
            {
                bat_PublicIP = IPAddress.Parse(new WebClient().DownloadString(StringPool.PublicIP_URL).Replace("\\r\\n", "")
                    .Replace("\\n", "").Trim()).ToString();
            }

            void LocalIP()
            {
                string localIP = string.Empty;
                // A UDP socket Connect sends no packet. It only makes the OS pick the local
                // interface that would route to StringPool.RouteProbe_IP, and that interface's
                // address is read from LocalEndPoint.
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP))
                {
                    socket.Connect(StringPool.RouteProbe_IP, 65530);
                    localIP = (socket.LocalEndPoint as IPEndPoint).Address.ToString();
                    if (!bat_ServerIP.Equals(localIP))
                    {
                        bat_ServerIP = localIP;
                    }
                }
            }

            try
            {
                publicIP();
                // The public IP is fetched first, so a failed lookup retries the whole step. Each
                // IPv4 host address is stored in bat_ServerIP in turn and then replaced by
                // LocalIP's result, so the routed interface address wins. If the host has no IPv4
                // address, bat_ServerIP keeps its earlier value.
                foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        bat_ServerIP = ip.ToString();
                        LocalIP();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, whether in the download, parsing, DNS or the socket, shows a
                // message, waits Program.WaitTime and calls ServerIP again. The return stops this
                // frame from also calling ServerPort.
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "Unable to Receive IP-Adress.");
                Thread.Sleep(Program.WaitTime);
                // The retry runs the rest of the wizard itself.
                ServerIP();
                return;
            }

            ServerPort();
        }

        /// <summary>
        /// Integer text is kept as typed and anything else becomes the default. For example,
        /// "28025" stays, while "" or "abc" becomes "28015". The same value is used in server.port
        /// and in four firewall rules.
        /// </summary>
        public static void ServerPort()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Would you like to change the default Server Port?");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "(In case of multiple servers, every server should use a different port)");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set to Default: 28015",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_ServerPort = Console.ReadLine();
            try
            {
                if (int.TryParse(bat_ServerPort, out _))
                {
                }
                else
                {
                    bat_ServerPort = "28015";
                }
            }
            catch (Exception)
            {
                bat_ServerPort = "28015";
            }

            QuerryPort();
        }

        /// <summary>
        /// Same rule as ServerPort with the default "28016". The value feeds server.queryport and
        /// firewall rules 5 to 8.
        /// </summary>
        public static void QuerryPort()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Would you like to change the default Querry Port?");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "(In case of multiple servers, every server should use a different port)");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set to Default: 28016",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_QuerryPort = Console.ReadLine();
            try
            {
                if (int.TryParse(bat_QuerryPort, out _))
                {
                }
                else
                {
                    bat_QuerryPort = "28016";
                }
            }
            catch (Exception)
            {
                bat_QuerryPort = "28016";
            }

            RustPlusPort();
        }

        /// <summary>
        /// Same rule with the default "28017". It feeds app.port and firewall rules 13 to 16.
        /// </summary>
        public static void RustPlusPort()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Would you like to change the default Rust+ Port?");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "(In case of multiple servers, every server should use a different port)");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set to Default: 28017",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_RustPlusPort = Console.ReadLine();
            try
            {
                if (int.TryParse(bat_RustPlusPort, out _))
                {
                }
                else
                {
                    bat_RustPlusPort = "28017";
                }
            }
            catch (Exception)
            {
                bat_RustPlusPort = "28017";
            }

            RconPort();
        }

        /// <summary>
        /// Same rule with the default "28018". It feeds rcon.port and firewall rules 9 to 12.
        /// </summary>
        public static void RconPort()
        {
            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Would you like to change the default Rcon Port?");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "(In case of multiple servers, every server should use a different port)");
            Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set to Default: 28018",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_RconPort = Console.ReadLine();
            try
            {
                if (int.TryParse(bat_RconPort, out _))
                {
                }
                else
                {
                    bat_RconPort = "28018";
                }
            }
            catch (Exception)
            {
                bat_RconPort = "28018";
            }

            RconPassword();
        }

        public static void RconPassword()
        {
            // The random suffix is chosen before the prompt so the shown password matches the one
            // used when input is left empty. It is 15 bytes from the cryptographic generator, 20
            // URL-safe Base64 characters, so the password cannot be guessed.
            byte[] secret = new byte[15];
            using (var generator = new RNGCryptoServiceProvider()) { generator.GetBytes(secret); }
            // The URL-safe swap turns the Base64 characters + and / into - and _. 15 bytes encode
            // to exactly 20 characters with no = padding, so the suffix has no quote or % for
            // EscapeBatchValue to alter.
            string randompass = $"My$3rv3rP@s$w0rd{Convert.ToBase64String(secret).Replace('+', '-').Replace('/', '_')}";

            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Do you want to set your personal Remote-Console Password?");
            Management.ProcessManagement.Writeline(StringPool.newline, "(Will Grant Admin Trough In-Game F1 Console)");
            Management.ProcessManagement.Writeline(StringPool.newline, $"Empty (enter) will set to Random: {randompass}",
                StringPool.newline_x5);

            Management.ProcessManagement.inputlocation(true);

            bat_RconPassword = Console.ReadLine();
            // Empty input or a single space takes the pre-shown random password. Any other text is
            // used as the password, and setadmin runs on both paths.
            if (bat_RconPassword == "" || bat_RconPassword == " ")
            {
                bat_RconPassword = randompass;
                setadmin();
            }
            else
            {
                setadmin();
            }
        }

        /// <summary>
        /// The nested helpers run as a chain: CheckAdminMemory, then optionally CopyCFG, then
        /// ownerid, then ownername, which writes users.cfg through UsersMemory and goes on to
        /// GameMode. Answering No to the first question skips straight to GameMode.
        /// </summary>
        public static void setadmin()
        {
            void CheckAdminMemory()
            {
                // Restore Users.Cfg File If Exists!
                Console.Clear();
                // A users.cfg kept in StringPool.BACKUP_DIR_Gen from an earlier run is listed line
                // by line before the restore question.
                if (File.Exists(StringPool.BACKUP_DIR_Gen + "users.cfg"))
                {
                    var AdminList = File.ReadAllLines($@"{StringPool.BACKUP_DIR_Gen}users.cfg").ToList();
                    Management.ProcessManagement.Writeline(StringPool.newline_x4);
                    foreach (string t in AdminList)
                    {
                        Management.ProcessManagement.Writeline(StringPool.newline, t);
                    }

                    Management.ProcessManagement.Writeline(StringPool.newline_x3,
                        "Do you want to restore this admin list?");
                    Management.ProcessManagement.Writeline(StringPool.newline, "The rest is not implemented yet");
                    // Yes copies the backup into TEMP_DIR, over a users.cfg already there.
                    if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 15))
                    {
                        while (true)
                        {
                            CopyCFG();
                        }
                    }

                    ownerid();
                }
                else
                {
                    ownerid();
                }
            }

            void ownerid()
            {
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "What Is Your SteamID (CommunityID)?",
                    StringPool.newline_x5);

                Management.ProcessManagement.inputlocation(true);

                bat_ownerid = Console.ReadLine();
                // The SteamID must parse as ulong. For example, "12345" is accepted, but "-1",
                // "abc" or empty input print "Invalid Input." and ask again through recursion.
                if ((ulong.TryParse(bat_ownerid, out _)) == false)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Invalid Input.");
                    ownerid();
                }
                else
                {
                    ownername();
                }
            }

            void ownername()
            {
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "What Is Your Steam Name?",
                    StringPool.newline_x5);

                Management.ProcessManagement.inputlocation(true);

                bat_ownername = Console.ReadLine();
                // Empty input or a single space shows a notice for one second and asks again. Any
                // other name continues.
                if (bat_ownername.Equals("") || bat_ownername.Equals(" "))
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "No Input Received.");
                    Thread.Sleep(1000);
                    Console.Clear();
                    ownername();
                }
                else
                {
                    if (!File.Exists($@"{StringPool.TEMP_DIR}users.cfg"))
                    {
                        //not sure if this is the right move, but if users.cfg is not in the expanded install folder, create the first
                        //input line for the admin list. And than give the after lines if there is more to come.
                        string PassownerID = "ownerid " + bat_ownerid + " \"" + bat_ownername + "\" \"" +
                                             "Owner" + "\"";
                        // When TEMP_DIR has no users.cfg, the line is written with a trailing
                        // newline by the two-argument Write_ToFile. The else branch uses the
                        // three-argument form with false and no newline. Both branches then mirror
                        // the line to the backup through UsersMemory.
                        Management.FileManagement.Write_ToFile($"{StringPool.TEMP_DIR}users.cfg", PassownerID + Environment.NewLine);

                        UsersMemory(PassownerID);
                        Console.Clear();
                        Management.ProcessManagement.Writeline(StringPool.newline_x5,
                            "Successfull created admin file!");
                        Thread.Sleep(1000);
                        Console.Clear();
                        GameMode(gmode.M1Q);
                    }
                    else
                    {
                        string PassownerID = "ownerid " + bat_ownerid + " \"" + bat_ownername + "\" \"" +
                                             "Owner" + "\"";
                        Management.FileManagement.Write_ToFile($"{StringPool.TEMP_DIR}users.cfg", PassownerID, false);
                        UsersMemory(PassownerID);
                        Console.Clear();
                        Management.ProcessManagement.Writeline(StringPool.newline_x5,
                            "Successfull added your SteamID in the Admin File!");
                        Thread.Sleep(1000);
                        Console.Clear();
                        GameMode(gmode.M1Q);
                    }
                }
            }

            void CopyCFG()
            {
                File.Copy(StringPool.BACKUP_DIR_Gen + "users.cfg", $@"{StringPool.TEMP_DIR}users.cfg", true);
                ownerid();
            }

            // Keeps the entry in StringPool.BACKUP_DIR_Gen so a later run's CheckAdminMemory can
            // list and offer it. The choice of Write_ToFile form follows the same rule as for the
            // TEMP_DIR file.
            void UsersMemory(string PassownerID)
            {
                if (!File.Exists(StringPool.BACKUP_DIR_Gen + "users.cfg"))
                {
                    Management.FileManagement.Write_ToFile(StringPool.BACKUP_DIR_Gen + "users.cfg", PassownerID + Environment.NewLine);
                }
                else
                {
                    Management.FileManagement.Write_ToFile(StringPool.BACKUP_DIR_Gen + "users.cfg", PassownerID, false);
                }
            }

            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Do You Want To set yourself as admin on your server?");
            Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )", StringPool.newline_x5);

            // Yes starts the admin chain. No skips directly to the game-mode menu, so users.cfg is
            // left untouched.
            if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 60))
            {
                while (true)
                {
                    CheckAdminMemory();
                }
            }
            else
            {
                GameMode(gmode.M1Q);
            }
        }

        /// <summary>
        /// Shows three modes and builds the mode and team-size arguments from the choice. Vanilla
        /// applies at once. Softcore and Hardcore first show an info screen and ask for
        /// confirmation, and No redraws the menu.
        /// </summary>
        public static void GameMode(gmode modetype)
        {
            void SoftCore_Info()
            {
                Management.ProcessManagement.Writeline(StringPool.newline_x5,
                    "Softcore is a \"lightweight\" version of vanilla Rust gameplay:");
                Management.ProcessManagement.Writeline(StringPool.newline_x2,
                    "- Max team size is 4 players,  Auth limited to team size (4)");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Players can respawn at Compound/Bandit Camp. (not available if they are marked as hostile)");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Not all loot is lost on death: 50% of inventory and 50% of hotbar items can be reclaimed at safe zone.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Armor isn't saved. Players have only 2 hours to retrieve it, after that it'll disappear.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- This is an experimental gamemode and is \"subject to change\".",
                    StringPool.newline_x2);
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "Are you sure you want to set your server to Softcore?");
                Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )");
                // Only a Yes here reaches setsoftcore. Any other answer returns to the game-mode
                // menu.
                if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 15))
                {
                    while (true)
                    {
                        setsoftcore();
                    }
                }
                else
                {
                    GameMode(gmode.M1Q);
                }
            }

            void HardCore_Info()
            {
                Management.ProcessManagement.Writeline(StringPool.newline_x5,
                    "The RUST Hardcore game mode is explicitly designed to increase the difficulty of the overall RUST experience:");
                Management.ProcessManagement.Writeline(StringPool.newline_x2,
                    "- Disabled Rust+ Companion App and forcing complete anonymity, and map");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "  information restriction on third-party player resources (encrypted maps)");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed the crawling feature from the Wounded system,");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "  reverting to players downed becoming completely prone and vulnerable.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed the Contact system entirely");
                Management.ProcessManagement.Writeline(StringPool.newline, "- Removed the Team system entirely");
                Management.ProcessManagement.Writeline(StringPool.newline, "- Removed the MLRS system entirely");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed the Mission system and removed NPCs");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed Drone Marketplaces from Outpost and Bandit Camp monuments");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Adds a limit of 5 sleeping bags or beds per character, per server – players may still give bags to others,");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "  but 1 bag slot will always be reserved to be placed by a player");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed navigational features such as the in-game map and compass");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed safe zone status — enter at your own risk.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Removed safe zone hostility and the indicator icon located in the top right window corner");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Death screens transparency altered");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Redacted seed information from the F1 Info panel");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Disabled console commands: printpos, printrot, printhead, printeyes & printinput");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- The Hardcore server tag has been made searchable in the server browser.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Global chat was replaced with Local chat, visible to players within a 100-meter limit.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- Player blueprints are force wiped every first Thursday of the month.");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "- The scrap cost to unlock blueprints in the Tech Tree is increased.",
                    StringPool.newline_x2);
                Management.ProcessManagement.Writeline(StringPool.newline,
                    "Are you sure you want to set your server to Hardcore?");
                Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )");
                if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 15))
                {
                    while (true)
                    {
                        sethardcore();
                    }
                }
                else
                {
                    GameMode(gmode.M1Q);
                }
            }

            // Each setter fills bat_GameMode and bat_TeamSize and then starts PrintBatch_1. Team
            // size is 8 for vanilla, 4 for softcore and 1 for hardcore.
            void setvanilla()
            {
                bat_GameMode = "    +server.gamemode vanilla ^";
                bat_TeamSize = "    +relationshipmanager.maxteamsize 8 ^";

                PrintBatch_1();
            }

            void setsoftcore()
            {
                // Softcore adds three reclaim lines after the mode, each ending in a caret: belt
                // 0.5, main 0.5 and wear 0. These match the info text's 50% inventory and hotbar
                // and no saved armor.
                bat_GameMode =
                    "    +server.gamemode softcore ^\r\n    +gamemodesoftcore.reclaim_fraction_belt 0.5 ^\r\n    +gamemodesoftcore.reclaim_fraction_main 0.5 ^\r\n    +gamemodesoftcore.reclaim_fraction_wear 0 ^";
                bat_TeamSize = "    +relationshipmanager.maxteamsize 4 ^";

                PrintBatch_1();
            }

            void sethardcore()
            {
                bat_GameMode = "    +server.gamemode hardcore ^";
                bat_TeamSize = "    +relationshipmanager.maxteamsize 1 ^";

                PrintBatch_1();
            }

            // The M1Q pass only prints the options and hands over to M1A. That way a wrong key
            // re-enters at M1A and is not redrawn.
            if (modetype == gmode.M1Q)
            {
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "1)  Vanilla ");
                Management.ProcessManagement.Writeline(StringPool.newline, "2)  Softcore");
                Management.ProcessManagement.Writeline(StringPool.newline, "3)  Hardcore");
                GameMode(gmode.M1A);
            }

            if (modetype == gmode.M1A)
            {
                // Key 1 sets vanilla directly, key 2 opens the softcore info screen and key 3
                // opens the hardcore info screen. Any other key reads again.
                var key = Console.ReadKey(true).Key;
                switch (key)
                {
                    case ConsoleKey.D1:
                    case ConsoleKey.NumPad1:
                        Console.Clear();
                        setvanilla();
                        break;
                    case ConsoleKey.D2:
                    case ConsoleKey.NumPad2:
                        Console.Clear();
                        SoftCore_Info();
                        break;
                    case ConsoleKey.D3:
                    case ConsoleKey.NumPad3:
                        Console.Clear();
                        HardCore_Info();
                        break;
                    default:
                        GameMode(gmode.M1A);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the first half of the start script: the header, the server executable line and
        /// the identity, game-mode, IP, port and RCON arguments. It then hands over to MapChoice,
        /// which adds the map arguments before PrintBatch_2 finishes the file.
        /// </summary>
        public static void PrintBatch_1()
        {
            // Milliseconds of pause between writes. It only paces the on-screen dots.
            int ss = 333;

            // The :start label and cd /d %~dp0 make the script run from its own folder, where the
            // server executable and gamelog.txt are expected.
            const string printbat_launcherheader =
                "\r\n :start\r\n    @echo off\r\n    cd /d %~dp0\r\n   cls\r\n";

            // Every argument line from here on ends with a caret, so cmd reads all of them as one
            // continued command. Any line inserted between them must also end with a caret.
            const string printbat_main =
                "\r\n\r\n    RustDedicated.exe -nographics -batchmode -silent-crashes -logfile \"gamelog.txt\" ^";

            const string printbat_serverhostname = "    +server.identity \"RustServer\" ^";
            string printbat_serverip = $"    +server.ip {bat_ServerIP} ^";
            string printbat_publicip = $"    +app.publicip {bat_PublicIP} ^";
            string printbat_serverport = $"    +server.port {bat_ServerPort} ^";
            string printbat_querryport = $"    +server.queryport {bat_QuerryPort} ^";
            string printbat_rustplusport = $"    +app.port {bat_RustPlusPort} ^";
            const string printbat_rconip = "    +rcon.ip 0.0.0.0 ^";
            string printbat_rconport = $"    +rcon.port \"{bat_RconPort}\" ^";
            // The password is the only free-text value in this method and is the only one escaped.
            // The IP values come from IPAddress and the ports passed int.TryParse.
            string printbat_rconpassword = $"    +rcon.password \"{EscapeBatchValue(bat_RconPassword)}\" ^";

            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5, "Printing Startup Bat");

            // The header is written with the two-argument Write_ToFile, and every later line
            // passes false. The call order here is the line order in the script.
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_launcherheader);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_main, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_serverhostname, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, bat_GameMode, false);
            // The dots, spaces and removeletter calls only change the console display. The script
            // content comes solely from the Write_ToFile calls.
            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);

            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_serverip, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_publicip, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_serverport, false);
            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);

            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_querryport, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_rustplusport, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_rconip, false);
            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);

            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_rconport, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_rconpassword, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);
            MapChoice(ConsoleMenu.MenuPart.Question);
        }

        /// <summary>
        /// Asks for the map type and appends the matching map arguments to the start script, then
        /// reaches PrintBatch_2. Procedural adds level, world size and seed, Hapis adds a fixed
        /// level name, and a custom map asks for a URL and sets the Oxide and RustEdit config
        /// flags.
        /// </summary>
        public static void MapChoice(ConsoleMenu.MenuPart mtype)
        {
            // A custom map first turns the Oxide and RustEdit config flags from false to true,
            // then asks for the URL.
            void RustEditTrigger()
            {
                StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        Oxide: false",
                    "        Oxide: true");
                StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        RustEdit: false",
                    "        RustEdit: true");
                ModdedInput();
            }

            void HapisInput()
            {
                // With Program.Hapis_Nox set, the built-in level is replaced by an offer of a
                // custom map URL. Yes sets the two modded flags and writes a levelurl line to
                // StringPool.NextBatLoc, while No returns to the map menu.
                if (Program.Hapis_Nox)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5,
                        "Hapis Island is Currently Disabled by Facepunch.");
                    Management.ProcessManagement.Writeline(StringPool.newline,
                        "Do you Want to use a Custom map version made by Quillon?");
                    Management.ProcessManagement.Writeline(StringPool.newline,
                        "This will set your server to modded/community.");
                    if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.NoAutoCancel, 30))
                    {
                        while (true)
                        {
                            Console.Clear();
                            StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig, "        Oxide: false",
                                "        Oxide: true");
                            StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig,
                                "        RustEdit: false", "        RustEdit: true");
                            Management.FileManagement.Write_ToFile(StringPool.NextBatLoc,
                                $"    +levelurl \"{StringPool.NoxHapis_URL}\" ^", false);
                            PrintBatch_2();
                        }
                    }
                    else
                    {
                        Console.Clear();
                        MapChoice(ConsoleMenu.MenuPart.Question);
                    }
                    // Ends the method so the built-in level line below is written only when
                    // Hapis_Nox is off.
                    return;
                }

                Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, "    +server.level \"HapisIsland\" ^", false);
                PrintBatch_2();
            }

            // The order matters because each helper appends a line: the level, then world size,
            // then seed, then the remaining arguments from PrintBatch_2.
            void ProceduralInput()
            {
                Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                    "    +server.level \"Procedural Map\" ^", false);
                VanillaServerSize();
                VanillaServerSeed();
                PrintBatch_2();
            }

            void ModdedInput()
            {
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5, "What Is The Server Map URL?",
                    StringPool.newline_x5);

                var PassMapUrl = Console.ReadLine();
                try
                {
                    // Only a URL that passes ValidURL is written. A rejected URL, or a
                    // UriFormatException, shows a message and asks again through recursion, and
                    // the return keeps this frame from reaching MapCreatorOpt.
                    if (Management.ProcessManagement.ValidURL(PassMapUrl))
                    {
                        if (PassMapUrl.Contains("dropbox"))
                        {
                            // A link containing "dropbox" and ending in "?dl=0" has its last
                            // character swapped for 1. For example, "...map.map?dl=0" becomes
                            // "...map.map?dl=1". Other links are written as typed, apart from
                            // escaping.
                            if (PassMapUrl.EndsWith("?dl=0"))
                            {
                                Management.ProcessManagement.LoadingAnimation(
                                    "You forgot to change the 0 to 1", ".", 333, 3, true, false);
                                Thread.Sleep(1000);
                                Management.ProcessManagement.Writeline(StringPool.newline,
                                    "I will change it for you.");
                                Thread.Sleep(2000);
                                Console.Clear();
                                Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                                    "    +levelurl \"" + EscapeBatchValue(PassMapUrl.Remove(PassMapUrl.Length - 1, 1)) + "1" +
                                    '\"' + ' ' + "^", false);
                            }
                            else
                            {
                                Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                                    "    +levelurl \"" + EscapeBatchValue(PassMapUrl) + '\"' + ' ' + "^", false);
                            }
                        }
                        else
                        {
                            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                                "    +levelurl \"" + EscapeBatchValue(PassMapUrl) + '\"' + ' ' + "^", false);
                        }
                    }
                    else
                    {
                        Console.Clear();
                        Management.ProcessManagement.Writeline(StringPool.newline_x5, "Invallid Map Link / Location:");
                        Thread.Sleep(1000);
                        Management.ProcessManagement.Writeline(StringPool.newline, $"\"{PassMapUrl}\"");
                        Thread.Sleep(2000);
                        // The retry runs the rest of the wizard itself.
                        ModdedInput();
                        return;
                    }
                }
                catch (UriFormatException)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "Invallid WebsiteURL");
                    Thread.Sleep(Program.WaitTime);
                    ModdedInput();
                    return;
                }

                // Reached once a valid map URL is written.
                MapCreatorOpt();
            }

            void MapCreatorOpt()
            {
                // Only when Program.starupwipe is set is the StartupWipe question asked. Yes
                // changes the config text from false to true, and every path then continues to
                // PrintBatch_2.
                if (Program.starupwipe)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5,
                        "Do You Want To Change The Map URL On Startup?");
                    Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )",
                        StringPool.newline_x5);
                    if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 20))
                    {
                        Console.Clear();
                        StringPool.Settings.Change_ConfigSetting(StringPool.Serverconfig,
                            "        StartupWipe: false", "        StartupWipe: true");
                        PrintBatch_2();
                    }
                    else
                    {
                        Console.Clear();
                        PrintBatch_2();
                    }
                }
                else
                {
                    Console.Clear();
                    PrintBatch_2();
                }
            }

            void VanillaServerSize()
            {
                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5,
                    "What Is The Map Size You Want To Use?");
                Management.ProcessManagement.Writeline(StringPool.newline, "Empty (enter) will set to: \"4000\"",
                    StringPool.newline_x5);
                Management.ProcessManagement.inputlocation(true);
                string ls = Console.ReadLine();
                // A number is clamped to 1000..6000. For example, "500" gives 1000, "8000" gives
                // 6000 and "3500" is kept. Each branch returns after its single write, so only one
                // worldsize line is added.
                if (int.TryParse(ls, out _))
                {
                    if (int.Parse(ls) < 1000)
                    {
                        Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                            "    +server.worldsize 1000 ^", false);
                        return;
                    }

                    if (int.Parse(ls) > 6000)
                    {
                        Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                            "    +server.worldsize 6000 ^", false);
                        return;
                    }

                    Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                        "    +server.worldsize " + ls + ' ' + "^", false);
                    return;
                }

                // Reached for empty or non-numeric input. StringPool.GetRandomNumber(1, 6) is
                // followed by "000", so a result of 3 writes worldsize 3000.
                string randomsize = $"{StringPool.GetRandomNumber(1, 6)}000";
                Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                    "    +server.worldsize " + randomsize + ' ' + '^', false);
            }

            void VanillaServerSeed()
            {
                // The random seed is drawn before the prompt so the value shown as the default is
                // the one written when input is not an integer.
                string randomseed = $"{StringPool.GetRandomNumber(1, 999999999)}";

                Console.Clear();
                Management.ProcessManagement.Writeline(StringPool.newline_x5,
                    "What Is The Map Seed You Want To Use?");
                Management.ProcessManagement.Writeline(StringPool.newline,
                    $"Empty (enter) will set to Random: \"{randomseed}\"",
                    StringPool.newline_x5);
                Management.ProcessManagement.inputlocation(true);

                string ls = Console.ReadLine();
                // Integer text is written as the seed. For example, "12345" stays, and anything
                // else, including empty input, uses the pre-drawn randomseed.
                if (int.TryParse(ls, out _))
                {
                    Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, "    +server.seed " + ls + ' ' + '^', false);
                }
                else
                {
                    Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc,
                        "    +server.seed " + randomseed + ' ' + '^', false);
                }
            }

            if (mtype == ConsoleMenu.MenuPart.Question)
            {
                // Program.Hapis_Enabled changes the menu layout: with it on, key 2 is Hapis and
                // key 3 is the custom map; with it off, key 2 is the custom map. The Getkey pass
                // checks the same flag so keys match the options shown.
                if (Program.Hapis_Enabled)
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "1)  Procedural Map");
                    Management.ProcessManagement.Writeline(StringPool.newline, "2)  Hapis Island");
                    Management.ProcessManagement.Writeline(StringPool.newline, "3)  Custom Map");
                    Management.ProcessManagement.Writeline(StringPool.newline_x3,
                        "What Type Of Map Do You Want To Use??",
                        StringPool.newline_x5);
                    MapChoice(ConsoleMenu.MenuPart.Getkey);
                }
                else
                {
                    Console.Clear();
                    Management.ProcessManagement.Writeline(StringPool.newline_x5, "1)  Procedural Map");
                    Management.ProcessManagement.Writeline(StringPool.newline, "2)  Custom Map");
                    Management.ProcessManagement.Writeline(StringPool.newline_x3,
                        "What Type Of Map Do You Want To Use??",
                        StringPool.newline_x5);
                    MapChoice(ConsoleMenu.MenuPart.Getkey);
                }
            }

            if (mtype == ConsoleMenu.MenuPart.Getkey)
            {
                if (Program.Hapis_Enabled)
                {
                    var key = Console.ReadKey(true).Key;
                    switch (key)
                    {
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            ProceduralInput();
                            break;
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            HapisInput();
                            break;
                        case ConsoleKey.D3:
                        case ConsoleKey.NumPad3:
                            Console.Clear();
                            RustEditTrigger();
                            break;
                        default:
                            MapChoice(ConsoleMenu.MenuPart.Getkey);
                            break;
                    }
                }
                else
                {
                    var key = Console.ReadKey(true).Key;
                    switch (key)
                    {
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            ProceduralInput();
                            break;
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            RustEditTrigger();
                            break;
                        default:
                            MapChoice(ConsoleMenu.MenuPart.Getkey);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the second half of the start script: hostname, description, team size, max
        /// players, header image, website URL, global chat, save interval and the exit handling. It
        /// then goes on to PortForwardChoice.
        /// </summary>
        public static void PrintBatch_2()
        {
            int ss = 350;

            // Name, description and both URLs are free text, so they pass through EscapeBatchValue
            // before being placed between quotes.
            string printbat_hostname = $"    +server.hostname \"{EscapeBatchValue(bat_ServerName)}\" ^";
            string printbat_description = $"    +server.description \"{EscapeBatchValue(bat_ServerDescription)}\" ^";
            // Holds the full team-size line chosen in GameMode, caret included. It stays empty if
            // no mode was chosen.
            string printbat_maxteamsize = bat_TeamSize;
            string printbat_maxplayers = $"    +server.maxplayers {bat_MaxPlayers} ^";
            string printbat_headerimage = $"    +server.headerimage \"{EscapeBatchValue(bat_HeaderURL)}\" ^";
            string printbat_url = $"    +server.url \"{EscapeBatchValue(bat_WebsiteURL)}\" ^";
            string printbat_exithandle = $"{bat_exithandle1}\r\n" + bat_exithandle2;

            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5, "Printing Startup Bat");
            Thread.Sleep(ss);
            Console.Write(".");
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_hostname, false);
            Thread.Sleep(ss);
            Console.Write(".");
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_description, false);
            Thread.Sleep(ss);
            Console.Write(".");
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_maxteamsize, false);
            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);

            Thread.Sleep(ss);
            Console.Write(".");
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_maxplayers, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_headerimage, false);
            Thread.Sleep(ss);
            Console.Write(".");

            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_url, false);
            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);

            Thread.Sleep(ss);
            Console.Write(".");
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_GlobalChat, false);
            Thread.Sleep(ss);
            Console.Write(".");
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_SaveInterval, false);
            Thread.Sleep(ss);
            Console.Write(".");
            // Written after the caret-free save-interval line, so these lines are ordinary batch
            // statements and not server arguments.
            Management.FileManagement.Write_ToFile(StringPool.FinalBatLoc, printbat_exithandle, false);
            Management.ProcessManagement.removeletter(3);
            Console.Write("   ");
            Management.ProcessManagement.removeletter(3);
            PortForwardChoice();
        }

        public static void PortForwardChoice()
        {
            // Builds a firewall script from the port answers, runs it through
            // SteamHandler.GeneralRedirect and waits for its log file. It then goes on to
            // FinalBatchCheck.
            void Forward_Ports()
            {
                // Declares two program rules and sixteen port rules: four ports, each with TCP and
                // UDP, in and out. For example, bat_ServerPort "28015" yields RULE_NAME1
                // "RustServer_28015_TCP_IN".
                string printbat1 =
                    "\r\n :Forward_Ports\r\n @echo off\r\n    set \"serverloc=" + StringPool.SERVERDIR +
                    "\"\r\n    set application1=\"rustdedicated_TCP_" + bat_ServerPort +
                    "\"\r\n    set application2=\"rustdedicated_UDP_" + bat_ServerPort +
                    "\"\r\n\r\n    set RULE_NAME1=\"RustServer_" + bat_ServerPort + "_TCP_IN\"\r\n    set RULE_NAME2=\"RustServer_" +
                    bat_ServerPort + "_UDP_IN\"\r\n    set RULE_NAME3=\"RustServer_" + bat_ServerPort +
                    "_TCP_OUT\"\r\n    set RULE_NAME4=\"RustServer_" + bat_ServerPort +
                    "_UDP_OUT\"\r\n\r\n    set RULE_NAME5=\"RustServer_" + bat_QuerryPort + "_TCP_IN\"\r\n    set RULE_NAME6=\"RustServer_" +
                    bat_QuerryPort + "_UDP_IN\"\r\n    set RULE_NAME7=\"RustServer_" + bat_QuerryPort +
                    "_TCP_OUT\"\r\n    set RULE_NAME8=\"RustServer_" + bat_QuerryPort +
                    "_UDP_OUT\"\r\n\r\n    set RULE_NAME9=\"RustServer_" + bat_RconPort + "_TCP_IN\"\r\n    set RULE_NAME10=\"RustServer_" + bat_RconPort +
                    "_UDP_IN\"\r\n    set RULE_NAME11=\"RustServer_" + bat_RconPort + "_TCP_OUT\"\r\n    set RULE_NAME12=\"RustServer_" +
                    bat_RconPort + "_UDP_OUT\"\r\n\r\n    set RULE_NAME13=\"RustServer_" + bat_RustPlusPort + "_TCP_IN\"\r\n    set RULE_NAME14=\"RustServer_" +
                    bat_RustPlusPort + "_UDP_IN\"\r\n    set RULE_NAME15=\"RustServer_" + bat_RustPlusPort + "_TCP_OUT\"\r\n    set RULE_NAME16=\"RustServer_" +
                    bat_RustPlusPort +
                    "_UDP_OUT\"\r\n\r\n  ::                 PortForward Bat Creation\r\n\r\n @echo Version: BETA 1.0 >nul\r\n  @echo off\r\n    mode 150\r\n\r\n   @echo off\r\n   set I=\"@pushd %~dp0 & fltmc | find \".\" && (powershell start '%~f0' ' %*' -verb runas 2>nul & exit)\"\r\n   set \"J=%I:~1,-1%\"\r\n   echo %J%\r\n   cls\r\n   @echo off\r\n :StartOfFile\r\n    @title                                                                                                                          Advanced Server Starter Made by ValreTix\r\n    @color 0a\r\n   cls\r\n";

                // Each step runs netsh show rule and then tests ERRORLEVEL. Level 0 means the rule
                // was found, so "if not ERRORLEVEL 1" is true and the step only jumps ahead.
                // Otherwise it adds the rule. The program rules allow inbound TCP and UDP for the
                // server executable under StringPool.SERVERDIR.
                const string printbat2 =
                    "\r\n :Firewall1\r\n    @echo off\r\n    netsh advfirewall firewall show rule name=%application1% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %application1% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto Firewall2\r\n    ) else (\r\n    echo                                                  Rule %application1% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=\"%application1%\" dir=in action=allow protocol=TCP program=\"%serverloc%rustdedicated.exe\" enable=yes >nul\r\n    goto Firewall2\r\n    )\r\n\r\n :Firewall2\r\n    netsh advfirewall firewall show rule name=%application2% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %application% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step1\r\n    ) else (\r\n    echo                                                  Rule %application2% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=\"%application2%\" dir=in action=allow protocol=UDP program=\"%serverloc%rustdedicated.exe\" enable=yes >nul\r\n    goto step1\r\n    )";

                // Steps 1 to 4 cover the server port. Each goto names the next label, so the
                // labels must stay in sequence across the separate strings.
                string printbat3 =
                    "\r\n :step1\r\n    netsh advfirewall firewall show rule name=%RULE_NAME1% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME1% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step2\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME1% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME1% dir=in action=allow protocol=TCP localport=" +
                    bat_ServerPort + " remoteport=" + bat_ServerPort +
                    " >nul\r\n    goto step2\r\n    )\r\n :step2\r\n    netsh advfirewall firewall show rule name=%RULE_NAME2% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME2% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step3\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME2% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME2% dir=in action=allow protocol=UDP localport=" +
                    bat_ServerPort + " remoteport=" + bat_ServerPort +
                    " >nul\r\n    goto step3\r\n    )\r\n :step3\r\n    netsh advfirewall firewall show rule name=%RULE_NAME3% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME3% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step4\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME3% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME3% dir=out action=allow protocol=TCP localport=" +
                    bat_ServerPort + " remoteport=" + bat_ServerPort +
                    " >nul\r\n    goto step4\r\n    )\r\n :step4\r\n    netsh advfirewall firewall show rule name=%RULE_NAME4% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME4% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step5\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME4% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME4% dir=out action=allow protocol=UDP localport=" +
                    bat_ServerPort + " remoteport=" + bat_ServerPort + " >nul\r\n    goto step5\r\n    )\r\n";

                string printbat4 =
                    "\r\n  ::                 QuerryPort In\r\n :step5\r\n    netsh advfirewall firewall show rule name=%RULE_NAME5% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME5% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step6\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME5% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME5% dir=in action=allow protocol=TCP localport=" +
                    bat_QuerryPort + " remoteport=" + bat_QuerryPort + " >nul\r\n    goto step6\r\n    )\r\n :step6\r\n    netsh advfirewall firewall show rule name=%RULE_NAME6% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME6% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step7\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME6% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME6% dir=in action=allow protocol=UDP localport=" +
                    bat_QuerryPort + " remoteport=" + bat_QuerryPort + " >nul\r\n    goto step7\r\n    )\r\n\r\n  ::                 QuerryPort OUT\r\n :step7\r\n    netsh advfirewall firewall show rule name=%RULE_NAME7% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME7% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step8\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME7% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME7% dir=out action=allow protocol=TCP localport=" +
                    bat_QuerryPort + " remoteport=" + bat_QuerryPort + " >nul\r\n    goto step8\r\n    )\r\n :step8\r\n    netsh advfirewall firewall show rule name=%RULE_NAME8% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME8% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step9\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME8% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME8% dir=out action=allow protocol=UDP localport=" +
                    bat_QuerryPort + " remoteport=" + bat_QuerryPort + " >nul\r\n    goto step9\r\n    )";

                string printbat5 =
                    "\r\n  ::                 RconPort In\r\n :step9\r\n    netsh advfirewall firewall show rule name=%RULE_NAME9% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME9% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step10\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME9% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME9% dir=in action=allow protocol=TCP localport=" +
                    bat_RconPort + " remoteport=" + bat_RconPort + " >nul\r\n    goto step10\r\n    )\r\n :step10\r\n    netsh advfirewall firewall show rule name=%RULE_NAME10% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME10% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step11\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME10% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME10% dir=in action=allow protocol=UDP localport=" +
                    bat_RconPort + " remoteport=" + bat_RconPort + " >nul\r\n    goto step11\r\n    )\r\n\r\n  ::                 RconPort OUT\r\n :step11\r\n    netsh advfirewall firewall show rule name=%RULE_NAME11% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME11% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step12\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME11% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME11% dir=out action=allow protocol=TCP localport=" +
                    bat_RconPort + " remoteport=" + bat_RconPort + " >nul\r\n    goto step12\r\n    )\r\n :step12\r\n    netsh advfirewall firewall show rule name=%RULE_NAME12% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME12% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step13\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME12% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME12% dir=out action=allow protocol=UDP localport=" +
                    bat_RconPort + " remoteport=" + bat_RconPort + " >nul\r\n    goto step13\r\n    )";

                // Step 16 has no goto and falls through to the echo that creates PortForward.log
                // in TEMP_DIR. That log is the file the C# loop below waits for.
                string printbat6 =
                    "\r\n  ::                 RconPort In\r\n :step13\r\n    netsh advfirewall firewall show rule name=%RULE_NAME13% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME13% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step14\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME13% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME13% dir=in action=allow protocol=TCP localport=" +
                    bat_RustPlusPort + " remoteport=" + bat_RustPlusPort + " >nul\r\n    goto step14\r\n    )\r\n :step14\r\n    netsh advfirewall firewall show rule name=%RULE_NAME14% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME14% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step15\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME14% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME14% dir=in action=allow protocol=UDP localport=" +
                    bat_RustPlusPort + " remoteport=" + bat_RustPlusPort + " >nul\r\n    goto step15\r\n    )\r\n\r\n  ::                 RconPort OUT\r\n :step15\r\n    netsh advfirewall firewall show rule name=%RULE_NAME15% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME15% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    goto step16\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME15% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME15% dir=out action=allow protocol=TCP localport=" +
                    bat_RustPlusPort + " remoteport=" + bat_RustPlusPort + " >nul\r\n    goto step16\r\n    )\r\n :step16\r\n    netsh advfirewall firewall show rule name=%RULE_NAME16% >nul\r\n    if not ERRORLEVEL 1 (\r\n    rem Rule %RULE_NAME16% already exists\r\n    echo                                   Hey, you already got a out rule by that name, you cannot put another one in!\r\n    @timeout /t 1 /nobreak >nul\r\n    ) else (\r\n    echo                                                  Rule %RULE_NAME16% does not exist. Creating..\r\n    @timeout /t 1 /nobreak >nul\r\n    netsh advfirewall firewall add rule name=%RULE_NAME16% dir=out action=allow protocol=UDP localport=" +
                    bat_RustPlusPort +
                    " remoteport=" + bat_RustPlusPort +
                    " >nul\r\n    )\r\n\r\n    echo Port Forward Complete> " + StringPool.TEMP_DIR + "PortForward.log\r\n  if %errorlevel% gtr 0 (Exit /b %errorlevel%)\r\n  if %errorlevel% == 0 (Exit /b 0)\r\n";

                // The first part is written with the two-argument Write_ToFile and the other five
                // pass false. The call order is the order of the labels in the script.
                Management.FileManagement.Write_ToFile(StringPool.PortForwardBat, printbat1);
                Thread.Sleep(250); //printbatsalt
                Management.FileManagement.Write_ToFile(StringPool.PortForwardBat, $@"{printbat2}", false);
                Thread.Sleep(250); //printbatsalt
                Management.FileManagement.Write_ToFile(StringPool.PortForwardBat, $@"{printbat3}", false);
                Thread.Sleep(250); //printbatsalt
                Management.FileManagement.Write_ToFile(StringPool.PortForwardBat, $@"{printbat4}", false);
                Thread.Sleep(250); //printbatsalt
                Management.FileManagement.Write_ToFile(StringPool.PortForwardBat, $@"{printbat5}", false);
                Thread.Sleep(250); //printbatsalt
                Management.FileManagement.Write_ToFile(StringPool.PortForwardBat, $@"{printbat6}", false);
                Thread.Sleep(250); //printbatsalt

                Console.Clear();
                // Starts the generated script. The C# side learns that it finished only from the
                // log file it writes.
                SteamHandler.GeneralRedirect(StringPool.PortForwardBat, "", false, true);

                string pfl = StringPool.TEMP_DIR + "PortForward.log";

                Management.ProcessManagement.Writeline(StringPool.newline_x5,
                    "Waiting for your ports to be forwarded.");
                // Spins until the port-forward script writes its log file, then deletes the log and
                // the script, so a later run waits for its own log.
                while (true)
                {
                    if (File.Exists(pfl))
                    {
                        Console.Clear();
                        Management.FileManagement.DeleteFile(pfl);
                        Management.FileManagement.DeleteFile(StringPool.PortForwardBat);
                        break;
                    }
                }

                FinalBatchCheck();
            }

            Console.Clear();
            Management.ProcessManagement.Writeline(StringPool.newline_x5,
                "Do You Want Me To Forward The Given Ports On Your Firewall?");
            Management.ProcessManagement.Writeline(StringPool.newline,
                "To allow other people on your server, you only have to port-forward your modem after.");
            Management.ProcessManagement.Writeline(StringPool.newline, "( Y / N )");

            // Yes builds and runs the firewall script. No skips straight to FinalBatchCheck.
            if (ConsoleMenu.Y_N_Menu(ConsoleMenu.YN_Menu.AutoCancel_NO, 15))
            {
                while (true)
                {
                    Forward_Ports();
                }
            }
            else
            {
                FinalBatchCheck();
            }
        }

        public static void FinalBatchCheck()
        {
            // The NextBatLoc script is copied to MainBatLoc only when no main script exists yet,
            // so an existing main script is kept. File.Copy without overwrite would throw if the
            // target existed, so the check also keeps this call from failing.
            if (!File.Exists(StringPool.MainBatLoc))
            {
                File.Copy(StringPool.NextBatLoc, StringPool.MainBatLoc);
                ARSLMain.BatchCheckComplete();
            }
            else
            {
                ARSLMain.BatchCheckComplete();
            }
        }

        // keeps typed values from breaking out of their quoted argument in the start bat
        private static string EscapeBatchValue(string value)
        {
            // Null becomes empty. Double quotes are removed so the value cannot close its quoted
            // argument, and % is doubled because cmd reads %% in a batch file as one literal %.
            // For example, my "50%" server becomes my 50%% server in the file and my 50% server
            // when it runs.
            return (value ?? "").Replace("\"", "").Replace("%", "%%");
        }
    }
}
