using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Applications.ViewTypes
{
    /// <summary>
    /// Empty result of a checklist cell that has no stored result yet. The cell view type replaces
    /// it by a result of the cell's own type when the result is read.
    /// </summary>
    public class ChecklistResultEntryCell : ChecklistResultCell
    {
        public string CheckResult { get; set; }
    }
}
