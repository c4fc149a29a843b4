/*
 * Decides whether a sample number is already taken. In the LM field area it first checks the
 * stored NRKP samplings using the number as given. In every area it then looks the number up by
 * code in the sample number catalogue, upper-cased there only, so "p-42" matches catalogue code
 * "P-42".
 */
using System.ComponentModel.Composition;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Services
{
    [Export(typeof(INrkpNumberValidationService))]
    public class NrkpNumberValidationService : INrkpNumberValidationService
    {
        private readonly INrkpProbenahmeRepository nrkpProbenahmeRepository;
        private readonly ICatalogEntryRepository catalogEntryRepository;

        [ImportingConstructor]
        public NrkpNumberValidationService(
            ICatalogEntryRepository catalogEntryRepository,
            INrkpProbenahmeRepository nrkpProbenahmeRepository)
        {
            this.nrkpProbenahmeRepository = nrkpProbenahmeRepository;
            this.catalogEntryRepository = catalogEntryRepository;
        }

        public bool ProbenummerExists(string probenummer)
        {
            var prob = false;

            if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
            {
                prob = this.nrkpProbenahmeRepository.ExistsWithProbeNummer(probenummer);
            }

            // The catalogue lookup runs only when the sampling check found nothing.
            return prob || this.catalogEntryRepository.FindByCode<ProbenummerCatalogEntry>(probenummer.ToUpper()) != null;
        }
    }
}
