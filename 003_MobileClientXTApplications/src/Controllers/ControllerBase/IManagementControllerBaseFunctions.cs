namespace MobileClientXT.Applications.Controllers.ControllerBase
{
    /// <summary>
    /// Lets callers switch a management view to another perspective.
    /// </summary>
    public interface IManagementControllerBaseFunctions
    {
        /// <summary>
        /// Perspektive starten
        /// </summary>
        /// <param name="targetPerspective"></param>
        /// <param name="direction"></param>
        void Run(ManagementPerspective targetPerspective, TransitionDirection direction);
    }
}
