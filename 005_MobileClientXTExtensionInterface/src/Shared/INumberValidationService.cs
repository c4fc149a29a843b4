using MobileClientXT.Domain;
using System.ComponentModel.Composition;

namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Schnittstelle für den NumberProvider
    /// </summary>
    public interface INumberValidationService
    {
        /// <summary>
        /// Services für den Zugriff auf Nummern [Probenummer;Auftragsnummer]
        /// </summary>

        bool ProbenummerExists(string Probenummer);
    }
}
