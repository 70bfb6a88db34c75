/*
 * Creates a Windows shortcut by writing a temporary batch script, which writes and runs a VBScript
 * through cscript, and then deletes the script and its runtime log. Errors are passed to
 * Program.ErrorHandler with a source, method and ID string. The Apple and Linux classes hold empty
 * launcher methods.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using static Advanced_RustServer_Launcher.LauncherVoids;

namespace Advanced_RustServer_Launcher
{
  class WindowsMethods
  {
    private static void AddShortCut(string MAIN_APP_DIR, string SERVERDIR, string TEMP_DIR, string shortcutname)
    {
      string err_mod_source = "\"AddShortCut\"";
      string err_mod_method = "\"MainMethod\"";
      string err_mod_ID = "\"083.001.001\"";
      try
      {
        string DestinationPath = SERVERDIR;
        string LinkDestPath = MAIN_APP_DIR;
        // Removes quotes, &, |, <, >, ^, %, ! and line breaks, so the name cannot end the SET line
        // or trigger expansion. A null name becomes empty. For example, "My<Srv>!" becomes
        // "MySrv".
        string SafeShortcutName = shortcutname == null ? "" : new string(shortcutname.Where(c => "\"&|<>^%!\r\n".IndexOf(c) < 0).ToArray());
        // The .lnk is placed at MAIN_APP_DIR\name.lnk and targets SERVERDIR. Carets escape the
        // parentheses in the echoed VBScript. The helper .vbs is created and deleted in the
        // current directory. All output is appended to a log named after the batch file,
        // CreateShortcut_runtime.log.
        string CreateShortCut_BAT = "  @echo off\r\n" +
        "    set \"batdir=%~dp0\"\r\n" +
        "    SETLOCAL ENABLEDELAYEDEXPANSION\r\n" +
        "    ::how the shortcut will be called on pc\r\n" +
        "    SET LinkName=" + SafeShortcutName + "\r\n" +
        "    ::where you want your shortcut to be placed\r\n" +
        "    SET \"Esc_LinkDest=" + LinkDestPath + "\\!LinkName!.lnk\"\r\n" +
        "    :: Link to shortcut, can also be direction of folder!!!\r\n" +
        "    SET \"Esc_LinkTarget=" + DestinationPath + "\"\r\n" +
        "    SET cSctVBS=CreateShortcut.vbs\r\n" +
        "    SET \"LOG=.\\%~N0_runtime.log\"\r\n" +
        "    ((\r\n" +
        "    echo Set oWS = WScript.CreateObject^(\"WScript.Shell\"^) \r\n" +
        "    echo sLinkFile = oWS.ExpandEnvironmentStrings^(\"!Esc_LinkDest!\"^)\r\n" +
        "    echo Set oLink = oWS.CreateShortcut^(sLinkFile^) \r\n" +
        "    echo oLink.TargetPath = oWS.ExpandEnvironmentStrings^(\"!Esc_LinkTarget!\"^)\r\n" +
        "    echo oLink.Save\r\n" +
        "    )1>!cSctVBS!\r\n" +
        "    cscript //nologo .\\!cSctVBS!\r\n" +
        "    DEL !cSctVBS! /f /q\r\n" +
        "    )1>>!LOG! 2>>&1\r\n" +
        "    :: Shortcut creator somehow creates log text on creation, this will remove that when put in right dir+name\r\n" +
        "    endlocal\r\n" +
        "  exit\r\n";
        // TEMP_DIR is concatenated without a separator, so it must end with a backslash.
        string CreateShortCut_BAT_Path = TEMP_DIR + @"CreateShortcut.bat";
        Program.Write_ToFile(CreateShortCut_BAT_Path, CreateShortCut_BAT, true);

        try
        {
          Program.Start_UnRedir_Process(Program.GetConfiguredProcess(ProcessWindowStyle.Hidden, CreateShortCut_BAT_Path, "", Assembly.GetExecutingAssembly().Location, false), true);
        }
        catch (Exception in_Ex)
        {
          // A launch failure is reported under its own ID, and the cleanup below still runs.
          Program.ErrorHandler(err_mod_source, "\"CreateShortcut\"", "\"070.002.002\"", "" + in_Ex);
        }

        // Pauses briefly before the batch file is deleted.
        System.Threading.Thread.Sleep(250);
        Console.Clear();
        File.Delete(CreateShortCut_BAT_Path);

        //**************
        // Clean runtime logs of BAT file
        //**************
        if (File.Exists(TEMP_DIR + @"CreateShortcut_runtime.log"))
        {
          // Because the checks form an else-if chain, at most one of the four candidate logs is
          // deleted, and the TEMP_DIR .log is tried first.
          File.Delete(TEMP_DIR + @"CreateShortcut_runtime.log");
        }
        else if (File.Exists(TEMP_DIR + @"CreateShortcut_runtime.txt"))
        {
          File.Delete(TEMP_DIR + @"CreateShortcut_runtime.txt");
        }
        else if (File.Exists(MAIN_APP_DIR + @"CreateShortcut_runtime.log"))
        {
          File.Delete(MAIN_APP_DIR + @"CreateShortcut_runtime.log");
        }
        else if (File.Exists(MAIN_APP_DIR + @"CreateShortcut_runtime.txt"))
        {
          File.Delete(MAIN_APP_DIR + @"CreateShortcut_runtime.txt");
        }
      }
      catch (Exception ex)
      {
        // Any other failure, such as writing or deleting files, is reported with the method-wide
        // IDs.
        Program.ErrorHandler(err_mod_source, err_mod_method, err_mod_ID, "" + ex);
      }
    }
  }

  class AppleMethods
  {
    void AppleLauncher()
    {

    }
  }

  class LinuxMethods
  {
    void LinuxLauncher()
    {

    }
  }
}
