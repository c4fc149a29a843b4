namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Prüfung der FM-Probenummern
    /// </summary>
    public interface IFmNumberValidationService : INumberValidationService
    {
    }
}
