/*
 * Describes an inspection area: name, sampling place, department and control points. Flags record
 * whether the area was inspected and whether it belongs to a checklist.
 */
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    #region KontrollBereichBase

    public class KontrollBereichBase : DomainType
    {
        #region Constructors

        /// <summary>
        /// The control-point list is never null on a new instance, because it is assigned before
        /// Initialize is called.
        /// </summary>
        public KontrollBereichBase()
        {
            KontrollPunkte = new List<KontrollPunktBase>();
            Initialize();
        }

        #endregion Constructors

        #region Properties

        public string Name { get; set; }

        public EntnahmeplatzCatalogEntry EntnahmeplatzCatalogEntry { get; set; }

        public List<KontrollPunktBase> KontrollPunkte { get; set; }

        public bool IsKontrolliert { get; set; }

        public BetriebsAbteilung BetriebsAbteilung { get; set; }

        public bool IsChecklistenKontrollBereich { get; set; }
        #endregion Properties

    }

    #endregion KontrollBereichBase
}
