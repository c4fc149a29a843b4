/*
 * Holds a feed sample on top of the sample data shared in ProbenahmeBase. Several descriptive
 * values have two sources, a catalog entry or list and a free-text field. The getters prefer the
 * catalog and fall back to the text. The constructor creates the finding, species-quota and
 * examination-order lists, so callers can add to them at once. MultiMethoden and
 * MultiMethodenCodes start as null. The examination-order count can be pinned to a value or
 * derived from the order list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class FmProbenahme : ProbenahmeBase
    {

        #region Fields
        /// <summary>
        /// Free-text backing values. They are returned only when the matching catalog entry or
        /// quota list gives no name.
        /// </summary>
        string futtermittelBezeichnung;
        string tierartBezeichnung;
        /// <summary>
        /// Explicit examination-order count. Null means the count is taken from
        /// UntersuchungsAuftraege.
        /// </summary>
        private int? anzahlUAuftraege;
        #endregion Fields

        #region Constructors

        public FmProbenahme()
            : base()
        {
            BefundList = new List<Befund>();

            TierArtEinmischQuoten = new List<FmProbenahmeTierart>();
            UntersuchungsAuftraege = new List<UntersuchungsAuftrag>();
        }

        #endregion Constructors
        
        #region Publics

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares every list and catalog object
        /// with the original, so adding to BefundList on one also changes the other.
        /// </summary>
        public FmProbenahme Clone()
        {
            return (FmProbenahme)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns null when the assigned plan position is not an FmProbenplanPosition.
        /// </summary>
        public FmProbenplanPosition GetProbenplanPosition()
        {
            return (ProbenplanPosition as FmProbenplanPosition);
        }

        #endregion Publics

        #region Properties
       
        public List<Befund> BefundList { get; set; }

        /// <summary>
        /// The catalog name wins whenever FuttermittelArt is set and has a non-empty name. The
        /// setter only changes the fallback text, so a value set here stays hidden until the
        /// catalog entry is cleared or has no name.
        /// </summary>
        public string FuttermittelBezeichnung
        {
            get
            {
                if (FuttermittelArt != null && !string.IsNullOrEmpty(FuttermittelArt.Name))
                {
                    return FuttermittelArt.Name; // Katalog hat Vorrang
                }
                else
                {
                    return futtermittelBezeichnung;
                }
            }
            set { futtermittelBezeichnung = value; }
        }

        public string TierartBezeichnung
        {
            get
            {
                // Any non-empty quota list overrides the stored text. The species names are joined
                // with no separator, so quotas for Rind and Schwein give RindSchwein. An empty or
                // null list falls back to the setter's value.
                if (TierArtEinmischQuoten != null && TierArtEinmischQuoten.Count > 0)
                {
                    // Einmischquotenliste immer vorzuziehen und als Roh-String liefern                    
                    return TierArtEinmischQuoten.Aggregate("", (current, y) => current + y.Tierart.Name);
                }

                return tierartBezeichnung;
            }
            set { tierartBezeichnung = value; }
        }

        public GebindeCatalogEntry Gebinde { get; set; }

        public ProbenKennzeichnungsPruefung ProbenKennzeichnungsPruefung { get; set; }
        public String ProbenKennzeichnungsPruefungText { get; set; }

        public FuttermittelartCatalogEntry FuttermittelArt { get; set; }

        public List<FmProbenahmeTierart> TierArtEinmischQuoten { get; set; }

        public InverkehrbringerArtenCatalogEntry Inverkehrbringer { get; set; }

        public String PartieId { get; set; }

        public FuttermittelFormenCatalogEntry FuttermittelForm { get; set; }

        public HerkunftCatalogEntry Herkunft { get; set; }

        public LaenderCatalogEntry HerkunftsStaat { get; set; }

        public Boolean OekoFuttermittel { get; set; }

        public DateTime? HerstellungsDatum { get; set; }

        public DateTime? LieferDatum { get; set; }

        public String LieferNr { get; set; }

        public LiefernachweisArtCatalogEntry LiefernachweisArt { get; set; }
        
        public string Haltbarkeit { get; set; }

        public HaltbarkeitsArtenCatalogEntry HaltbarkeitsArt { get; set; }

        public String EntnahmeOrt { get; set; }
        
        public EntnahmeplatzCatalogEntry Entnahmeplatz { get; set; }

        public VerschlussArtenCatalogEntry VerschlussArt { get; set; }

        public KennzeichnungCatalogEntry Kennzeichnung { get; set; }

        public Double? ProbenMenge { get; set; }
     
        public Double? ProbenMengeAnzahl { get; set; }
        
        public GebindeCatalogEntry ProbenMengeGebinde { get; set; }
     
        public EinheitenCatalogEntry ProbenMengeEinheit { get; set; }

        public Boolean IsProbenMengeCa { get; set; }

        public string ProbenMengeGesamt { get; set; }

        public Double? VorgefundeneMenge { get; set; }
        public Double? VorgefundeneMengeAnzahl { get; set; }
        public GebindeCatalogEntry VorgefundeneMengeGebinde { get; set; }
        public EinheitenCatalogEntry VorgefundeneMengeEinheit { get; set; }
        public Boolean IsVorgefundeneMengeCa { get; set; }
        public string VorgefundeneMengeGesamt { get; set; }

        public Double? GelieferteMenge { get; set; }
        public Double? GelieferteMengeAnzahl { get; set; }
        public GebindeCatalogEntry GelieferteMengeGebinde { get; set; }
        public EinheitenCatalogEntry GelieferteMengeEinheit { get; set; }
        public Boolean IsGelieferteMengeCa { get; set; }
        public string GelieferteMengeGesamt { get; set; }

        public IList<UntersuchungsAuftrag> UntersuchungsAuftraege { get; set; }

        public int? AnzahlUntersuchungsAuftraege 
        {
            // An explicitly set value wins, even 0. Setting null switches back to the live count;
            // for example, three entries in UntersuchungsAuftraege give 3.
            get { return anzahlUAuftraege ?? UntersuchungsAuftraege.Count; }
            set { anzahlUAuftraege = value; }
        }

        public string Probenzuordnung { get; set; }

        public List<Tuple<string, string>> MultiMethoden { get; set; }
        public List<string> MultiMethodenCodes { get; set; }

        /// <summary>
        /// True only when the order has an examination whose code is in MultiMethodenCodes. A null
        /// order, examination or code list gives false instead of throwing.
        /// </summary>
        public bool MultiMethodenContainsAuftrag(UntersuchungsAuftrag uauf)
        {
            return uauf != null && uauf.Untersuchung != null && MultiMethodenCodes != null &&
                   MultiMethodenCodes.Contains(uauf.Untersuchung.Code);
        }
        #endregion Properties
    }
}
