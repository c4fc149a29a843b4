/*
 * Six direction values passed as the direction argument of Run and ShowFinishPage.
 */
namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    public enum TransitionDirection
    {
        tdInitial,
        tdForward,
        tdBackward,
        tdIntermediate,
        tdIntermediateOut,
        tdNeutral
    }
}
