/*
 * Check cell definition: its default state, plus flags naming what selecting it triggers for the
 * entry and its children.
 */
namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class CheckCellType : ChecklistEntryCellDefinition
    {
        public bool DefaultCheckValue { get; set; }

        public bool TriggersSubentryValidation { get; set; }

        public bool BeanstandungIfSelected { get; set; }

        public bool KontrolliertIfSelected { get; set; }

        public bool ChildsDisabledIfSelected { get; set; }
    }
}
