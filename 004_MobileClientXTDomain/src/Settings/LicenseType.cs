namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Art der Lizenz. Demo ist der Vorgabewert; alles über Demo darf synchronisieren.
    /// </summary>
    public enum LicenseType
    {
        Demo,
        Full,
        SubscriptionBased,
        Kundenportalkonto,
        NotAValidated
    }
}
