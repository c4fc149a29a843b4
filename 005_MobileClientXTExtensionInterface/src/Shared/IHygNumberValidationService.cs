namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// Prüfung der Hygiene-Probenummern
    /// </summary>
    public interface IHygNumberValidationService : INumberValidationService
    {
    }
}
