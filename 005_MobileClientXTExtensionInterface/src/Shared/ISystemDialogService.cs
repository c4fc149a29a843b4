/*
 * Declares open-file, save-file and folder-browse dialogs, each returning the chosen path as a
 * string; only the save dialog's base directory is optional.
 */
using System.Windows;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public interface ISystemDialogService
    {
        string ShowOpenDialog(string baseDirectory, string filter);
        /// <summary>
        /// Öffnet einen Save-Dialog
        /// </summary>
        /// <returns>leer wenn escape gedrückt...</returns>
        string ShowSaveDialog(string suggestedFilename, string defaultExtension, string filter, string baseDirectory = null);
        string ShowFolderBrowseDialog(string message, string baseDirectory);
    }
}
