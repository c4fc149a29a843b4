/*
 * Returns one cached SelectFilesController, creating it on the first call through
 * FactoryBase.CreateInstance and reusing it afterwards. When FbGlobal.Current is None it returns
 * null and creates nothing.
 */
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Foundation;
using System.ComponentModel.Composition.Hosting;

namespace MobileClientXT.Applications.Controllers.SelectFilesControllers
{
  public class SelectFilesControllerFactory : FactoryBase
  {
    SelectFilesController attachedDocumentController;

    public SelectFilesController GetSelectFilesController(CompositionContainer container)
    {
      SelectFilesController rtnController = null;
      if (FbGlobal.Current != FbGlobal.MobilFachbereich.None)
      {
        this.attachedDocumentController = CreateInstance(attachedDocumentController, container);
        rtnController = this.attachedDocumentController;
      }

      return rtnController;
    }
  }
}
