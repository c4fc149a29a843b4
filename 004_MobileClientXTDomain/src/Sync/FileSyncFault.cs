namespace MobileClientXT.Domain.Sync
{
    /// <summary>
    /// Fehler der Dateisynchronisation. Werte über Undefined sind Fehler.
    /// </summary>
    public enum FileSyncFault
    {
        Success,
        Undefined,
        UnknowError
    }
}
