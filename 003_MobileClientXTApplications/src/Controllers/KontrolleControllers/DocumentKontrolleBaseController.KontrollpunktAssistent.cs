/*
 * Manages the control points of an inspection document. It can refill the current areas with
 * violations from a previous inspection, filter and select areas, run the control point assistant,
 * react to changes on single points and on the points view model, adjust the area list to user
 * settings, and handle completed appointments. The parts share
 * DocumentKontrolleBasePunktViewModel, the selected area and point, and the flags blockEntry,
 * isNewProcess and IsAssistentInUse. StartKontrollPunkteAssistentInternal clears blockEntry and
 * sets IsAssistentInUse. ProcessKontrollPunktAssistentResult then accepts a single result before
 * closing the assistant, and CanStore refuses to save while IsAssistentInUse is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Waf.Applications;
using System.Linq;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Domain;
using System.Windows;
using Action = System.Action;
using System;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>,
            IDocumentationControllerBaseFuctions<KontrolleBase>
        where TKontrolleBase : KontrolleBase, new()
    {
        #region VERSTOSS-VORBELEGUNG
        /// <summary>
        /// prefill kontrolle instance with letzte gkp verstösse
        /// </summary>        
        /// <param name="lastKontrollInstance">last opened kontrolle instance</param>
        private void PrefillVerstoesse(object lastKontrollInstance)
        {
            // A null previous instance becomes an empty KontrolleBase with an empty area list,
            // which leads to the reinitialising branch further down; a non-null object that is not
            // a KontrolleBase gives null from the cast.
            var gkp = lastKontrollInstance == null
                                ? new KontrolleBase { KontrollBereiche = new List<KontrollBereichBase>() } : lastKontrollInstance as KontrolleBase;
            if (gkp == null)
            {
                // Reached only when the passed object is not a KontrolleBase; the user is informed
                // and the current points stay untouched.
                MessageWindowService.ShowInfoMessage(i18N.Loc("NichtVorbelegbar_Title"), i18N.Loc("NichtVorbelegbar"));
                logger.Info("Kontrollpunkte nicht vorbelegt> 20180302110844");
                return;
            }

            // The user confirms first because the steps below clear every point already entered in
            // the current areas.
            var result = MessageWindowService.ShowQuestionYesNo(i18N.Loc("VerstoseVorbelegen_Title"), i18N.Loc("VerstoseVorbelegen", "\n"));
            if (result == false)
            {
                logger.Info("Kontrollpunkte nicht vorbelegt (abbruch durch Anwender)> 20160701151520");
                return;
            }

            if (gkp.KontrollBereiche != null && gkp.KontrollBereiche.Count > 0)
            {

                //sanitize current instance
                foreach (var cellBox in DocumentKontrolleBasePunktViewModel.KontrollBereiche)
                {
                    // Prefilling replaces rather than merges: every current area loses its points
                    // and its kontrolliert and violation flags before the old violations are
                    // copied in.
                    cellBox.KontrollPunkte.Clear();
                    cellBox.IsKontrolliert = false;
                    cellBox.HasVerstoss = false;
                }

                foreach (var pkb in gkp.KontrollBereiche)
                {
                    // Old areas without a sampling place entry or without a point list cannot be
                    // matched to a current area and are skipped.
                    if (pkb.EntnahmeplatzCatalogEntry == null || pkb.KontrollPunkte == null) continue;

                    //find out matching read-only kontrollBereich ViewType corresponding to pkb
                    KontrollBereichViewType matchingKbvt = DocumentKontrolleBasePunktViewModel.KontrollBereiche.FirstOrDefault(
                        kbvt => pkb.EntnahmeplatzCatalogEntry.IsChildOf(kbvt.Node)
                        || string.Equals(kbvt.EntnahmePlatz.Id, pkb.EntnahmeplatzCatalogEntry.Id));

                    //if no matching found, here might be some problem like entnahmeplatz was changed
                    //now the PFB references the new kontrollbereich with it's own EntnahmeplatzCatalog Entry
                    //we need to reset the previous loaded kontrollbereich in related observable collection
                    //only in exceptional cases where these instances really differ
                    if (matchingKbvt == null)
                    {
                        matchingKbvt = DocumentKontrolleBasePunktViewModel.KontrollBereiche.FirstOrDefault(
                        kbvt => string.Equals(kbvt.EntnahmePlatz.Id, pkb.EntnahmeplatzCatalogEntry.Id));
                    }

                    // Violations of an old area with no counterpart in the current list are
                    // dropped without notice.
                    if (matchingKbvt == null) continue;

                    // Only points flagged as violations and accepted by
                    // AllowKontrollPunktForPrefill are copied, so points that were merely checked
                    // are never carried over.
                    foreach (KontrollPunktBase pk in pkb.KontrollPunkte.Where(x => x.IsVerstoss && AllowKontrollPunktForPrefill(x)))
                    {
                        // IsVorbelegterVerstoss marks the point as carried over, which separates
                        // it from points entered in this inspection.
                        var kp = new KontrollPunktBaseViewType { KontrollBereich = matchingKbvt, IsVorbelegterVerstoss = true};
                        kp.RenewValidation = RenewInfoMessage;
                        // The mandatory check reads the license settings at each call instead of
                        // capturing the current result.
                        kp.GetIsMandatoryField = s => this.configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s);
                        kp.AssignKontrollPunktCatalogEntry(pk.KontrollPunkteCatalogEntry, DocumentKontrolleBasePunktViewModel.FavoriteKontrollPunktItems, DocumentKontrolleBasePunktViewModel.BaseKontrollPunkteCatalog);


                        // With the prefix setting on, the text is the localised FestgestelltAm
                        // pattern filled with the old StartTime in the "g" format (short date and
                        // short time of the current culture) and the old text on a new line.
                        if (configurationService.GetUserSettings().IsPrefixTextFeststellung == true)
                        {
                            kp.Text = i18N.Loc("FestgestelltAm",
                                string.Format("{0:g}", gkp.StartTime),
                                "\n" + pk.Text, "\n");
                        }
                        else
                        {
                            kp.Text = pk.Text;
                        }

                        kp.Behebungstext = pk.Behebungstext;
                        // Copied violations start as not kontrolliert, so they have to be
                        // confirmed again in this inspection.
                        kp.IsKontrolliert = false;
                        // The weak listener lets KontrollPunktPropertyChanged react to catalog
                        // entry, violation, remedy date and kontrolliert changes without the
                        // controller keeping the point alive.
                        AddWeakEventListener(kp, KontrollPunktPropertyChanged);
                        matchingKbvt.KontrollPunkte.Add(kp);

                    }

                    // ADHOC Lösung
                    //wenn FB Lebensmittelüberwachung
                    //wenn EP erzwingen
                    if (string.Equals(matchingKbvt.EntnahmePlatz.Id, "2DC807CD48E7457E87B98A680C85922F"))
                    {
                        // For this one sampling place, default favourite points flagged
                        // IsOeffentlichesBekanntmachungswesen are appended as unchecked
                        // non-violations next to the copied ones.
                        var list = DocumentKontrolleBasePunktViewModel.GetDefaultFavoriteKontrollPunkte();

                        // Select is deferred, so these view types are only created when the loop
                        // below enumerates the sequence.
                        IEnumerable<KontrollPunktBaseViewType> additionalKontrollPunkte = list.Where(kp => (kp.IsOeffentlichesBekanntmachungswesen))
                        .Select(kkp =>
                        {
                            var newKontrollpunkt = new KontrollPunktBaseViewType
                            {
                                KontrollBereich = matchingKbvt,
                                GetIsMandatoryField = s => this.configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s)
                            };
                            newKontrollpunkt.AssignKontrollPunktCatalogEntry(kkp, DocumentKontrolleBasePunktViewModel.FavoriteKontrollPunktItems, DocumentKontrolleBasePunktViewModel.BaseKontrollPunkteCatalog);
                            newKontrollpunkt.KontrollPunktCatEntry = kkp;
                            newKontrollpunkt.IsKontrolliert = false;
                            newKontrollpunkt.IsVerstoss = false;
                            return newKontrollpunkt;
                        });

                        foreach (var bp in additionalKontrollPunkte)
                        {
                            // The appended points get the same validation callback and listener as
                            // the copied violations, so they react to edits in the same way.
                            bp.RenewValidation = RenewInfoMessage;
                            bp.GetIsMandatoryField = s => this.configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s);
                            AddWeakEventListener(bp, KontrollPunktPropertyChanged);
                            matchingKbvt.KontrollPunkte.Add(bp);
                        }
                    }

                    // Assigning a fresh copy goes through the KontrollPunkte setter, whereas the
                    // Add calls above only changed the contents of the existing list.
                    matchingKbvt.KontrollPunkte = new List<KontrollPunktBaseViewType>(matchingKbvt.KontrollPunkte);
                    matchingKbvt.RaiseVorbelegteVerstoesseChanged();
                }
            }
            else if (gkp.KontrollBereiche != null && gkp.KontrollBereiche.Count == 0)
            {
                // An empty previous inspection rebuilds the areas from CurrentBetrieb; the remedy
                // default is passed only when the user setting enables it, otherwise null.
                DocumentKontrolleBasePunktViewModel.InitialValues(CurrentBetrieb
                    , configurationService.GetUserSettings().IsBetriebsstaetteHidden, configurationService.GetUserSettings().IsKontrolleVerstossbehebungVorbelegung ? configurationService.GetUserSettings().KontrolleVerstossbehebungVorbelegung : null);

                DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich = DocumentKontrolleBasePunktViewModel.KontrollBereiche.FirstOrDefault(kb => kb.IsVisible == true);
            }

            // Every path that gets this far leaves no area selected.
            DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich = null;

            logger.Info("Kontrollpunkte vorbelegt> 20160701151601");
        }
        #endregion

        #region DocumentKontrolleBasePunkteViewModel
        /// <summary>
        /// Command handler: does nothing while TransitionGuard returns true for this key or when
        /// the parameter is not a point view type, otherwise opens picture selection for the
        /// point's Id.
        /// </summary>
        private void AddPicture2KontrollPunkt(object kontrollPunktvt)
        {
            if (TransitionGuard("DocumentKontrolleBaseController.SelectPics"))
            {
                return;
            }
            var kpvt = kontrollPunktvt as KontrollPunktBaseViewType;
            if (kpvt == null)
            {
                return;
            }
            SelectPictures(kpvt.Id);
        }

        /// <summary>
        /// The parameter is used as a visibility predicate. For example, a predicate matching two
        /// of five areas leaves those two visible and selects the first of them.
        /// </summary>
        private void FilterKontrollBereiche(object obj)
        {
            if (DocumentKontrolleBasePunktViewModel == null || DocumentKontrolleBasePunktViewModel.KontrollBereiche == null)
            {
                return;
            }

            var filter = obj as Func<KontrollBereichViewType, bool>;
            foreach (var kb in DocumentKontrolleBasePunktViewModel.KontrollBereiche)
            {
                // A null or non-predicate parameter makes every area visible; a predicate first
                // hides all areas so that only its matches end up visible.
                kb.IsVisible = filter == null;
            }

            if (filter != null)
            {
                foreach (var kb in DocumentKontrolleBasePunktViewModel.KontrollBereiche.Where(filter))
                {
                    kb.IsVisible = true;
                }
            }

            // If the predicate matches nothing, the selection becomes null.
            DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich =
                DocumentKontrolleBasePunktViewModel.KontrollBereiche.FirstOrDefault(kb => kb.IsVisible == true);
        }

        // Kontrollpunkte Top10
        public List<KontrollPunkteCatalogEntry> GetTop10VerstoesseByKontrollBereich(long kontrollBereichCatId)
        {
            // Looks up the top-ten catalog rows of the area's external id in external-id order and
            // resolves each one to a point catalog entry; rows that cannot be resolved are
            // skipped, so the result can be shorter than the row list.
            var res = new List<KontrollPunkteCatalogEntry>();
            var tops = CatalogEntryRepository.ListAll<VeaTopTenCatalogEntry>(Persistence.Repositories.CatalogOrder.coExternalId, true, ttce => ttce.KontrollBereichExternalId == kontrollBereichCatId).ToList();
            tops.ForEach(s =>
            {
                var entry = CatalogEntryRepository.FindByExternalId<KontrollPunkteCatalogEntry>(s.KontrollpunktExternalId);
                if (entry != null)
                {
                    res.Add(entry);
                }
            });
            return res;
        }
        #endregion

        #region KontrollPunkteAssistent
        private bool CanStartKontrollPunkteAssistent(object obj)
        {
            var selectedKontrollBereich = obj as KontrollBereichViewType;
            // The command is available only when the license enables the assistant and the
            // parameter is an area that is either the whole site or has a department.
            if (this.ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsKontrollpunktAssistentEnabled && selectedKontrollBereich != null)
            {
                if (selectedKontrollBereich.BetriebsAbteilung != null
                    || selectedKontrollBereich.IsGesamteBetriebsStaette == true)
                {
                    // The whole-site area uses its own sampling place; any other area uses its
                    // department's entry, and the assistant controller decides whether that entry
                    // has anything to show.
                    var entry = selectedKontrollBereich.IsGesamteBetriebsStaette
                        ? selectedKontrollBereich.EntnahmePlatz
                        : selectedKontrollBereich.BetriebsAbteilung.EntnahmeplatzCatalogEntry;

                    return this.kontrollPunktAssistentController.HasEntries(entry);
                }
            }
            return false;
        }

        private bool CanStartKontrollPunkteAssistentTop10(object obj)
        {
            var selectedKontrollBereich = obj as KontrollBereichViewType;
            // Unlike the plain variant, this needs a department with a sampling place entry and
            // does not ask HasEntries, so a whole-site area without a department cannot open the
            // top-ten view.
            if (this.ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsKontrollpunktAssistentEnabled
                && selectedKontrollBereich != null
                && selectedKontrollBereich.BetriebsAbteilung != null
                && selectedKontrollBereich.BetriebsAbteilung.EntnahmeplatzCatalogEntry != null)
            {
                return true;
            }
            return false;
        }

        private void StartKontrollPunkteAssistent(object obj)
        {
            StartKontrollPunkteAssistentInternal(obj, false);
        }

        private void StartKontrollPunkteAssistentTop10(object obj)
        {
            StartKontrollPunkteAssistentInternal(obj, true);
        }

        /// <summary>
        /// Picks the root of the assistant tree from the area, rebuilds the tree when needed, shows
        /// the assistant and frees it to accept one result.
        /// </summary>
        private void StartKontrollPunkteAssistentInternal(object obj, bool openTop10)
        {
            var selectedKontrollBereich = obj as KontrollBereichViewType;
            if (selectedKontrollBereich != null)
            {
                EntnahmeplatzCatalogEntry rootEntry = null;
                string rootText = "";
                if (selectedKontrollBereich.IsGesamteBetriebsStaette == true)
                {
                    rootEntry = selectedKontrollBereich.EntnahmePlatz;
                    rootText = selectedKontrollBereich.Name;
                    // The whole-site area never opens in top-ten mode, whatever the caller asked
                    // for.
                    openTop10 = false;
                }
                else
                {
                    // The department's top-ten list is refreshed on every department start, also
                    // when the plain assistant is opened.
                    this.kontrollPunktAssistentController.Top10ForCurrentRoot = this.GetTop10VerstoesseByKontrollBereich(selectedKontrollBereich.BetriebsAbteilung.EntnahmeplatzCatalogEntry.ExternalId);
                    rootEntry = selectedKontrollBereich.BetriebsAbteilung.EntnahmeplatzCatalogEntry;
                    rootText = selectedKontrollBereich.BetriebsAbteilung.Name;
                }

                //EPE-Baum wurde bisher noch nicht für den angegebenen Startpunkt geladen
                if (!this.kontrollPunktAssistentController.IsTreeInitializedForEntry(rootEntry) || isNewProcess == true || openTop10)
                {
                    // The tree is rebuilt when it was not yet built for this root, when a new
                    // process started, or for top-ten mode; otherwise the user's earlier
                    // navigation is kept.
                    this.kontrollPunktAssistentController.InitializeRootLevel(rootEntry, rootText, openTop10);
                } 
                // Cleared so later openings within the same process reuse the built tree.
                isNewProcess = false;
                this.DocumentKontrolleBasePunktViewModel.ShowKontrollPunkteAssistent();

                // Cleared here so that ProcessKontrollPunktAssistentResult accepts exactly one
                // result from this opening.
                blockEntry = false;
            }
            // CanStore reads this flag, and UpdateCommands makes the commands re-evaluate it.
            this.DocumentKontrolleBaseViewModel.IsAssistentInUse = true;
            this.UpdateCommands();
        }

        private void CloseKontrollPunkteAssistent()
        {
            if (this.DocumentKontrolleBasePunktViewModel != null)
            {
                // Closing this way adds nothing to the area.
                this.DocumentKontrolleBasePunktViewModel.CloseKontrollPunkteAssistent(kpAdded: false);
                this.DocumentKontrolleBaseViewModel.IsAssistentInUse = false;
                this.UpdateCommands();
            }
            DocumentKontrolleBaseViewModel.IsAssistentInUse = false;
        }

        private void ProcessKontrollPunktAssistentResult(object obj)
        {
            // Der Eintrag wird versucht zu speichern, wenn der Anwender einen KPA Eintrag wählt und densleben mit bestätigt.
            // Sollte es sich bei dem selektierten Eintrag um einen weiteren Navigationsschritt (fortgeschrittener Schritt) handeln, dann ist es wichtig,
            // das versehentliche Durchklicken dieser Teilnavigationsschritte im KPA zu verhindern.

            if (blockEntry)
            {
                // Any further confirmation before the next start is ignored, because only
                // StartKontrollPunkteAssistentInternal clears blockEntry.
                return;
            }
            else
            {
                // The flag is set before any work, so a fast second click is already rejected.
                blockEntry = true;
            }
            var kpaIVT = obj as KontrollPunktAssistentItemViewType;
            if (kpaIVT != null)
            {
                var selectedCatalogEntry = this.catalogEntryRepository.FindById<KontrollPunkteCatalogEntry>(kpaIVT.GetId());

                // The lines below fill whatever is SelectedKontrollPunkt after AddKontrollPunkt
                // has run for the selected area.
                this.AddKontrollPunkt(this.DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich);
                this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.AssignKontrollPunktCatalogEntry(selectedCatalogEntry, DocumentKontrolleBasePunktViewModel.FavoriteKontrollPunktItems, DocumentKontrolleBasePunktViewModel.BaseKontrollPunkteCatalog);
                this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.Text = selectedCatalogEntry.VerstossText;
                this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.Behebungstext = selectedCatalogEntry.BehebungsText;
                // A point taken from the assistant is always a violation; its text and remedy come
                // from the catalog entry and KpaNode keeps the path chosen in the tree.
                this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.IsVerstoss = true;
                this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.KpaNode = kpaIVT.Path;

            }
            // The assistant is closed with kpAdded true even when the parameter was not an
            // assistant item.
            this.DocumentKontrolleBasePunktViewModel.CloseKontrollPunkteAssistent(kpAdded: true);
            DocumentKontrolleBaseViewModel.IsAssistentInUse = false;
            this.UpdateCommands();
        }
        #endregion

        #region Overrides
        protected override bool CanStore()
        {
            // Saving stays disabled as long as the assistant is open.
            return base.CanStore() && !DocumentKontrolleBaseViewModel.IsAssistentInUse;
        }
        #endregion

        /// <summary>
        /// Central handler for the property change events of every point that received the weak
        /// listener.
        /// </summary>
        private void KontrollPunktPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "KontrollPunktCatEntry")
            {
                var kp = sender as KontrollPunktBaseViewType;

                if (kp != null)
                {
                    // Choosing a catalog entry counts as checking the point, and with the
                    // auto-violation setting the point becomes a violation at the same time.
                    kp.IsKontrolliert = true;
                    if (kp.IsKontrolliert == true && configurationService.GetUserSettings().IsKontrollpunktAutoVerstoss == true)
                    {
                        kp.IsVerstoss = true;
                    }
                    DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt = kp;
                    DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.IsKontrolliert = true;
                    // The detail catalog is rebuilt for the new entry and the earlier detail
                    // choice is cleared, since it belonged to the previous entry.
                    LoadDetailKontrollPunkte(kp.KontrollPunktCatEntry);
                    kp.DetailKontrollPunkt = null;   
                }
            }
            else if (e.PropertyName == "IsVerstoss")
            {
                // The violation flag is recomputed for the selected area, not for an area taken
                // from the sender.
                SetKontrollBereichHasVerstoss(DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich);
                RenewInfoMessage();
            }
            else if (e.PropertyName == "BehebungsDatum")
            {
                //Mindestens auf das Abschlußdatum setzen
                var kp = sender as KontrollPunktBaseViewType;
                if (kp != null && kp.DetailKontrollPunkt != null && kp.BehebungsZeitraumResult != null)
                {
                    // Example: with a document date of the 10th, a remedy date of the 5th is
                    // raised to the 10th; the 12th stays unchanged. This runs only when a detail
                    // point and a period result exist.
                    if (kp.BehebungsZeitraumResult.BehebungsDatum < DocumentKontrolleBaseDatenAViewModel.Datum)
                    {
                        kp.BehebungsZeitraumResult.BehebungsDatum = DocumentKontrolleBaseDatenAViewModel.Datum;
                    }
                }
            }
            
            else if (e.PropertyName == "IsKontrolliert")
            {
                // A changed kontrolliert flag updates the selected area's state and the info
                // message.
                UpdateSelectedKontrollBereichState();
                RenewInfoMessage();
            }
        }

        private void LoadDetailKontrollPunkte(KontrollPunkteCatalogEntry baseEntry)
        {

            // The detail catalog holds every entry whose Code starts with the base Code, the base
            // itself included: for base "12" it takes "12", "12.1" and "123". A base without a
            // Code gives an empty list; a null base gives null.
            if (baseEntry != null)
            {
                var catalog =
                        DocumentKontrolleBasePunktViewModel.BaseKontrollPunkteCatalog
                        .Where(entry => entry.Code != null && baseEntry.Code != null && entry.Code.StartsWith(baseEntry.Code)).ToList();
                DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.DetailCatalog = catalog;
            }
            else
            {
                DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.DetailCatalog = null;
            }
        }

        protected void DocumentKontrolleBasePunkteViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // lastKontrollBereich makes sure the first point is picked only when a different,
            // non-null area becomes selected, so the same area being raised again keeps the
            // current point.
            if (e.PropertyName == "SelectedKontrollBereich")
            {
                if (!Object.ReferenceEquals(lastKontrollBereich, this.DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich)
                    && this.DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich != null)
                {
                    this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt =
                        this.DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte.FirstOrDefault();
                    lastKontrollBereich = this.DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich;
                }
            }

            else if (e.PropertyName == "SelectedKontrollPunkt")
            {
                if (this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt != null)
                {

                    this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.KontrollPunktCatEntry 
                        = this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.KontrollPunktCatEntry;

                    // Each newly selected point gets the detail catalog of its own catalog entry.
                    this.LoadDetailKontrollPunkte(this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt.KontrollPunktCatEntry);

                }
            }
        }

        private void ConfigurationChangedKontrollpunkte()
        {
            if (this.DocumentKontrolleBasePunktViewModel == null || DocumentKontrolleBasePunktViewModel.KontrollBereiche == null)
            {
                return;
            }

            // With the whole site hidden, a new list without the whole-site area replaces the
            // current one.
            if (configurationService.GetUserSettings().IsBetriebsstaetteHidden)
            {
                this.DocumentKontrolleBasePunktViewModel.KontrollBereiche = this.DocumentKontrolleBasePunktViewModel.KontrollBereiche.Where(kb => kb.IsGesamteBetriebsStaette == false).ToList();
            }
            else
            {
                // When the whole site is shown but missing, it is inserted at the front; this
                // happens only when the current list really is a List and a whole-site area can be
                // built.
                if (this.DocumentKontrolleBasePunktViewModel.KontrollBereiche.FirstOrDefault(v => v.IsGesamteBetriebsStaette == true) == null)
                {
                    var newList = DocumentKontrolleBasePunktViewModel.KontrollBereiche as List<KontrollBereichViewType>;
                    var gesamteBetriebstaette = DocumentKontrolleBasePunktViewModel.GetGesamteBetriebsstaette(configurationService.GetUserSettings().IsKontrolleVerstossbehebungVorbelegung ? configurationService.GetUserSettings().KontrolleVerstossbehebungVorbelegung : null);
                    if (newList != null && gesamteBetriebstaette != null)
                    {
                        newList.Insert(0, gesamteBetriebstaette);
                        // Assigning null first makes the second assignment a change of value even
                        // though newList is the same instance, so a setter that ignores equal
                        // values still updates.
                        DocumentKontrolleBasePunktViewModel.KontrollBereiche = null;
                        DocumentKontrolleBasePunktViewModel.KontrollBereiche = newList;
                    }
                }
            }
        }
        #region Termine
        protected void InitializeTermine()
        {
            // Must run before DocumentTermine, which shows the view of the view model created
            // here.
            this.documentTermineCommand = new DelegateCommand(DocumentTermine);

            this.DocumentAbgeschlosseneTermineViewModel = ViewFactoryService.CreateViewWithViewModel<DocumentAbgeschlosseneTermineViewModel>();
            this.DocumentAbgeschlosseneTermineViewModel.PropertyChanged += this.DocumentAbgeschlosseneTermineViewModelPropertyChanged;

            // The binding info places the appointments view model among the controller's other
            // bindings.
            this.bindingInfos.Add(new BindingInfo(this.DocumentAbgeschlosseneTermineViewModel, true, null, null));
        }

        protected void PrepareTermine(Betrieb betrieb)
        {
            // Only the completed appointments of the given business are kept on the current
            // document.
            var termineInBetrieb = this.terminRepository.ListByBetrieb(betrieb);
            var abgeschlosseneTermine = termineInBetrieb.Where(t => t.IsErledigt);
            this.Current.ErledigteTerminList = abgeschlosseneTermine.ToList();
        }

        private void StoreTermine(KontrolleBase localInstance)
        {
            var erledigteTermine = localInstance.ErledigteTerminList;
            if(erledigteTermine != null)
            {
                foreach(var termin in erledigteTermine)
                {
                    // Each listed appointment is linked to this inspection when done and unlinked
                    // otherwise, then stored; a null list stores nothing.
                    termin.Taetigkeit = termin.IsErledigt ? localInstance : null;
                    terminRepository.Store(termin);
                }
            }
        }

        private void DocumentTermine()
        {
            // No switch happens while AllowStartSubProcess refuses to start a sub-process.
            if (!this.AllowStartSubProcess())
            {
                return;
            }

            // The detail area fades out, gets the appointments view and fades back in, after which
            // the layout bounds are recalculated.
            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();
            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("TermineErledigen"));
            SetSwipes4Kontrolle(Domain.Settings.KontrolleProcessStepElement.Termine);
            DocumentKontrolleBaseViewModel.KontrolleDetailView = this.DocumentAbgeschlosseneTermineViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();
            DocumentKontrolleBaseViewModel.RecalcBoundings();
        }

        private void DocumentAbgeschlosseneTermineViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TerminList" || e.PropertyName == "SelectedTermin")
            {
                if (this.DocumentKontrolleBaseDatenAViewModel != null)
                {
                    // The flag is true when at least one listed appointment of type Plankontrolle
                    // is still open.
                    this.DocumentKontrolleBaseDatenAViewModel.IsOpenPlankontrollTermin = DocumentAbgeschlosseneTermineViewModel.TerminList.Any(t => t.IsAbgeschlossen == false && t.Termin.Terminart == Termin.TerminArtType.Plankontrolle);
                }
            }
        }
        #endregion
    }
}
