/*
 * Describes one grid column by header text and a type id, without change notification.
 */
namespace MobileClientXT.Applications.ViewTypes
{
    public class RiskCheckListGridColumnViewType
    {
        #region Properties ******************************************
        public string Header {get; set; }

        public string TypeId { get; set; }
        #endregion ***************************************************
    }
}
