/*
 * Prepares and launches a temporary working copy of the client. RunStarter locates the source
 * folder, names a version-specific target folder under the temp path, validates the source, fills
 * the window's license list and hands CopyHandler to the window. A button click runs CopyHandler,
 * which copies files on a BackgroundWorker according to the chosen action and reports each file
 * name to the window. When the worker completes, CopyWorkerReady closes the window and starts the
 * client from the target folder. The fields mainWin, startDir and selectedProfile are set during
 * RunStarter and read by the later steps.
 */
namespace VelbeTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;

    public class MobilStarterController
    {

        /// <summary>
        /// Also used by App as the process name when testing whether the client is already running.
        /// </summary>
        public const string MobilXtClientExeName = "client.exe";

        private const string SOURCE_BASE_DIR = "GALSANIAMobilXT";
        private const string TEMP_START_DIR = "GALSANIAMobilXTDemo_";

        private const string DEFAULT_DATABASE_PATH = "DEFAULT";

        private const string USER_CONFIG_FILE_NAME = "USER-CONFIG";
        private const string USER_CONFIG_FILE_EXTENTION = ".XML";

        private MainWindow mainWin;
        private string startDir;
        private StarterProfile selectedProfile;

        public void Error(string message)
        {
            MessageBox.Show(message, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Recursively mirrors copySrc into copyDest. A file is copied when the destination lacks
        /// it, when fileOverwrite is Force, or under WhenSrcNewer when the source was written
        /// later, so Ignore only fills in missing files. bgWorker must be non-null and have
        /// WorkerReportsProgress set, or ReportProgress throws. ignoreList entries are compared
        /// with the upper-cased destination path and with upper-cased file names.
        /// </summary>
        public void CopyDirTree(string copySrc, string copyDest, FileOverrideStrategy fileOverwrite, BackgroundWorker bgWorker, string[] ignoreList = null)
        {
            if (!Directory.Exists(copySrc))
            {
                // A missing source aborts the whole copy rather than producing an empty target.
                throw new DirectoryNotFoundException(copySrc);
            }
            if (!Directory.Exists(copyDest))
            {
                Directory.CreateDirectory(copyDest);
            }
            var dirInfo = new DirectoryInfo(copySrc);
            var files = dirInfo.GetFiles();

            var dirInfos = dirInfo.GetDirectories();

            if (ignoreList == null || !ignoreList.Contains(copyDest.ToUpper()))
            {
                foreach (var file in files)
                {
                    if (ignoreList == null || !ignoreList.Contains(file.Name.ToUpper()))
                    {
                        var destFile = Path.Combine(copyDest, file.Name);

                        if (!File.Exists(destFile)
                         || fileOverwrite == FileOverrideStrategy.Force
                         || (fileOverwrite == FileOverrideStrategy.WhenSrcNewer
                             && SrcFileIsNewer(file.LastWriteTime, destFile)))
                        {
                            // Reported before the copy, so the window shows the file in progress;
                            // the file name travels as UserState.
                            bgWorker.ReportProgress(0, file.Name);
                            file.CopyTo(destFile, true);
                            // Copied files keep the source attributes; clearing read-only lets a
                            // later Force or WhenSrcNewer pass overwrite them, since overwriting a
                            // read-only file throws.
                            SetFileReadWrite(destFile);
                        }
                    }
                }

                foreach (var subDirInfo in dirInfos)
                {
                    // Subdirectories get the same strategy, worker and ignore list.
                    CopyDirTree(Path.Combine(copySrc, subDirInfo.Name), Path.Combine(copyDest, subDirInfo.Name), fileOverwrite, bgWorker, ignoreList);
                }
            }
        }

        /// <summary>
        /// Creates one LicenseInfo per file directly in the folder, with no filtering by extension
        /// and no recursion; a missing folder throws DirectoryNotFoundException.
        /// </summary>
        public List<LicenseInfo> BuildLicenseList(string licensePath)
        {
            var dirInfo = new DirectoryInfo(licensePath);
            var files = dirInfo.GetFiles();
            var licInfoList =
                (from file in files
                 select new LicenseInfo(file.FullName)).ToList();
            return licInfoList;
        }
        
        private void ReadConfigFile()
        {
            // Under a debugger the source root is a fixed folder; otherwise it is the process's
            // current directory.
            startDir = Debugger.IsAttached ? @"C:\temp\mobil-demo" : Environment.CurrentDirectory;
        }
        
        public bool SrcFileIsNewer(DateTime sourceFileAccess, string destFile)
        {
            // Only a strictly later time counts, so equal timestamps mean no copy.
            var res = sourceFileAccess > File.GetLastWriteTime(destFile);
            return res;
        }
        
        public void SetFileReadWrite(string fileName)
        {
            if (File.Exists(fileName))
            {
                var attrs = File.GetAttributes(fileName);
                if ((attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attrs = attrs & ~FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, attrs);
                }
            }
        }
        /// <summary>
        /// Only files directly in dirName are changed; subfolders are not visited.
        /// </summary>
        public void SetDirReadWrite(string dirName)
        {
            var dirInfo = new DirectoryInfo(dirName);
            var files = dirInfo.GetFiles();
            foreach (var file in files)
            {
                var destFile = Path.Combine(dirName, file.Name);
                SetFileReadWrite(destFile);
            }
        }
        
        /// <summary>
        /// Launches the target copy of the client with its user folder, database folder and license
        /// file. The license must exist in the target's License folder. The database is the folder
        /// named after the license Id, or DEFAULT when that folder is absent; e.g. Id "42" uses
        /// Database\42 if present. A missing license file or database folder is reported in a
        /// message box and nothing is started.
        /// </summary>
        private void StartProgram(bool bWaitForExit, LicenseInfo licenseInfo)
        {
            var licenseFile = Path.Combine(selectedProfile.TargetDir, StarterProfile.LicenseBaseDir, licenseInfo.Filename);
            if (File.Exists(licenseFile))
            {
                var databaseDir = Path.Combine(selectedProfile.TargetDir, StarterProfile.DatabaseBaseDir, licenseInfo.Id);
                if (!Directory.Exists(databaseDir))
                {
                    databaseDir = Path.Combine(selectedProfile.TargetDir, StarterProfile.DatabaseBaseDir, DEFAULT_DATABASE_PATH);
                }
                if (Directory.Exists(databaseDir))
                {
                    // Removing a trailing separator keeps the quoted argument from ending in \",
                    // which the command-line parser would read as an escaped quote.
                    var destDirFixed = selectedProfile.TargetDir.TrimEnd(Path.DirectorySeparatorChar);
                    var clientPath = Path.Combine(selectedProfile.TargetDir, MobilXtClientExeName);

                    var argStr = string.Format("-u \"{0}\" -p \"{1}\" -l \"{2}\"", destDirFixed, databaseDir, licenseFile);

                    Process clientProc = new Process();
                    // The executable is started directly rather than through the shell.
                    clientProc.StartInfo.UseShellExecute = false;

                    clientProc.StartInfo.FileName = clientPath;
                    clientProc.StartInfo.Arguments = argStr;

                    clientProc.Start();
                    if (bWaitForExit)
                    {
                        clientProc.WaitForExit();
                    }
                }
                else
                {
                    Error(string.Format("Datenbank Folder existiert nicht: {0}", databaseDir));
                }
            }
            else
            {
                Error(string.Format("Lizenzdatei existiert nicht: {0}", licenseFile));
            }
        }
        
        /// <summary>
        /// Runs after the worker finishes. Closing the window ends ShowDialog in App, and the
        /// client is started without waiting so the starter can shut down. SelectedLicense is still
        /// readable after Close.
        /// </summary>
        public void CopyWorkerReady(object sender, RunWorkerCompletedEventArgs e)
        {
            mainWin.Close();
            StartProgram(false, mainWin.SelectedLicense);
        }
        
        public void CopyHandler(object sender, RoutedEventArgs e)
        {
            var worker = new BackgroundWorker();
            
            // Runs on the worker thread and reads ClickResult there; a value other than 0 or 1
            // copies nothing but still leads to CopyWorkerReady.
            worker.DoWork += (mysender, args) =>
            {
                switch (mainWin.ClickResult)
                {
                    case 0:
                        // Start copies only when the target had no client.exe at the time
                        // RunStarter ran, and then only fills in missing files.
                        if (!selectedProfile.TargetExists)
                        {
                            CopyDirTree(selectedProfile.SourceDir, selectedProfile.TargetDir, FileOverrideStrategy.Ignore, mysender as BackgroundWorker);
                        }
                        break;
                    // Reset first refreshes files whose source is newer, then overwrites the whole
                    // database folder, then restores the user configuration.
                    case 1:
                        CopyDirTree(selectedProfile.SourceDir, selectedProfile.TargetDir, FileOverrideStrategy.WhenSrcNewer, mysender as BackgroundWorker, new string[] { StarterProfile.DatabaseBaseDir });
                        CopyDirTree(Path.Combine(selectedProfile.SourceDir, StarterProfile.DatabaseBaseDir), Path.Combine(selectedProfile.TargetDir, StarterProfile.DatabaseBaseDir), FileOverrideStrategy.Force, mysender as BackgroundWorker);

                        // A selected license with Id "42" looks for UserConfig\USER-CONFIG_42.XML,
                        // while no selection means no suffix; both branches write the result as
                        // USER-CONFIG.XML in the target root.
                        var srcUserConfigFile = Path.Combine(selectedProfile.SourceDir, StarterProfile.UserConfigDir, USER_CONFIG_FILE_NAME + ((mainWin != null && mainWin.SelectedLicense != null) ? ("_" + mainWin.SelectedLicense.Id) : "") + USER_CONFIG_FILE_EXTENTION);
                        if (File.Exists(srcUserConfigFile))
                        {
                            var destUserConfigFile = Path.Combine(selectedProfile.TargetDir, "USER-CONFIG.XML");
                            File.Copy(srcUserConfigFile, destUserConfigFile, true);
                            SetFileReadWrite(destUserConfigFile);
                        }
                        else
                        {
                            // The fallback is the root of the source folder, not UserConfig; if
                            // neither file exists, the target's configuration is left as it is.
                            srcUserConfigFile = Path.Combine(selectedProfile.SourceDir, "USER-CONFIG.XML");
                            if (File.Exists(srcUserConfigFile))
                            {
                                var destUserConfigFile = Path.Combine(selectedProfile.TargetDir, "USER-CONFIG.XML");
                                File.Copy(srcUserConfigFile, destUserConfigFile, true);
                                SetFileReadWrite(destUserConfigFile);
                            }
                        }
                        break;
                }
            };
            worker.WorkerReportsProgress = true;
            // Raised on the thread that started the worker, here the UI thread, so the handler can
            // update the window.
            worker.ProgressChanged += (mysender, args) =>
            {
                mainWin.SetProgress(0, 0, args.UserState as string);
            };
            worker.RunWorkerCompleted += CopyWorkerReady;
            // Each click creates and starts a new worker.
            worker.RunWorkerAsync();
        }

        public void RunStarter(MainWindow mainWin)
        {
            this.mainWin = mainWin;

            ReadConfigFile();

            var srcBaseDir = Path.Combine(startDir, SOURCE_BASE_DIR);
            var srcClientPath = Path.Combine(srcBaseDir, "Client.exe");
            var prodVersion = FileVersionInfo.GetVersionInfo(srcClientPath).FileVersion;
            var destStartDir = Path.Combine(Path.GetTempPath(), TEMP_START_DIR + prodVersion);

            selectedProfile = new StarterProfile
            {
                SourceDir = srcBaseDir,
                TargetDir = destStartDir,
                TargetExists = File.Exists(Path.Combine(destStartDir, MobilXtClientExeName))
            };
            
            selectedProfile.EnsureSourceIsComplete();

            var licenseDir = Path.Combine(srcBaseDir, StarterProfile.LicenseBaseDir);
            selectedProfile.LicenseList = BuildLicenseList(licenseDir);
            this.mainWin.SetLicenseList(selectedProfile.LicenseList);
            this.mainWin.InitDialog(selectedProfile, CopyHandler);
        }
    }
}
