using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers {

	#region class: RiskAssessmentControllerFactory

	/// <summary>
	/// Hands out the risk assessment controllers and keeps each one in a field so later calls reuse
	/// it instead of building a new one.
	/// </summary>
	public class RiskAssessmentControllerFactory : FactoryBase {

		#region fields

		private DocumentRiskAssessmentController documentRiskAssessmentController;
		private ManageRiskAssessmentController manageRiskAssessmentController;

		#endregion

		#region public

		/// <summary>
		/// Erzeugt (falls noch nicht vorhanden) den DocumentRiskAssessmentController. (Für den Lebensmittel- und den TAM-Fachbereich.)
		/// </summary>
		/// <param name="container">Der verwendete DI-Container.</param>
		/// <returns>Die Instanz.</returns>
		public DocumentRiskAssessmentController GetDocumentRiskAssessmentController(CompositionContainer container) {
			DocumentRiskAssessmentController retValue = null;
			// Only the Lebensmittel and Tam areas get a controller; for any other area, including
			// NotSet, this returns null and callers must handle that.
			if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM || FbGlobal.Current == FbGlobal.MobilFachbereich.TAM) {
				// The stored instance is handed back into CreateInstance so an existing controller
				// is kept and only a missing one is built.
				this.documentRiskAssessmentController = CreateInstance<DocumentRiskAssessmentController>(this.documentRiskAssessmentController, container);
				retValue = this.documentRiskAssessmentController;
			}

			return retValue;
		}

		/// <summary>
		/// Erzeugt (falls noch nicht vorhanden) den ManageRiskAssessmentController. (Für den Lebensmittel- und den TAM-Fachbereich.)
		/// </summary>
		/// <param name="container">Der verwendete DI-Container.</param>
		/// <returns>Die Instanz.</returns>
		public ManageRiskAssessmentController GetManageRiskAssessmentController(CompositionContainer container) {
			ManageRiskAssessmentController retValue = null;
			// Same area rule as the document controller: outside Lebensmittel and Tam the result
			// is null.
			if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM || FbGlobal.Current == FbGlobal.MobilFachbereich.TAM) {
				this.manageRiskAssessmentController = CreateInstance<ManageRiskAssessmentController>(this.manageRiskAssessmentController, container);
				retValue = this.manageRiskAssessmentController;
			}

			return retValue;
		}

		#endregion

	} // class RiskAssessmentControllerFactory

	#endregion // class RiskAssessmentControllerFactory

} // namespace MobileClientXT.Applications.Controllers.RiskAssessmentControllers
