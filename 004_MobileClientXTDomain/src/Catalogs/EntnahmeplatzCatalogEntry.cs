using MobileClientXT.Foundation;
using System;

namespace MobileClientXT.Domain.Catalogs
{
    /// <summary>
    /// Place-of-sampling catalog entry; one fixed Id marks the whole premises.
    /// </summary>
    public class EntnahmeplatzCatalogEntry : CommonCatalogEntry
    {
        public const string GESAMTER_BETRIEB_ID = "2DC807CD48E7457E87B98A680C85922F";

        public static string GESAMTER_BETRIEB_NAME = "Betriebsstätte (allgemein)";

        /// <summary>
        /// Gibt an ob es sich bei dem Eintrag um "Betriebsstätte (allgemein)" handelt
        /// </summary>
        public bool IsGesamteBetriebsStaette
        {
            // Ordinal, case-sensitive comparison of the Id; a null Id gives false.
            get { return string.Equals(Id, GESAMTER_BETRIEB_ID); }
        }

        /// <summary>
        /// Places are nested by code: "0102" lies under "01". An entry is not its own child, and
        /// a parent without a code has no children.
        /// </summary>
        public bool IsChildOf(EntnahmeplatzCatalogEntry parent)
        {
            return parent != null && !string.IsNullOrEmpty(parent.Code) && Code != null
                   && Code.Length > parent.Code.Length && Code.StartsWith(parent.Code, StringComparison.Ordinal);
        }
    }

}
