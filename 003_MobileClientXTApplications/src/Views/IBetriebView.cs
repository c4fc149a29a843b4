using MobileClientXT.Domain.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    /// <summary>
    /// Business list with sorting, visible columns and an appointment filter.
    /// </summary>
    public interface IBetriebView : IView
    {
        void ShowLoadingScreen(bool show);
        void UpdateView();
        /// <summary>
        /// Fragt die aktuelle Sorttierungsspalte sowie den aktuellen Sortierungszustand (auf- oder absteigend) ab
        /// </summary>
        /// <returns></returns>
        Tuple<string, ListSortDirection> GetCurrentSortColumnInfo();

        /// <summary>
        /// Returns the names of the columns currently shown.
        /// </summary>
        List<string> GetVisibleColumnNames();

        /// <summary>
        /// Setzt den Typ des Termins der Filteranzeige, wenn im Suchscreen direkt auf das icon geklickt wird
        /// </summary>
        /// <param name="filterTermin"></param>
        void SetFilterTerminType(FilterTermin filterTermin);

        /// <summary>
        /// Returns null when no appointment filter is set.
        /// </summary>
        FilterTermin? GetFilterTermin();
    }

}
