namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// NumberProvider für die Hygiene-Probenummern, mit eigenem Zähler
    /// </summary>
    public interface IHygNumberProvider : INumberProvider
    {
    }
}
