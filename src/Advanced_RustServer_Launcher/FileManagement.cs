/*
 * Handles the launcher's file work: creating its working folders, fetching remote files, unpacking
 * archives, and deleting, hiding, writing and granting access to files on disk. DownloadFile and
 * UnZip_OverWrite are used as a pair. A file is first fetched to a zip path, then extracted over a
 * target folder, and the zip is then deleted. Download failures are not passed back to the caller
 * as exceptions. Instead they are routed by display name into other stages of the launcher: a
 * relaunch handler, the Oxide fallback, or process exit. Every deletion in this class goes through
 * DeleteFile, so its short pause and existence check apply to each removal.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Threading;

using CMD = System.Console;
using static Advanced_RustServer_Launcher.Management.ProcessManagement;
using static Advanced_RustServer_Launcher.Management.ServerManagement;

namespace Advanced_RustServer_Launcher
{
    public static partial class Management
    {
        public static class FileManagement
        {
            /// <summary>
            /// Thin wrapper over File.Exists. It returns true only for an existing file, and false
            /// for a directory path, a missing file, null or an empty string.
            /// </summary>
            public static bool FileExists(string FileToWatch)
            {           //checks if a file exists

                if (File.Exists(FileToWatch))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// With CCDEnabled false, ProcessDisabled shows its animation and ends the process when
            /// Close is true, so the skip animation at the end runs only when Close is false. With
            /// CCDEnabled true, the folders and the server config are ensured, and SteamCMD is
            /// fetched and unpacked when its executable is missing.
            /// </summary>
            public static void CheckAndCreateDirectories(bool CCDEnabled = true, bool Close = true)
            { // Checks/Creates Directories.

                #region B_11

                // Check if CCD is disabled
                if (!CCDEnabled)
                {
                    ProcessDisabled(!CCDEnabled, nameof(StringPool.Processes.AppUpdateProcess), Close);
                }
                else
                {
                    // Check To make sure all directories Exist
                    Directory.CreateDirectory(StringPool.SERVERDIR);
                    // Like the call above, CreateDirectory leaves an existing folder untouched and
                    // creates any missing parent folders, so these calls can run on every launch.
                    Directory.CreateDirectory(StringPool.TEMP_DIR);
                    Directory.CreateDirectory(StringPool.CHECKFILES_DIR);
                    Directory.CreateDirectory(StringPool.BACKUP_DIR);

                    //Config System START
                    StringPool.Settings.Server_CONFIG_BuildCheck();
                    //Config System END

                    //Installed SteamCMD DIR Missing
                    if (!File.Exists(StringPool.SteamCmd_Exe))
                    {
                        // The zip is written to SteamCmd_zip. The third argument is only a display
                        // name, but DownloadFile's error branches also match on it, so it must
                        // contain "steamcmd.zip" to get the Steam failure handling.
                        DownloadFile(StringPool.SteamCMD_URL, StringPool.SteamCmd_zip, "steamcmd.zip");
                        // Overwrite mode writes over any partial install and then deletes the
                        // downloaded zip.
                        UnZip_OverWrite(StringPool.SteamCmd_zip, StringPool.STEAM_CMD_DIR, true);
                    }
                }

                // CCD is disabled loading
                if (!CCDEnabled)
                {
                    // Wait to continue
                    ProcessManagement.LoadingAnimation("Skipping to the next step", ".", 333, 3);
                    CMD.Clear();
                }

                #endregion
            }

            /// <summary>
            /// Reads the file's ACL, appends one allow or deny rule for the account, and writes the
            /// whole ACL back; the file must already exist.
            /// </summary>
            public static void AddFileSecurity(string fileName, string account, FileSystemRights rights, AccessControlType controlType)
            { // Adds filesecurity to a file

                #region Filesecurity
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) { return; } // no file ACLs outside Windows (Mono)
                var fileSecurity = File.GetAccessControl(fileName);
                fileSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
                File.SetAccessControl(fileName, fileSecurity);
                #endregion
            }

            public static void SetSecurityProtocol()
            { // Sets security Protocols for downloading

                #region Security_Protocol
                // Assigns rather than ORs, so any protocol enabled earlier in the process is
                // replaced. The setting is process-wide and applies to every later connection made
                // through ServicePointManager, not just this download.
                ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls11 |
                SecurityProtocolType.Tls12;
                #endregion
            }

            /// <summary>
            /// With FileSpecific false, every file in the folder's top level is deleted whatever
            /// FileType says; subfolders and their contents are left alone.
            /// </summary>
            public static void Clean_Dir_Module(string SourceDir, string FileType, bool FileSpecific = true)
            { // Cleans *.log files from a directory
                #region Dir InformationLogs
                if (!FileSpecific)
                {
                    DirectoryInfo diSource = new DirectoryInfo(SourceDir);
                    foreach (FileInfo fi in diSource.GetFiles())
                    {
                        DeleteFile(fi.FullName);
                    }
                }
                else
                {
                    // Passing the literal text "FileType", which is what nameof yields here, makes
                    // the whole call do nothing.
                    if (FileType != nameof(StringPool.FolderFileType.FileType))
                    {
                        DirectoryInfo diSource = new DirectoryInfo(SourceDir);

                        // GetFiles searches only the top level and treats FileType as a wildcard
                        // pattern.
                        foreach (FileInfo fi in diSource.GetFiles(FileType)) // *.log ect..
                        {
                            // the pattern's text without its wildcard, so *.log deletes a.log
                            if (fi.Name.Contains(FileType.Replace("*", "")))
                            {
                                DeleteFile(fi.FullName);
                            }
                        }
                    }
                } 
                #endregion
            }

            /// <summary>
            /// outputFile is the destination path. downloadfile is only shown to the user and
            /// compared in the catch block to choose a failure route, so callers must pass names
            /// that match those branches.
            /// </summary>
            public static void DownloadFile(string downloadUrl, string outputFile, string downloadfile)
            { // Download a file from URL

                #region DownloadWithRND / NoRND

                string uniqueUrl = $"{downloadUrl}?random={StringPool.random.Next()}"; // Force download from URL ingoring cache

                using (WebClient webClient = new WebClient())
                {               // Download File from URL
                    try
                    {
                        //START DOWNLOAD
                        CMD.Clear();
                        Writeline(StringPool.newline_x5, $"Downloading: {downloadfile}", StringPool.newline_x5); Thread.Sleep(500);
                        // Set just before the request so the download negotiates TLS 1.1 or 1.2.
                        SetSecurityProtocol();
                        // This will download the file through the URL

                        // Oxide Exceptions, No RND needed because it will not grab the file otherwise.
                        if (downloadfile == "Oxide.Rust-staging.zip")             
                        { webClient.DownloadFile(downloadUrl, outputFile); }
                        else                                                                
                        { webClient.DownloadFile(uniqueUrl, outputFile); }

                        // Adds control after download
                        AddFileSecurity(outputFile, StringPool.myUserName, FileSystemRights.FullControl, AccessControlType.Allow);
                        //END DOWNLOAD
                    }
                    catch (WebException ex)
                    {
                        // Only WebException is handled here. The branches are tested in order, so
                        // a name that matches more than one goes to the first. Any name containing
                        // "Oxide", including "Oxide.Ext.RustEdit.dll", lands in the Oxide branch.
                        if (downloadfile.Contains(StringPool.ARSL_EXE_FILE_NAME))
                        {
                            CMD.Clear();
                            Writeline(StringPool.newline_x5, "Failed to connect to Github...", "");
                            Thread.Sleep(Program.WaitTime);
                            CMD.Clear();

                            // Removes any partial file before handing the failure handle to the
                            // launcher entry point.
                            if (FileExists(outputFile))
                            { DeleteFile(outputFile); }

                            // If this call returns, the caller's next steps still run.
                            ARSLMain.ARSL_Launcher(StringPool.Launcher.exefailhandle, true);
                        }
                        else if (downloadfile.Contains("steamcmd.zip"))
                        {
                            CMD.Clear();
                            Writeline(StringPool.newline_x5, "Failed to connect to Steam...", "");
                            Thread.Sleep(Program.WaitTime);
                            CMD.Clear();

                            if (FileExists(outputFile))
                            { DeleteFile(outputFile); }

                            ARSLMain.ARSL_Launcher(StringPool.Launcher.steamfailhandle, true);
                        }
                        else if (downloadfile.Contains("Oxide"))
                        {
                            CMD.Clear();
                            Writeline(StringPool.newline_x5, "Failed to Download to Oxide...", "");
                            Thread.Sleep(Program.WaitTime);
                            CMD.Clear();

                            if (FileExists(outputFile))
                            { DeleteFile(outputFile); }

                            // Skips Oxide and continues with the RustEdit stage.
                            OxideFailFallbackHandler();
                        }
                        else
                        {
                            // For unrecognised downloads, prints the WebException details, waits
                            // for a key and ends the process.
                            CMD.Write(string.Format("Error downloading the script.\n  Message: {0}\n  Status: {1}\n  Response: {2}", ex.Message, ex.Status, ex.Response));
                            CMD.ReadKey();
                            ExitApplication();
                        }
                    }
                }
                #endregion
            }

            /// <summary>
            /// With overwrite false, ExtractToDirectory unpacks everything and throws if a target
            /// file already exists; the method then returns before the zip is deleted. With
            /// overwrite true, each entry is written on its own and replaces any existing file.
            /// </summary>
            public static void UnZip_OverWrite(string sourceZipFilePath, string destinationDirectoryName, bool overwrite = true)
            { // Extracts from a .zip file

                #region UNZIP_METHOD
                using (ZipArchive archive = ZipFile.Open(sourceZipFilePath, ZipArchiveMode.Read))
                {
                    if (!overwrite)
                    {
                        archive.ExtractToDirectory(destinationDirectoryName);
                        return;
                    }

                    // CreateDirectory returns the folder's full path, which gives a normalised
                    // prefix for the containment test below.
                    string destinationDirectoryFullPath = Directory.CreateDirectory(destinationDirectoryName).FullName;

                    foreach (ZipArchiveEntry file in archive.Entries)
                    {
                        // GetFullPath resolves segments such as "..", so an entry named ../x.dll
                        // resolves outside the folder and is rejected below.
                        string completeFileName = Path.GetFullPath(Path.Combine(destinationDirectoryFullPath, file.FullName));

                        if (!completeFileName.StartsWith(destinationDirectoryFullPath, StringComparison.OrdinalIgnoreCase))
                        {
                            // Throwing here stops the rest of the extraction and skips the zip
                            // deletion; files already written from earlier entries stay on disk.
                            throw new IOException("Trying to extract file outside of destination directory.");
                        }

                        // An entry whose Name is empty has a FullName ending in a slash and stands
                        // for a folder.
                        if (file.Name == "")
                        {// Assuming Empty for Directory
                            Directory.CreateDirectory(Path.GetDirectoryName(completeFileName));
                            continue;
                        }
                        // An archive may list a file without an entry for its folder.
                        Directory.CreateDirectory(Path.GetDirectoryName(completeFileName));
                        // Passing true replaces an existing file of the same name.
                        file.ExtractToFile(completeFileName, true);
                    }
                }
                #endregion
                #region Deletes Zip file
                // Reached only after a complete overwrite extraction, so the zip is removed only
                // once all its entries are written.
                DeleteFile(sourceZipFilePath);
                #endregion
            }

            /// <summary>
            /// Any un_hide value other than "unhide" hides the file by adding ReadOnly and Hidden
            /// to its existing attributes. "unhide" clears both flags and keeps the rest.
            /// </summary>
            public static void HideFile(string file, string un_hide)
            { // Hides or Unhides File
                #region Hide / Unhide
                if (un_hide == nameof(StringPool.FileHideState.unhide))
                {
                    FileAttributes attributes = File.GetAttributes(file);
                    attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly | FileAttributes.Hidden);
                    File.SetAttributes(file, attributes);
                }
                else
                {
                    var attributes = File.GetAttributes(file);//*** Hide Text File ***//
                    File.SetAttributes(file, attributes | FileAttributes.ReadOnly | FileAttributes.Hidden);//
                }
                #endregion
            }

            public static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
            {
                #region File_Attributes
                // Clears only the given bits. Example: Archive|Hidden|ReadOnly minus
                // Hidden|ReadOnly gives Archive.
                return attributes & ~attributesToRemove;
                #endregion
            }

            /// <summary>
            /// File.Delete does not throw when the file is already absent, so this returns true for
            /// a missing file. It still throws if the folder is missing or the file is read-only or
            /// locked. The result is false only if the file still exists after the 50 ms pause.
            /// </summary>
            public static bool DeleteFile(string filePath)
            { // Deletes a file

                #region File_Management_Delete
                File.Delete(filePath);
                Thread.Sleep(50);
                return !File.Exists(filePath);
                #endregion
            }

            /// <summary>
            /// With overwrite false, the text plus a line break is appended, and the file is
            /// created if needed. With overwrite true, the whole file is replaced by the text with
            /// no line break added.
            /// </summary>
            public static void Write_ToFile(string FileP, string Txt_ToWrite, bool overwrite = true)
            { // writes text to file either appends, or overwrites
                #region Write WritetoFile
                if (!overwrite) // Plain Extract without Overwrite
                {
                    using (StreamWriter file = File.AppendText(FileP))
                    {
                        file.WriteLine(Txt_ToWrite);
                    }
                }
                else // Overwrite the file
                { File.WriteAllText(FileP, Txt_ToWrite); }
                #endregion
            }
        }
    }
}
