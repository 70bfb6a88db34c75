using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using static Advanced_RustServer_Launcher.Management.FileManagement;
using static Advanced_RustServer_Launcher.Management.ProcessManagement;
using static Advanced_RustServer_Launcher.Management.ServerManagement;
using static Advanced_RustServer_Launcher.Program;
using static Advanced_RustServer_Launcher.StringPool;

namespace Advanced_RustServer_Launcher
{
    public class ConsoleMenu
    {
        /// <summary>
        /// Execute AFTER ProcessStartup, And will present the user with a default Menu Question
        /// </summary>
        public static void ARSL_MainMenuOpt()
        {
            // Check if Method is even enabled
            if (SideFunction_Menu)
            {
                // Clear the above lines
                Console.Clear();
                // Write to the user, using new line chars
                Writeline(newline_x5, "Do You Want To Enter The Menu?", "");
                Writeline(newline, "( Y / N )", newline_x5);
                // Read the input, it is a question y/n
                // if its Y the user wants to go to the menu, else Server_Updates()
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, 7))
                {
                    // Every screen moves on by calling the next screen, so this loop body only
                    // runs again if that chain of calls ever returns here.
                    while (true)
                    {
                        Console.Clear();
                        // The menu is always redrawn from the question part, so the option list is
                        // shown before any key is read.
                        Console_Menu(MenuPart.Question);
                    }
                }
                else
                {
                    Console.Clear();
                    Server_Updates(false);
                }
            }
            // If the function is not enabled, skip this step
            else
            {
                Server_Updates(false);
            }
        }

        /// <summary>
        /// 1. StartExample Options
        /// 2. Modded Server Options
        /// 3. (re)Set Server to Vanilla / Modded
        /// 4. Multi-Server Menu
        /// 5. Link Menu
        /// 9. Wipe Menu
        /// </summary>
        /// <param name="type"></param>
        /// <param name="Enabled"></param>
        public static void Console_Menu(MenuPart type, bool Enabled = true)
        {
            // Check if Method is even enabled
            if (Enabled == false)
            {
                // A disabled menu reports itself through ProcessDisabled and draws nothing.
                ProcessDisabled(!Enabled, "Console_Menu");
                return;
            }
            // part 0
            if (type == MenuPart.Question)
            {
                // Clear the above lines
                Console.Clear();
                // Write to the user, using new line chars
                Writeline(newline_x5, "1) StartExample Options", "");
                Writeline(newline, "2) Modded Server Options", "");
                Writeline(newline, "3) (re)Set Server to Vanilla / Modded", "");
                Writeline(newline, "4) Open Multi-Server Menu", "");
                Writeline(newline, "5) Open Link Menu", "");
                Writeline(newline, "9) Open The Wipe Menu", "");
                // Q and Escape leave the menu and go back to the start question in
                // ARSL_MainMenuOpt, not straight into startup.
                Writeline(newline_x5, "Press Q or ESC To Close And Go Back To The Server Startup", newline_x5);

                // Get the key input
                Console_Menu(MenuPart.Getkey);
            }
            // part 1
            if (type == MenuPart.Getkey)
            {
                // Create boolean hit
                bool hit = false;
                // The wait is measured against a fixed start time, so menutime is a whole-screen
                // limit in seconds, not a per-key one.
                DateTime startTime = DateTime.Now;

                // While the menu menu time has NOT been hits start the loop
                while ((DateTime.Now - startTime).TotalSeconds < menutime)
                {
                    // If a key is available
                    if (Console.KeyAvailable)
                    {
                        // Set bool true
                        hit = true;
                        // Break the loop
                        break;
                    }
                }
                // If a key was hit, open the chosen menu
                // Else tell the user there was no input and go back to the start question
                if (hit == true)
                {
                    // Read the key
                    switch(Console.ReadKey(true).Key)
                    {
                        // When key value is equal to '1'
                        case ConsoleKey.D1:
                        // The top-row digit and the numeric keypad digit share each case, so both
                        // key layouts pick the same option.
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            // The bat creator is entered with Enabled true, so its disabled branch
                            // is not reachable from this menu.
                            Batch_Creator_Module(true);
                            break;
                        // When key value is equal to '2'
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            ModdedServerOptions(MenuPart.Question);
                            break;
                        // When key value is equal to '3'
                        case ConsoleKey.D3:
                        case ConsoleKey.NumPad3:
                            Console.Clear();
                            VanillaSwitch_Module(MenuPart.Question);
                            break;
                        // When key value is equal to '4'
                        case ConsoleKey.D4:
                        case ConsoleKey.NumPad4:
                            Console.Clear();
                            MultiServerMenu(MenuPart.Question);
                            break;
                        // When key value is equal to '5'
                        case ConsoleKey.D5:
                        case ConsoleKey.NumPad5:
                            Console.Clear();
                            Link_Menu_Module(MenuPart.Question);
                            break;
                        // When key value is equal to '9'
                        case ConsoleKey.D9:
                        case ConsoleKey.NumPad9:
                            Console.Clear();
                            WipeMenu(MenuPart.Question);
                            break;
                        // When key value is equal to 'Q/ESC'
                        case ConsoleKey.Escape:
                        case ConsoleKey.Q:
                            Console.Clear();
                            // Going back restarts the 7-second Y/N question, so an unattended
                            // console still falls through to server updates.
                            ARSL_MainMenuOpt();
                            break;
                        // If a key equal to none of the above is hit go back to MenuPart.Getkey
                        default:
                            // An unknown key restarts only the key wait with a fresh menutime
                            // window and leaves the screen as drawn.
                            Console_Menu(MenuPart.Getkey);
                            break;
                    }
                }
                // else if hit is still false, there was no input
                else if (hit == false)
                {
                    // Clear the console
                    Console.Clear();
                    // Write to the screen that there was no input by user
                    Writeline(newline_x5, No_Input, newline_x5);
                    // Wait for the wait time
                    Thread.Sleep(WaitTime);
                    // Clear the console
                    Console.Clear();
                    // Recall ARSL_MainMenuOpt
                    ARSL_MainMenuOpt();
                }
            }
        }

        /// <summary>
        /// 1. Install Rust-IO
        /// 2. Install Discord Extension?
        /// </summary>
        /// <param name="part"></param>
        private static void ModdedServerOptions(MenuPart part)
        {
            // Local helper so that a "no" answer can return to this options screen without a
            // separate public method.
            void InstallRustIO()
            {
                Console.Clear();
                Writeline(newline_x5, "Do you want to Install the Rust-IO Live-map extension to your server?", "");
                // If Oxide Is False, Display this line aswell
                if (Oxide_True == false)Writeline(newline, "This will set your server to Modded.", "");
                // Continue
                Writeline(newline, "( Y / N )", newline_x5);
                // Read the input, it is a question y/n
                // if its Y the extension is installed, else back to the options
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, menutime))
                {
                    while (true)
                    {
                        Console.Clear();
                        // InstallRustIOModule ends by calling back into this options screen, so
                        // control moves on from there.
                        InstallRustIOModule();
                    }
                }
                else
                {
                    // A "no" or a timeout redraws the modded options and does not leave to the
                    // main menu.
                    ModdedServerOptions(MenuPart.Question);
                }
            }
            void InstallDiscordDll()
            {
                Console.Clear();
                Writeline(newline_x5, "Do You want To Install the Discord Extension To Your Server?", "");
                // Same rule as for Rust-IO: only a plain server gets the note that it will become
                // modded.
                if (Oxide_True == false) Writeline(newline, "This will set your server to Modded.", "");
                Writeline(newline, "( Y / N )", newline_x5);
                // Read the input, it is a question y/n
                // if its Y the extension is installed, else back to the options
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, menutime))
                {
                    while (true)
                    {
                        Console.Clear();
                        // InstallDiscordMod also ends by reopening the modded options screen.
                        InstallDiscordMod();
                    }
                }
                else
                {
                    ModdedServerOptions(MenuPart.Question);
                }
            }
            // part 0
            if (part == MenuPart.Question)
            {
                // Clear the above lines
                Console.Clear();
                // Write to the user, using new line chars
                Writeline(newline_x5, "1) Install Rust-IO", "");
                Writeline(newline, "2) Install Discord Extension", "");
                // Q and Escape here go back to the main menu, even though the text names the
                // server startup.
                Writeline(newline_x5, "Press Q or ESC To Close And Go Back To The Server Startup", newline_x5);

                // Get the key input
                ModdedServerOptions(MenuPart.Getkey);
            }
            // part 1
            if (part == MenuPart.Getkey)
            {
                // Create boolean hit
                bool hit = false;
                // Same timed key wait as the main menu, limited by menutime seconds from this
                // point.
                DateTime startTime = DateTime.Now;

                // While the menu menu time has NOT been hits start the loop
                while ((DateTime.Now - startTime).TotalSeconds < menutime)
                {
                    // If a key is available
                    if (Console.KeyAvailable)
                    {
                        // Set bool true
                        hit = true;
                        // Break the loop
                        break;
                    }
                }
                if (hit == true)
                {
                    switch(Console.ReadKey(true).Key)
                    {
                        // When key value is equal to '1'
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            InstallRustIO();
                            break;

                        // When key value is equal to '2'
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            InstallDiscordDll();
                            break;

                        // When key value is equal to 'Q/Esc'
                        case ConsoleKey.Escape:
                        case ConsoleKey.Q:
                            Console.Clear();
                            Console_Menu(MenuPart.Question);
                            break;

                        // if you do not press a key equal to the above, loop...
                        default:
                            // An unknown key keeps the options on screen and waits again with a
                            // fresh window.
                            ModdedServerOptions(MenuPart.Getkey);
                            break;
                    }
                }
                // else if hit is still false, there was no input
                else if (hit == false)
                {
                    // Clear the console
                    Console.Clear();
                    // Write to the screen that there was no input by user
                    Writeline(newline_x5, No_Input, newline_x5);
                    // Wait for the wait time
                    Thread.Sleep(WaitTime);
                    // Clear the console
                    Console.Clear();
                    // Go back to the main menu
                    Console_Menu(MenuPart.Question);
                }
            }
        }
        /// <summary>
        /// 1. Enable Multi-Server Support
        /// 2. Install Another Server
        /// 3. Set Server Startup Priority
        /// 4. Enable Multi-Start
        /// </summary>
        /// <param name="type"></param>
        private static void MultiServerMenu(MenuPart type)
        {
            // part 0
            if (type == MenuPart.Question)
            {
                Console.Clear();
                // The Multi_Server_Menu flag decides whether the options below are offered or the
                // screen falls back to the main menu.
                if(Multi_Server_Menu==false)
                {
                    Console.Clear();
                    Writeline(newline_x5, "I'm Sorry, This Is Under Construction.", "");
                    // Each WaitTime pause keeps the message readable before the screen is cleared.
                    Thread.Sleep(WaitTime);
                    Writeline(newline, "Going Back To The Main Menu.", "");
                    Thread.Sleep(WaitTime);
                    Console.Clear();
                    Console_Menu(MenuPart.Question);
                    return;
                }
                // Write the menu
                Writeline(newline_x5, "1) Enable/Disable Multi-Server Support", "");
                Writeline(newline, "2) Install Another server", "");
                Writeline(newline, "3) Set Server Startup Priority", "");
                Writeline(newline, "4) Enable Multi-Start", "");
                Writeline(newline_x5, "Press Q or ESC To Go Back To The Main Menu", newline_x5);

                // Get the key input
                MultiServerMenu(MenuPart.Getkey);
            }
            // part 1
            if (type == MenuPart.Getkey)
            {
                // Create boolean hit
                bool hit = false;
                DateTime startTime = DateTime.Now;

                // While the menu menu time has NOT been hits start the loop
                while ((DateTime.Now - startTime).TotalSeconds < menutime)
                {
                    // If a key is available
                    if (Console.KeyAvailable)
                    {
                        // Set bool true
                        hit = true;
                        // Break the loop
                        break;
                    }
                }
                // if hit == true
                if (hit == true)
                {
                    // Read the console key
                    switch(Console.ReadKey(true).Key)
                    {
                        // When key value is equal to D1
                        case ConsoleKey.D1:
                        // Each option here only redraws this menu, so none of the listed features
                        // starts anything yet.
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            MultiServerMenu(MenuPart.Question);
                            break;
                        // When key value is equal to D2
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            MultiServerMenu(MenuPart.Question);
                            break;
                        // When key value is equal to D3
                        case ConsoleKey.D3:
                        case ConsoleKey.NumPad3:
                            Console.Clear();
                            MultiServerMenu(MenuPart.Question);
                            break;
                        // When key value is equal to D4
                        case ConsoleKey.D4:
                        case ConsoleKey.NumPad4:
                            Console.Clear();
                            MultiServerMenu(MenuPart.Question);
                            break;
                        // When key value is equal to ESC/Q
                        case ConsoleKey.Escape:
                        case ConsoleKey.Q:
                            Console.Clear();
                            Console_Menu(MenuPart.Question);
                            break;
                        // Unlike the other menus, an unknown key here redraws the whole question
                        // and not just the key wait.
                        default:
                            MultiServerMenu(MenuPart.Question);
                            break;
                    }
                }
                // else if hit is still false
                else if (hit == false)
                {
                    // Clear the console
                    Console.Clear();
                    // Write to the screen that there was no input by user
                    Writeline(newline_x5, No_Input, newline_x5);
                    // Wait for the wait time
                    Thread.Sleep(WaitTime);
                    // Clear the console
                    Console.Clear();
                    // Go back to the main menu
                    Console_Menu(MenuPart.Question);
                }
            }
        }
        /// <summary>
        /// 1. ARSL Discord Invite
        /// 2. RustEdit Discord Invite
        /// 3. Umod Discord Invite
        /// 4. RustEdit Website
        /// 5. Umod Website
        /// </summary>
        /// <param name="Type"></param>
        private static void Link_Menu_Module(MenuPart Type)
        {
            // This screen is not cleared between link openings, so several links can be opened in
            // a row.
            if (Type == MenuPart.Question)
            {
                Console.Clear();
                Writeline(newline_x5, "1) ARSL Discord Invite", "");
                Writeline(newline, "2) RustEdit Discord Invite", "");
                Writeline(newline, "3) Umod Discord Invite", "");
                Writeline(newline, "4) Visit RustEdit Website", "");
                Writeline(newline, "5) Visit Umod Website", "");
                // Only Q is named in the text, but Escape is handled the same way below.
                Writeline(newline_x5, "Press Q To Close And Go Back To The Main Menu", newline_x5);
                Link_Menu_Module(MenuPart.Getkey);
            }
            if (Type == MenuPart.Getkey)
            {
                // Create boolean hit
                bool hit = false;
                DateTime startTime = DateTime.Now;

                // While the menu menu time has NOT been hits start the loop
                while ((DateTime.Now - startTime).TotalSeconds < menutime)
                {
                    // If a key is available
                    if (Console.KeyAvailable)
                    {
                        // Set bool true
                        hit = true;
                        // Break the loop
                        break;
                    }
                }
                // if hit == true
                if (hit == true)
                {
                    // Read the console key
                    switch(Console.ReadKey(true).Key)
                    {
                        // When key value is equal to D1
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            // Opens local url of Discord Web Link
                            Process.Start(ARSL_Discord_inv);
                            // After opening a link the key wait restarts without redrawing, so the
                            // menu text stays on screen.
                            Link_Menu_Module(MenuPart.Getkey);
                            break;
                        // When key value is equal to D2
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            // Opens local url of Discord Web Link
                            Process.Start(RustEdit_inv);
                            Link_Menu_Module(MenuPart.Getkey);
                            break;
                        // When key value is equal to D3
                        case ConsoleKey.D3:
                        case ConsoleKey.NumPad3:
                            // Opens local url of Discord Web Link
                            Process.Start(Umod_inv);
                            Link_Menu_Module(MenuPart.Getkey);
                            break;
                        // When key value is equal to D4
                        case ConsoleKey.D4:
                        case ConsoleKey.NumPad4:
                            // Opens the website link
                            Process.Start(RustEdit_WebURL);
                            Link_Menu_Module(MenuPart.Getkey);
                            break;
                        // When key value is equal to D5
                        case ConsoleKey.D5:
                        case ConsoleKey.NumPad5:
                            // Opens the website link
                            Process.Start(Umod_WebURL);
                            Link_Menu_Module(MenuPart.Getkey);
                            break;
                        // When key value is equal to ESC/Q
                        case ConsoleKey.Escape:
                        case ConsoleKey.Q:
                            Console.Clear();
                            Console_Menu(MenuPart.Question);
                            break;
                        default:
                            Link_Menu_Module(MenuPart.Getkey);
                            break;
                    }
                }
                // else if hit is still false
                else if (hit == false)
                {
                    // Clear the console
                    Console.Clear();
                    // Write to the screen that there was no input by user
                    Writeline(newline_x5, No_Input, newline_x5);
                    // Wait for the wait time
                    Thread.Sleep(WaitTime);
                    // Clear the console
                    Console.Clear();
                    // Go back to the main menu
                    Console_Menu(MenuPart.Question);
                }
            }
        }
        
        /// <summary>
        /// 1. Set Next Map Execution Date
        /// 2. Client Map Wipe Menu
        /// 3. Server Wipe Menu
        /// 4. Map Creator Startup Mapwipe
        /// 9. Re-Install Server
        ///</summary>
        /// <param name="type"></param>
        private static void WipeMenu(MenuPart type)
        {
            // part 0
            if (type == MenuPart.Question)
            {
                Console.Clear();
                // The Wipe_Menu flag decides whether this menu is offered or the screen falls back
                // to the main menu.
                if(Wipe_Menu == false)
                {
                    Writeline(newline_x5, "I'm Sorry, This Is Under Construction.", "");
                    Thread.Sleep(WaitTime);
                    Writeline(newline, "Going Back To The Main Menu.", "");
                    Thread.Sleep(WaitTime);
                    Console_Menu(MenuPart.Question);
                }
                // Write the menu
                Writeline(newline_x5, "1) Set Next Map Execution Date", "");
                Writeline(newline, "2) Open Client Map Wipe Menu", "");
                Writeline(newline, "3) Open Server Wipe Menu", "");
                Writeline(newline, "4) Map Creator Startup Mapwipe", "");
                // currentserver is put into the label so the operator sees which server a
                // reinstall would remove.
                Writeline(newline, "9) Re-Install " + currentserver, "");
                Writeline(newline_x5, "Press Q or ESC To Go Back To The Main Menu", newline_x5);
                // Get the key input
                WipeMenu(MenuPart.Getkey);
            }
            // part 1
            if (type == MenuPart.Getkey)
            {
                // Create boolean hit
                bool hit = false;
                // Timed key wait, limited by menutime seconds, like the other menus.
                DateTime startTime = DateTime.Now;

                // While the menu menu time has NOT been hits start the loop
                while ((DateTime.Now - startTime).TotalSeconds < menutime)
                {
                    // If a key is available
                    if (Console.KeyAvailable)
                    {
                        // Set bool true
                        hit = true;
                        // Break the loop
                        break;
                    }
                }

                // If User Input is 1, 2, 3, 4 or 9 start the corresponding method
                // Else Return to the Question Part of the Menu
                if (hit == true)
                {
                    // Read the key input
                    switch(Console.ReadKey(true).Key)
                    {
                        //case when 1 is input, executes the Timed_MapSwitch_Module with the parameters bool input
                        case ConsoleKey.D1:
                        case ConsoleKey.NumPad1:
                            Console.Clear();
                            // Each option passes its own feature flag as Enabled, so a
                            // switched-off feature shows the ProcessDisabled message and comes
                            // back here.
                            Timed_MapSwitch_Module(Timed_MapSwitch);
                            break;

                        //case when 2 is input, executes the Client_Wipe_Menu with the parameters bool input
                        case ConsoleKey.D2:
                        case ConsoleKey.NumPad2:
                            Console.Clear();
                            Client_Wipe_Menu(Client_Wipe);
                            break;

                        //case when 3 is input, executes the Server_Wipe_Menu with the parameters MenuPart.Question, bool input
                        case ConsoleKey.D3:
                        case ConsoleKey.NumPad3:
                            Console.Clear();
                            // The server wipe menu also takes its flag, Server_Wipe, and starts at
                            // its question part.
                            Server_Wipe_Menu(MenuPart.Question, Server_Wipe);
                            break;
                        //case when 4 is input, executes the MapCreatorMenu_Module
                        case ConsoleKey.D4:
                        case ConsoleKey.NumPad4:
                            Console.Clear();
                            // The startup-wipe toggle takes no flag here; it checks starupwipe
                            // itself.
                            MapCreatorMenu_Module();
                            break;
                        //case when 9 is input, executes the Server_ReInstall_Module with the parameters bool input
                        case ConsoleKey.D9:
                        case ConsoleKey.NumPad9:
                            Console.Clear();
                            // Reinstall is guarded by Server_ReInstall and then by a Y/N question
                            // with a timeout defaulting to "no".
                            Server_ReInstall_Module(Server_ReInstall);
                            break;
                        case ConsoleKey.Escape:
                        case ConsoleKey.Q:
                            Console.Clear();
                            Console_Menu(MenuPart.Question);
                            break;
                        default:
                            // An unknown key redraws the whole wipe menu.
                            WipeMenu(MenuPart.Question);
                            break;
                    }
                }
                // else if hit is still false
                else if (hit == false)
                {
                    // Clear the console
                    Console.Clear();
                    // Write to the screen that there was no input by user
                    Writeline(newline_x5, No_Input, newline_x5);
                    // Wait for the wait time
                    Thread.Sleep(WaitTime);
                    // Clear the console
                    Console.Clear();
                    // Go back to the main menu
                    Console_Menu(MenuPart.Question);
                }
            }
        }

        /// <summary>
        /// Add a Y/N input System,uses a waittimer (yn_answertime) in seconds to check if user input is set
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="answertime"></param>
        /// <returns></returns>
        public static bool Y_N_Menu(YN_Menu Type, int answertime)
        {
            // One start time is shared by every retry in the loops below, so a wrong key does not
            // extend the deadline. Example: answertime 10, a wrong key at 4 s leaves 6 s for Y or
            // N before the default is taken.
            DateTime time_start = DateTime.Now;
            // Only ConsoleKey.Y and ConsoleKey.N end the loops, so any other key is read and
            // thrown away.
            ConsoleKey response;
            // if this is true, cancel on specified time
            if (Type == YN_Menu.AutoCancel_NO)
            {
                do
                {
                    // Polls every 250 ms instead of spinning, so a key may be seen up to a quarter
                    // second late.
                    while (!Console.KeyAvailable && DateTime.Now.Subtract(time_start).TotalSeconds < answertime)
                    {
                        Thread.Sleep(250);
                    }
                    // When the time runs out with no key waiting, N is used, so this mode returns
                    // false on a timeout.
                    response = Console.KeyAvailable ? Console.ReadKey(true).Key : ConsoleKey.N;
                }
                while (response != ConsoleKey.Y && response != ConsoleKey.N);
                return response == ConsoleKey.Y;
            }

            // if this is true, continue on specified time
            if (Type == YN_Menu.AutoCancel_YES)
            {
                do
                {
                    while (!Console.KeyAvailable && DateTime.Now.Subtract(time_start).TotalSeconds < answertime)
                    {
                        Thread.Sleep(250);
                    }
                    // Same wait, but a timeout counts as Y, so this mode returns true when nobody
                    // answers.
                    response = Console.KeyAvailable ? Console.ReadKey(true).Key : ConsoleKey.Y;
                }
                while (response != ConsoleKey.Y && response != ConsoleKey.N);
                return response == ConsoleKey.Y;
            }

            // wait for a response, and return true when Y
            if (Type == YN_Menu.NoAutoCancel)
            {
                do
                {
                    // No time limit: this blocks until Y or N is pressed, and answertime is
                    // ignored.
                    response = Console.ReadKey(true).Key;
                }
                while (response != ConsoleKey.Y && response != ConsoleKey.N);
                return response == ConsoleKey.Y;
            }

            // Reached only for a YN_Menu value outside the three handled ones, and read as "no".
            return false;
        }

        /// <summary>
        /// Asks to wipe all map data from the local client
        /// </summary>
        /// <param name="Enabled"></param>
        public static void Client_Wipe_Menu(bool Enabled = true)
        {
            // Clears the stored client location
            void clearclientlocation()
            {
                // Only a non-empty stored location is rewritten; the replace needs the exact
                // current line, including eight spaces of indent and the quotes.
                if (!clientinstall_loc().Equals(""))
                {
                    // Change_ConfigSetting swaps the old line text for the new one, so the stored
                    // path is turned back into an empty quoted value.
                    Settings.Change_ConfigSetting(
                        Serverconfig,
                        @"        ClientInstallLoc: " + '\"' + clientinstall_loc() + '\"',
                        "        ClientInstallLoc: " + "\"\"");
                }
            }

            // closes if Enabled is not true.
            if (Enabled == false)
            {
                // Disabled: report it here; the check at the end of the method then returns to the
                // wipe menu.
                ProcessDisabled(!Enabled, "Client_Wipe_Module", false);
            }
            else
            {
                Console.Clear();
                Writeline(newline_x5, "This Will Delete All Map Data From Your Client!", "");
                Writeline(newline, "Are You Sure You Want To Do This?", "");
                Writeline(newline, "( Y / N )", newline_x5);
                // Ask Input Using Custom Method
                // answer_type = true is autocancel
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, menutime))
                {
                    while (true)
                    {
                        // User input is Y - Continue
                        // If server is not local, return to the wipe menu
                        if (!localserver_True())
                        {
                            Console.Clear();
                            Writeline(newline_x5, "This function is for Local Servers Only!", "");
                            // Three dots at 333 ms each give about one second of feedback before
                            // the wipe menu.
                            LoadingAnimation("Returning to te menu", ".", 333, 3, false);
                            WipeMenu(MenuPart.Question);
                        }
                        // if user is on local server continue with this
                        else
                        {
                            Console.Clear();
                            Writeline(newline_x5, "Starting up Client Mapwipe Sequel.", newline_x5);
                            Thread.Sleep(WaitTime);
                            Console.Clear();
                            // check if client location is already set.
                            if (!clientinstall_loc().Equals(""))
                            {
                                Writeline(newline_x5, "Your Current Client Location is Set To: " + clientinstall_loc(), newline_x5);
                                Writeline(newline_x3, "Do You Want To Continue With This Location?", "");
                                Writeline(newline, "( Y / N )", "");
                                // Ask input //*Continuemenu* - if YES Client_Wipe_Module // else clear location and Client_Wipe_Module
                                // waits for an answer without auto cancel
                                if (Y_N_Menu(YN_Menu.NoAutoCancel, 10))
                                {
                                    while (true)
                                    {
                                        Client_Wipe_Module();
                                    }
                                }
                                else
                                {
                                    // The old location must be cleared first, because InputModule
                                    // only replaces a line that holds an empty quoted value.
                                    clearclientlocation();
                                    Client_Wipe_Module();
                                }

                            }
                            // if first time install skip it.
                            else
                            {
                                // No location yet, so Client_Wipe_Module goes straight to asking
                                // for the install path.
                                Client_Wipe_Module();
                            }
                        }
                    }
                }
                // User input is N - return to Menu
                else
                {
                    // "No" or a timeout returns to the wipe menu with nothing moved.
                    WipeMenu(MenuPart.Question);
                }
            }

            // when disabled, go back to the wipe menu
            if (Enabled == false) WipeMenu(MenuPart.Question);
        }
        /// <summary>
        /// Menu for server-side wipes; every choice moves data into backup folders and does not
        /// delete it.
        /// </summary>
        public static void Server_Wipe_Menu(MenuPart type, bool Enabled = true)
        {
            // Check if Method is even enabled
            if (Enabled == false)
            {
                // Disabled: report it; the block at the end then returns to the wipe menu.
                ProcessDisabled(!Enabled, "Server_Wipe_Menu", false);
            }
            else
            {
                // part 0
                if (type == MenuPart.Question)
                {
                    // Clear the above lines
                    Console.Clear();
                    Writeline(newline_x5, "1) Wipe Player Data", "");
                    Writeline(newline, "2) Wipe Server Maps + Saves", "");
                    Writeline(newline, "3) Wipe Map, Save & Playerdata", "");
                    Writeline(newline, "9) Back-up & Remove Complete Oxide Directory", "");
                    Writeline(newline_x5, "Press Q or ESC To Go Back To The Menu", newline_x5);
                    // Get the key input
                    Server_Wipe_Menu(MenuPart.Getkey);
                }
                // part 1
                if (type == MenuPart.Getkey)
                {
                    // Create boolean hit
                    bool hit = false;
                    DateTime startTime = DateTime.Now;

                    // While the menu menu time has NOT been hits start the loop
                    while ((DateTime.Now - startTime).TotalSeconds < menutime)
                    {
                        // If a key is available
                        if (Console.KeyAvailable)
                        {
                            // Set bool true
                            hit = true;
                            // Break the loop
                            break;
                        }
                    }

                    // If User Input is 1, 2, 3 or 9 start the corresponding method
                    // Else Return to Server_Wipe_Menu
                    if (hit == true)
                    {
                        switch(Console.ReadKey(true).Key)
                        {
                            case ConsoleKey.D1:
                            case ConsoleKey.NumPad1:
                                Console.Clear();
                                // Menu calls use the default MenuCall of true, so each wipe
                                // returns to this menu when done.
                                Server_Wipe_Module(ServerWipe.PlayerDataWipe);
                                break;
                            case ConsoleKey.D2:
                            case ConsoleKey.NumPad2:
                                Console.Clear();
                                Server_Wipe_Module(ServerWipe.ServerMapSaveWipe);
                                break;
                            case ConsoleKey.D3:
                            case ConsoleKey.NumPad3:
                                Console.Clear();
                                Server_Wipe_Module(ServerWipe.FullServerWipe);
                                break;
                            case ConsoleKey.D9:
                            case ConsoleKey.NumPad9:
                                Console.Clear();
                                // Option 9 moves the Oxide subfolders into the backup location.
                                Server_Wipe_Module(ServerWipe.OxideDirectoryWipe);
                                break;
                            case ConsoleKey.Escape:
                            case ConsoleKey.Q:
                                // Q and Escape go up one level to the wipe menu and do not clear
                                // the console first.
                                WipeMenu(MenuPart.Question);
                                break;
                            default:
                                // An unknown key restarts only the key wait.
                                Server_Wipe_Menu(MenuPart.Getkey);
                                break;
                        }
                    }
                    // else if hit is still false
                    else if (hit == false)
                    {
                        // Clear the console
                        Console.Clear();
                        // Write to the screen that there was no input by user
                        Writeline(newline_x5, No_Input, newline_x5);
                        // Wait for the wait time
                        Thread.Sleep(WaitTime);
                        // Clear the console
                        Console.Clear();
                        // Go back to the wipe menu
                        WipeMenu(MenuPart.Question);
                    }
                }
            }
            // if Method is not enabled, return to previous Screen
            if (Enabled == false)
            {
                WipeMenu(MenuPart.Question);
            }
        }
        /// <summary>
        /// Rebuilds the start bat files by deleting them and letting ARSLMain.StartExampleCheck
        /// write them again.
        /// </summary>
        public static void Batch_Creator_Module(bool Enabled = true)
        {
            // inner methods

            void RedoMainBat()
            {
                // The file is removed first so that StartExampleCheck finds it missing and creates
                // a fresh copy.
                if (File.Exists(MainBatLoc))
                {
                    DeleteFile(MainBatLoc);
                }
                // StartExampleCheck is also called when the file was already missing, so a lost
                // bat gets rebuilt as well.
                ARSLMain.StartExampleCheck();
            }

            void RedoNextBat()
            {
                if (File.Exists(NextBatLoc))
                {
                    DeleteFile(NextBatLoc);
                }
                ARSLMain.StartExampleCheck();
            }

            // Both files are removed before one shared StartExampleCheck call writes them again.
            void RedoBoth()
            {
                if (File.Exists(MainBatLoc))
                {
                    DeleteFile(MainBatLoc);
                }
                if (File.Exists(NextBatLoc))
                {
                    DeleteFile(NextBatLoc);
                }
                ARSLMain.StartExampleCheck();
            }

            // The menu of this module
            void Batchmenu(MenuPart part)
            {
                // what to do on question part
                if (part == MenuPart.Question)
                {
                    // Write out the question and its responses
                    Console.Clear();
                    Writeline(newline_x5, "1) Main Bat File", "");
                    Writeline(newline, "2) Next-Map Bat File", "");
                    Writeline(newline, "3) Both Bat Files", "");
                    Writeline(newline_x5, "What Bat File Do You Want To Re-do?", "");
                    // Q and Escape go to the main menu, even though the text names the server
                    // startup.
                    Writeline(newline, "Press Q or ESC To Close And Go Back To The Server Startup", newline_x5);

                    // Go to the Getkey part of this method, so userinput can be requested
                    Batchmenu(MenuPart.Getkey);
                }
                // what to do after a question has been asked
                if (part == MenuPart.Getkey)
                {
                    // Create boolean hit and the start time of the wait
                    bool hit = false;
                    // Timed key wait, limited by menutime seconds.
                    DateTime startTime = DateTime.Now;

                    // While the menu time has NOT been hits start the loop
                    while ((DateTime.Now - startTime).TotalSeconds < menutime)
                    {
                        // If a key is available
                        if (Console.KeyAvailable)
                        {
                            // Set bool true
                            hit = true;
                            // Break the loop
                            break;
                        }
                    }
                    // If User Input is 1, 2 or 3 start the corresponding method
                    // Else back to the menu
                    if (hit == true)
                    {
                        // read the input
                        ConsoleKey response = Console.ReadKey(true).Key;
                        // Clear the console
                        Console.Clear();
                        // The console is cleared before the switch, so each rebuild starts on an
                        // empty screen.
                        switch(response)
                        {
                            // When input is '1'
                            case ConsoleKey.D1:
                            case ConsoleKey.NumPad1:
                                RedoMainBat();
                                break;
                            // When input is '2'
                            case ConsoleKey.D2:
                            case ConsoleKey.NumPad2:
                                // redo next map bat
                                RedoNextBat();
                                break;
                            // When input is '3'
                            case ConsoleKey.D3:
                            case ConsoleKey.NumPad3:
                                // redo both bat files
                                RedoBoth();
                                break;
                            // When input is 'Q/ESC'
                            case ConsoleKey.Escape:
                            case ConsoleKey.Q:
                                Console_Menu(MenuPart.Question);
                                break;
                            // go back to the top of Batchmenu on any other key
                            default:
                                // An unknown key redraws the bat question instead of only waiting
                                // again.
                                Batchmenu(MenuPart.Question);
                                break;
                        }
                    }
                    // else if hit is still false
                    else if (hit == false)
                    {
                        // Clear the console
                        Console.Clear();
                        // Write to the screen that there was no input by user
                        Writeline(newline_x5, No_Input, newline_x5);
                        // Wait for the wait time
                        Thread.Sleep(WaitTime);
                        // Clear the console
                        Console.Clear();
                        // Go back to the main menu
                        Console_Menu(MenuPart.Question);
                    }
                }
            }

            if (Enabled == false)
            {
                // Disabled: report it; the line at the end then returns to the main menu.
                ProcessDisabled(!Enabled, "Batch_Creator");
            }
            else
            {
                // Call the batch menu
                Batchmenu(MenuPart.Question);
            }

            // Only a disabled call returns from here; an enabled call has already moved on through
            // Batchmenu.
            if (Enabled == false) Console_Menu(MenuPart.Question);
        }
        /// <summary>
        /// Asks whether to set the date of the next automated map switch and stores it in the
        /// server config.
        /// </summary>
        public static void Timed_MapSwitch_Module(bool Enabled = true)
        {
            void SetNextMapDate()
            {
                Writeline(newline_x5, "The Following Text Will Show You How Date And Time Is Displayed In Your Region.", "");
                Writeline(newline, "Your Current Date And Time Notation Is:", "");
                // DateTime.Now is printed in the current culture, so the operator can copy the
                // local date and time format.
                Writeline(newline_x2, $"{DateTime.Now}", "");
                Writeline(newline_x3, "What Date Would You Like To Set Next Map Execution To?", "");
                Writeline(newline, "Make sure you type it like the format above, or it will not work.", newline_x5);
                // get input, type above date and time
                string nextmapdate = Console.ReadLine();
                // set nextdate in config, in place of the date stored there
                Settings.Change_ConfigSetting(Serverconfig,
                        "        NextMapDate: " + '\"' + Settings.Server_CONFIG_Reader("NextMapDate") + '\"',
                        "        NextMapDate: " + '\"' + nextmapdate + '\"');
                // Short pause before NextMapDate is shown.
                Thread.Sleep(250);
                Console.Clear();
                // final text
                Writeline(newline_x5, "Next Map Execution Date Set To:", "");
                ServerCfg_Reload(nameof(Btstrap.NextMapDate));
                Writeline(newline_x2, NextMapDate, newline_x5);
                // wait time unified
                Thread.Sleep(WaitTime);
                // clear and call WipeMenuModule
                Console.Clear();
                WipeMenu(MenuPart.Question);
            }
            // closes if Enabled is not true.
            if (Enabled == false)
            {
                // Disabled: report it; the line at the end returns to the wipe menu.
                ProcessDisabled(!Enabled, "Timed_MapSwitch_Module", false);
            }
            else
            {
                // Clear the below lines and write question
                Console.Clear();
                Writeline(newline_x5, "Do You Want To Set The Next Execution Date For The Automated Map Switch?", "");
                Writeline(newline, "( Y / N )", newline_x5);
                // Y/N question with method
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, menutime))
                {
                    while (true)
                    {
                        Console.Clear();
                        SetNextMapDate();
                    }
                }
                else
                {
                    WipeMenu(MenuPart.Question);
                }
            }

            // return user to previous screen
            if (Enabled == false) WipeMenu(MenuPart.Question);
        }
        /// <summary>
        /// Rewrites the SteamCMD update bat for the current branch, either as a one-off validating
        /// update or as a normal update.
        /// </summary>
        public static void ServerValidation()
        {
            // ServerBranch is reloaded from the config first, so the bat matches the branch saved
            // on disk.
            ServerCfg_Reload("ServerBranch");
            // Define the validating Bat strings
            string VanillaString =
            " @echo off" + "\r\n" +
            @"    " + "cd /d %~dp0" + "\r\n" +
            @"    " + '\"' + SteamCmd_Exe + '\"' + " +force_install_dir " + '\"' + @"%cd%" + '\"' + " +login anonymous +app_update 258550 -validate +quit" + "\r\n" +
            @"    " + "cd /d " + MAIN_APP_DIR + "\r\n" +
            @"    exit /b" + "\r\n";

            string StagingString =
            " @echo off" + "\r\n" +
            @"    " + "cd /d %~dp0" + "\r\n" +
            @"    " + '\"' + SteamCmd_Exe + '\"' + " +force_install_dir " + '\"' + @"%cd%" + '\"' + " +login anonymous +app_update 258550 -beta staging -validate +quit" + "\r\n" +
            @"    " + "cd /d " + MAIN_APP_DIR + "\r\n" +
            @"    exit /b" + "\r\n";

            string aux01String =
            " @echo off" + "\r\n" +
            @"    " + "cd /d %~dp0" + "\r\n" +
            @"    " + '\"' + SteamCmd_Exe + '\"' + " +force_install_dir " + '\"' + @"%cd%" + '\"' + " +login anonymous +app_update 258550 -beta aux01 -validate +quit" + "\r\n" +
            @"    " + "cd /d " + MAIN_APP_DIR + "\r\n" +
            @"    exit /b" + "\r\n";

            // Set by setVanilla; this run validates the files against the branch once, then writes
            // the normal bat again.
            if (validate_serverupdate_removeOxide == true)
            {
                // if the server is with staging branch, bat = staging
                if (ServerBranch.Equals("Stagingbranch"))
                {
                    Write_ToFile(RustServerUpdate_Bat, StagingString, true);
                }
                // if the server is with aux01 branch, bat = aux01
                else if (ServerBranch.Equals("Staging_aux01"))
                {
                    Write_ToFile(RustServerUpdate_Bat, aux01String, true);
                }
                // otherwise the server is on the main branch, bat = main
                else
                {
                    Write_ToFile(RustServerUpdate_Bat, VanillaString, true);
                }
                // wait for start steamcmd: the bat is written again right after
                SteamHandler.Redirect(ProcessWindowStyle.Normal, RustServerUpdate_Bat, "", true);
                // reselt remove oxide global
                validate_serverupdate_removeOxide = false;
                // write the normal update bat again
                ServerValidation();
                // feedback on validation circle and variable reset
                SteamHandler.StartFeedback(false, true);
            }
            else
            {
                // Define Main Branch Bat string
                string MainString =
                " @echo off" + "\r\n" +
                @"    " + "cd /d %~dp0" + "\r\n" +
                @"    " + '\"' + SteamCmd_Exe + '\"' + " +force_install_dir " + '\"' + @"%cd%" + '\"' + " +login anonymous +app_update 258550 +quit" + "\r\n" +
                @"    " + "cd /d " + MAIN_APP_DIR + "\r\n" +
                @"    exit /b" + "\r\n";

                // Define Staging Branch Bat string
                string StagingString2 =
                " @echo off" + "\r\n" +
                @"    " + "cd /d %~dp0" + "\r\n" +
                @"    " + '\"' + SteamCmd_Exe + '\"' + " +force_install_dir " + '\"' + @"%cd%" + '\"' + " +login anonymous +app_update 258550 -beta staging +quit" + "\r\n" +
                @"    " + "cd /d " + MAIN_APP_DIR + "\r\n" +
                @"    exit /b" + "\r\n";

                // Define Aux01 Branch Bat string
                string aux01String2 =
                " @echo off" + "\r\n" +
                @"    " + "cd /d %~dp0" + "\r\n" +
                @"    " + '\"' + SteamCmd_Exe + '\"' + " +force_install_dir " + '\"' + @"%cd%" + '\"' + " +login anonymous +app_update 258550 -beta aux01 +quit" + "\r\n" +
                @"    " + "cd /d " + MAIN_APP_DIR + "\r\n" +
                @"    exit /b" + "\r\n";

                // if the server is with staging branch, bat = staging
                if (ServerBranch.Equals("Stagingbranch"))
                {
                    Write_ToFile(RustServerUpdate_Bat, StagingString2, true);
                }
                // if the server is with aux01 branch, bat = aux01
                else if (ServerBranch.Equals("Staging_aux01"))
                {
                    Write_ToFile(RustServerUpdate_Bat, aux01String2, true);
                }
                // otherwise the server is on the main branch, bat = main
                else
                {
                    Write_ToFile(RustServerUpdate_Bat, MainString, true);
                }
            }
        }

        /// <summary>
        /// Switches the server between plain and modded by rewriting the Oxide line in the server
        /// config.
        /// </summary>
        private static void VanillaSwitch_Module(MenuPart part)
        {
            // inner method execution
            void setOxide()
            {
                // if oxide is false, execute
                if (Oxide_True == false)
                {
                    // clear screen and push infoline to user
                    Console.Clear();
                    // Only a plain server is changed; a server that is already modded goes back to
                    // the menu untouched.
                    Writeline(newline, "Server Will Be Set To Modded!", newline_x5);
                    // Change oxide information
                    Settings.Change_ConfigSetting(Serverconfig, @"        Oxide: false", "        Oxide: true");
                    // reload server Oxide bool
                    ServerCfg_Reload("Oxide");
                    // wait for display
                    Thread.Sleep(WaitTime);
                    // go back to main menu
                    Console_Menu(MenuPart.Question);
                }
                else
                {
                    // go back to main menu
                    Console_Menu(MenuPart.Question);
                }
            }

            // inner method execution
            void setVanilla()
            {
                // if oxide is true, execute
                if (Oxide_True == true)
                {
                    // clear screen and push infoline to user
                    Console.Clear();
                    // Going to plain changes the config and then validates the server files
                    // against Steam.
                    Writeline(newline, "Server Will Be Set To Vanilla!", newline_x5);
                    // Change oxide information
                    Settings.Change_ConfigSetting(Serverconfig, @"        Oxide: true", "        Oxide: false");
                    // reload server Oxide bool
                    ServerCfg_Reload("Oxide");
                    // wait for display
                    Thread.Sleep(WaitTime);
                    // revalidate server with staging?
                    validate_serverupdate_removeOxide = true;
                    // execute server validation changes
                    ServerValidation();
                    // go back to main menu
                    Console_Menu(MenuPart.Question);
                }
            }

            // return to previous screen if not enabled
            if (Program.VanillaSwitch == false)
            {
                // The name passed here is "Client_Wipe_Module", so that is the name the disabled
                // message reports.
                ProcessDisabled(!Program.VanillaSwitch, "Client_Wipe_Module", false);
            }
            else
            {
                // if the write part is a question
                if (part == MenuPart.Question)
                {
                    // write to the console
                    Console.Clear();
                    Writeline(newline_x5, "1) Vanilla", "");
                    Writeline(newline, "2) Modded", "");
                    Writeline(newline_x3, "Do You Want Your Server Modded or Vanilla?", "");
                    // Only Q is named, but Escape is handled the same way below.
                    Writeline(newline, "Press Q To Close And Go Back To The Main Menu", newline_x5);
                    // request key input
                    VanillaSwitch_Module(MenuPart.Getkey);
                }

                // if the write part is getkey
                if (part == MenuPart.Getkey)
                {
                    // Create boolean hit
                    bool hit = false;
                    // Timed key wait, limited by menutime seconds.
                    DateTime startTime = DateTime.Now;

                    // While the menu menu time has NOT been hits start the loop
                    while ((DateTime.Now - startTime).TotalSeconds < menutime)
                    {
                        // If a key is available
                        if (Console.KeyAvailable)
                        {
                            // Set bool true
                            hit = true;
                            // Break the loop
                            break;
                        }
                    }
                    // if hit == true
                    if (hit == true)
                    {
                        // read the input
                        ConsoleKey response = Console.ReadKey(true).Key;
                        // Clear the console
                        Console.Clear();
                        switch(response)
                        {
                            // when D1 or Num1 is input execute the inner setVanilla method
                            case ConsoleKey.D1:
                            case ConsoleKey.NumPad1:
                                // setVanilla does nothing and does not navigate when the server is
                                // already plain, so this case then falls out of the switch.
                                setVanilla();
                                break;

                            // when D2 or NumPad2 is input execute the inner setOxide method
                            case ConsoleKey.D2:
                            case ConsoleKey.NumPad2:
                                setOxide();
                                break;

                            // when Esc or Q key is input, return to  Main Menu
                            case ConsoleKey.Escape:
                            case ConsoleKey.Q:
                                Console_Menu(MenuPart.Question);
                                break;

                            // if none of the above, go back up in the switch part of the method
                            default:
                                // An unknown key restarts only the key wait.
                                VanillaSwitch_Module(MenuPart.Getkey);
                                break;
                        }
                    }
                    // else if hit is still false
                    else if (hit == false)
                    {
                        // Clear the console
                        Console.Clear();
                        // Write to the screen that there was no input by user
                        Writeline(newline_x5, No_Input, newline_x5);
                        // Wait for the wait time
                        Thread.Sleep(WaitTime);
                        // Clear the console
                        Console.Clear();
                        // Go back to the main menu
                        Console_Menu(MenuPart.Question);
                    }
                }
            }
            // return to previous Screen
            if (Program.VanillaSwitch == false) Console_Menu(MenuPart.Question);
        }
        /// <summary>
        /// Backs up start bats and server data, removes the server install, then restarts the
        /// launcher from appstart to install it again.
        /// </summary>
        public static void Server_ReInstall_Module(bool Enabled = true)
        {

            void ReInstallSafeSwitch()
            {
                // Nothing is removed unless RustDedicated.exe is found in SERVERDIR.
                if (!File.Exists(SERVERDIR + "RustDedicated.exe"))
                {
                    Console.Clear();
                    Writeline(newline_x5, "This Is The Remove SafeSwitch, Something Is Wrong.", "");
                    Writeline(newline, "I Can Not Find The Following File And Am Programmed To Do Nothing Now:", "");
                    Writeline(newline_x2, SERVERDIR + "RustDedicated.exe", newline_x5);
                    Thread.Sleep(WaitTime);
                    Console.Clear();
                    Writeline(newline_x5, "Returning To The Menu.", "");
                    Thread.Sleep(WaitTime);
                    Console.Clear();
                    WipeMenu(MenuPart.Question);
                }
                else
                {
                    // The backup runs first and then calls the cleanup steps, so the order is
                    // move, wipe, clean, delete.
                    CreateBackupDir();
                }
            }

            // function executions 
            void CreateBackupDir()
            {
                try
                {
                    // Create new directories
                    Writeline(newline_x5, "Moving Old Data To Backup Location.", "");
                    // Each bat is moved only if it exists; Batchfile_Destin is created when
                    // missing, before the first move.
                    if (File.Exists(MainBatLoc))
                    {

                        if (!Directory.Exists(Batchfile_Destin))
                        {
                            Directory.CreateDirectory(Batchfile_Destin);
                        }
                        // File.Move throws when the target already exists, so an earlier backup in
                        // the same folder sends control to the catch below.
                        File.Move(MainBatLoc, Batchfile_Destin + @"Start_Rust_Server(Main).bat");
                        Thread.Sleep(333);
                    }
                    if (File.Exists(NextBatLoc))
                    {

                        if (!Directory.Exists(Batchfile_Destin))
                        {
                            Directory.CreateDirectory(Batchfile_Destin);
                        }
                        File.Move(NextBatLoc, Batchfile_Destin + @"Start_Rust_Server(Backup).bat");
                        Thread.Sleep(333);
                    }

                    // MenuCall false stops the full wipe from opening the wipe menu, so the
                    // reinstall can go on.
                    Server_Wipe_Module(ServerWipe.FullServerWipe, false);
                    Writeline(newline_x5, "Backup Complete!", newline_x5);
                    Console.Clear();
                    // Cleanup comes only after the backup, so player data and maps have already
                    // been moved out of SERVERDIR.
                    CleanDirectories();
                }
                catch (Exception e)
                {
                    // Any failure ends the program after a key press, so a half-finished reinstall
                    // is not carried on.
                    Console.WriteLine("The process failed: {0}", e.Message);
                    Console.ReadKey();
                    ExitApplication(true);
                }
            }
            void CleanDirectories()
            {
                try
                {
                    // The server config is unhidden before the folders are cleaned.
                    HideFile(Serverconfig, "unhide");
                    // Clear CHECKFILES
                    // Progress bar and Text
                    Writeline(newline_x5, "Removing " + currentserver, "");
                    // Clean_Dir_Module is given the "*" pattern for each folder, with false as its
                    // last argument.
                    Clean_Dir_Module(CHECKFILES_DIR, "*", false);
                    Thread.Sleep(333);
                    Console.Write('.');

                    // clear TEMP_DIR
                    Clean_Dir_Module(TEMP_DIR, "*", false);
                    Thread.Sleep(333);
                    Console.Write('.');

                    // clear ServerDIR
                    Clean_Dir_Module(SERVERDIR, "*", false);
                    Console.Clear();

                    // Cleanup BatchFiles && RustDedicated && RustDedicated_Data
                    DeleteDirectories();
                }
                catch (Exception e)
                {
                    Console.WriteLine("The process failed: {0}", e.Message);
                    Console.ReadKey();
                    ExitApplication(true);
                }
            }

            void DeleteDirectories()
            {
                try
                {
                    Console.Clear();
                    // Delete Bundles
                    Writeline(newline_x5, "Removing " + currentserver, "");
                    // Directory.Delete with recursive true throws if the folder is missing, which
                    // goes to the catch and exits the program.
                    Directory.Delete(SERVERDIR + @"Bundles", true);
                    Thread.Sleep(333);
                    Console.Write('.');

                    // Delete cfg
                    Directory.Delete(SERVERDIR + @"cfg", true);
                    Thread.Sleep(333);
                    Console.Write('.');

                    // Delete MonoBleedingEdge
                    Directory.Delete(SERVERDIR + @"MonoBleedingEdge", true);
                    Thread.Sleep(333);
                    Console.Write('.');
                    Console.Clear();
                    Thread.Sleep(333);

                    // Delete RustDedicated_Data
                    Writeline(newline_x5, "Removing " + currentserver, "");
                    Directory.Delete(SERVERDIR + @"RustDedicated_Data", true);
                    Thread.Sleep(333);
                    Console.Write('.');

                    // The install root itself is removed only if it still exists.
                    if (Directory.Exists(SERVERDIR))
                    {
                        Directory.Delete(SERVERDIR, true);
                        Thread.Sleep(333);
                        Console.Write('.');
                        Thread.Sleep(333);
                        Console.Write('.');
                    }

                    // End Text
                    Console.Clear();
                    Writeline(newline_x5, "Server Cleanup Completed!", newline_x5);
                    Thread.Sleep(WaitTime);
                    Console.Clear();
                    // Restarting from Launcher.appstart, after the folders and config are made
                    // again, makes the launcher run its install steps for the removed server again.
                    CheckDirectories();
                    ARSLMain.ARSL_Launcher(Launcher.appstart);

                }
                catch (Exception e)
                {
                    // Failure text is shown and the program exits after a key press.
                    Writeline(newline_x5, @"The process failed: " + e.Message, newline_x5);
                    Console.ReadKey();
                    ExitApplication(true);
                }
            }

            // closes if Enabled is not true.
            if (Enabled == false)
            {
                // Disabled: report it; the line at the end returns to the wipe menu.
                ProcessDisabled(!Enabled, "ReInstall_Server_Module");
            }
            else
            {
                // Clear the below lines and write question
                Console.Clear();
                Writeline(newline_x5, "This Will Remove " + currentserver + " Completely And Re-Install It After!", "");
                Writeline(newline_x2, "Are You Sure You Want To Do This?", "");
                Writeline(newline, "( Y / N )", newline_x5);

                // Ask response, on yes show what will happen and start the re-install
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, menutime))
                {
                    while (true)
                    {
                        // Re-install request, information about all subdirs
                        Console.Clear();
                        // The notice is shown four times with WaitTime pauses, which gives the
                        // operator time to close the program before anything is moved.
                        Writeline(newline_x5, "I Will Remove " + currentserver + " Completely And Re-Install It After!", "");
                        Thread.Sleep(333);
                        Writeline(newline_x2, "Both Batch Files Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Thread.Sleep(333);
                        Writeline(newline_x2, "The Oxide Directory Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Thread.Sleep(333);
                        Writeline(newline_x2, "Your Servers Map + Playerdata Will Be Moved To: .\\RustServers\\OldServerData\\", newline_x5);
                        Thread.Sleep(WaitTime);
                        // Re-install request, information about all subdirs
                        Console.Clear();
                        Thread.Sleep(WaitTime);
                        Writeline(newline_x5, "I Will Remove " + currentserver + " Completely And Re-Install It After!", "");
                        Writeline(newline_x2, "Both Batch Files Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Writeline(newline, "The Oxide Directory Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Writeline(newline, "Your Servers Map + Playerdata Will Be Moved To: .\\RustServers\\OldServerData\\", newline_x5);
                        Thread.Sleep(WaitTime);
                        // Re-install request, information about all subdirs
                        Console.Clear();
                        Thread.Sleep(WaitTime);
                        Writeline(newline_x5, "I Will Remove " + currentserver + " Completely And Re-Install It After!", "");
                        Writeline(newline_x2, "Both Batch Files Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Writeline(newline, "The Oxide Directory Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Writeline(newline, "Your Servers Map + Playerdata Will Be Moved To: .\\RustServers\\OldServerData\\", newline_x5);
                        Thread.Sleep(WaitTime);
                        // Re-install request, information about all subdirs
                        Console.Clear();
                        Thread.Sleep(WaitTime);
                        Writeline(newline_x5, "I Will Remove " + currentserver + " Completely And Re-Install It After!", "");
                        Writeline(newline_x2, "Both Batch Files Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Writeline(newline, "The Oxide Directory Will Be Moved To: .\\RustServers\\OldServerData\\", "");
                        Writeline(newline, "Your Servers Map + Playerdata Will Be Moved To: .\\RustServers\\OldServerData\\", newline_x5);
                        Thread.Sleep(WaitTime);
                        Console.Clear();
                        // The safety check for RustDedicated.exe runs only after all the notices.
                        ReInstallSafeSwitch();
                    }
                }
                else
                {
                    // "No" or a timeout returns to the wipe menu with nothing changed.
                    WipeMenu(MenuPart.Question);
                }
            }
            // when disabled, go back to the wipe menu
            if (Enabled == false) WipeMenu(MenuPart.Question);
        }
        /// <summary>
        /// Searches for the save location of you client.map, asks for input to wipe startup wipe
        /// </summary>
        public static void Client_Wipe_Module(bool MenuCall = true, bool Enabled = true, bool CloseOnExit = true)
        {
            void InputModule()
            {
                Console.Clear();
                Writeline(newline_x5, "Where did you install your Rust Client?", "");
                Writeline(newline, @"Type In Everything In Front Of:   \steamapps\common\Rust\maps\", newline_x5);
                // The typed text is the folder in front of \steamapps\common\Rust, without a
                // trailing backslash.
                string input = Console.ReadLine();
                // if locations mismatch, retry the same method
                if (!File.Exists(input + @"\steamapps\common\Rust\RustClient.exe"))
                {
                    Console.Clear();
                    Writeline(newline_x5, "I Can Not Find Your Rust Client.", "");
                    Writeline(newline, "Make Sure You Put in The Correct Drive Letter!", "");
                    Thread.Sleep(WaitTime);
                    Writeline(newline_x2, @"Installed In Sub-Folders? Make Sure You put", "");
                    Writeline(newline, @"In These Too, ex: ...\...\steamapps\common\Rust\", newline_x5);
                    Thread.Sleep(WaitTime);
                    // A wrong path asks again by recursion, with no limit on the number of tries.
                    InputModule();
                }
                // if locations match, proceed
                else
                {
                    Console.Clear();
                    // some nice output
                    Writeline(newline_x5, "Client Install Location Set To: " + (input + @"\steamapps\common\Rust\"), newline_x5);
                    // Store the path for next wipes
                    Settings.Change_ConfigSetting(Serverconfig,
                                                    "        ClientInstallLoc: " + "\"\"",
                                                    @"        ClientInstallLoc: " + '\"' + input + '\\' + "steamapps\\common\\Rust\\" + '\"');
                    // proceed to the wipe part of the method with its feedback
                    WipeClient();
                }
            }

            void WipeClient()
            {
                // if rustclient.exe is found, proceed with wipe
                string clientlocation = clientinstall_loc();
                if (File.Exists(clientlocation + @"RustClient.exe"))
                {
                    try
                    {
                        // create archive directory
                        Directory.CreateDirectory(Client_Map_Destin);

                        // move the client maps to the archive
                        DirectoryInfo ClientMap_Di = new DirectoryInfo(clientlocation + @"maps\");
                        foreach (FileInfo file in ClientMap_Di.GetFiles())
                        {
                            // The match is a substring test, so any name that contains ".map" is
                            // moved.
                            if (file.Name.Contains(".map"))
                            {
                                // File.Move throws if a file of the same name is already in the
                                // archive, which sends control to the catch and exits.
                                File.Move(file.FullName, Client_Map_Destin + file.Name);
                            }
                        }
                    }
                    catch (Exception oof)
                    {
                        Console.Write($"{oof}");
                        Console.ReadKey();
                        ExitApplication(true);
                    }
                    // return feedback
                    Console.Clear();
                    Writeline(newline_x5, "Client Maps Successfully Backed Up + Removed!", newline_x5);
                    Thread.Sleep(WaitTime);

                    // check if menu is true, so the return call is different here
                    if (MenuCall == true)
                    {
                        // after the wipe, execute this method
                        WipeMenu(MenuPart.Question);
                    }
                    else
                    {
                        // if not through menu, proceed to the server wipe
                        Server_Wipe_Module(ServerWipe.ServerMapSaveWipe, false);
                    }
                }
                // if rustclient.exe is not found, tell the user and do nothing
                else
                {
                    Console.Clear();
                    Writeline(newline_x5, "Something Is Wrong, I Wont Wipe Client Maps.", newline_x5);
                    Thread.Sleep(WaitTime);
                    // check if menu is true, so the return call is different here
                    if (MenuCall == true)
                    {
                        // after the wipe, execute this method
                        WipeMenu(MenuPart.Question);
                    }
                    else
                    {
                        // if not through menu, proceed to the server wipe
                        Server_Wipe_Module(ServerWipe.ServerMapSaveWipe, false);
                    }
                }
            }
            // if disabled
            if (Enabled == false)
            {
                ProcessDisabled(!Enabled, "Client_Wipe_Module", false);
            }
            // if install loc is not set, ask for location
            else if (clientinstall_loc().Equals(""))
            {
                InputModule();
            }
            // if client install location is already set
            else
            {
                // proceed to the wipe part of the method with its feedback
                WipeClient();
            }
            // when disabled, return to menuscreen
            if (Enabled == false) WipeMenu(MenuPart.Question);
        }

        /// <summary>
        /// Moves player data, maps and saves, or Oxide folders into backup folders; MenuCall
        /// decides where control goes afterwards.
        /// </summary>
        public static void Server_Wipe_Module(ServerWipe Type, bool MenuCall = true, bool Enabled = true)
        {
            // Check if Method is even enabled,// function executions
            if (Enabled == false)
            {
                ProcessDisabled(!Enabled, "Server_Wipe_Module", false);
            }
            else
            {
                // if this is Playerdata
                if (Type == ServerWipe.PlayerDataWipe)
                {
                    // check if server installation Serverdir directory excists
                    if (!File.Exists(SERVERDIR + "RustDedicated.exe"))
                    {
                        Console.Clear();
                        Writeline(newline_x5, "Something went wrong, Please contact the developer.", "");
                        Writeline(newline, "You can find a link to our Discord in the menu.", newline_x5);
                        Thread.Sleep(WaitTime);
                        Server_Wipe_Menu(MenuPart.Question);
                        return;
                    }
                    // clear below lines and write info
                    Console.Clear();
                    Writeline(newline_x5, "Removing Player Data!", newline_x5);
                    Thread.Sleep(WaitTime);

                    // Wiping Playerdata
                    Directory.CreateDirectory(PlayerData_Destin);

                    DirectoryInfo Data_Di = new DirectoryInfo(PlayerData_Source);
                    foreach (FileInfo file in Data_Di.GetFiles())
                    {
                        // Substring match: any file name containing ".db" is moved as player data.
                        if (file.Name.Contains(".db"))
                        {
                            // A file of the same name already in the backup folder makes File.Move
                            // throw.
                            File.Move(file.FullName, PlayerData_Destin + file.Name);
                        }
                    }
                    Thread.Sleep(WaitTime);
                    // check if method is called through menu or not
                    // if so, go back to wipemenu
                    if (MenuCall == true)
                    {
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                }

                // if this is servermap save wipe
                if (Type == ServerWipe.ServerMapSaveWipe)
                {
                    // check if server installation Serverdir directory excists
                    if (!File.Exists(SERVERDIR + "RustDedicated.exe"))
                    {
                        Console.Clear();
                        Writeline(newline_x5, "Something went wrong, Please contact the developer.", "");
                        Writeline(newline, "You can find a link to our Discord in the menu.", newline_x5);
                        Thread.Sleep(WaitTime);
                        Server_Wipe_Menu(MenuPart.Question);
                        return;
                    }
                    // clear below lines and write info
                    Console.Clear();
                    Writeline(newline_x5, "Removing Server Maps + Saves!", newline_x5);
                    Thread.Sleep(WaitTime);

                    // Wiping server maps
                    Directory.CreateDirectory(ServerMap_Destin);

                    DirectoryInfo Data_Di = new DirectoryInfo(ServerMap_Source);
                    foreach (FileInfo file in Data_Di.GetFiles())
                    {
                        // Maps and saves go to the same backup folder, matched by ".map" or ".sav"
                        // anywhere in the name.
                        if (file.Name.Contains(".map"))
                        {
                            File.Move(file.FullName, ServerMap_Destin + file.Name);
                        }
                        else if (file.Name.Contains(".sav"))
                        {
                            File.Move(file.FullName, ServerMap_Destin + file.Name);
                        }
                    }

                    Thread.Sleep(WaitTime);

                    // check if method is called through menu or not
                    // if so, go back to wipemenu
                    if (MenuCall == true)
                    {
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                    else
                    {
                        // if this method is called through the Startupwipe Method, return to startup
                        // Automated Mapwipe
                        ARSLMain.Install_Date_Check();
                    }
                }

                // if this is oxide folder wipe
                if (Type == ServerWipe.OxideDirectoryWipe)
                {
                    // check if server installation Serverdir directory excists
                    if (!File.Exists(SERVERDIR + "RustDedicated.exe"))
                    {
                        Console.Clear();
                        Writeline(newline_x5, "Something went wrong, Please contact the developer.", "");
                        Writeline(newline, "You can find a link to our Discord in the menu.", newline_x5);
                        Thread.Sleep(WaitTime);
                        Server_Wipe_Menu(MenuPart.Question);
                        return;
                    }
                    // Write info and clear console
                    Console.Clear();
                    // if Oxide directory excists
                    if (Directory.Exists(Oxide_Source))
                    {
                        try
                        {
                            // Write info and clear, move each folder
                            Writeline(newline_x5, "Removing Oxide Directory!", newline_x5);
                            Thread.Sleep(WaitTime);

                            // Wiping Oxide
                            string[] Oxide_di = Directory.GetDirectories(Oxide_Source);
                            Directory.CreateDirectory(Oxide_Destin);

                            // Move all Directories out to backup location
                            foreach (string dir in Oxide_di)
                            {
                                // Only the last folder name is matched, so a word elsewhere in the
                                // install path moves nothing.
                                if (dir.EndsWith("config"))
                                {
                                    Directory.Move(dir, Oxide_Destin + @"\config");
                                }
                                if (dir.EndsWith("data"))
                                {
                                    Directory.Move(dir, Oxide_Destin + @"\data");
                                }
                                if (dir.EndsWith("lang"))
                                {
                                    Directory.Move(dir, Oxide_Destin + @"\lang");
                                }
                                if (dir.EndsWith("logs"))
                                {
                                    Directory.Move(dir, Oxide_Destin + @"\logs");
                                }
                                if (dir.EndsWith("plugins"))
                                {
                                    Directory.Move(dir, Oxide_Destin + @"\plugins");
                                }
                            }
                        }
                        // catch all errors and show them
                        catch (Exception oof_2)
                        {
                            // Errors here are shown with both paths and the method goes on after a
                            // key press instead of exiting.
                            Console.Write($"{oof_2}");
                            Console.WriteLine(Oxide_Source);
                            Console.WriteLine(Oxide_Destin);
                            Console.ReadKey();
                        }
                    }
                    Thread.Sleep(WaitTime);

                    // check if method is called through menu or not
                    // if so, go back to wipemenu
                    if (MenuCall == true)
                    {
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                }
                // if this is the fullserverwipe
                if (Type == ServerWipe.FullServerWipe)
                {

                    // check if server installation Serverdir directory excists
                    if (!File.Exists(SERVERDIR + "RustDedicated.exe"))
                    {
                        Console.Clear();
                        Writeline(newline_x5, "Something went wrong, Please contact the developer.", "");
                        Writeline(newline, "You can find a link to our Discord in the menu.", newline_x5);
                        Thread.Sleep(WaitTime);
                        Server_Wipe_Menu(MenuPart.Question);
                        return;
                    }
                    //--------------------------------------------------------------------------------------------------------Playerdata
                    // if playerdata dir excists proceed to wipe
                    if (Directory.Exists(PlayerData_Source))
                    {
                        // write info and clear below
                        Console.Clear();
                        Writeline(newline_x5, "Removing Player Data!", newline_x5);
                        Thread.Sleep(WaitTime);

                        // Wiping Playerdata
                        Directory.CreateDirectory(PlayerData_Destin);

                        // move all *.db to archive folder
                        DirectoryInfo Data_Di = new DirectoryInfo(PlayerData_Source);
                        foreach (FileInfo file in Data_Di.GetFiles())
                        {
                            if (file.Name.Contains(".db"))
                            {
                                File.Move(file.FullName, PlayerData_Destin + file.Name);
                            }
                        }
                        Thread.Sleep(WaitTime);
                        Console.Clear();
                    }

                    //--------------------------------------------------------------------------------------------------------ServerMaps

                    // if servermaps dir excists proceed to wipe
                    if (Directory.Exists(ServerMap_Source))
                    {
                        // write info
                        Writeline(newline_x5, "Removing Server Maps + Saves!", newline_x5);
                        Thread.Sleep(WaitTime);

                        // Wiping servermaps
                        Directory.CreateDirectory(ServerMap_Destin);

                        // move all *.map *.sav to archive folder
                        DirectoryInfo ServerMap_Di = new DirectoryInfo(ServerMap_Source);
                        foreach (FileInfo file in ServerMap_Di.GetFiles())
                        {
                            if (file.Name.Contains(".map"))
                            {
                                File.Move(file.FullName, ServerMap_Destin + file.Name);
                            }
                            else if (file.Name.Contains(".sav"))
                            {
                                File.Move(file.FullName, ServerMap_Destin + file.Name);
                            }
                        }
                        Thread.Sleep(WaitTime);
                        Console.Clear();
                    }

                    //--------------------------------------------------------------------------------------------------------Oxide

                    // check if method is called through menu or not
                    // if so, go back to wipemenu: the menu's full wipe leaves Oxide alone
                    if (MenuCall == true)
                    {
                        Server_Wipe_Menu(MenuPart.Question);
                        return;
                    }

                    // The Oxide step runs after the maps step, for a call from outside the menu;
                    // nothing moves when Oxide_Source is missing.
                    if (Directory.Exists(Oxide_Source))
                    {
                        // Wiping Oxide
                        string[] Oxide_di = Directory.GetDirectories(Oxide_Source);
                        Directory.CreateDirectory(Oxide_Destin);

                        // Move all Directories out to backup location
                        foreach (string dir in Oxide_di)
                        {
                            if (dir.EndsWith("config"))
                            {
                                Directory.Move(dir, Oxide_Destin + @"\config");
                            }
                            if (dir.EndsWith("data"))
                            {
                                Directory.Move(dir, Oxide_Destin + @"\data");
                            }
                            if (dir.EndsWith("lang"))
                            {
                                Directory.Move(dir, Oxide_Destin + @"\lang");
                            }
                            if (dir.EndsWith("logs"))
                            {
                                Directory.Move(dir, Oxide_Destin + @"\logs");
                            }
                            if (dir.EndsWith("plugins"))
                            {
                                Directory.Move(dir, Oxide_Destin + @"\plugins");
                            }
                        }

                        Thread.Sleep(WaitTime);
                        Console.Clear();
                    }
                }
            }
            // when disabled, go back to the server wipe menu
            if (Enabled == false) Server_Wipe_Menu(MenuPart.Question);
        }

        /// <summary>
        /// Turns the startup map wipe on or off in the config when the starupwipe feature is on.
        /// </summary>
        public static void MapCreatorMenu_Module()
        {
            if (starupwipe == true)
            {
                Console.Clear();
                Writeline(newline_x5, "Do You Want To Wipe Client and Server Maps On Startup?", "");
                Writeline(newline, @"(Asks every startup, answers no after x time)", "");
                Writeline(newline, "( Y / N )", newline_x5);
                // Read the input, it is a question y/n
                // if its Y the user wants to enable the module, but if its enabled, turn off the bool isntead
                if (Y_N_Menu(YN_Menu.AutoCancel_NO, 10))
                {
                    // Only the state that differs is rewritten, since the replace needs the
                    // current line text exactly.
                    if (!StartupWipe_True())
                    {
                        Console.Clear();
                        Settings.Change_ConfigSetting(Serverconfig,
                            @"        StartupWipe: false",
                            @"        StartupWipe: true");
                        Writeline(newline_x5, "Map Creator Module Enabled!", newline_x5);
                        Thread.Sleep(WaitTime);
                        Console.Clear();
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                    else
                    {
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                }
                else
                {
                    if (StartupWipe_True())
                    {
                        Console.Clear();
                        Settings.Change_ConfigSetting(Serverconfig,
                        @"        StartupWipe: true",
                        @"        StartupWipe: false");
                        Writeline(newline_x5, @"Map Creator Module Disabled!", newline_x5);
                        Thread.Sleep(WaitTime);
                        Console.Clear();
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                    else
                    {
                        Server_Wipe_Menu(MenuPart.Question);
                    }
                }
            }
            else
            {
                Console.Clear();
                Writeline(newline_x5, "Startup Wipe Disabled", "");
                // The feature flag being off only prints a message; the stored setting is left as
                // it is.
                WipeMenu(MenuPart.Question);
            }
        }

        /// <summary>
        /// num_ftype_length is the number of trailing characters taken as three digits plus the
        /// extension: 7 for a 4-character extension such as ".map", anything else for a 6-character
        /// one.
        /// </summary>
        public static void NoWipeModule(string location, string filetype, int num_ftype_length)
        {
            void filename_tostring(string floc, string ftype, int nmbr_ftype_length)
            {
                try
                {
                    foreach (string filez in Directory.EnumerateFiles(floc, "*" + ftype))
                    {
                        string get_FullFilename = null;
                        get_FullFilename = Path.GetFileName(filez);
                        Console.WriteLine("Filename = " + get_FullFilename);
                        string actual_Fname = get_FullFilename ?? "";
                        // Example with "map123.map" and length 7: the last 7 characters are
                        // "123.map", and the first 3 of those give "123".
                        string first_Nmbr = actual_Fname.Substring(actual_Fname.Length - nmbr_ftype_length).Substring(0, 3);
                        // For the same name, removing the last 7 characters leaves "map".
                        string remove_Ftype = actual_Fname.Remove(actual_Fname.Length - nmbr_ftype_length);
                        Console.WriteLine("Number = " + first_Nmbr);
                        Console.WriteLine("Filename = " + remove_Ftype);
                        // Each ReadLine pauses after the output lines so each step can be read.
                        Console.ReadLine();
                        if (nmbr_ftype_length == 7)
                        {
                            // Length 7 means a 4-character extension such as ".map"; other lengths
                            // take the last 6 characters.
                            string get_Filetype = actual_Fname.Substring(actual_Fname.Length - 4);
                            Console.WriteLine("FileType = " + get_Filetype);
                            Console.ReadLine();
                            filename_addone(remove_Ftype, first_Nmbr, "*" + get_Filetype);
                        }
                        else
                        {
                            string get_Filetype = actual_Fname.Substring(actual_Fname.Length - 6);
                            Console.WriteLine("FileType = " + get_Filetype);
                            Console.ReadLine();
                            filename_addone(remove_Ftype, first_Nmbr, "*" + get_Filetype);
                        }
                    }
                }
                catch (Exception oof)
                {
                    Management.ProcessManagement.ErrorHandler("NoWipeModule", "filename_tostring", "unknown", $"{oof}");
                    Console.WriteLine($"{oof}");
                }
            }

            void filename_addone(string filename, string nmbr, string add_ftype)
            {
                string anmbr = nmbr ?? "";
                try
                {
                    // int.Parse throws on non-digits, so a name without three digits in that place
                    // is caught and logged. Example: "123" gives "124".
                    string add_1 = ((int.Parse(anmbr)) + 1).ToString();
                    File.Move("oldfilename", add_1 ?? "");
                    Console.WriteLine(add_1);
                    Console.ReadKey();
                }
                catch (Exception e)
                {
                    Management.ProcessManagement.ErrorHandler("NoWipeModule", "Add1_toString", "unknown", $"{e}");
                    Console.WriteLine($"{e}");
                }
            }
            filename_tostring(location, filetype, num_ftype_length);
        }

        /// <summary>
        /// Installs Oxide when the server is not modded yet, or when the last patch is older than a day
        /// </summary>
        internal static void CheckOxideInstall()
        {
            // A plain server always gets Oxide installed first, since the extensions need it.
            if (!Oxide_True)
            {
                InstallOxide();
                return;
            }
            // A modded server gets a fresh Oxide only when the last patch is more than a day old.
            if (!OxidePatchedRecently())
            {
                InstallOxide();
            }
        }

        /// <summary>
        /// Writes the current time as the last patch date to the server config
        /// </summary>
        internal static void UpdateLastPatchDate()
        {
            // Every line that contains "Last Patch: " is replaced with the current time in the
            // current culture's format.
            foreach (string line in File.ReadAllLines(Serverconfig).ToList())
            {
                if (line.Contains("Last Patch: "))
                {
                    Settings.Change_ConfigSetting(Serverconfig, line, $"        Last Patch: \"{DateTime.Now}\"");
                }
            }
        }

        /// <summary>
        /// Downloads and unzips Oxide for the branch the server is on
        /// </summary>
        internal static void InstallOxide()
        {
            // every branch but the main branch gets the staging build
            if (!ServerBranch.Equals("Mainbranch"))
            {
                try
                {
                    DownloadFile(Oxide_Beta_URL, Oxide_BetaZIP_Temp, "Oxide.Rust-staging.zip");
                }
                catch (Exception e)
                {
                    // Errors are only logged, so unzipping is still tried after a failed download.
                    Management.ProcessManagement.ErrorHandler("\"ModdedServerOptions\"", "\"Download Oxide\"", "\"000.000.000\"", $"{e}");
                }
                try
                {
                    UnZip_OverWrite(Oxide_BetaZIP_Temp, Oxide_UnZipToLocation, true);
                }
                catch (Exception e)
                {
                    Management.ProcessManagement.ErrorHandler("\"ModdedServerOptions\"", "\"Unzip Oxide\"", "\"000.000.000\"", $"{e}");
                }
                // The patch date is written after download and unzip even when either step logged
                // an error.
                UpdateLastPatchDate();
                return;
            }

            try
            {
                DownloadFile(Oxide_Main_URL, Oxide_MainZIP_Temp, "Oxide.Latest.Windows.zip");
            }
            catch (Exception e)
            {
                Management.ProcessManagement.ErrorHandler("\"ModdedServerOptions\"", "\"Download Oxide\"", "\"000.000.000\"", $"{e}");
            }
            try
            {
                UnZip_OverWrite(Oxide_MainZIP_Temp, Oxide_UnZipToLocation, true);
            }
            catch (Exception e)
            {
                Management.ProcessManagement.ErrorHandler("\"ModdedServerOptions\"", "\"Unzip Oxide\"", "\"000.000.000\"", $"{e}");
            }
            UpdateLastPatchDate();
        }

        /// <summary>
        /// True when Oxide was patched within the last day
        /// </summary>
        internal static bool OxidePatchedRecently()
        {
            // DateTime.Parse uses the current culture, which matches how UpdateLastPatchDate
            // writes the value. Example: patched 10:00 yesterday and now 11:00 today means more
            // than a day, so this returns false, as does a server that was never patched.
            if (oxide_lastpatched() == "" || DateTime.Parse(LastOxidePatch) < DateTime.Now.AddDays(-1))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Installs the Rust-IO extension and returns to the modded options
        /// </summary>
        internal static void InstallRustIOModule()
        {
            Console.Clear();
            // Oxide is checked before the extension goes into MANAGED_DIR, so a plain server is
            // made modded here.
            CheckOxideInstall();
            try
            {
                DownloadFile(Rust_IOWeblink, MANAGED_DIR + "Oxide.Ext.RustIO.dll", "Oxide.Ext.RustIO.dll");
            }
            catch (Exception e)
            {
                // A failed download is only logged, and the success message below is still shown.
                Management.ProcessManagement.ErrorHandler("\"ModdedServerOptions\"", "\"InstallRustIO\"", "\"000.000.000\"", $"{e}");
            }
            Console.Clear();
            Writeline(newline_x5, "Successfull Installed the Rust IO Live-Map Extension!", "");
            Writeline(newline_x2, "Returning to the Menu.", "");
            Thread.Sleep(WaitTime);
            Console.Clear();
            ModdedServerOptions(MenuPart.Question);
        }

        /// <summary>
        /// Installs the Discord extension and returns to the modded options
        /// </summary>
        internal static void InstallDiscordMod()
        {
            Console.Clear();
            // Same order as Rust-IO: Oxide first, then the extension.
            CheckOxideInstall();
            try
            {
                DownloadFile(discord_dllWeblink, MANAGED_DIR + "Oxide.Ext.Discord.dll", "Oxide.Ext.Discord.dll");
            }
            catch (Exception e)
            {
                Management.ProcessManagement.ErrorHandler("\"ModdedServerOptions\"", "\"InstallDiscordDll\"", "\"000.000.000\"", $"{e}");
            }
            Console.Clear();
            Writeline(newline_x5, "Successfull Installed the Discord Extension to your Server!", "");
            Writeline(newline, "Returning to the Menu.", "");
            Thread.Sleep(WaitTime);
            Console.Clear();
            ModdedServerOptions(MenuPart.Question);
        }

        /// <summary>
        /// Every menu is drawn in the Question part and reads its input in the Getkey part.
        /// </summary>
        public enum MenuPart
        {
            Question,
            Getkey
        }

        /// <summary>
        /// Explicit values keep each wipe type's number fixed if members are reordered.
        /// </summary>
        public enum ServerWipe
        {
            PlayerDataWipe = 1,
            ServerMapSaveWipe = 2,
            OxideDirectoryWipe = 3,
            FullServerWipe = 4
        }

        /// <summary>
        /// Picks the timeout behaviour of Y_N_Menu: wait for ever, default to yes, or default to
        /// no.
        /// </summary>
        public enum YN_Menu
        {
            NoAutoCancel = 0,
            AutoCancel_YES = 1,
            AutoCancel_NO = 2
        }
    }
}
