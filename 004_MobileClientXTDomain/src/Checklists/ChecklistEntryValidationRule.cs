/*
 * Lists six input rules for a checklist entry; None has value zero, so default() yields it.
 */
namespace MobileClientXT.Domain.Checklists
{
    /// <summary>
    /// Eingaberegel eines Checklisteneintrags.
    /// </summary>
    public enum ChecklistEntryValidationRule
    {
        None,
        Optional,
        Mandatory,
        Neutral,
        OptionalEntry,
        DependentEntry
    }
}
