/*
 * Rebuilds an embedded Firebird database by backing it up to a temporary file and restoring it
 * into a sibling ".new" file, then swapping that file in for the original. On load the database
 * path comes from the command line and the ".new" and ".backup" paths are derived from it; these
 * three fields are the state shared by every later step. Start disables the buttons and runs the
 * backup and restore on a worker task. A continuation on the UI thread then either reports the
 * failure or calls FinishOptimize, which checks the new file, asks whether to keep the old one and
 * renames the files. ReportProgress is how both the worker thread and UI code show status text.
 */
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace DbOptimize {
  public partial class MainWindow : Window
  {
    private string dbFileName;
    private string dbBackupFileName;
    private string dbNewFileName;

        public MainWindow()
        {
            this.InitializeComponent();
        }

    private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Every connection (backup source, restore target and the check) uses this builder, so all
        /// of them open the file in embedded mode with dialect 3 and UTF8.
        /// </summary>
        public string GetConnectionString(string name)
        {
            FbConnectionStringBuilder connectionStringBuilder = new FbConnectionStringBuilder();
            connectionStringBuilder.ServerType = FbServerType.Embedded;
            connectionStringBuilder.Dialect = 3;
            connectionStringBuilder.UserID = "SYSDBA";
            connectionStringBuilder.Password = "masterkey";
            connectionStringBuilder.Database = name;
            connectionStringBuilder.Charset = "UTF8";
            return connectionStringBuilder.ToString();
        }

        private void BackupAndRestoreDatabase(string sourceFile, string targetFile)
        {
            this.TextBlockProgress.Text = "Initialisiere Datenbank Optimierung ...";
            // This is captured here on the UI thread, so the continuation runs there and
            // FinishOptimize can update controls and show a MessageBox.
            TaskScheduler scheduleRestoreDb = TaskScheduler.FromCurrentSynchronizationContext();
            Task optimizeTask = new Task((Action)(() =>
            {
                 Thread.Sleep(4000);

                // GetTempFileName creates an empty file; deleting it keeps just a unique path for
                // the backup to write to.
                string backupPath = Path.GetTempFileName();
                File.Delete(backupPath);

                FbBackup fbBackup = new FbBackup();
                fbBackup.ConnectionString = this.GetConnectionString(sourceFile);
                fbBackup.BackupFiles.Add(new FbBackupFile(backupPath, new int?(2048)));
                fbBackup.Verbose = true;
                fbBackup.Options = FbBackupFlags.IgnoreLimbo;
                // Service output is raised on the worker thread during Execute and is passed to
                // ReportProgress, which marshals it to the UI.
                fbBackup.ServiceOutput += this.ServiceOutput;
                fbBackup.Execute();


                if (File.Exists(targetFile))
                {
                   this.ReportProgress("Versuche die Datei " + targetFile + " zu löschen");
                    File.Delete(targetFile);
                }

                Thread.Sleep(2000);

                FbRestore fbRestore = new FbRestore();
                fbRestore.ConnectionString = this.GetConnectionString(targetFile);
                fbRestore.BackupFiles.Add(new FbBackupFile(backupPath, new int?(2048)));
                // The restored database is written with 4096-byte pages, whatever page size the
                // source used.
                fbRestore.PageSize = new int?(4096);
                fbRestore.Verbose = true;
                fbRestore.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
                fbRestore.ServiceOutput += this.ServiceOutput;
                fbRestore.Execute();
                
                Thread.Sleep(2000);
                File.Delete(backupPath);
               }));
            // Runs whether the task succeeded or threw; FinishOptimize only runs after a successful
            // backup and restore, and a failure is reported instead.
            optimizeTask.ContinueWith((Action<Task>)(t =>
            {
                if (t.IsFaulted)
                {
                    this.ReportProgress("Optimierung fehlgeschlagen: " + t.Exception.GetBaseException().Message + " Alte DB wird beibehalten.");
                }
                else
                {
                    this.FinishOptimize();
                }
            }), scheduleRestoreDb);
            // The task is started only after the continuation is attached, so the outcome is
            // always handled.
            optimizeTask.Start();
        }

        private void ServiceOutput(object sender, ServiceOutputEventArgs e)
        {
            this.ReportProgress(e.Message);
        }

        private void ReportProgress(string message)
        {
            // BeginInvoke queues the update asynchronously, so this can be called from any thread;
            // each message replaces the last, e.g. "[14:05:09]  - text".
            this.Dispatcher.BeginInvoke((Delegate)new Action(() => this.TextBlockProgress.Text = "[" + DateTime.Now.ToString("HH:mm:ss") + "]  - " + message)); 
        }

         private void ButtonStart_OnClick(object sender, RoutedEventArgs e)
            {
                TextBlockHint.Visibility = Visibility.Visible;
               // Close stays disabled until FinishOptimize completes the swap; on any failure path
               // it is not re-enabled.
               this.ButtonClose.IsEnabled = false;
               this.ButtonStart.IsEnabled = false;
               this.TextBlockBegin.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

               this.BackupAndRestoreDatabase(dbFileName, dbNewFileName);
            }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Index 0 is the executable itself, so a length above 1 means a database path was
            // passed.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                this.dbFileName = Environment.GetCommandLineArgs()[1];
                if (File.Exists(dbFileName))
                {
                    // For "C:\db\x.fdb" this gives "C:\db\x.fdb.new" and "C:\db\x.fdb.backup".
                    this.dbNewFileName = this.dbFileName + ".new";
                    this.dbBackupFileName = this.dbFileName + ".backup";
                    this.TextBlockFile.Text = this.dbFileName;
                    this.ButtonStart.IsEnabled = true;
                }
                else
                {
                    this.TextBlockFile.Text = "Datenbank-Datei " + this.dbFileName + " existiert nicht!";
                }
            }
            else
            {
                this.TextBlockFile.Text = "Keine Datenbank-Datei per Commandline definiert!";
            }
        }

        private void FinishOptimize()
        {
            // Files are only touched after the new database passes the check; otherwise the
            // original stays in place and the ".new" file is left beside it.
            if (this.CheckDatabase())
            {
                this.ReportProgress("Lösche altes DB backup");
                // An old backup from an earlier run is removed first, because File.Move in
                // RenameDatabases throws if the destination already exists.
                File.Delete(dbBackupFileName);

                FileInfo oldDbFile = new FileInfo(this.dbFileName);
                // Integer division truncates, e.g. 5,000,000 bytes / 1024 = 4882, / 1024 = 4 MB.
                long backupSize = oldDbFile.Length > 0 ? (oldDbFile.Length / 1024) / 1024 : 0;
                string message = $"Soll die unoptimierte Datenbank-Datei gesichert werden? \nGröße der Sichungsdatei würde betragen: {backupSize} MB";
                MessageBoxResult result = MessageBox.Show(message, "Backup sichern", MessageBoxButton.YesNo, MessageBoxImage.Question);
                // Yes keeps the ".backup" file after the swap; No deletes it, but only if the swap
                // succeeded.
                if (result == MessageBoxResult.Yes)
                {
                    this.RenameDatabases();
                }
                else
                {
                    if (this.RenameDatabases())
                    {
                        File.Delete(dbBackupFileName);
                    }
                }

                this.TextBlockFile.Text = "Bitte GALSANIA Mobil erneut starten!";

                this.ButtonClose.IsEnabled = true;
            }
            else
            {
                this.ReportProgress("Datenbank Connection Test war nicht erfolgreich. Alte DB wird beibehalten.");
            }
        }


        /// <summary>
        /// Swaps in two moves: original to ".backup", then ".new" to the original path. If the
        /// second move throws, the first is reversed so the original path again holds the old
        /// database. Returns true only when the new database is in place; an exception from the
        /// first move reaches the caller.
        /// </summary>
        private bool RenameDatabases()
        {
            this.ReportProgress("Backup erstellen");
            File.Move(dbFileName, this.dbBackupFileName);

            this.ReportProgress("Neue DB umbenennen");
            try
            {
                File.Move(dbNewFileName, this.dbFileName);
                this.ReportProgress("Erfolgreich umbenannt. Das Programm kann beendet werden.");
                return true;
            }
            catch (Exception)
            {
                File.Move(this.dbBackupFileName, dbFileName);
                this.ReportProgress("Alte Db ist wiederhergestellt! Das Programm kann beendet werden.");
            }

            return false;
        }

        private bool CheckDatabase()
        {
            bool checkOk = false;
            this.ReportProgress("Datenbank Connection Test durchführen...");
            try
            {
                // The check opens the restored ".new" file, not the original.
                using (FbConnection conn = new FbConnection(this.GetConnectionString(dbNewFileName)))
                {
                    conn.Open();

                    using (FbCommand cmd = conn.CreateCommand())
                    {
                        // The check passes only if the VERSIONINFO table can be read and has at
                        // least one row; any exception, such as a missing table or a failed open,
                        // leaves checkOk false.
                        cmd.CommandText = "SELECT COUNT(*) FROM VERSIONINFO";

                        object result = cmd.ExecuteScalar();
                        if (result != null && Convert.ToInt32(result) > 0)
                        {
                            this.ReportProgress("Datenbank Connection Test erfolgreich...");
                            checkOk = true;
                        }
            }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                try
                {
                    // Clearing the pools means no pooled connection keeps the new file open when
                    // RenameDatabases moves it.
                    FbConnection.ClearAllPools();
                }
                catch (Exception)
                {
            }
            }

            Thread.Sleep(2000);
            return checkOk;
        }

    }
}
