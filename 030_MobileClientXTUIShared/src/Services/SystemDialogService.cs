/*
 * Exposes the system open, save and folder pickers through ISystemDialogService, exported for MEF
 * composition. Each method builds a new dialog, passes its start folder through ExistingDirectory
 * first and shows it modally. The open and save dialogs come from Microsoft.Win32 and report
 * acceptance as a nullable true. The folder picker comes from Windows Forms and reports
 * DialogResult.OK.
 */
using System.ComponentModel.Composition;
using System.IO;
using MobileClientXT.ExtensionInterface.Shared;
using Microsoft.Win32;

namespace MobileClientXT.UI.Shared.Services
{
    /// <summary>
    /// Die Datei- und Ordnerdialoge des Systems. Jede Methode liefert den gewählten Pfad, bei Abbruch einen leeren Text.
    /// </summary>
    [Export(typeof(ISystemDialogService))]
    public class SystemDialogService : ISystemDialogService
    {
        public string ShowOpenDialog(string baseDirectory, string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter, InitialDirectory = ExistingDirectory(baseDirectory) };
            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }

        public string ShowSaveDialog(string suggestedFilename, string defaultExtension, string filter, string baseDirectory = null)
        {
            var dialog = new SaveFileDialog
            {
                FileName = suggestedFilename,
                DefaultExt = defaultExtension,
                Filter = filter,
                InitialDirectory = ExistingDirectory(baseDirectory)
            };
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }

        public string ShowFolderBrowseDialog(string message, string baseDirectory)
        {
            // The Windows Forms dialog is IDisposable, hence the using block around showing it.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = message, SelectedPath = ExistingDirectory(baseDirectory) })
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        private static string ExistingDirectory(string directory)
        {
            // A null, empty or no longer existing folder becomes an empty string, so no dialog is
            // pointed at a folder that is gone.
            return !string.IsNullOrEmpty(directory) && Directory.Exists(directory) ? directory : string.Empty;
        }
    }
}
