/*
 * Plain settable record of a Betrieb's IDs, a parent Taetigkeit ID and a MutableState.
 */
namespace MobileClientXT.Domain.External
{
    public class TaetigkeitInfo
    {
        public string BetriebId { get; set; }
        public string BetriebExternalId { get; set; }
        public string ParentTaetigkeitId { get; set; }
        public MutableState State { get; set; }
    }
}
