namespace MobileClientXT.Applications.ViewModels.Risikobeurteilung
{
    using MobileClientXT.Applications.Views.Risikobeurteilung;
    using MobileClientXT.Domain;

    /// <summary>
    /// Viewmodel of the ManageRiskassessmentViewModel view.
    /// </summary>
    public class ManageRiskAssessmentViewModel : ManagementBaseViewModel<RiskAssessmentResult>
    {
        #region constructor Section

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageRiskAssessmentViewModel"/> class.
        /// </summary>
        public ManageRiskAssessmentViewModel(IManageRiskAssessmentView view)
            : base(view)
        {
        }


        #endregion
    }
}
