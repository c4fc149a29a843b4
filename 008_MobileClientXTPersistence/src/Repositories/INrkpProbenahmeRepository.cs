/*
 * The activity and state repository for NrkpProbenahme, plus a check for an existing sample
 * number.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface INrkpProbenahmeRepository: IBasicTaetigkeitRepository<NrkpProbenahme>, IDomainTypeWithStateRepository<NrkpProbenahme>
    {
        bool ExistsWithProbeNummer(string probeNummer);
    }
}
