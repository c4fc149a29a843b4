/*
 * Decides whether a Hyg sample number is already taken. It checks the Hyg sampling repository, but
 * only when the current area is LM, and always checks the sample-number catalog by upper-cased
 * code.
 */
using System.ComponentModel.Composition;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services {
    [Export(typeof(IHygNumberValidationService))]
    public class HygNumberValidationService : IHygNumberValidationService {
        private readonly IHygProbenahmeRepository hygProbenahmeRepository;
        private readonly ICatalogEntryRepository catalogEntryRepository;

        [ImportingConstructor]
        public HygNumberValidationService(
            ICatalogEntryRepository catalogEntryRepository,
            IHygProbenahmeRepository hygProbenahmeRepository) {
            this.hygProbenahmeRepository = hygProbenahmeRepository;
            this.catalogEntryRepository = catalogEntryRepository;
        }

        public bool ProbenummerExists(string probenummer) {
            var envIsKnown = false;
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM) {
                envIsKnown = hygProbenahmeRepository.ExistsWithProbeNummer(probenummer);
            }

            // A hit in either source counts as existing. The catalog code is compared upper-cased,
            // and a null number would fail at ToUpper.
            return envIsKnown ||catalogEntryRepository.FindByCode<ProbenummerCatalogEntry>(probenummer.ToUpper()) != null;
        }
    }
}
