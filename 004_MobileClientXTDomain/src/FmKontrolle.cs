/*
 * Models a feed inspection: it extends KontrolleBase with labelling-check positions and feed
 * samples. FmKontrollBereiche links each inspection point to its labelling position as the areas
 * are read. The sample count comes from the sample list. Email settings are withheld when
 * IsMassnahmeInnendienst is set.
 */
using System.Linq;
using System.Collections.Generic;

namespace MobileClientXT.Domain
{
   public class FmKontrolle : KontrolleBase
    {
        public FmKontrolle()
        {
            FmBezeichnung = "Futtermittel Kontrolle";
            KennzeichnungsKontrollPositionList = new List<FmKennzeichnungsKontrollPosition>();
            FmProbenahmenList = new List<FmProbenahme>();
        }

        public string FmBezeichnung { get; set; }

        public List<FmKennzeichnungsKontrollPosition> KennzeichnungsKontrollPositionList { get; set; }

        public List<FmProbenahme> FmProbenahmenList { get; set; }


        public IEnumerable<FmKontrollBereich> FmKontrollBereiche
        {
            get
            {
                // Cast and Select are deferred, so the linking runs on each enumeration and writes
                // into the shared point objects. An area that is not an FmKontrollBereich throws
                // on enumeration. A point with no position whose KontrollPunktId equals its Id
                // gets null.
                return KontrollBereiche.Cast<FmKontrollBereich>().Select(kb =>
                    {
                        // fill Child-References of KKPs
                        if (kb.KontrollPunkte != null)
                        {
                            kb.KontrollPunkte.ForEach(kp => (kp as FmKontrollPunkt).KennzeichnungsKontrollPosition = KennzeichnungsKontrollPositionList.FirstOrDefault(kkp => string.Equals(kkp.KontrollPunktId, kp.Id)));
                        }
                        
                        return kb;
                    }
                    );
            }
        }

        public override int AnzahlEntnommeneProben
        {
            get
            {
                // The value always tracks FmProbenahmenList, so the empty setter below discards
                // any assigned count.
                return FmProbenahmenList.Count;
            }
            set { }
        }

        public string AuftragId { get; set; }

        public bool IsMassnahmeInnendienst { get; set; }

        public override  List<EmailSettings> ProvideEmailSettings(Settings.UserSettings userSettings, AttachedDocument attachedDocument, bool sendDocument2AllRecipiens = false)
        {
            // When IsMassnahmeInnendienst is true, callers get null instead of a recipient list,
            // and no base settings are built.
            return IsMassnahmeInnendienst ? null : base.ProvideEmailSettings(userSettings, attachedDocument, sendDocument2AllRecipiens);
        }
    }
}
