using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Domain;
using System;

namespace MobileClientXT.Applications.Services
{
    /// <summary>
    /// Dienst-Schnittstelle für die Betriebsauswahl
    /// </summary>
    public interface IBetriebCentralService
    {
        /// <summary>
        /// Methode setzt aktuellen Betrieb
        /// </summary>
        /// <param name="betrieb"></param>
        void SetCurrentBetrieb(Betrieb betrieb, bool isMainProcessBetrieb = true);

        /// <summary>
        /// Methode um den Dienst auf den Anfangszustand zurückzusetzen
        /// </summary>
        void Reset(bool resetSearch = false);

        /// <summary>
        /// Event feuert, wenn sich der aktuelle Betrieb geändert hat
        /// </summary>
        event EventHandler<BetriebModifiedEventArg> BetriebModifiedEvent;

        /// <summary>
        /// Dienst einschalten
        /// </summary>
        void EnableService();
        /// <summary>
        /// Dienst ausschalten
        /// </summary>
        void DisableService();

        /// <summary>
        /// Zeigt einen bestimmten View innerhalb der Stammdaten an
        /// </summary>
        /// <param name="targetView"></param>
        void ShowSpecialView(object targetView, String processHeading);

    }
}
