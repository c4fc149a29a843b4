/*
 * Base for GTIN lookups: only subclasses can fill Produkte, and they report failures through Error
 * and HasError.
 */
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain
{
    public abstract class GtinBase
    {
        public abstract GtinBase SetProdukte(string europeanArticleNumber);
        public abstract string GetServiceAddress(string placeholder = "#EAN_GTIN#");

        protected List<GtinProduktInfo> Produkte { get; set; }

        /// <summary>
        /// Without products it yields a new empty list; with a gtin, a new list of exact,
        /// case-sensitive matches; otherwise the stored list itself, so caller changes affect it.
        /// </summary>
        public List<GtinProduktInfo> GetProdukte(string gtin = null)
        {
            if (Produkte == null)
            {
                return new List<GtinProduktInfo>();
            }

            if (!string.IsNullOrEmpty(gtin))
            {
                return Produkte.Where(gtinProduktInfo => string.Equals(gtinProduktInfo.GTIN, gtin)).ToList();
            }

            return Produkte;
        }
        
        public string Error { get; protected set; }
        public bool HasError { get; protected set; }
    }
}
