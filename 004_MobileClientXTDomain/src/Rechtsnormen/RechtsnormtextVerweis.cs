using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain.Rechtsnormen
{
    /// <summary>
    /// Verweise zwischen Texten einer Vorschrift, aber auch Interne Vorschriftenverweise
    /// Verweise zwischen verschiedenen Vorschriften sind aufgeteilt auf mehrere Vorschriftentexte, da die voneinander getrennt veröffentlicht werden können
    /// Gemäß 1.3-9
    /// </summary>
    public class RechtsnormTextVerweis : ExternalAssociatedDomainType
    {

        #region Construcor

        /// <summary>
        /// All properties start null or false, so IsOwi is false unless set.
        /// </summary>
        public RechtsnormTextVerweis()
        {
         
        }

        #endregion

         #region Properties

        /// <summary>
        /// Ersetzer (amtlich oder übliche Abkürzung, kein vollständiger Name)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///  Ziel des Verweises "von"
        /// </summary>
        public string SourceKey { get; set; }

        /// <summary>
        ///  Ziel des Verweises "Nach"
        /// </summary>
        public string DestKey { get; set; }

        /// <summary>
        /// Bei Innerbehördlichen auf den tatsächlichen Text: TXT_KEY == VENE_DEST_KEY
        /// </summary>
        public string KeyInfo { get; set; }

        /// <summary>
        /// Only the owning norm is held as an object. Both ends of the reference are plain keys and
        /// have to be resolved by key.
        /// </summary>
        public Rechtsnorm Rechtsnorm { get; set; }

        /// <summary>
        /// Innerbehördliche Vorschriften
        /// </summary>
        public bool IsOwi { get; set; }

        #endregion



    }
}
