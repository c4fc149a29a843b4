/*
 * Starts the application by checking that no process named after the client executable is running,
 * then lets the controller fill the main window and shows it modally. Any exception from that
 * setup is shown in an error box, and the application shuts down with code 0 once the dialog has
 * closed or the message is dismissed.
 */
namespace VelbeTia
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;

    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            StarteGalsaniaMobilXT();
        }

        public void Error(string Message)
        {
            MessageBox.Show(Message, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public bool MobilXTIsRunning(string ExeName)
        {
            // Process names carry no extension, so "client.exe" becomes "client" before the
            // lookup, and any process with that name counts as running.
            var procs = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ExeName));
            return procs.Count() > 0;
        }

        public void StarteGalsaniaMobilXT()
        {
            var Starter = new MobilStarterController();

            try
            {
                if (!MobilXTIsRunning(MobilStarterController.MobilXtClientExeName))
                {
                    var MainWin = new MainWindow();
                    Starter.RunStarter(MainWin);
                    MainWin.ShowDialog();
                }
                else
                {
                    Error("Bitte beenden Sie zuerst das aktuelle GALSANIA Mobil XT");
                }
            }
            catch(Exception ex)
            {
                Error(ex.Message);
            }
            // Reached on every path, so the app ends after the dialog closes, after the refusal
            // message, or after an error.
            this.Shutdown(0);
        }
    }
}
