/*
 * Base data of a labelling-control position: trade name, remark, control point id, and links to an
 * assortment position and a sample.
 */
namespace MobileClientXT.Domain
{
    public class KennzeichnungsKontrollPositionBase : DomainType
    {
        #region Properties

        public string HandelsBezeichnung { get; set; }
        public string Bemerkung { get; set; }

        public string KontrollPunktId { get; set; }

        public SortimentsPositionBase SortimentsPosition { get; set; }
        public ProbenahmeBase Probenahme { get; set; }

        #endregion Properties
    }
}
