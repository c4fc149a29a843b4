using MobileClientXT.Domain.Extensions;

namespace MobileClientXT.ExtensionInterface
{
    /// <summary>
    /// Liefert die Beschreibung einer Extension (Kennung, Titel, Version). Der ExtensionManager
    /// nimmt den ersten Typ einer Extension-Assembly, der diese Schnittstelle implementiert.
    /// </summary>
    public interface IExtensionInfoProvider
    {
        ExtensionInfo ProvideInfo();
    }
}
