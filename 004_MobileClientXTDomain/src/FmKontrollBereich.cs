using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain
{
    /// <summary>
    /// Kontrollbereich für die Futtermittelkontrolle
    /// </summary>
    public class FmKontrollBereich
        : KontrollBereichBase
    {
        /// <summary>
        /// Ist dieser Bereich ein Wrapper für die Kennzeichnungskontrolle?
        /// </summary>
        public bool IsKennzeichnungsKontrollWrapper { get; set; }

        /// <summary>
        /// Kontrollpunkte als Futtermittel-Kontrollpunkte
        /// </summary>
        public IEnumerable<FmKontrollPunkt> FmKontrollPunkte
        {
            get
            {
                if (KontrollPunkte == null)
                {
                    return null;
                }

                // Cast is lazy: a point in KontrollPunkte that is not an FmKontrollPunkt throws
                // InvalidCastException only when the sequence is enumerated. Returns null rather
                // than an empty sequence when KontrollPunkte is null.
                return KontrollPunkte.Cast<FmKontrollPunkt>();
            }
        }
    }
}
