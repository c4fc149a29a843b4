/*
 * Six gesture kinds, from next and back to pinch and reset.
 */
namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    public enum SwipeFunction
    {
        sfNext,
        sfBack,
        sfUp,
        sfDown,
        sfPinch,
        sfReset
    }
}
