/*
 * Holds the data of one food sampling on top of ProbenahmeBase: catalog references, dates, free
 * text and quantities, each quantity with a nullable "ca." flag. The constructor fills both list
 * properties with empty lists, so callers can add to them at once, although the public setters can
 * still replace them with null. ProduktartBezeichnung prefers the Name of the selected Produktart
 * catalog entry and falls back to separately stored text. Clone makes a shallow copy, and
 * GetProbenplanPosition narrows the inherited ProbenplanPosition to the food variant.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    /// <summary>Lebensmittel Probenahme</summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class LmProbenahme : ProbenahmeBase
    {
        /// <summary>
        /// Only the two lists are created here. Every other reference and nullable property starts
        /// as null, so readers must check catalog entries and dates before using them.
        /// </summary>
        public LmProbenahme()
        {
            UntersuchungsZiele = new List<UntersuchungsZieleCatalogEntry>();
            Auszeichnungen = new List<AuszeichnungenCatalogEntry>();
        }

        /// <summary>Gegenzweitprobe-Art</summary>
        public GzpCatalogEntry GegenZweitprobeArt { get; set; }

        /// <summary>Gegenzweitprobe-Siegelnummer</summary>
        public String GzpSiegelNummer { get; set; }

        /// <summary>Gegenzweitprobe-Entsiegelungsdatum</summary>
        public DateTime? GzpEntsiegelungsDatum { get; set; }

        /// <summary>Produktart</summary>
        public ProduktartenCatalogEntry Produktart { get; set; }

        /// <summary>
        /// Backing text for ProduktartBezeichnung. It is returned only while Produktart is null or
        /// has an empty Name.
        /// </summary>
        private string produktartBezeichnung;

        /// <summary>Produktart.Bezeichnung</summary>
        public String ProduktartBezeichnung
        {
            get
            {
                // Example: with Produktart.Name "A" and stored text "B", the getter returns "A".
                // Once Produktart is set to null, it returns "B".
                if (Produktart != null && !String.IsNullOrEmpty(Produktart.Name))
                    return Produktart.Name;
                else
                    return produktartBezeichnung;
            }
            set
            {
                // The text is stored even while a catalog entry is selected. It only shows up
                // again after the entry is removed or its Name becomes empty.
                produktartBezeichnung = value;
            }
        }
        /// <summary>Produkt EAN-Code</summary>
        public String EANCode { get; set; }

        /// <summary>Auszeichnungen</summary>
        public IList<AuszeichnungenCatalogEntry> Auszeichnungen { get; set; }

        /// <summary>Entnahmeplatz</summary>
        public EntnahmeplatzCatalogEntry Entnahmeplatz { get; set; }

        /// <summary>Entnahmeplatz Bemerkung</summary>
        public String EntnahmeplatzBemerkung { get; set; }

        /// <summary>Entnahmeplatz Abteilung</summary>
        public BetriebsAbteilung EntnahmeAbteilung { get; set; }

        /// <summary>Aktuelle Haltbarkeit</summary>
        public String Haltbarkeit { get; set; }

        /// <summary>Aktuelle Haltbarkeitsart</summary>
        public HaltbarkeitsArtenCatalogEntry Haltbarkeitsart { get; set; }

        /// <summary>Probenkennung vom Hersteller o.Ä.</summary>
        public String ExterneProbenKennung { get; set; }

        /// <summary>Art der externen Probenkennung</summary>
        public ExterneProbenkennungsArtenCatalogEntry ExterneProbenkennungsArt { get; set; }

        /// <summary>Lagertemperatur</summary>
        public Decimal? LagerTemperatur { get; set; }

        /// <summary>Zusatzmatrixcode-Angabe</summary>
        public ZusatzMatrixCodeAngabenCatalogEntry ZusatzMatrixCode { get; set; }

        /// <summary>Verarbeitung/Behandlung</summary>
        public VerarbeitungenCatalogEntry Verarbeitung { get; set; }

        /// <summary>Angebotsform</summary>
        public AngebotsformenCatalogEntry Angebotsform { get; set; }

        /// <summary>Angebotsform-Bemerkung</summary>
        public String AngebotsformBemerkung { get; set; }

        /// <summary>Verpackung</summary>
        public VerpackungenCatalogEntry Verpackung { get; set; }

        /// <summary>Lieferscheindatum</summary>
        public DateTime? LieferscheinDatum { get; set; }

        /// <summary>Lieferdatum</summary>
        public DateTime? LieferDatum { get; set; }

        /// <summary>Rechnungsdatum</summary>
        public DateTime? RechnungsDatum { get; set; }

        /// <summary>Herstellungsdatum</summary>
        public DateTime? HerstellungsDatum { get; set; }

        /// <summary>Herkunftsland</summary>
        public LaenderCatalogEntry Herkunfsland { get; set; }

        /// <summary>Herkunftsgemeinde</summary>
        public PostleitzahlenCatalogEntry Herkunftsgemeinde { get; set; }

        /// <summary>Zusatzangabe</summary>
        public HerkunftAngabenCatalogEntry ZusatzHerkunft { get; set; }

        /// <summary>Anzahl ist "ca."-Wert</summary>
        public Boolean? IsAnzahlCa { get; set; }

        /// <summary>Anzahl</summary>
        public Double? Anzahl { get; set; }

        /// <summary>Mengeneinheit der Anzahl</summary>
        public GebindeCatalogEntry Gebinde { get; set; }

        /// <summary>Menge ist "ca."-Wert</summary>
        public Boolean? IsMengeCa { get; set; }

        /// <summary>Menge</summary>
        public Double? Menge { get; set; }

        /// <summary>Mengeneinheit der Menge</summary>
        public EinheitenCatalogEntry MengenEinheit { get; set; }

        /// <summary>Bezogene Anzahl ist "ca."-Wert</summary>
        public Boolean? IsBezogeneAnzahlCa { get; set; }

        /// <summary>Bezogene Anzahl</summary>
        public Double? BezogeneAnzahl { get; set; }

        /// <summary>Vorhandene Anzahl ist "ca."-Wert</summary>
        public Boolean? IsVorhandeneAnzahlCa { get; set; }

        /// <summary>Vorhandene Anzahl</summary>
        public Double? VorhandeneAnzahl { get; set; }

        /// <summary>BV-Gebinde</summary>
        public GebindeCatalogEntry BVGebinde { get; set; }

        /// <summary>BV-Menge ist "ca."-Wert</summary>
        public Boolean? IsBVMengeCa { get; set; }

        /// <summary>BV-Menge</summary>
        public Double? BVMenge { get; set; }

        /// <summary>BV-Mengeneinheit der Menge</summary>
        public EinheitenCatalogEntry BVMengenEinheit { get; set; }

        /// <summary>Untersuchungsziele</summary>
        public IList<UntersuchungsZieleCatalogEntry> UntersuchungsZiele { get; set; }

        /// <summary>Bemerkung für die Untersuchungsstelle</summary>
        public String BemerkungUamt { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone shares the same Auszeichnungen and
        /// UntersuchungsZiele list instances and the same catalog entry objects. Adding to a list
        /// on one object therefore changes the other.
        /// </summary>
        public LmProbenahme Clone()
        {
            return (LmProbenahme)MemberwiseClone();
        }

        /// <summary>
        /// The as-cast never throws: it returns null when ProbenplanPosition is null or is not an
        /// LmProbenplanPosition.
        /// </summary>
        public LmProbenplanPosition GetProbenplanPosition()
        {
            return ProbenplanPosition as LmProbenplanPosition;
        }

    }
}
