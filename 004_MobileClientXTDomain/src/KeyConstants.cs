namespace MobileClientXT.Domain
{
    /// <summary>
    /// Idents of central config items (CentralConfigItem.Ident) that are read and written by name.
    /// </summary>
    public static class KeyConstants
    {
        /// <summary>
        /// Time of the last complete synchronisation; SyncController stores it under this ident
        /// after a sync in which every job succeeded.
        /// </summary>
        public const string FINAL_SYNC = "FINAL_SYNC";
    }
}
