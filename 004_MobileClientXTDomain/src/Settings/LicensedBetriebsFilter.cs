namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Lizenzierte Filter der Betriebsliste; lbfAll schaltet alle frei.
    /// </summary>
    public enum LicensedBetriebsFilter
    {
        lbfAll,
        Favoriten,
        Ueberwachungsbezirke,
        Termine,
        Betreiber,
        Nebenbetriebsarten,
        Umkreis
    }
}
