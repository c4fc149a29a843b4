/*
 * Links one Tierarten catalog entry and a Quote value to its owning FmProbenahme.
 */
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain {
	public class FmProbenahmeTierart : DomainType {
		public TierartenCatalogEntry Tierart { get; set; }
		public double Quote { get; set; }

		public FmProbenahme FmProbenahme { get; set; }
	}
}
