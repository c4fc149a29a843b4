using System.ComponentModel.Composition.Hosting;
using MobileClientXT.Applications.Controllers.ControllerBase;

namespace MobileClientXT.Applications.Controllers.WeiteretaetigkeitenControllers
{
    /// <summary>
    /// Hands out the controllers for further activities and keeps each one in a field so later
    /// calls reuse it instead of building a new one.
    /// </summary>
    public class WeitereTaetigkeitControllerFactory : FactoryBase
    {
        private DocumentWeitereTaetigkeitBaseController documentWeitereTaetigkeitController;
        private ManageWeiterTaetigkeitController manageWeiterTaetigkeitController;

        /// <summary>
        /// Erzeugt (falls noch nicht vorhanden) den DocumentWeitereTaetigkeitBaseController.
        /// </summary>
        /// <param name="container">Der verwendete DI-Container.</param>
        /// <returns>Die Instanz.</returns>
        public DocumentWeitereTaetigkeitBaseController GetDocumentWeitereTaetigkeitController(CompositionContainer container)
        {
            this.documentWeitereTaetigkeitController = CreateInstance(this.documentWeitereTaetigkeitController, container);
            return this.documentWeitereTaetigkeitController;
        }

        /// <summary>
        /// Erzeugt (falls noch nicht vorhanden) den ManageWeiterTaetigkeitController.
        /// </summary>
        /// <param name="container">Der verwendete DI-Container.</param>
        /// <returns>Die Instanz.</returns>
        public ManageWeiterTaetigkeitController GetManageWeiterTaetigkeitController(CompositionContainer container)
        {
            this.manageWeiterTaetigkeitController = CreateInstance(this.manageWeiterTaetigkeitController, container);
            return this.manageWeiterTaetigkeitController;
        }
    }
}
