using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MobileClientXT.ExtensionInterface
{
    /// <summary>
    /// The argument carries the new state, true when input is blocked.
    /// </summary>
    public delegate void WriteProtectionChanged(bool isWriteProtected);
    
    /// <summary>
    /// Schnittstelle für Write-Protect Ansteuerung
    /// </summary>
    public interface IExtensionWriteProtectionProvider
    {
        /// <summary>
        /// Raised after the protection state changes, with the new value.
        /// </summary>
        event WriteProtectionChanged OnWriteProtectionChanged;

        /// <summary>
        /// Setzt die Ansicht mit/ohne Schreibschutz (keine Eingabe möglich)
        /// </summary>
        void SetWriteProtection(bool writeProtected);

        /// <summary>
        /// Liefert den aktuellen Status des Schreibschutzes
        /// </summary>
        bool IsWriteProtected();
    }
}
