/*
 * Narrows the abstract plan position to the feed-specific kind stored in FmProbenPlanPosition.
 */
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class FmUntersuchungsAuftragsPosition : UntersuchungsAuftragsPosition
    {
        public override ProbenplanPositionBase ProbenPlanPosition
        {
            get { return FmProbenPlanPosition; }
            // Any other plan type is stored as null.
            set { FmProbenPlanPosition = value as FmProbenplanPosition; }
        }

        public FmProbenplanPosition FmProbenPlanPosition { get; set; }
    }
}
