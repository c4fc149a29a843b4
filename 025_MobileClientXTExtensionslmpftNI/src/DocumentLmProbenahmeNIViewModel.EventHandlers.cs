/*
 * Keeps the sampling form's view model in step with what the user picks. When the business
 * changes, it replaces the staff and department lists and drops any selection that the new lists
 * no longer contain. When a manufacturer or supplier entry is picked, its address is copied into
 * the source fields, unless a one-shot manual-keep flag is set; the flag is then cleared. A
 * postal-code pick fills the code and place. Each validator returns an empty string for valid
 * input and a message otherwise.
 */
namespace MobileClientXT.Extensions.lmpftNI
{
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.ExtensionInterface.Shared;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
        #region Instance fields
        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Event handlers

        /// <summary>
        /// Sets the business before calling UpdatePersonal. The staff selection survives only if an
        /// entry with the same Id exists in the new list. For example, a selected Id "7" with a new
        /// list holding Ids "3" and "9" clears the selection.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            EntnahmeBetrieb = modifiedBetrieb;
            UpdatePersonal();

            VorhBetriebspersonal = modifiedBetrieb.BetriebsPersonalList;
            if (SelectedBetriebspersonalEntry != null)
            {
                // A null staff list also clears the selection.
                var betrieb = VorhBetriebspersonal != null && 
                    VorhBetriebspersonal.Any(ba => string.Equals(ba.Id, SelectedBetriebspersonalEntry.Id)) ? 
                    SelectedBetriebspersonalEntry : 
                    null;
                SelectedBetriebspersonalEntry = betrieb;
            }

            // The List constructor throws if BetriebsKontrollBereicheList is null, so the business
            // must supply a non-null list.
            this.BetriebsAbteilungList = new List<BetriebsAbteilung>(modifiedBetrieb.BetriebsKontrollBereicheList);

            if (this.DomainModel.EntnahmeAbteilung != null)
            {
                // All returns true on an empty list, so a business with no departments always
                // clears the stored department.
                if (this.BetriebsAbteilungList.All(a => a.Id != this.DomainModel.EntnahmeAbteilung.Id))
                {
                    this.DomainModel.EntnahmeAbteilung = null;
                    this.RaisePropertyChanged("EntnahmeAbteilung");
                }
            }

            // Raised last, so listeners read the business only after the staff and department
            // lists are updated.
            this.RaisePropertyChanged("EntnahmeBetrieb");
        }
        /// <summary>
        /// Accepts only entries with a non-empty code that is not one of the four listed codes. The
        /// comparison is exact: "03" is rejected, but "003" or " 03" passes.
        /// </summary>
        private static bool FilterRule(AuszeichnungenCatalogEntry x)
        {
            return (!string.IsNullOrEmpty(x.Code) && !x.Code.Equals("0203") && !x.Code.Equals("03") && !x.Code.Equals("06") && !x.Code.Equals("05"));
        }

        /// <summary>
        /// Resets both catalog selections and all source address fields. Text fields get empty
        /// strings, not null.
        /// </summary>
        private void ClearBezugsquelleData()
        {
            this.HerstellerCatMapper.SelectedEntry = null;
            this.HerstellerCatMapper.IsAcTextEmpty = true;
            this.LieferantCatMapper.SelectedEntry = null;
            this.LieferantCatMapper.IsAcTextEmpty = true;
            this.BezugsquelleBezeichnung = "";
            this.BezugsquelleZusatzbezeichnung = "";
            this.BezugsquelleStrasse = "";
            this.BezugsquelleHausnummer = "";
            this.PlzCatMapper1.SelectedEntry = null;
            this.BezugsQuellePLZ = "";
            this.BezugsQuelleOrt = "";
            this.BezugsquelleEMail = "";
        }

        /// <summary>
        /// Tells the view whether the selected sample type has code "010240". No selection counts
        /// as false.
        /// </summary>
        private void OnProbenartSelectionChanged(ProbenartenCatalogEntry entry)
        {
            (ViewCore as IDocumentLmProbenahmeNIView).SetIsVerfolgsprobe(entry == null ? false : string.Equals("010240", entry.Code));
        }
        /// <summary>
        /// An empty string means valid.
        /// </summary>
        private static string OnProbenartValidate(ProbenartenCatalogEntry entry)
        {
            return (entry != null ? string.Empty : "Eine Probenart muss ausgewählt werden");
        }
        private static string OnProduktartValidate(ProduktartenCatalogEntry entry)
        {
            return (entry != null ? string.Empty : "Ein Matrixcode muss ausgewählt werden.");
        }

        /// <summary>
        /// Does nothing for a null entry, so clearing the selection keeps the typed address.
        /// </summary>
        private void OnHerstellerSelectionChanged(HerstellerCatalogEntry entry)
        {
            if (entry != null)
            {
                if (!keepHerstellerDataManuell)
                {
                    this.BezugsquelleBezeichnung = entry.Name;
                    this.BezugsquelleZusatzbezeichnung = entry.Zusatzbezeichnung;
                    this.BezugsquelleStrasse = entry.Strasse;
                    this.BezugsquelleHausnummer = entry.Hausnummer;
                    this.BezugsquelleEMail = entry.Email;

                    PlzCatMapper1.SafeSetValue(cat =>
                    {
                        // Finds a postal entry with the same code whose name begins with the
                        // place, ignoring case. For example, Plz "30159" with Ort "Hann" matches
                        // Code "30159", Name "Hannover". If nothing matches, the raw code and
                        // place are written directly and null is returned.
                        var plzEntry = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                        if (plzEntry == null)
                        {
                            this.BezugsQuellePLZ = entry.Plz;
                            this.BezugsQuelleOrt = entry.Ort;
                        }
                        return plzEntry;
                    });
                }
                // Reset after any non-null pick, so the manual-keep flag protects exactly one
                // selection.
                keepHerstellerDataManuell = false;
            }
        }
        /// <summary>
        /// Works like the manufacturer handler, except the e-mail field is left as it was.
        /// </summary>
        private void OnLieferantSelectionChanged(LieferantCatalogEntry entry)
        {
            if (entry != null)
            {
                if (!keepLieferantDataManuell)
                {
                    this.BezugsquelleBezeichnung = entry.Name;
                    this.BezugsquelleZusatzbezeichnung = entry.Zusatzbezeichnung;
                    this.BezugsquelleStrasse = entry.Strasse;
                    this.BezugsquelleHausnummer = entry.Hausnummer;

                    PlzCatMapper1.SafeSetValue(cat =>
                    {
                        var plzEntry = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                        if (plzEntry == null)
                        {
                            this.BezugsQuellePLZ = entry.Plz;
                            this.BezugsQuelleOrt = entry.Ort;
                        }
                        return plzEntry;
                    });
                }
                keepLieferantDataManuell = false;
            }
        }
        
        /// <summary>
        /// A null entry leaves the typed code and place unchanged.
        /// </summary>
        private void OnBezugsQuellePlzSelectionChanged(PostleitzahlenCatalogEntry entry)
        {
            if (entry != null)
            {
                this.BezugsQuellePLZ = entry.Code;
                this.BezugsQuelleOrt = entry.Name;
            }
        }
        private static string OnBezugsQuellePlzValidate(PostleitzahlenCatalogEntry entry)
        {
            return string.Empty;
        }
        #endregion
    }
}
