using System.Collections.Generic;

namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// This class holds the data of one complete execution of a checklist. One checklist result has a link to its
    /// <see cref="ChecklistDefinition"/>, from which an instance of this class was created.
    /// </summary>
    public class ChecklistResult: DomainType
    {
        public string KontrolleId { get; set; }
        /// <summary>
        /// Starts with an empty result list, never null.
        /// </summary>
        public ChecklistResult()
        {
            this.ResultEntries = new List<ChecklistResultEntry>();
        }
        public ChecklistDefinition ChecklistDefinition { get; set; }

        /// <summary>
        /// A checklist result entry always belongs to one entry definiton in its definiton. This defintiton is linked
        /// by its id and its external id. So do not use the same id's in different definitions, or it will not work as
        /// expected.
        /// </summary>
        public List<ChecklistResultEntry> ResultEntries { get; set; }

        /// <summary>
        /// Returns the same object as ChecklistDefinition, not a copy.
        /// </summary>
        public ChecklistDefinition CompleteChecklistDefinition { get { return ChecklistDefinition; } }

    }

}
