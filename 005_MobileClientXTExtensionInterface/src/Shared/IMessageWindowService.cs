/*
 * Declares modal message dialogs: info, warning and error notices, yes/no questions, and a text
 * editor that returns the edited string.
 */
using System.Windows.Controls;
using MobileClientXT.Domain;

namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Interface für die Message-Dialog-Service Klasse
    /// </summary>
    public interface IMessageWindowService
    {
        void ShowInfoMessage(string caption, string message);
        void ShowWarningMessage(string caption, string message);
        void ShowErrorMessage(string caption, string message);
        bool ShowQuestionYesNo(string caption, string message);
        /// <summary>
        /// optionChecked is passed by ref so the implementation can hand back a changed option
        /// state; autoAcceptValue and autoAcceptTime default to false and 0.
        /// </summary>
        bool ShowQuestionYesNoDefault(string caption, string message, ref bool optionChecked, string optionText = null, bool autoAcceptValue = false, long autoAcceptTime = 0);
        string ShowTextEdit(string caption, string text);
    }
}
