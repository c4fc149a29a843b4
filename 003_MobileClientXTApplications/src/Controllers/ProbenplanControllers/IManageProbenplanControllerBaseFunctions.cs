/*
 * Starts Probenplan position selection for an optional Betrieb, null by default, and returns to
 * the position detail view.
 */
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.Controllers.ProbenplanControllers
{
    public interface IManageProbenplanControllerBaseFunctions
    {
        void StartSelectProbenplanPosition(Betrieb betrieb = null);
        void BackToProbenplanPositionDetailView();
    }
}
