/*
 * Two values, tfeInitial and tfeFinal, naming an initial and a final execution stage.
 */
namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    public enum TransitionFuncExecution
    {
        tfeInitial,
        tfeFinal
    }
}
