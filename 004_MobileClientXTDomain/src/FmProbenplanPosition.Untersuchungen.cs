/*
 * Adds to the feed plan position a list of examination-order positions and a remark about the
 * examinations entered.
 */
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public partial class FmProbenplanPosition : ProbenplanPositionBase
    {
        #region Properties

        public List<FmUntersuchungsAuftragsPosition> UntersuchungsPositionen { get; set; }

        public string BemerkungZuEingelegtenUntersuchungen { get; set; }

        #endregion Properties
    }
}
