/*
 * Reports whether a sample number is already taken. It checks the sample repository of the current
 * area, LM or FM, and for every area also checks the number catalog.
 */
using System.ComponentModel.Composition;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Services
{
    [Export(typeof(INumberValidationService))]
    public class NumberValidationService : INumberValidationService
    {
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly ILmProbenahmeRepository lmProbenahmeRepository;
        private readonly IFmProbenahmeRepository fmProbenahmeRepository;

        [ImportingConstructor]
        public NumberValidationService(ICatalogEntryRepository catalogEntryRepository, ILmProbenahmeRepository lmProbenahmeRepository, IFmProbenahmeRepository fmProbenahmeRepository)
        {
            this.catalogEntryRepository = catalogEntryRepository;
            this.lmProbenahmeRepository = lmProbenahmeRepository;
            this.fmProbenahmeRepository = fmProbenahmeRepository;
        }

        public virtual bool ProbenummerExists(string probenummer)
        {
            bool probeNummerExisting = false;
            // Only one of the two repositories is queried, chosen by the process-wide current
            // area; for any other area only the catalog decides.
            if (FbGlobal.Current == FbGlobal.MobilFachbereich.LM)
            {
                if (lmProbenahmeRepository != null)
                {
                    probeNummerExisting = lmProbenahmeRepository.ExistsWithProbeNummer(probenummer);
                }    
            }
            else if (FbGlobal.Current == FbGlobal.MobilFachbereich.FM)
            {
                if (fmProbenahmeRepository != null)
                {
                    probeNummerExisting = fmProbenahmeRepository.ExistsWithProbeNummer(probenummer);
                }    
            }

            // The catalog is searched with the upper-cased code, while the repositories get the
            // number exactly as passed.
            return probeNummerExisting || catalogEntryRepository.FindByCode<ProbenummerCatalogEntry>(probenummer.ToUpper()) != null;
        }
    }
}
