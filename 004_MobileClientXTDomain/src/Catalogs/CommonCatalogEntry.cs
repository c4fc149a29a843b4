/*
 * Defines the catalog entry model: a shared base with name, short name, code, external id,
 * position and a selection flag, and many thin subclasses that only give each catalog its own
 * type. CatalogEntryWithAddress adds postal fields and derives display strings from them, and
 * several catalogs inherit it and add their own number field. HierarchicalCatalogEntry adds a
 * parent reference by external id and a static pass that resolves it to the parent's Id across a
 * whole list. The assistant and control-point entries link catalogs into trees and lists of
 * related entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain.Catalogs
{
    public class CommonCatalogEntry : DomainType
    {
        public string Name { get; set; }

        public string ShortName { get; set; }
        public string Code { get; set; }
        public long ExternalId { get; set; }
        public int Position { get; set; }
        public bool Auswahl { get; set; }

        /// <summary>
        /// Position 0 only repeats the int default. Auswahl true is the one real change, so a new
        /// entry counts as selectable until it is set otherwise.
        /// </summary>
        public CommonCatalogEntry()
        {
            Position = 0;
            Auswahl = true;
        }
    }

    public class AnredenCatalogEntry : CommonCatalogEntry { }

    public class BehoerdenPersonalCatalogEntry : CommonCatalogEntry { }

    public class BetriebsartKategorieCatalogEntry : CommonCatalogEntry { }

    public class BezugsMasseinheitCatalogEntry : CommonCatalogEntry { }

    /// <summary>
    /// The formatted getters are computed on every read and do not guard against null parts.
    /// string.Format turns a null into empty text, so the separators still appear.
    /// </summary>
    public class CatalogEntryWithAddress : CommonCatalogEntry
    {
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Ortsteil { get; set; }
        public string Land { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Stored in ShortName, so setting either property changes both, and an address entry has
        /// no separate short name.
        /// </summary>
        public string Zusatzbezeichnung
        {
            get { return ShortName; }
            set { ShortName = value; }
        }

        public string StrasseHausnummer 
        { 
            get
            {
                // With Strasse "B" and Hausnummer null the result is "B " with a trailing space,
                // because nothing is trimmed here.
                return string.Format("{0} {1}", Strasse, Hausnummer); 
            }
        }
        public string PlzOrt
        { 
            get
            {
                return string.Format("{0} {1}", Plz, Ort); 
            }
        }

        public string PlzOrtStrasseNummer
        {
            get
            {
                // Plz "10", Ort "A", Strasse "B", Hausnummer "3" gives "10 A, B 3".
                return string.Format("{0} {1}, {2} {3}", Plz, Ort, Strasse, Hausnummer);
            }
        }

        public string PlzOrtOrtsteilStrasseNummer
        {
            get
            {
                // The district is added in parentheses only when it is neither null nor empty:
                // Ortsteil "C" gives "10 A (C), B, 3", and an empty Ortsteil gives "10 A, B, 3".
                // Unlike PlzOrtStrasseNummer, a comma separates street and house number here.
                return string.Format("{0} {1}{2}, {3}, {4}", Plz, Ort, ((Ortsteil == null || Ortsteil.Equals("")) ? "" : " (" + Ortsteil + ")"), Strasse, Hausnummer);
            }
        }

        public string AdresseKomplett
        {
            get
            {
                // Land is appended after a comma even when it is null, which leaves "B 3, 10 A, "
                // with a trailing separator.
                return string.Format("{0}, {1}, {2}", StrasseHausnummer, PlzOrt, Land);
            }
        }
        public string AdresseKomplettDetail
        {
            get
            {
                // Missing parts leave blank lines, and Trim removes newlines and spaces only at
                // the two ends. With only Zusatzbezeichnung and Land null the result is "B 3\n10
                // A". With Ortsteil null but Land "D" it is "B 3\n10 A\n\nD", keeping the empty
                // middle line.
                string tmp =   Zusatzbezeichnung + "\n"
                    + StrasseHausnummer + "\n"
                    + PlzOrt + "\n"
                    + Ortsteil + "\n"
                    + Land;
                return tmp.Trim(new char[] { '\n', ' ' });

            }
        }                   
    }
    
    public class CheckListCatalogEntry : CommonCatalogEntry
    {
        public Byte[] Definition { get; set; }
    }

    public class DokumentArtCatalogEntry : CommonCatalogEntry { }

    public class FreierAuftragCatalogEntry : CommonCatalogEntry { }

    /// <summary>
    /// RealParentId stays unset until SetRealParentIdOfAllEntries runs over a list that holds the
    /// parent.
    /// </summary>
    public class HierarchicalCatalogEntry : CommonCatalogEntry
    {
        public string ParentExternalId { get; set; }
        
        public string RealParentId { get; set; }
        public bool IsRoot
        {
            get
            {
                // An entry is a root when ParentExternalId is null, empty or "-1". Any other text
                // makes it a child, even if no entry with that id exists.
                if (string.IsNullOrEmpty(ParentExternalId))
                {
                    return true;
                }
                else if (ParentExternalId.Equals("-1"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Looks up the realparentid for every entry in the given list. 
        /// One entry knows its <see cref="ParentExternalId"/> and compares that with the value returned by the <paramref name="idValueProviderFunc"/>
        /// function. If both match, the id of the parent is stored in <see cref="RealParentId"/>
        /// </summary>
        /// <param name="list"></param>
        public static void SetRealParentIdOfAllEntries(IList<HierarchicalCatalogEntry> list, Func<HierarchicalCatalogEntry, string> idValueProviderFunc = null)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list", "List of catalog entries must not be null");
            }

            // By default entries are keyed by ExternalId as decimal text, so ParentExternalId "42"
            // matches the entry with ExternalId 42.
            idValueProviderFunc = idValueProviderFunc ?? ((e) => { return e.ExternalId.ToString(); });

            // ToDictionary throws if two entries yield the same key or a key is null. The map is
            // built before the loop so that parents placed later in the list are still found.
            var catalogEntryDictionary = list.ToDictionary(entry => idValueProviderFunc(entry));
            foreach (var entry in list)
            {
                if (!entry.IsRoot)
                {
                    // A child whose parent is not in the list keeps whatever RealParentId it
                    // already had, because the value is not cleared.
                    if (catalogEntryDictionary.ContainsKey(entry.ParentExternalId))
                    {
                        // Stores the parent's Id, not its external key.
                        entry.RealParentId = catalogEntryDictionary[entry.ParentExternalId].Id;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the seven shared fields into a new entry. ParentExternalId and RealParentId stay
        /// null, so the copy is a root until a parent is set. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static HierarchicalCatalogEntry FromCommonCatalogEntry(CommonCatalogEntry commonCatalogEntry)
        {
            return new HierarchicalCatalogEntry()
            {
                Id = commonCatalogEntry.Id,
                Code = commonCatalogEntry.Code,
                Name = commonCatalogEntry.Name,
                ShortName =  commonCatalogEntry.ShortName,
                ExternalId = commonCatalogEntry.ExternalId,
                Auswahl = commonCatalogEntry.Auswahl,
                Position = commonCatalogEntry.Position
            };
        }
    }

    public class FuttermittelartCatalogEntry : HierarchicalCatalogEntry { }

    public class FuttermittelFormenCatalogEntry : CommonCatalogEntry { }

    public class FuttermittelartKategorieCatalogEntry : CommonCatalogEntry { }

    public class HandelCatalogEntry : CommonCatalogEntry { }

    public class JahresUmsatzCatalogEntry : CommonCatalogEntry { }

    public class GemeindenCatalogEntry : CommonCatalogEntry { }

    public class GeschlechtCatalogEntry : CommonCatalogEntry { }

    public class HaendlerCatalogEntry : CatalogEntryWithAddress
    {
        public string HaendlerNr { get; set; }
    }

    public class HaltungsformGefluegelCatalogEntry : CommonCatalogEntry { }

    public class HaltungsformWildCatalogEntry : CommonCatalogEntry { }

    public class HerkunftCatalogEntry : CommonCatalogEntry { }

    public class HerstellerMahlMischCatalogEntry : CatalogEntryWithAddress
    {
        public string HerstellerNr { get; set; }
    }

    public class ProbenartenCatalogEntry : CommonCatalogEntry { }

    public class HygProbenartenCatalogEntry : ProbenartenCatalogEntry { }

    public class PSchwerpunkteCatalogEntry : CommonCatalogEntry { }

    public class HygPSchwerpunkteCatalogEntry : PSchwerpunkteCatalogEntry { }

    public class HygTierartCatalogEntry : CommonCatalogEntry
    {
        public string AdvCode { get; set; }
    }

    public class InverkehrbringerArtenCatalogEntry : CommonCatalogEntry { }

    public class JaNeinCatalogEntry : CommonCatalogEntry { }

    public class KennzeichnungCatalogEntry : CommonCatalogEntry { }

    /// <summary>
    /// No constructor creates the list, so EntnahmeplatzCatalogEntries is null until it is
    /// assigned.
    /// </summary>
    public class KontrollpunktAssistentRootNodeCatalogEntry : CommonCatalogEntry
    {
        public System.Collections.Generic.List<EntnahmeplatzCatalogEntry> EntnahmeplatzCatalogEntries { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// All three lists start null. Nothing here keeps ParentNode and Children consistent, so
    /// whoever builds the tree must set both sides.
    /// </summary>
    public class KontrollpunktAssistentTreeNodeCatalogEntry : CommonCatalogEntry
    {
        public KontrollpunktAssistentTreeNodeCatalogEntry ParentNode { get; set; }

        public System.Collections.Generic.List<KontrollpunktAssistentTreeNodeCatalogEntry> Children { get; set; }

        public System.Collections.Generic.List<KontrollPunkteCatalogEntry> KontrollPunkteCatalogEntries { get; set; }

        public KontrollpunktAssistentRootNodeCatalogEntry RootNode { get; set; }

        public bool MergeWithRoot { get; set; }

        public string Description { get; set; }
    }

    public class KontrollPunkteCatalogEntry : CommonCatalogEntry
    {
        public string VerstossText { get; set; }
        public string BehebungsText { get; set; }
        public string Description { get; set; }
        public string Fundstelle { get; set; }
        public string Gesetz { get; set; }

        /// <summary>
        /// These three values are nullable, so null stays distinct from 0 or false.
        /// </summary>
        public Nullable<int> Hervorhebung { get; set; }
        public Nullable<bool> UseInKennzichnungsKontrolle { get; set; }
        public Nullable<bool> IsDefaultForKennzeichnung { get; set; }

        public string FeststellungsText { get; set; }

        /// <summary>
        /// Marks control points of the public announcement scheme (Oeffentliches
        /// Bekanntmachungswesen). No catalog column carries this flag yet, so no entry is marked.
        /// </summary>
        public bool IsOeffentlichesBekanntmachungswesen { get { return false; } }
    }

    public class KontrollartenCatalogEntry : CommonCatalogEntry
    {
        public bool IsFristRelevant { get; set; }
        public string Prozesscode { get; set; }
    }

    public class AnlieferOrteCatalogEntry : CommonCatalogEntry {}

    public class EntschaedigungenCatalogEntry : CommonCatalogEntry { }

    public class BezeichnungsFundstellenCatalogEntry : CommonCatalogEntry {}

    public class DatenloggerCatalogEntry : CommonCatalogEntry {}

    public class HerstellerCatalogEntry : CatalogEntryWithAddress
    {
        public string HerstellerNr { get; set; }
    }

    public class LagerCatalogEntry : CatalogEntryWithAddress
    {
        public string LagerNr { get; set; }
    }

    public class LagerungCatalogEntry : CommonCatalogEntry { }

    public class LieferantCatalogEntry : CatalogEntryWithAddress
    {
        public string LieferantNr { get; set; }
    }

    public class LiefernachweisArtCatalogEntry : CommonCatalogEntry { }

    public class HygMaterialCatalogEntry : CommonCatalogEntry
    {
        public string AdvCode { get; set; }
    }

    public class MonateCatalogEntry : CommonCatalogEntry { }

    public class NachweisErwerbCatalogEntry : CommonCatalogEntry { }

    public class NrkpMaterialCatalogEntry : CommonCatalogEntry { }

    public class NrkpProbenartenCatalogEntry : ProbenartenCatalogEntry { }

    public class NrkpPSchwerpunkteCatalogEntry : PSchwerpunkteCatalogEntry { }

    public class NrkpTierartCatalogEntry : CommonCatalogEntry { }

    public class PersonalFunktionCatalogEntry : CommonCatalogEntry { }

    public class PraxisArtenCatalogEntry : CommonCatalogEntry { }

    public class ProbenahmeOrtCatalogEntry : CommonCatalogEntry { }
    
    public class ProbenplanJahrCatalogEntry : CommonCatalogEntry { }

    public class ProbenummerCatalogEntry : CommonCatalogEntry { }

    public class ProduktklasseMarktkontrolleCatalogEntry : CommonCatalogEntry { }

    public class QmArbeitsAnweisungenCatalogEntry : CommonCatalogEntry { }

    public class TransportCatalogEntry : CommonCatalogEntry { }
}
