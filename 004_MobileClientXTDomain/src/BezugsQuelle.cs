/*
 * Builds a supply-source record that pairs a CommonAddress with its source kind, the
 * Inverkehrbringer flag and an external business id. The factory returns null instead of an object
 * when every address text is empty.
 */
namespace MobileClientXT.Domain
{
    public class BezugsQuelle : DomainType
    {

        public static BezugsQuelle CreateBezugsQuelle(string bezeichnung, string zusatz, string strasse, string hausnummer,
            string plz, string ort, Catalogs.BezugsquellenArtenCatalogEntry bzArt, bool inverkehrbringer, string betriebExternalId, string email = null)
        {
            BezugsQuelle bezugsQuelle = null;

            // One non-empty address field is enough. bzArt, inverkehrbringer, betriebExternalId
            // and email alone never create an object, so callers must handle a null result.
            if (!string.IsNullOrEmpty(bezeichnung) || !string.IsNullOrEmpty(zusatz) || !string.IsNullOrEmpty(strasse) ||
                !string.IsNullOrEmpty(hausnummer) ||
                !string.IsNullOrEmpty(plz) || !string.IsNullOrEmpty(ort))
            {
                bezugsQuelle = new BezugsQuelle
                {
                    Quelle = new CommonAddress
                    {
                        Bezeichnung = bezeichnung,
                        ZusatzBezeichnung = zusatz,
                        Strasse = strasse,
                        Hausnummer = hausnummer,
                        Postleitzahl = plz,
                        Ort = ort,
                        Email = email
                    },
                    BezugsQuellenArt = bzArt,
                    IsInverkehrbringer = inverkehrbringer,
                    BetriebExternalId = betriebExternalId
                };
            }

            return bezugsQuelle;
        }


        public CommonAddress Quelle { get; set; }

        public string BetriebExternalId { get; set; }

        public Catalogs.BezugsquellenArtenCatalogEntry BezugsQuellenArt { get; set; }

        public bool IsInverkehrbringer { get; set; }
    }
}
