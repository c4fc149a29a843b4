/*
 * Handles the control-point step of a Kontrolle documentation. It builds the commands, passes them
 * to DocumentKontrolleBasePunktViewModel and performs the edits they trigger on the
 * KontrollBereiche and their KontrollPunkte. InitializeKontrollpunkte has to run first, because it
 * creates every command, the filter list, the assistant controller and the event subscriptions the
 * other methods depend on. PrepareKontrollpunkte then loads the catalogs and, for a new Kontrolle,
 * the start values. After changing a KontrollPunkte or KontrollBereiche list, the code assigns a
 * new List copy so the view model sees the property replaced. New points get a weak
 * PropertyChanged listener so that later edits reach KontrollPunktPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.EventArguments;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase>
        where TKontrolleBase : KontrolleBase, new()
    {
        /// <summary>
        /// Creates each command once and hands it to the view model. The CanExecute delegates on
        /// the picture, assistant, copy and set-all commands decide whether the view enables those
        /// actions.
        /// </summary>
        protected void InitializeKontrollpunkte()
        {
            // The view model has to exist before the commands and filters below are assigned to
            // it.
            SetupKontrollpunkteViewModel();
            documentKontrollPunkteCommand = new DelegateCommand(DocumentKontrollPunkte);
            deleteKontrollBereichCommand = new DelegateCommand(DeleteKontrollBereich);
            deleteKontrollPunktCommand = new DelegateCommand(DeleteKontrollPunkt);
            addKontrollPunktCommand = new DelegateCommand(AddKontrollPunkt);
            addPicture2KontrollPunktCommand = new DelegateCommand(AddPicture2KontrollPunkt, CanAddPictures);
            setKontrollBereichKontrolliertCommand = new DelegateCommand(SetKontrollBereichKontrolliert);
            setKontrollPunktKontrolliertCommand = new DelegateCommand(SetKontrollPunktKontrolliert);
            startKontrollPunkteAssistentCommand = new DelegateCommand(StartKontrollPunkteAssistent, CanStartKontrollPunkteAssistent);
            startKontrollPunkteAssistentTop10Command = new DelegateCommand(StartKontrollPunkteAssistentTop10, CanStartKontrollPunkteAssistentTop10);
            filterKontrollBereicheCommand = new DelegateCommand(FilterKontrollBereiche);
            copySelectedKontrollPunkteCommand = new DelegateCommand(CopySelectedKontrollBereiche, CanCopySelectedKontrollBereiche);
            setAllKontrollBereicheKontrolliertCommand = new DelegateCommand(SetAllKontrollBereicheKontrolliert, CanSetAllKontrollBereicheKontrolliert);
            showSelectKontrollePrefillVerstoesseCommand = new DelegateCommand(SelectPrefillKontrolleInstance);
            prefillVerstoesseCommand = new DelegateCommand(PrefillVerstoesse);
            //Übergabe der Commands an das ViewModel
            DocumentKontrolleBasePunktViewModel.CopySelectedKontrollPunkteCommand = copySelectedKontrollPunkteCommand;
            DocumentKontrolleBasePunktViewModel.SetAllKontrollBereicheKontrolliertCommand = setAllKontrollBereicheKontrolliertCommand;
            DocumentKontrolleBasePunktViewModel.ShowPrefillKontrollenCommand = showSelectKontrollePrefillVerstoesseCommand;
            DocumentKontrolleBasePunktViewModel.PrefillVerstoesseCommand = prefillVerstoesseCommand;
            DocumentKontrolleBasePunktViewModel.StartKontrollPunkteAssistentCommand = startKontrollPunkteAssistentCommand;
            DocumentKontrolleBasePunktViewModel.StartKontrollPunkteAssistentTop10Command = startKontrollPunkteAssistentTop10Command;
            DocumentKontrolleBasePunktViewModel.DeleteKontrollBereichCommand = deleteKontrollBereichCommand;
            DocumentKontrolleBasePunktViewModel.DeleteKontrollPunktCommand = deleteKontrollPunktCommand;
            DocumentKontrolleBasePunktViewModel.AddKontrollPunktCommand = addKontrollPunktCommand;
            DocumentKontrolleBasePunktViewModel.AddPicture2KontrollPunktCommand = addPicture2KontrollPunktCommand;
            DocumentKontrolleBasePunktViewModel.SetKontrollBereichKontrolliertCommand = setKontrollBereichKontrolliertCommand;
            DocumentKontrolleBasePunktViewModel.SetKontrollPunktKontrolliertCommand = setKontrollPunktKontrolliertCommand;
            DocumentKontrolleBasePunktViewModel.FilterKontrollBereicheCommand = filterKontrollBereicheCommand;
            // Adding a Kontrollbereich reuses the shell's business info pane command instead of a
            // command owned by this controller.
            DocumentKontrolleBasePunktViewModel.AddKontrollBereichCommand = ShellViewModel.ShowBuisnessInfoPaneCommand;
            // Lets the view model ask this controller to rebuild the info message through
            // RenewInfoMessage.
            DocumentKontrolleBasePunktViewModel.RenewValidateAction = RenewInfoMessage;
            //Filter Einträge
            DocumentKontrolleBasePunktViewModel.Filters = new List<Tuple<string, string, Func<KontrollBereichViewType, bool>>>
            {
                new Tuple<string, string, Func<KontrollBereichViewType, bool>>(i18N.Loc("NoFilterApplied"), i18N.Loc("NoFilterApplied"), null),
                new Tuple<string, string, Func<KontrollBereichViewType, bool>>(i18N.Loc("Verstoesse_Title"), i18N.Loc("Verstoesse_Tooltip"), ent => ent.HasVerstoss),
                new Tuple<string, string, Func<KontrollBereichViewType, bool>>(i18N.Loc("Checked_Title"), i18N.Loc("Checked_Tooltip"), ent => ent.IsKontrolliert),
                new Tuple<string, string, Func<KontrollBereichViewType, bool>>(i18N.Loc("NotChecked_Title"), i18N.Loc("NotChecked_Tooltip"), ent => !ent.IsKontrolliert)
            };
            // Each filter tuple holds a title, a tooltip and a predicate on
            // KontrollBereichViewType. Selecting the first entry, whose predicate is null, starts
            // the list on the "no filter" choice.
            DocumentKontrolleBasePunktViewModel.SelectedFilter = DocumentKontrolleBasePunktViewModel.Filters.FirstOrDefault();
            // The weak listener forwards view model property changes to
            // DocumentKontrolleBasePunkteViewModelPropertyChanged without the view model holding a
            // strong reference to this controller.
            AddWeakEventListener(DocumentKontrolleBasePunktViewModel, DocumentKontrolleBasePunkteViewModelPropertyChanged);
            // Unlike the weak listeners, this is a plain event subscription on the service. A
            // modified Betrieb updates the Bereiche through BetriebModifedEventKontrollPunkte.
            BetriebCentralService.BetriebModifiedEvent += BetriebModifedEventKontrollPunkte;
            // The assistant's view is embedded in the point view model. Leaving the assistant
            // closes it, and any object it produces goes to ProcessKontrollPunktAssistentResult.
            kontrollPunktAssistentController = new KontrollPunktAssistentController(container);
            DocumentKontrolleBasePunktViewModel.KontrollPunkteAssistentView = kontrollPunktAssistentController.ViewModel.View;
            kontrollPunktAssistentController.AfterLeaveAction = CloseKontrollPunkteAssistent;
            kontrollPunktAssistentController.ContinueWithObjectAction = ProcessKontrollPunktAssistentResult;
            // The callback attaches listeners to all KontrollPunkte present in the view model at
            // the time it runs, so points loaded with an existing Kontrolle are observed as well
            // as newly added ones.
            bindingInfos.Add(new BindingInfo(DocumentKontrolleBasePunktViewModel, false,
                                             vm =>
                                             {
                                                 AddEventListenerKontrollpunkte();
                                             }));
        }

        /// <summary>Update Event Betrieb modifiziert</summary>
        private void BetriebModifedEventKontrollPunkte(object sender, BetriebModifiedEventArg e)
        {
            // Passes the changed Betrieb's Bereich list to the view model; e.ModifiedBetrieb has
            // to be set on the event argument.
            DocumentKontrolleBasePunktViewModel.AssignChangedBetriebsAbteilungen(e.ModifiedBetrieb.BetriebsKontrollBereicheList);
        }

        /// <summary>
        /// Fills the view model with catalog data for the documentation step. If the licence
        /// disables that step, it returns before changing anything, so the view model keeps
        /// whatever it held before.
        /// </summary>
        protected void PrepareKontrollpunkte(Betrieb betrieb, bool isNew = false)
        {
            if (!configurationService.GetLicenseInfo().IsKontrolleProcessStepEnabled(KontrolleProcessStepElement.Documentation))
            {
                return;
            }

            // isNewProcess is set here regardless of the isNew argument.
            isNewProcess = true;
            // Both text block lists come from the same catalog query ordered by position: one is
            // assigned to TextBlockList and the other to TextBlockListBehebung.
            DocumentKontrolleBasePunktViewModel.TextBlockList = catalogEntryRepository.ListAll<TextBlockCatalogEntry>(CatalogOrder.coPosition);
            DocumentKontrolleBasePunktViewModel.TextBlockListBehebung = catalogEntryRepository.ListAll<TextBlockCatalogEntry>(CatalogOrder.coPosition);
            //alle Kontrollkataloge ermitteln
            DocumentKontrolleBasePunktViewModel.BaseKontrollPunkteCatalog = new List<KontrollPunkteCatalogEntry>(catalogEntryRepository.ListAll<KontrollPunkteCatalogEntry>((CatalogOrder)configurationService.GetUserSettings().KontrollpunktCatalogOrder));
            //Markierte entfernen, Favoriten setzen
            DocumentKontrolleBasePunktViewModel.FavoriteKontrollPunktItems = catalogEntryRepository.ListAll<KontrollPunkteCatalogEntry>(CatalogOrder.coPosition, true, hkp => hkp.Position >= 0);
            //Neue Kontrolle initialisieren
            if (isNew)
            {
                // The Verstossbehebung default deadline is passed only when the user setting
                // enables prefilling; otherwise InitialValues receives null.
                DocumentKontrolleBasePunktViewModel.InitialValues(betrieb,
                    configurationService.GetUserSettings().IsBetriebsstaetteHidden, configurationService.GetUserSettings().IsKontrolleVerstossbehebungVorbelegung ? configurationService.GetUserSettings().KontrolleVerstossbehebungVorbelegung : null);
            }
            // Whether the assistant is available comes from the licence's Fachbereich settings.
            // The call that follows closes the assistant so the step always starts with it hidden.
            DocumentKontrolleBasePunktViewModel.IsKontrollpunktAssistentActive = ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsKontrollpunktAssistentEnabled;
            CloseKontrollPunkteAssistent();
        }

        private void ExitKontrollpunkte()
        {
            var model = DocumentKontrolleBasePunktViewModel;
        }

        /// <summary>setup event listener for kontrolle units</summary>
        private void AddEventListenerKontrollpunkte()
        {
            // With no view model or no Bereich list there is nothing to observe, so no listeners
            // are added.
            if (DocumentKontrolleBasePunktViewModel == null || DocumentKontrolleBasePunktViewModel.KontrollBereiche == null)
            {
                return;
            }
            // SelectMany flattens the points of all Bereiche. For example, two Bereiche with 3 and
            // 2 points produce 5 listener registrations.
            foreach (var kontrollPunkt in DocumentKontrolleBasePunktViewModel.KontrollBereiche.SelectMany(kb => kb.KontrollPunkte, (kb, kp) => kp))
            {
                AddWeakEventListener(kontrollPunkt, KontrollPunktPropertyChanged);
            }
        }

        /// <summary>Kontrollbereich hat verstösse zugewiesen und wurde kontrolliert</summary>
        /// <param name="kontrollBereich"></param>
        private void SetKontrollBereichHasVerstoss(KontrollBereichViewType kontrollBereich)
        {
            // Marks the Bereich as kontrolliert unconditionally, then recomputes HasVerstoss. The
            // flag is reset to false and becomes true at the first point with IsVerstoss. A
            // Bereich without points ends with HasVerstoss false.
            if (kontrollBereich == null)
            {
                return;
            }
            //prüfen auf verstösse
            kontrollBereich.HasVerstoss = false;
            kontrollBereich.IsKontrolliert = true;
            foreach (var kontrollPunkt in kontrollBereich.KontrollPunkte)
            {
                if (kontrollPunkt.IsVerstoss)
                {
                    kontrollBereich.HasVerstoss = true;
                    // One violating point is enough to set the flag, so the loop stops there.
                    break;
                }
            }
        }

        /// <summary>Liste der Kontrolleintraege zürückliefern</summary>
        private IEnumerable<KontrollPunktBaseViewType> GetKontrollpunktVerstoesse()
        {
            // Returns an empty list instead of null, so callers can enumerate the result without
            // checking.
            if (DocumentKontrolleBasePunktViewModel == null || DocumentKontrolleBasePunktViewModel.KontrollBereiche == null)
            {
                return new List<KontrollPunktBaseViewType>();
            }
            // The query is deferred: it is evaluated when enumerated and reflects the view model
            // state at that moment. Points marked IsVerstoss but without a catalog entry are left
            // out.
            var result = from lmbk in DocumentKontrolleBasePunktViewModel.KontrollBereiche
                         from lmkp in lmbk.KontrollPunkte
                         where lmkp.IsVerstoss && lmkp.KontrollPunktCatEntry != null
                         select lmkp;
            return result;
        }

        /// <summary>
        /// Kontrolle Dokumentieren
        /// </summary>
        private void DocumentKontrollPunkte()
        {
            // Does nothing when AllowStartSubProcess refuses to start the sub-process.
            if (!AllowStartSubProcess())
            {
                return;
            }
            // The detail area is faded out before its view is replaced and faded back in
            // afterwards. Boundings are recalculated last, once the new view and selection are in
            // place.
            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();
            // Selects the first visible Bereich, or null if none is visible. KontrollBereiche has
            // to be non-null at this point.
            DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich = DocumentKontrolleBasePunktViewModel.KontrollBereiche.FirstOrDefault(kb => kb.IsVisible);
            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("KontrollbereicheBearbeiten"));
            SetSwipes4Kontrolle(KontrolleProcessStepElement.Documentation);
            DocumentKontrolleBaseViewModel.KontrolleDetailView = DocumentKontrolleBasePunktViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();
            DocumentKontrolleBasePunktViewModel.UpdateSelectedKontrollpunkt();
            DocumentKontrolleBaseViewModel.RecalcBoundings();
        }

        /// <summary>Kontrollbereich entfernen</summary>
        private void DeleteKontrollBereich(object kontrollBereich)
        {
            // Acts only on a KontrollBereichViewType argument and only after the user confirms.
            // UpdateCommands runs in every case, including cancel and a wrong argument type.
            if (kontrollBereich != null && kontrollBereich is KontrollBereichViewType)
            {
                if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("KontrollbereichEntfernen_Title"), i18N.Loc("KontrollbereichEntfernen")))
                {
                    var kontrollBereichType = kontrollBereich as KontrollBereichViewType;
                    var listKontrollbereiche = new List<KontrollBereichViewType>(DocumentKontrolleBasePunktViewModel.KontrollBereiche);
                    // The next selection is computed while the Bereich to delete is still in the
                    // copied list, and the Bereich is removed only afterwards.
                    DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich = FindNextSelectedItem(listKontrollbereiche, kontrollBereichType, DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich);
                    listKontrollbereiche.Remove(kontrollBereichType);
                    // Assigns a fresh list instead of changing the existing one, so the view model
                    // receives a new KontrollBereiche value.
                    DocumentKontrolleBasePunktViewModel.KontrollBereiche = new List<KontrollBereichViewType>(listKontrollbereiche);
                }
            }
            UpdateCommands();
        }

        /// <summary>Kontrollpunkt entfernen</summary>
        private void DeleteKontrollPunkt(object kontrollPunkt)
        {
            // Removes the point from the currently selected Bereich's list, not from the point's
            // own KontrollBereich. Without a selected Bereich or its point list, nothing happens.
            if (kontrollPunkt != null && kontrollPunkt is KontrollPunktBaseViewType && DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich != null && DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte != null)
            {
                var kontrollPunktType = kontrollPunkt as KontrollPunktBaseViewType;
                // The next selection is chosen before the point is removed, while it can still be
                // found in the list.
                DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt = FindNextSelectedItem(DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte, kontrollPunktType, DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt);
                DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte.Remove(kontrollPunktType);
                // Reassigns a copy of the modified list so the Bereich publishes a new
                // KontrollPunkte value.
                DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte = new List<KontrollPunktBaseViewType>(DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte);
                kontrollPunktType.IsValid = true;
            }
        }

        /// <summary>Kontrollpunkt zufügen</summary>
        private void AddKontrollPunkt(object kontrollBereich)
        {
            // Only a Bereich with an EntnahmePlatz accepts new points; the gesamte Betriebsstätte
            // has none, so it is skipped.
            if (kontrollBereich != null && kontrollBereich is KontrollBereichViewType)
            {
                var selectedKontrollBereich = kontrollBereich as KontrollBereichViewType;
                //Wir können alle ausser gesamte Betriebsstätte hier zufügen
                if (selectedKontrollBereich.EntnahmePlatz != null)
                {
                    DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich = selectedKontrollBereich;
                    // Each new point gets the validation callback and a mandatory-field lookup
                    // that reads the licence's Fachbereich settings on every call.
                    var kp = new KontrollPunktBaseViewType { KontrollBereich = selectedKontrollBereich, RenewValidation = RenewInfoMessage 
                        ,GetIsMandatoryField = (s) => configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s)};
                    //defaultwert für Verstossbehebung?
                    if (configurationService.GetUserSettings().IsKontrolleVerstossbehebungVorbelegung)
                    {
                        var deadLine = configurationService.GetUserSettings().KontrolleVerstossbehebungVorbelegung;
                        // A deadline with unit USER_DEFINED selects kpbZeitraum; any other unit
                        // selects kpbUnverz. In both cases the deadline itself is stored.
                        kp.BehebungsZeitraumResult = new BehebungsZeitraumResult { Behebung = deadLine.Unit == DeadLineUnit.USER_DEFINED ? KontrollPunktBehebung.kpbZeitraum : KontrollPunktBehebung.kpbUnverz, DeadLine = deadLine };
                    }
                    AddWeakEventListener(kp, KontrollPunktPropertyChanged);
                    // The new point goes right after the selected point. For example, a selected
                    // point at index 2 puts the new one at index 3. If the selected point is not
                    // in this Bereich, IndexOf returns -1 and the new point is appended.
                    var pos = selectedKontrollBereich.KontrollPunkte
                        .IndexOf(DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt);
                    if (pos < 0)
                    {
                        selectedKontrollBereich.KontrollPunkte.Add(kp);
                    }
                    else
                    {
                        selectedKontrollBereich.KontrollPunkte.Insert(pos + 1, kp);
                    }
                    // Replaces the list with a copy so the change is published, and then the new
                    // point is selected.
                    selectedKontrollBereich.KontrollPunkte = new List<KontrollPunktBaseViewType>(selectedKontrollBereich.KontrollPunkte);
                    this.DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt = kp;
                }
            }
        }
        
        /// <summary>Kontrollbereich Kontrolliert umschalten</summary>
        private void SetKontrollBereichKontrolliert(object kontrollBereich)
        {
            var currentKontrollBereichViewType = kontrollBereich as KontrollBereichViewType;
            // Toggles only a KontrollBereichViewType with an EntnahmePlatz; any other argument is
            // ignored.
            if (currentKontrollBereichViewType != null && (kontrollBereich as KontrollBereichViewType).EntnahmePlatz != null)
            {
                var contentKontrollBereich = currentKontrollBereichViewType;
                contentKontrollBereich.IsKontrolliert = !contentKontrollBereich.IsKontrolliert;
            }
        }

        /// <summary>Kontrollpunkt Kontrolliert umschalten</summary>
        private void SetKontrollPunktKontrolliert(object kontrollPunkt)
        {
            var currentKontrollPunktViewType = kontrollPunkt as KontrollPunktBaseViewType;
            // Only points that have a catalog entry can be toggled.
            if (currentKontrollPunktViewType != null && currentKontrollPunktViewType.KontrollPunktCatEntry != null)
            {
                //texteintrag prüfen, das Kontrolliert Feld überschreiben
                currentKontrollPunktViewType.IsKontrolliert = !currentKontrollPunktViewType.IsKontrolliert || currentKontrollPunktViewType.TextEntered;
                //setup ersten verstoss, falls nötig
                if (currentKontrollPunktViewType.IsKontrolliert && configurationService.GetUserSettings().IsKontrollpunktAutoVerstoss)
                {
                    // With the auto-Verstoss user setting on, marking a point as kontrolliert also
                    // marks it as a Verstoss. Switching it off leaves IsVerstoss unchanged.
                    currentKontrollPunktViewType.IsVerstoss = true;
                }
                // The toggled point becomes the selected point.
                DocumentKontrolleBasePunktViewModel.SelectedKontrollPunkt = currentKontrollPunktViewType;
            }
        }

        /// <summary>update selected kontrollbereich state</summary>
        private void UpdateSelectedKontrollBereichState()
        {
            // Without a selected Bereich there is nothing to update.
            if (DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich == null)
            {
                return;
            }
            //Ist dieser Kontrollbereich kontrolliert?
            DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.IsKontrolliert = !DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.IsGesamteBetriebsStaette
                || DocumentKontrolleBasePunktViewModel.SelectedKontrollBereich.KontrollPunkte.Any(x => x.IsKontrolliert);
        }

        private bool CanCopySelectedKontrollBereiche()
        {
            // Enables copying only once a Bereich list exists, which the copy loop relies on.
            return DocumentKontrolleBasePunktViewModel.KontrollBereiche != null;
        }

        /// <summary>Alle vorlagebereiche bearbeiten</summary>
        private void CopySelectedKontrollBereiche()
        {
            //Nochmals fragen
            if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("VorlagekontrollpunkteKopieren_Title"), i18N.Loc("VorlagekontrollpunkteKopieren", "\n")))
            {
                //GBS ermitteln
                var gbs = DocumentKontrolleBasePunktViewModel.GetGesamteBetriebsstaette(configurationService.GetUserSettings().IsKontrolleVerstossbehebungVorbelegung ? configurationService.GetUserSettings().KontrolleVerstossbehebungVorbelegung : null, false);
                // The gesamte Betriebsstätte serves as the template; if it cannot be found,
                // nothing is copied even though the user confirmed. The deadline default is passed
                // only when prefilling is enabled.
                if (gbs != null)
                {
                    // Every assigned Bereich except the template loses all its points, its
                    // kontrolliert state and its Verstoss flag before receiving the copies.
                    foreach (var kontrollBereich in DocumentKontrolleBasePunktViewModel.KontrollBereiche.Where(v => !v.IsGesamteBetriebsStaette))
                    {
                        //nur bei zugeteilten Bereichen
                        if (kontrollBereich.EntnahmePlatz != null)
                        {
                            //Kopieren
                            kontrollBereich.KontrollPunkte.Clear();
                            kontrollBereich.IsKontrolliert = false;
                            kontrollBereich.HasVerstoss = false;
                            // Each copy takes only the catalog entry and DetailKontrollPunkt from
                            // the template point. Other fields of the template point are not
                            // carried over to the new point.
                            foreach (var kpv in gbs.KontrollPunkte)
                            {
                                //Wir kopieren von der gesamten Betriebsstätte, setzen diese entsprechend
                                var kp = new KontrollPunktBaseViewType
                                {
                                    RenewValidation = RenewInfoMessage,
                                    GetIsMandatoryField = (s) => configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField(s),
                                    KontrollBereich = kontrollBereich,
                                    KontrollPunktCatEntry = kpv.KontrollPunktCatEntry,
                                    DetailKontrollPunkt = kpv.DetailKontrollPunkt
                                };
                                // The copied points need their own listeners, just like points
                                // added by hand.
                                AddWeakEventListener(kp, KontrollPunktPropertyChanged);
                                kontrollBereich.KontrollPunkte.Add(kp);
                            }
                            // Publishes the refilled list as a new instance once all template
                            // points have been added.
                            kontrollBereich.KontrollPunkte = new List<KontrollPunktBaseViewType>(kontrollBereich.KontrollPunkte);
                        }
                    }
                }
            }
        }

        /// <summary>Lässt alle Kontrollbereicht kontrolliert setzen</summary>
        private bool CanSetAllKontrollBereicheKontrolliert()
        {
            // Enablement depends only on the licence setting, not on whether a Bereich list
            // exists.
            return ConfigurationService.GetLicenseInfo().GetFachbereichSettings().IsSetAllKontrollbereicheCheckedEnabled;
        }
        
        /// <summary>Alle Bereiche - kontrolliert setzen, gbs ausgenommen</summary>
        private void SetAllKontrollBereicheKontrolliert()
        {
            // After confirmation, every Bereich except the gesamte Betriebsstätte is set
            // kontrolliert, whether or not it has an EntnahmePlatz. HasVerstoss and the points
            // stay unchanged.
            if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("KontrollbereicheKontrolliert_Title"), i18N.Loc("KontrollbereicheKontrolliert")))
            {
                foreach (var kb in DocumentKontrolleBasePunktViewModel.KontrollBereiche.Where(v => !v.IsGesamteBetriebsStaette))
                {
                    kb.IsKontrolliert = true;
                }
            }
        }
    }
}
