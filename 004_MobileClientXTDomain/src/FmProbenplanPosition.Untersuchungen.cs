using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class FmProbenplanPosition : ProbenplanPositionBase
    {
        #region Properties

        /// <summary>
        /// Not initialised here, so it is null until assigned.
        /// </summary>
        public List<FmUntersuchungsPositionen> UntersuchungsPositionen { get; set; }

        public string BemerkungZuEingelegtenUntersuchungen { get; set; }

        #endregion Properties
    }
}
