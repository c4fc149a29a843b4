namespace MobileClientXT.Domain.Sync
{
    /// <summary>
    /// Art der Synchronisation; Invalid ist der kleinste Wert (keine gültige Art).
    /// </summary>
    public enum SyncMode
    {
        Invalid,
        Server,
        File
    }
}
