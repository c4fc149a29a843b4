/*
 * Result of a date cell; null means no date is set.
 */
using System;

namespace MobileClientXT.Domain.Checklists.CellTypes
{
    public class DateValueCellResult : ChecklistResultCell
    {
        public DateTime? DateValue { get; set; }
    }
}
