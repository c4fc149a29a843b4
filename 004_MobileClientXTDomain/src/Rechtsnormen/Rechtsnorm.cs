using System;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain.Rechtsnormen
{
    /// <summary>
    /// Rechtsnormkatalog gemäß Vorgabedokument 3012_Vorschriftendaten V1.3
    /// </summary>
    public class Rechtsnorm : ExternalAssociatedDomainType, IRechtsnormEntry
    {
        /// <summary>
        /// Schlüssel des Vorschriftendokuments
        /// </summary>
        public String Schluessel { get; set; }

        /// <summary>
        /// Key, ParentKey and Pos match the members of the same names on RechtsnormText; both types
        /// implement IRechtsnormEntry.
        /// </summary>
        public string Key { get; set; }

        public string ParentKey { get; set; }

        /// <summary>
        /// Held as a string, so it is compared as text, not as a number.
        /// </summary>
        public string Version { get; set; }

        public int Pos { get; set; }

        public RechtsnormTyp RechtsnormTyp { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Abkürzung wird amtlich verwendet und ist einheitlich beschrieben
        /// </summary>
        public string ShortName { get; set; }

        public string AbkAmtlich { get; set; }

        /// <summary>
        /// Abkürzung wird von den Nutzern verwendet - bitte auch Suchen!
        /// </summary>
        public string AbkUeblich { get; set; }

        /// <summary>
        /// Both bounds are nullable and independent.
        /// </summary>
        public DateTime? GultigVon { get; set; }
        public DateTime? GultigBis { get; set; }
    }
}
