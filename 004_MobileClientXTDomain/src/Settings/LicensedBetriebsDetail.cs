/*
 * Names the Betriebsdetails a license can unlock, numbered from 0 in declaration order.
 */
namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Lizenzierte Angaben der Betriebsdetails; lbdFull schaltet alle frei.
    /// </summary>
    public enum LicensedBetriebsDetail
    {
        /// <summary>
        /// As value 0 this is also the default of an unset field of this type.
        /// </summary>
        lbdFull,
        Betrieb,
        Betriebsart,
        Trivialbezeichnung,
        Zulassungsnummern,
        Verfahrensdaten,
        Sortiment,
        Bemerkung,
        AusgangsStoffe,
        Probenahmen,
        Kontrollen,
        Gefaehrdungsbeurteilung,
        Massnahmen,
        WeitereTaetigkeiten,
        Hidden_PraefillWithLastRiskassessmentresultForKontrolle
    }
}
