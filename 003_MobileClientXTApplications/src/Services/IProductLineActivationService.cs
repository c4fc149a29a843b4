using static MobileClientXT.Foundation.FbGlobal;
using System;

namespace MobileClientXT.Applications.Services
{
    /// <summary>
    /// Switches the product line and reports the user's department.
    /// </summary>
    public interface IProductLineActivationService
    {
        /// <summary>
        /// Setzt die Produktlinie auf die nach der MobilFachbereich-Definition übergeben Methode.
        /// </summary>
        void ActivatedPermittedProductLine(Action<object> afterSuccessfulSwitchAction = null, object switchActionParam = null);
        /// <summary>
        /// Liefert den Fachbereich für den aktuellen Benutzer.
        /// </summary>
        MobilFachbereich GetCurrentFachbereichForUser();
    }
}
