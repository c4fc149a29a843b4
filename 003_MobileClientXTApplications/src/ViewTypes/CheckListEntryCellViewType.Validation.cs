namespace MobileClientXT.Applications.ViewTypes
{
    public partial class CheckListEntryCellViewType
    {
        /// <summary>
        /// The service the cell is validated with.
        /// </summary>
        public CellValidationService CellValidationService { get; set; }
    }
}
