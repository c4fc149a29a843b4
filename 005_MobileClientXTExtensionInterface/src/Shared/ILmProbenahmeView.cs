namespace MobileClientXT.ExtensionInterface.Shared
{
    /// <summary>
    /// View der LM-Formulare (Probenahme, Kontrolle); sie wird den Basisklassen als IDocumentFormBaseView übergeben.
    /// </summary>
    public interface ILmProbenahmeView : IDocumentFormBaseView
    {
    }
}
