/*
 * Event data that carries one SyncDescriptorType describing the item that was synchronized, fixed
 * at construction and exposed read-only to event handlers.
 */
namespace MobileClientXT.Applications.EventArguments
{
    using System;
    using MobileClientXT.Applications.ViewTypes;

    public class SyncEventArgs : EventArgs
    {
        private readonly SyncDescriptorType syncedItem;

        public SyncEventArgs(SyncDescriptorType syncedItem)
        {
            this.syncedItem = syncedItem;
        }

        public SyncDescriptorType SynchronizedItem
        {
            get
            {
                return this.syncedItem;
            }
        }
    }
}
