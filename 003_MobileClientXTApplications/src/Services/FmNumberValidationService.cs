/*
 * Decides whether an FM sample number is already taken. It checks the FM sampling repository, but
 * only when the current area is FM, and always checks the sample-number catalog by upper-cased
 * code.
 */
using System.ComponentModel.Composition;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services {
    [Export(typeof(IFmNumberValidationService))]
    public class FmNumberValidationService : IFmNumberValidationService {
        private readonly IFmProbenahmeRepository fmProbenahmeRepository;
        private readonly ICatalogEntryRepository catalogEntryRepository;

        [ImportingConstructor]
        public FmNumberValidationService(
            ICatalogEntryRepository catalogEntryRepository,
            IFmProbenahmeRepository fmProbenahmeRepository) {
            this.fmProbenahmeRepository = fmProbenahmeRepository;
            this.catalogEntryRepository = catalogEntryRepository;
        }

        public bool ProbenummerExists(string probenummer) {
            var envIsKnown = false;
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM) {
                envIsKnown = fmProbenahmeRepository.ExistsWithProbeNummer(probenummer);
            }

            // The catalog lookup upper-cases the number while the repository gets it as given. The
            // argument must not be null, because ToUpper is called on it.
            return envIsKnown ||catalogEntryRepository.FindByCode<ProbenummerCatalogEntry>(probenummer.ToUpper()) != null;
        }
    }
}
