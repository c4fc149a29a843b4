namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// NumberProvider für die FM-Probenummern, mit eigenem Zähler
    /// </summary>
    public interface IFmNumberProvider : INumberProvider
    {
    }
}
