
/*
 * Pairs a SyncMode with a description text; the parameterless constructor leaves both at their
 * defaults.
 */
namespace MobileClientXT.Domain.Sync
{
    public class SyncModeDescriptor
    {
        public SyncModeDescriptor()
        {
        }

        public SyncModeDescriptor(SyncMode syncMode, string description)
        {
            SyncMode = syncMode;
            Description = description;
        }

        public SyncMode SyncMode { get; set; }

        public string Description { get; set; }
    }
}
