namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// Kind of input of a checklist cell, one per cell type.
    /// </summary>
    public enum ChecklistEntryType
    {
        Text,
        Checkbox,
        Combobox,
        Date,
        Numeric
    }
}
