namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Fachbereichsspezfische Einstellungen des Benutzers
    /// </summary>
    public class FmFachbereichUserSettings : FachbereichUserSettings
    {
        #region ctor

        /// <summary>
        /// Adds no settings to the base class.
        /// </summary>
        public FmFachbereichUserSettings()
        {

        }

        #endregion
    }
}
