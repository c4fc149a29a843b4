#region Using directives

#endregion

namespace MobileClientXT.RemoteServices
{

    /// <summary>
    /// Diese Klasse liefert in einem sehr lose gebundenen Rahmen verbreitete Service-Endpunkt-Einstellungen
    /// </summary>
    public static class DefaultServiceSettings
    {

        /// <summary>
        /// Same context value that UnifiedExportService passes as a literal "MOBIL" to both export
        /// requests; keep the two in step.
        /// </summary>
        public const string MOBIL_CONTEXT_NAME_ROOT = "MOBIL";

    }
}
