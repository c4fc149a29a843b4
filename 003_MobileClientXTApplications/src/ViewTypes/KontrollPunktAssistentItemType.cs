/*
 * Assistant items are either folders or Kontrollpunkte.
 */
namespace MobileClientXT.Applications.ViewTypes
{
    public enum KontrollPunktAssistentItemType
    {
        kpaiFolder,
        kpaiKontrollpunkt
    }
}
