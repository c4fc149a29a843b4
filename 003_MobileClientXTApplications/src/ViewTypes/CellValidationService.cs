namespace MobileClientXT.Applications.ViewTypes
{
    /// <summary>
    /// Validation of a checklist cell. The rules per cell type are applied by the cell view type
    /// itself (its validation rules), so the service carries no state.
    /// </summary>
    public class CellValidationService
    {
    }
}
