namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// NumberProvider für die NRKP-Probenummern, mit eigenem Zähler
    /// </summary>
    public interface INrkpNumberProvider : INumberProvider
    {
    }
}
