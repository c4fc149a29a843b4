/*
 * Date cell definition whose default date may be null.
 */
using System;

namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class DateValueCellType : ChecklistEntryCellDefinition
    {
        public DateTime? DefaultDateValue { get; set; }
    }
}
