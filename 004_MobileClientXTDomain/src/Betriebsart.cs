using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using System;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Domain
{
    public class Betriebsart : ExternalAssociatedDomainType
    {
        public string Name { get; set; }

        ///<summary>
        ///Bemerkung
        ///</summary>
        public string Bemerkung { get; set; }

        ///<summary>
        ///Anmeldedatum
        ///</summary>
        public DateTime Anmeldung { get; set; }

        ///<summary>
        ///Abmeldedatum
        ///</summary>
        public DateTime Abmeldung { get; set; }

        ///<summary>
        ///Gibt an ob die Betriebsart als Hauptbetriebsart gekennzeichnet ist
        ///</summary>
        public bool IsHauptBetriebsArt { get; set; }

        ///<summary>
        ///Gibt an ob die Betriebsart (Erntebetrieb) Saisonbetrieb ist
        ///</summary>
        public bool IsSaisonBetrieb { get; set; }

        ///<summary>
        ///Gibt an ob die Betriebsart eine Risikobetriebsart ist
        ///</summary>
        public bool IsRisikoBetriebsArt { get; set; }

        ///<summary>
        ///Basispunktzahl die dem Auswahlkatalog "Betriebsarten" zugeordnet ist
        ///</summary>
        public double RisikoBasisPunkte { get; set; }

        ///<summary>
        ///Punktemaximum bis zu welchem gemessen werden soll
        ///</summary>
        public double RisikoPunkteBis { get; set; }

        ///<summary>
        ///Zugeordener Fachbereich
        ///</summary>
        public FachbereicheCatalogEntry FachbereicheCatalogEntry { get; set; }

        ///<summary>
        ///Auswahl der Betriebsart
        ///</summary>
        public BetriebsartenCatalogEntry BetriebsartenCatalogEntry { get; set; }

        ///<summary>
        ///Betrieb
        ///</summary>
        public Betrieb Betrieb { get; set; }

        ///<summary>
        ///Code der gewählten Betriebsart
        ///</summary>
        public string Code
        {
            // Yields null when no catalog entry is chosen, so callers must handle a missing code
            // instead of an empty one.
            get
            {
                if (BetriebsartenCatalogEntry == null) return null;
                return BetriebsartenCatalogEntry.Code;
            }
        }
    }
}
