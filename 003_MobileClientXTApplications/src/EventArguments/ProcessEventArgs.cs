/*
 * Event data that records which process raised the event and whether it succeeded, with both
 * values set after construction.
 */
namespace MobileClientXT.Applications.EventArguments
{
    using System;

    public class ProcessEventArgs : EventArgs
    {
        private string sourceProcessName;

        public string SourceProcessName
        {
            get
            {
                return this.sourceProcessName;
            }

            set
            {
                this.sourceProcessName = value;
            }
        }

        public bool Success { get; set; }
    }
}
