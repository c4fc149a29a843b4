namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Fachbereichsspezfische Einstellungen des Benutzers
    /// </summary>
    public class NoFachbereichUserSettings : FachbereichUserSettings
    {
        #region ctor

        /// <summary>
        /// Settings used when no department applies. Only the base defaults are set.
        /// </summary>
        public NoFachbereichUserSettings()
        {

        }

        #endregion
    }
}
