/*
 * Wires up three detail views of a control document: general control data A, general control data
 * B, and the measures (Massnahmen) view. The Initialize methods create commands, subscribe to
 * view-model and Betrieb events and register binding infos; they must run before the Prepare
 * methods, which load catalogs and lists from the given Betrieb into those view models. The
 * Document handlers swap the detail view inside DocumentKontrolleBaseViewModel once
 * AllowStartSubProcess permits it. B's property handler keeps follow-up and resubmission dates in
 * step with their period and unit, measured from A's Datum. The measure commands link measures to
 * available violations, one at a time or in bulk, depending on the IsSingleAssignVerstoss user
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Waf.Applications;
using System.Windows;
using System.Collections.ObjectModel;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Applications.Controllers.ControllerBase;
using MobileClientXT.Applications.EventArguments;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    /// <summary>
    /// Basis-Klasse für die Kontrolle-Controller
    /// </summary>
    /// <typeparam name="TKontrolleBase">Konkreter Domain-Typ von KonktrolleBase</typeparam>
    public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> :
        DocumentationControllerBase<TKontrolleBase>,
        IDocumentationControllerBaseFuctions<KontrolleBase>
        where TKontrolleBase : KontrolleBase, new()
    {
        #region Basisdaten A

        /// <summary>
        /// Initialization of BasisDaten A-View & ViewModel
        /// </summary>
        protected void InitializeBasisDatenA()
        {
            // The view model must exist before the subscriptions and the BindingInfo below,
            // because they all use DocumentKontrolleBaseDatenAViewModel.
            SetupBasisDatenAViewModel();
            documentAllgemeineKontrolldatenCommand = new DelegateCommand(DocumentAllgemeineKontrolldaten);

            // Validity changes go to the same HandleViewModelValidChanged handler that view B
            // uses.
            DocumentKontrolleBaseDatenAViewModel.ViewModelValidityChanged += HandleViewModelValidChanged;
            DocumentKontrolleBaseDatenAViewModel.PropertyChanged += DocumentKontrolleBaseDatenAViewModelPropertyChanged;
            bindingInfos.Add(new BindingInfo(DocumentKontrolleBaseDatenAViewModel));

            // Every central Betrieb modification refreshes the personnel list in view A through
            // HandleBetriebChangedKontrolleBasisDaten.
            BetriebCentralService.BetriebModifiedEvent += HandleBetriebChangedKontrolleBasisDaten;
        }

        /// <summary>
        /// Ruft DataBinding-Funktionen vor Umleitung auf die ausgewählte View auf
        /// </summary>
        protected void PrepareBasisDatenA(Betrieb betrieb)
        {
            //in case there's no interval
            ResetBasisDatenA();

            //load necessary values
            DocumentKontrolleBaseDatenAViewModel.KontrollartenCatalog = catalogEntryRepository.ListAndSortByPosition<KontrollartenCatalogEntry>();
            // Catalogs are read again on every prepare, so catalog changes show up in the next
            // control. Kontrollarten uses ListAndSortByPosition, while the other catalogs use
            // ListAll with position order.
            DocumentKontrolleBaseDatenAViewModel.SchwerpunkteCatalog = catalogEntryRepository.ListAll<KSchwerpunkteCatalogEntry>(CatalogOrder.coPosition, true);
            DocumentKontrolleBaseDatenAViewModel.BehoerdenPersonalCatalog = catalogEntryRepository.ListAll<BehoerdenPersonalCatalogEntry>(CatalogOrder.coPosition, true);
            DocumentKontrolleBaseDatenAViewModel.VorgangCatalog = catalogEntryRepository.ListAll<VorgangCatalogEntry>(CatalogOrder.coPosition, true);
            // Betriebsarten and personnel come from the passed Betrieb, so betrieb must not be
            // null here.
            DocumentKontrolleBaseDatenAViewModel.BetriebsartenList = betrieb.BetriebsartList;
            DocumentKontrolleBaseDatenAViewModel.BetriebsPersonalList = betrieb.BetriebsPersonalList;
            DocumentKontrolleBaseDatenAViewModel.VorgangTextEmpty = true;
        }

        /// <summary>
        /// Only the start and end time strings are cleared; all other fields of view A keep the
        /// values of the previous control until they are overwritten.
        /// </summary>
        private void ResetBasisDatenA()
        {
            DocumentKontrolleBaseDatenAViewModel.Uhrzeit = null;
            DocumentKontrolleBaseDatenAViewModel.UhrzeitEnde = null;
        }

        private void DocumentAllgemeineKontrolldaten()
        {
            // If starting a sub-process is refused, the current detail view stays as it is.
            if (!AllowStartSubProcess())
            {
                return;
            }
            // The sequence is fade out, swap KontrolleDetailView, fade in, then RecalcBoundings so
            // the layout fits the new view; DocumentMassnahmen uses the same sequence.
            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();

            // The step title is the localized control header, filled with the localized name of
            // this step.
            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("AllgemeineKontrolldaten"));
            SetSwipes4Kontrolle(KontrolleProcessStepElement.AllgemeneKontrolldaten);

            DocumentKontrolleBaseViewModel.KontrolleDetailView = DocumentKontrolleBaseDatenAViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();

            DocumentKontrolleBaseViewModel.RecalcBoundings();
        }
        /// <summary>
        /// Handles the PropertyChanged event of the DocumentKontrolleBaseDatenAViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void DocumentKontrolleBaseDatenAViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        #endregion

        #region "Basisdaten B"

        /// <summary>
        /// Initialization of BasisDaten B-View & ViewModel
        /// </summary>
        protected void InitializeBasisDatenB()
        {
            SetupBasisDatenBViewModel();
            documentAllgemeineKontrolldaten2Command = new DelegateCommand(DocumentAllgemeineKontrolldaten2);

            DocumentKontrolleBaseDatenBViewModel.ViewModelValidityChanged += HandleViewModelValidChanged;
            DocumentKontrolleBaseDatenBViewModel.PropertyChanged += DocumentKontrolleBaseDatenBViewModelPropertyChanged;
            // View B calls back into the controller for the duration, because the calculation
            // needs Current and the end time held in view A.
            DocumentKontrolleBaseDatenBViewModel.CalcZeitaufwand = BerechneZeitaufwand;
            bindingInfos.Add(new BindingInfo(DocumentKontrolleBaseDatenBViewModel));
        }

        /// <summary>
        /// Berechnet den Zeitaufwand aufgrund von Start- und Endzeit
        /// </summary>
        /// <returns>Minuten</returns>
        private int? BerechneZeitaufwand()
        {
            // With no current document there is nothing to measure, so no duration is returned.
            if (Current == null)
            {
                return null;
            }
            // The end time counts as missing if either the document's EndTime is null or view A's
            // end-time text is empty.
            if (Current.EndTime == null || string.IsNullOrEmpty(DocumentKontrolleBaseDatenAViewModel.UhrzeitEnde))
            {
                // Answering yes stamps the current moment as the end on both the document and view
                // A and writes the end-time text from it. Answering no leaves the end time unset
                // and returns no duration.
                if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("KeineEndzeitTitel"), i18N.Loc("KeineEndzeitText")))
                {
                    Current.EndTime =
                        DocumentKontrolleBaseDatenAViewModel.DatumEnde = DateTime.Now;

                    DocumentKontrolleBaseDatenAViewModel.UhrzeitEnde = string.Format("{00:HH}:{00:mm}", DocumentKontrolleBaseDatenAViewModel.DatumEnde);
                }
                else
                {
                    return null;
                }
            }
            // The duration is EndTime minus StartTime, cut to whole minutes by the int cast. For
            // example, a start of 09:15:00 and an end of 10:47:30 give 92.5 minutes, which becomes
            // 92.
            TimeSpan span = (TimeSpan)(Current.EndTime - Current.StartTime);
            return (int)span.TotalMinutes;
        }
        
        /// <summary>
        /// Ruft DataBinding-Funktionen vor Umleitung auf die ausgewählte View auf
        /// </summary>
		/// <param name="isNew">if set to <c>true</c> [new].</param>
        protected virtual void PrepareBasisDatenB( bool isNew = false )
        {
            // The spell-check flag is read from the user settings on each prepare, so a changed
            // setting applies to the next control.
            DocumentKontrolleBaseDatenBViewModel.IsRechtschreibung = ConfigurationService.GetUserSettings().SpellCheck;

            //MerkblaetterCatalog
            DocumentKontrolleBaseDatenBViewModel.MerkblaetterCatalog = catalogEntryRepository.ListAll<MerkblaetterCatalogEntry>(CatalogOrder.coPosition, true);

            //QmArbeitsAnweisungenCatalog
            DocumentKontrolleBaseDatenBViewModel.QmArbeitsAnweisungenCatalog = new List<QmArbeitsAnweisungenCatalogEntry>(catalogEntryRepository.ListAll<QmArbeitsAnweisungenCatalogEntry>(CatalogOrder.coPosition, true));

            // Only a new control gets the initial values; an existing document keeps what was
            // loaded into the view model.
            if (isNew) 
                DocumentKontrolleBaseDatenBViewModel.InitialValues();

            // IsDsgvo comes from the licence's Fachbereich settings, not from the user settings.
            DocumentKontrolleBaseDatenBViewModel.IsDsgvo = configurationService.GetLicenseInfo().GetFachbereichSettings().IsEmailDsgvo;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the DocumentKontrolleBaseDatenBViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected void DocumentKontrolleBaseDatenBViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Unchecking Nachkontrolle, WiederVorlage or ProbenEntnommen resets the values that
            // depend on it to 0, and for Nachkontrolle also clears the time. Checking one of them
            // returns at once without changing anything.
            if (e.PropertyName == "IsNachkontrolle")
                if (!DocumentKontrolleBaseDatenBViewModel.IsNachkontrolle)
                {
                    DocumentKontrolleBaseDatenBViewModel.NachkontrolleZeitraumWert = 0;
                    DocumentKontrolleBaseDatenBViewModel.NachkontrolleUhrzeit = null;
                }
                else return;
            else if (e.PropertyName == "IsWiederVorlage")
                if (!DocumentKontrolleBaseDatenBViewModel.IsWiederVorlage)
                {
                    DocumentKontrolleBaseDatenBViewModel.WiederVorlageZeitraumWert = 0;
                }
                else return;
            else if (e.PropertyName == "IsProbenEntnommen")
                if (!DocumentKontrolleBaseDatenBViewModel.IsProbenEntnommen)
                {
                    DocumentKontrolleBaseDatenBViewModel.ProbenEntnommenWert = 0;
                }
                else return;
            else if (e.PropertyName == "NachkontrolleDate")
            {
                // Setting NachkontrolleDate, its period value or its unit raises PropertyChanged
                // again and re-enters this handler. The lock turns those nested calls into no-ops,
                // so a date change does not recompute itself through the period.
                if (!lockNachkontrolleDate)
                {
                    lockNachkontrolleDate = true;
                    // A follow-up date earlier than the control date A is clamped to the control
                    // date, so the derived period cannot be negative.
                    if (DocumentKontrolleBaseDatenAViewModel.Datum > DocumentKontrolleBaseDatenBViewModel.NachkontrolleDate)
                    {
                        DocumentKontrolleBaseDatenBViewModel.NachkontrolleDate = DocumentKontrolleBaseDatenAViewModel.Datum;
                    }

                    TimeSpan timespan = CommonUtils.ConvertDateToTimespan(DocumentKontrolleBaseDatenAViewModel.Datum, DocumentKontrolleBaseDatenBViewModel.NachkontrolleDate);
                    // Only the whole-day part of the TimeSpan is stored as the period value. The
                    // unit is set while the lock is still held, so neither assignment triggers a
                    // recalculation of the date.
                    DocumentKontrolleBaseDatenBViewModel.NachkontrolleZeitraumWert = timespan.Days;
                    DocumentKontrolleBaseDatenBViewModel.SelectedDluNachkontrolle = DeadLineUnit.Hour;
                    lockNachkontrolleDate = false;
                }
            }
            else if (e.PropertyName == "NachkontrolleZeitraumWert" || e.PropertyName == "SelectedDluNachkontrolle")
            {
                if (!lockNachkontrolleDate)
                {
                    lockNachkontrolleDate = true;
                    // This is the reverse direction: the period value and its unit form a
                    // DeadLine, which is added to the control date to give the follow-up date.
                    DeadLine deadLine = new DeadLine
                    {
                        Value = DocumentKontrolleBaseDatenBViewModel.NachkontrolleZeitraumWert,
                        Unit = DocumentKontrolleBaseDatenBViewModel.SelectedDluNachkontrolle
                    };
                    DocumentKontrolleBaseDatenBViewModel.NachkontrolleDate = deadLine.AddDeadLineToDate(DocumentKontrolleBaseDatenAViewModel.Datum);
                    lockNachkontrolleDate = false;
                }
            }
            else if (e.PropertyName == "WiedervorlageDate")
            {
                // Resubmission mirrors the follow-up logic with its own lock, so the two date
                // pairs synchronise independently of each other.
                if (!lockWiedervorlageDate)
                {
                    lockWiedervorlageDate = true;
                    if (DocumentKontrolleBaseDatenAViewModel.Datum > DocumentKontrolleBaseDatenBViewModel.WiedervorlageDate)
                    {
                        DocumentKontrolleBaseDatenBViewModel.WiedervorlageDate = DocumentKontrolleBaseDatenAViewModel.Datum;
                    }

                    TimeSpan timespan = CommonUtils.ConvertDateToTimespan(DocumentKontrolleBaseDatenAViewModel.Datum, DocumentKontrolleBaseDatenBViewModel.WiedervorlageDate);
                    DocumentKontrolleBaseDatenBViewModel.WiederVorlageZeitraumWert = timespan.Days;
                    DocumentKontrolleBaseDatenBViewModel.SelectedDluWiederVorlage = DeadLineUnit.Hour;
                    lockWiedervorlageDate = false;
                }
            }
            else if (e.PropertyName == "WiederVorlageZeitraumWert" || e.PropertyName == "SelectedDluWiederVorlage")
            {
                if (!lockWiedervorlageDate)
                {
                    lockWiedervorlageDate = true;
                    DeadLine deadLine = new DeadLine
                    {
                        Value = DocumentKontrolleBaseDatenBViewModel.WiederVorlageZeitraumWert,
                        Unit = DocumentKontrolleBaseDatenBViewModel.SelectedDluWiederVorlage
                    };
                    DocumentKontrolleBaseDatenBViewModel.WiedervorlageDate = deadLine.AddDeadLineToDate(DocumentKontrolleBaseDatenAViewModel.Datum);
                    lockWiedervorlageDate = false;
                }
            }
            else if (e.PropertyName == "SelectedMerkblaetter")
            {                
                // The measure view may not exist yet, and its lists may not be loaded yet. Nothing
                // happens unless at least one Merkblatt is selected.
                if (DocumentMassnahmenViewModel != null && DocumentKontrolleBaseDatenBViewModel.SelectedMerkblaetter != null 
                    && DocumentKontrolleBaseDatenBViewModel.SelectedMerkblaetter.Count > 0
                    && DocumentMassnahmenViewModel.MassnahmeList != null && DocumentMassnahmenViewModel.MassnahmeCatalog != null)
                {
                    // The entry with code 010211 is added only if no measure in the list already
                    // uses that code, so selecting more Merkblaetter does not add it twice.
                    if (DocumentMassnahmenViewModel.MassnahmeList.All(mvt => mvt.MassnahmenCatalogEntry.Code != "010211"))
                    {
                        //add Haftverwarnung
                        MassnahmeViewType haftVerwarnung = new MassnahmeViewType
                        {
                            IsDropdownOpen = false,
                            MassnahmenCatalogEntry = DocumentMassnahmenViewModel.MassnahmeCatalog.FirstOrDefault(m => m.Code == "010211")
                        };

                        // If the catalog has no entry with this code, nothing is added.
                        if (haftVerwarnung.MassnahmenCatalogEntry != null)
                            DocumentMassnahmenViewModel.MassnahmeList.Add(haftVerwarnung);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the ConfigurationChanged event of the IDocumentKontrolleBaseControllerFunctions control.
        /// </summary>
        private void ConfigurationChangedBasisDaten()
        {
            // The null check covers a configuration change that arrives before view A has been set
            // up.
            if (DocumentKontrolleBaseDatenAViewModel != null)
                DocumentKontrolleBaseDatenAViewModel.UeberwacherName = ConfigurationService.GetFbUserSettings().Account.Personal.CompleteName;
        }

        #region BetriebChanged

        /// <summary>
        /// Only view A's personnel list is replaced; its Betriebsarten list keeps the values
        /// assigned in PrepareBasisDatenA.
        /// </summary>
        private void HandleBetriebChangedKontrolleBasisDaten(object sender, BetriebModifiedEventArg betriebModifedEventArg)
        {          
            //Allgemeine Kontrolldaten A
            DocumentKontrolleBaseDatenAViewModel.AssignChangedPersonalList(betriebModifedEventArg.ModifiedBetrieb.BetriebsPersonalList);
        }
        #endregion

        #endregion

        #region Massnahmen

        protected void InitializeMassnahmen()
        {
            documentMassnahmenCommand = new DelegateCommand(DocumentMassnahmen);
            // The two add commands have can-execute predicates, so the UI can disable them; the
            // delete commands can always run.
            addMassnahmeCommand = new DelegateCommand(AddMassnahme, CanAddMassnahme);
            deleteMassnahmeCommand = new DelegateCommand(DeleteMassnahme);
            addMassnahmeZuordnungCommand = new DelegateCommand(AddMassnahmeZuordnung, CanAddMassnahmeZuordnung);
            deleteMassnahmeZuordnungCommand = new DelegateCommand(DeleteMassnahmeZuordnung);

            deleteMassnahmePersonalCommand = new DelegateCommand(DeletePersonalZuordnung);
            deleteMassnahmeStatusCommand = new DelegateCommand(DeleteStatusZuordnung);

            // The factory creates both the view and its view model, and the result is cast to the
            // concrete view-model type used by the command handlers.
            DocumentMassnahmenViewModel = (DocumentMassnahmenViewModel)ViewFactoryService.CreateViewWithViewModel<DocumentMassnahmenViewModel>();
            DocumentMassnahmenViewModel.AddMassnahmeCommand = addMassnahmeCommand;
            // The base view model gets the same addMassnahmeCommand instance, so both places share
            // one can-execute state.
            DocumentKontrolleBaseViewModel.AddMassnahmeCommand = addMassnahmeCommand;
            DocumentMassnahmenViewModel.AddMassnahmeZuordnungCommand = addMassnahmeZuordnungCommand;
            DocumentMassnahmenViewModel.DeleteMassnahmeCommand = deleteMassnahmeCommand;
            DocumentMassnahmenViewModel.DeleteMassnahmeZuordnungCommand = deleteMassnahmeZuordnungCommand;
            DocumentMassnahmenViewModel.DeletePersonalZuordnungCommand = deleteMassnahmePersonalCommand;
            DocumentMassnahmenViewModel.DeleteStatusZuordnungCommand = deleteMassnahmeStatusCommand;
            DocumentMassnahmenViewModel.PropertyChanged += DocumentMassnahmenViewModelPropertyChanged;

            BetriebCentralService.BetriebModifiedEvent += HandleBetriebChangedKontrolleMassnahmen;
            // When the binding is applied, the list of available violations is rebuilt through
            // AssignAvailableVerstossList(true).
            bindingInfos.Add(new BindingInfo(DocumentMassnahmenViewModel, false, null, (bi) => { AssignAvailableVerstossList(true); }));
        }

        /// <summary>
        /// Ruft DataBinding-Funktionen vor Umleitung auf die ausgewählte View auf
        /// </summary>
        protected void PrepareMassnahmen(Betrieb betrieb)
        {
            //reset properties
            DocumentMassnahmenViewModel.MassnahmeCatalog = catalogEntryRepository.ListAndSortByPosition<MassnahmenCatalogEntry>();

            // Personnel comes from the passed Betrieb. The measure and status catalogs are
            // reloaded on each prepare.
            DocumentMassnahmenViewModel.BetriebsPersonalList = betrieb.BetriebsPersonalList;
            DocumentMassnahmenViewModel.MassnahmeStatusList = catalogEntryRepository.ListAndSortByPosition<MassnahmeStatusCatalogEntry>();
            // New empty collections replace the measure and violation lists, so no measures carry
            // over from the previous document.
            DocumentMassnahmenViewModel.MassnahmeList = new ObservableCollection<MassnahmeViewType>();
            DocumentMassnahmenViewModel.AvailableVerstossList = new List<VerstossForMassnahmeViewType>();
            // IsLm is true only when the global Fachbereich is LM.
            DocumentMassnahmenViewModel.IsLm = FbGlobal.Current == FbGlobal.MobilFachbereich.LM;
        }

        private bool GetIsAnyMassnahmeOhneVerstoss()
        {
                // The available violations are refreshed first, then the result is true if any
                // measure has no assignment. For example, measures with 2, 0 and 1 assignments
                // give true; an empty measure list gives false.
                AssignAvailableVerstossList(false);
                bool result = false;
                foreach (MassnahmeViewType mvt in DocumentMassnahmenViewModel.MassnahmeList)
                {
                    result |= mvt.MassnahmeZuordnungList.Count == 0;
                }
                return result;
        }
        private void DocumentMassnahmen()
        {
            if (!AllowStartSubProcess())
            {
                return;
            }
            DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();

            ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("MassnahmenBearbeiten"));
            SetSwipes4Kontrolle(KontrolleProcessStepElement.Masnahmen);
            // The available violations are rebuilt before the view is shown, so the assignment
            // choices match the current violations.
            AssignAvailableVerstossList(true);

            // The first measure is selected; with no measures, the selection is null.
            DocumentMassnahmenViewModel.SelectedMassnahme = DocumentMassnahmenViewModel.MassnahmeList.FirstOrDefault();

            DocumentKontrolleBaseViewModel.KontrolleDetailView = DocumentMassnahmenViewModel.View;
            DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();

            DocumentKontrolleBaseViewModel.RecalcBoundings();
        }

        private bool CanAddMassnahme()
        {
            // If the licence marks KontrolleMassnahmeNurMitVerstoss as mandatory, a measure can be
            // added only while at least one violation is available. Otherwise adding is always
            // allowed.
            return !configurationService.GetLicenseInfo()
                                        .GetFachbereichSettings()
                                        .GetIsMandatoryField("KontrolleMassnahmeNurMitVerstoss") ||
                                        (DocumentMassnahmenViewModel.AvailableVerstossList != null &&
                                        DocumentMassnahmenViewModel.AvailableVerstossList.Count > 0);
        }
        /// <summary>
        /// The new measure defaults to the first catalog entry, which is null when the catalog is
        /// empty. It is selected before its assignments are created.
        /// </summary>
        private void AddMassnahme()
        {
            //add massnahme
            MassnahmeViewType massnahmeViewType = new MassnahmeViewType
            {
                MassnahmenCatalogEntry = DocumentMassnahmenViewModel.MassnahmeCatalog.FirstOrDefault()
            };
            DocumentMassnahmenViewModel.MassnahmeList.Add(massnahmeViewType);
            
            DocumentMassnahmenViewModel.SelectedMassnahme = massnahmeViewType;

            AddMassnahmeZuordnungAdvanced(massnahmeViewType);

            RenewInfoMessage();
        }
        /// <summary>
        /// Adds the massnahme zuordnung to the massnahme in one step: each verstosszuordnung to each massnahme
        /// </summary>
        /// <param name="massnahme">The massnahme.</param>
        private void AddMassnahmeZuordnungAdvanced(MassnahmeViewType massnahme)
        {
            // In single-assign mode no assignments are created automatically; the user adds them
            // one by one through AddMassnahmeZuordnung.
            if (massnahme == null || configurationService.GetUserSettings().IsSingleAssignVerstoss) return;

            MassnahmeZuordnungViewType neueSelektierteZuordnung = null;

            // This collects the assignments of every measure, including the new one, which is
            // already in the list.
            List<MassnahmeZuordnungViewType> usedVerstoss = new List<MassnahmeZuordnungViewType>();
            foreach (var m in DocumentMassnahmenViewModel.MassnahmeList)
            {
                foreach (var mz in m.MassnahmeZuordnungList.Where(uv => !usedVerstoss.Contains(uv)))
                {
                    usedVerstoss.Add(mz);                    
                }
            }
            // Each available violation that no measure links to yet gets its own assignment on
            // this measure. For example, with V1 to V3 available and V1 already on another
            // measure, the new measure gets V2 and V3, and V2 becomes the selected assignment.
            foreach (var av in DocumentMassnahmenViewModel.AvailableVerstossList)
            {
                if (!usedVerstoss.Any(mzt => mzt.VerstossForMassnahme != null && mzt.VerstossForMassnahme.Equals(av)))
                {                    
                    var el = new MassnahmeZuordnungViewType
                             {
                                 VerstossForMassnahme = av
                             };
                    // Each automatically created assignment offers only its own violation as a
                    // choice.
                    el.AvailableVerstossList.Add(av);
                    massnahme.MassnahmeZuordnungList.Add(el);
                    if (neueSelektierteZuordnung == null) neueSelektierteZuordnung = el;
                }
            }
            RenewInfoMessage();
            DocumentMassnahmenViewModel.SelectedMassnahme = massnahme;
            DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung = neueSelektierteZuordnung;
        }

        private bool CanAddMassnahmeZuordnung(object arg)
        {
            // With no selected measure, no assignment can be added; in multi-assign mode adding is
            // always allowed.
            if (DocumentMassnahmenViewModel.SelectedMassnahme != null)
            {
                if (configurationService.GetUserSettings().IsSingleAssignVerstoss)
                {
                    // In single-assign mode, adding is allowed only while the measure has fewer
                    // assignments than there are available violations and each existing assignment
                    // already has a violation. For example, with 3 violations: 2 filled
                    // assignments allow it, 1 filled and 1 empty do not, and 3 assignments do not.
                    if (DocumentMassnahmenViewModel.SelectedMassnahme.MassnahmeZuordnungList.Select(mz => mz.VerstossForMassnahme).Count()
                        < DocumentMassnahmenViewModel.AvailableVerstossList.Count)
                    {
                        return DocumentMassnahmenViewModel.SelectedMassnahme.MassnahmeZuordnungList.Select(mz => mz.VerstossForMassnahme).Count(v => v == null) == 0;
                    }
                    return false;
                }
                return true;
            }
            return false;
        }

        private void AddMassnahmeZuordnung(object massnahme)
        {
            // The command parameter must be a MassnahmeViewType; any other parameter, or null,
            // does nothing.
            if (massnahme == null || !(massnahme is MassnahmeViewType))
            {
                return;
            }

            MassnahmeViewType massnahmeViewType = massnahme as MassnahmeViewType;
            //add zuordnung
            MassnahmeZuordnungViewType created = null;
            if (configurationService.GetUserSettings().IsSingleAssignVerstoss)
            {
                created = new MassnahmeZuordnungViewType();
                // The empty assignment calls back RenewInfoMessage, so choosing its violation
                // later updates the info message.
                created.UpdateVerstossForMassnahme = RenewInfoMessage;
                massnahmeViewType.MassnahmeZuordnungList.Add(created);
            }
            else 
            {
                foreach (var av in DocumentMassnahmenViewModel.AvailableVerstossList)
                {
                    // Unlike AddMassnahmeZuordnungAdvanced, this only checks the assignments of
                    // this one measure, so a violation already linked to another measure is still
                    // added here.
                    if (!massnahmeViewType.MassnahmeZuordnungList.Any(mzt => mzt.VerstossForMassnahme != null && mzt.VerstossForMassnahme.Equals(av)))
                    {
                        var el = new MassnahmeZuordnungViewType
                                 {
                                     VerstossForMassnahme = av
                                 };
                        el.AvailableVerstossList.Add(av);
                        massnahmeViewType.MassnahmeZuordnungList.Add(el);
                        if (created == null) created = el;
                    }
                    // From the first new assignment onward, each later violation in the loop is
                    // also offered by that first assignment. For example, with V1 to V3 available
                    // and V1 already linked, V2 is created and V3 is then added to V2's choices.
                    // V1 is not added, because no assignment had been created when it was checked.
                    if (created != null && !created.AvailableVerstossList.Contains(av))
                    {
                        created.AvailableVerstossList.Add(av);
                    }
                }
            }
            RenewInfoMessage();
            DocumentMassnahmenViewModel.SelectedMassnahme = massnahmeViewType;

            // If no assignment was created, the selected assignment becomes null.
            DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung = created;
        }
        #endregion
    }
}
