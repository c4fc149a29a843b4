namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Prüfung der NRKP-Probenummern
    /// </summary>
    public interface INrkpNumberValidationService : INumberValidationService
    {
    }
}
