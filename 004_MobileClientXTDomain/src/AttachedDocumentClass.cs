/*
 * Lists the classes an attached document can belong to as integer codes, with adcUnknown = -1 for
 * a class that is not recognised.
 */
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public enum AttachedDocumentClass
    {
        adcUnknown = -1,
        adcProbenahmeForm = 0,
        adcHerstellerAnschreiben,
        adcProbenahmeAttachment,
        adcKontrollBericht,
        adcRisikobeurteilungBericht,
        adcRisikobeurteilung,
        adcKontrollAttachment,
        /// <summary>
        /// The members above count up implicitly from 0 to 6. From here on every value is explicit,
        /// and 7 to 9, 12 and 16 have no member.
        /// </summary>
        adcMobilDocument = 10,
        adcProbenahmeBericht = 11,
        adcChecklistReport = 13,
        adcNichtKontrollBericht = 14,
        adcWeitereTaetigkeitBericht = 15,
        adcBetriebsListe = 17,
        adcA5Etikett2 = 18,
        Order = 19,
        FormbaseElectronic = 20,
        MobileReservationCanceled = 21,
        DrugOut = 22,
        StructureRating = 23,
        OtherRiskDocument = 24,
        FmReport = 25,
        Bestandsplan = 26,
        SpoGraphic = 27,
        Gefaehrdungsbeurteilung = 28,
        Uebersichtsbild = 29,
        Massnahmenplan = 30,
        Foto = 31,
        Soptograph = 32
    }
}
