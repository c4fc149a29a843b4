/*
 * Hands out one SelectPicturesController per factory instance, created through
 * FactoryBase.CreateInstance and cached in a field for later calls. It returns a controller for
 * any Fachbereich except None.
 */
using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Controllers.SelectPicturesControllers {

	#region class: SelectPicturesControllerFactory

	public class SelectPicturesControllerFactory : FactoryBase {

		#region fields

		private SelectPicturesController selectPicturesController;

		#endregion

		#region public

		/// <summary>
		/// Erzeugt (falls noch nicht vorhanden) den SelectPicturesController. (Für jeden gesetzten Fachbereich.)
		/// </summary>
		/// <param name="container">Der verwendete DI-Container.</param>
		/// <returns>Die Instanz.</returns>
		public SelectPicturesController GetSelectPicturesController(CompositionContainer container) {
			SelectPicturesController retValue = null;
			// When FbGlobal.Current is None, null is returned and the cached field is neither
			// created nor changed.
			if (FbGlobal.Current != FbGlobal.MobilFachbereich.None) {
				this.selectPicturesController = CreateInstance<SelectPicturesController>(this.selectPicturesController, container);
				retValue = this.selectPicturesController;
			}

			return retValue;
		}

		#endregion

	} // class SelectPicturesControllerFactory

	#endregion // class SelectPicturesControllerFactory

} // namespace MobileClientXT.Applications.Controllers.SelectPicturesControllers
