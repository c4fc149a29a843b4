/*
 * Two perspectives a management run can start in: mpEdit and mpTransmitted.
 */
namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    public enum ManagementPerspective
    {
        mpEdit,
        mpTransmitted
    }
}
