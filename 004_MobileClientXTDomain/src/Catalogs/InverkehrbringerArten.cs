namespace MobileClientXT.Domain.Catalogs
{
    /// <summary>
    /// ExternalIds of the InverkehrbringerArten catalog that the code handles itself. 98 (Hersteller) and
    /// 99 (Inverkehrbringen durch den Betrieb) are the ids the Kontrolle export tests; the ids of the
    /// other entries are not known, their negative values match no catalog entry.
    /// </summary>
    public enum InverkehrbringerArten : long
    {
        SelbstAnlieferung = -1,
        Haendler = -2,
        Transporteur = -3,
        Hersteller = 98,
        Betrieb = 99
    }
}
