namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Terminfilter der Betriebsliste. Der Name (ausser Undefiniert) wird als Parametername der Suche verwendet.
    /// </summary>
    public enum FilterTermin
    {
        Undefiniert,
        FilterAplahabetisch,
        NEXT_KONTROLL,
        NEXT_TERMIN,
        NACHKONTROLLE,
        LAST_KONTROLL
    }
}
