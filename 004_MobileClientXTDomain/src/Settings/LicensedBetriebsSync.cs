namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Art der lizenzierten Betriebssynchronisation; Undefined ist der Vorgabewert der Lizenz.
    /// </summary>
    public enum LicensedBetriebsSync
    {
        Undefined,
        Active,
        Ignore,
        Upload
    }
}
