/*
 * Handles the Massnahme editing steps, the attachments step and the print preview step of a
 * Kontrolle document controller. When a MassnahmeZuordnung is selected, its own
 * AvailableVerstossList is kept free of Verstoss entries already used by other Zuordnungen of the
 * same Massnahme. For attachments, the controller builds a fresh DocumentFrameViewModel on each
 * PrepareAttachments call, preselects attachments from the current Kontrolle and shows the
 * selected one page by page; StoreAttachments returns the chosen identifiers and renders generated
 * documents. The print preview part reorders KontrollPunktBase items, saves report options and
 * builds the report list, cloning reports per checklist. InitializeAttachments and
 * IntitalizePrintPreview create the view models that the matching Prepare methods use, so they
 * must run first.
 */
namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
  using MobileClientXT.Domain;
  using MobileClientXT.Applications.Controllers.ControllerBase;
  using MobileClientXT.Applications.ViewModels;
  using MobileClientXT.Applications.ViewModels.Kontrolle;
  using System.Collections.Generic;
  using System.Windows;
  using System.Linq;
  using MobileClientXT.Domain.Extensions;
  using System.Collections.ObjectModel;
  using System.Waf.Applications;
  using System;
  using MobileClientXT.Applications.ViewTypes;
  using MobileClientXT.ExtensionInterface;
  using System.ComponentModel;
  using MobileClientXT.Applications.Views;
  using MobileClientXT.Domain.Settings;
  using MobileClientXT.Applications.Services.Reporting;
  using Microsoft.Win32;
  using MobileClientXT.Applications.EventArguments;
  using MobileClientXT.Domain.Reports;
  using MobileClientXT.UI.Shared.Services;
  using System.Collections;

  /// <summary>
  /// Defines the <see cref="DocumentKontrolleBaseController{TKontrolleBase}" />
  /// </summary>
  /// <typeparam name="TKontrolleBase">.</typeparam>
  public abstract partial class DocumentKontrolleBaseController<TKontrolleBase> : DocumentationControllerBase<TKontrolleBase>, IDocumentationControllerBaseFuctions<KontrolleBase>
      where TKontrolleBase : KontrolleBase, new()
  {
    /// <summary>
    /// Ignores any argument that is not a MassnahmeViewType and does nothing unless the user
    /// confirms the yes/no question. The selection moves to the item chosen by FindNextSelectedItem
    /// before the Massnahme is removed, so SelectedMassnahme never points at a removed entry. The
    /// new selection's dropdown is closed.
    /// </summary>
    private void DeleteMassnahme(object massnahme)
    {
      if (massnahme != null && massnahme is MassnahmeViewType)
      {
        MassnahmeViewType selectedMassnahme = massnahme as MassnahmeViewType;
        if (MessageWindowService.ShowQuestionYesNo(i18N.Loc("MassnahmeEntfernen_Title"), i18N.Loc("MassnahmeEntfernen")))
        {
          // The next item is chosen while the deleted Massnahme is still in MassnahmeList.
          MassnahmeViewType nextSelected = this.FindNextSelectedItem(DocumentMassnahmenViewModel.MassnahmeList, selectedMassnahme, DocumentMassnahmenViewModel.SelectedMassnahme);
          if (nextSelected != null)
            nextSelected.IsDropdownOpen = false;
          DocumentMassnahmenViewModel.SelectedMassnahme = nextSelected;
          DocumentMassnahmenViewModel.MassnahmeList.Remove(selectedMassnahme);
          RenewInfoMessage();
        }
      }
    }

    /// <summary>
    /// Unlike DeleteMassnahme, no confirmation is asked. SelectedMassnahme must be set, because its
    /// MassnahmeZuordnungList is used without a null check. The selection moves to a neighbouring
    /// Zuordnung before removal, as in DeleteMassnahme.
    /// </summary>
    private void DeleteMassnahmeZuordnung(object massnahmeZuordnung)
    {
      if (massnahmeZuordnung != null && massnahmeZuordnung is MassnahmeZuordnungViewType)
      {
        MassnahmeZuordnungViewType selectedMassnahmeZuordnung = massnahmeZuordnung as MassnahmeZuordnungViewType;
        DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung = this.FindNextSelectedItem(
            DocumentMassnahmenViewModel.SelectedMassnahme.MassnahmeZuordnungList,
            selectedMassnahmeZuordnung,
            DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung);
        DocumentMassnahmenViewModel.SelectedMassnahme.MassnahmeZuordnungList.Remove(selectedMassnahmeZuordnung);
        RenewInfoMessage();
      }
    }

    /// <summary>
    /// Clears the personnel assignment of the passed Massnahme. Any argument that is not a
    /// MassnahmeViewType is ignored.
    /// </summary>
    private void DeletePersonalZuordnung(object param)
    {
      MassnahmeViewType currentMassnahme = param as MassnahmeViewType;
      if (currentMassnahme == null)
        return;

      currentMassnahme.SelectedBetriebsPersonal = null;
    }

    /// <summary>
    /// Clears the status assignment of the passed Massnahme. Any argument that is not a
    /// MassnahmeViewType is ignored.
    /// </summary>
    private void DeleteStatusZuordnung(object param)
    {
      MassnahmeViewType currentMassnahme = param as MassnahmeViewType;
      if (currentMassnahme == null)
        return;

      currentMassnahme.SelectedMassnahmeStatus = null;
    }

    /// <summary>
    /// A change of SelectedMassnahme selects its first Zuordnung, or null when its list is empty. A
    /// change of SelectedMassnahmeZuordnung rebuilds that Zuordnung's AvailableVerstossList from
    /// the view model's global list. Example: the global list is {A,B,C}, Z1 uses A and Z2 uses B;
    /// when Z1 is selected, its list keeps A, drops B and contains C.
    /// </summary>
    protected void DocumentMassnahmenViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SelectedMassnahme")
      {
        if (DocumentMassnahmenViewModel.SelectedMassnahme != null)
        {
          DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung = DocumentMassnahmenViewModel.SelectedMassnahme.MassnahmeZuordnungList.FirstOrDefault();
        }
      }
      if (e.PropertyName == "SelectedMassnahmeZuordnung")
      {
        // Nothing is filtered while either selection is empty.
        if (DocumentMassnahmenViewModel.SelectedMassnahme == null || DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung == null)
          return;

        // Zuordnungen without a VerstossForMassnahme are left out, so an empty slot does not block
        // anything.
        var selVerstoesseList = DocumentMassnahmenViewModel.SelectedMassnahme.MassnahmeZuordnungList
            .Select(mz => mz.VerstossForMassnahme)
            .ToList()
            .Where(vfm => vfm != null)
            .ToList();
        //Entferne alle bereits zugeordneten Verstoesse
        foreach (VerstossForMassnahmeViewType vColForMFarbe in DocumentMassnahmenViewModel.AvailableVerstossList)
        {
          if (selVerstoesseList.Contains(vColForMFarbe))
          {
            // The selected Zuordnung's own Verstoss stays in its list, so its current value
            // remains selectable.
            if (!vColForMFarbe.Equals(DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung.VerstossForMassnahme))
              DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung.AvailableVerstossList.Remove(vColForMFarbe);
          }
          else
          {
            // Unused entries are added back only if missing, so repeated selection does not create
            // duplicates.
            if (!DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung.AvailableVerstossList.Contains(vColForMFarbe))
              DocumentMassnahmenViewModel.SelectedMassnahmeZuordnung.AvailableVerstossList.Add(vColForMFarbe);
          }
        }
      }
    }

    /// <summary>
    /// When the Betrieb changes, its personnel list is passed to the measures view model so that
    /// personnel choices match the new Betrieb.
    /// </summary>
    private void HandleBetriebChangedKontrolleMassnahmen(object sender, BetriebModifiedEventArg betriebModifedEventArg)
    {
      DocumentMassnahmenViewModel.AssignChangedPersonalList(betriebModifedEventArg.ModifiedBetrieb.BetriebsPersonalList);
    }

    #region Attachments

    /// <summary>
    /// The show command is enabled only while availableAttachments has entries; see
    /// CanShowAttachments.
    /// </summary>
    protected void InitializeAttachments()
    {
      this.showAttachmentsCommand = new DelegateCommand(this.ShowAttachments, this.CanShowAttachments);

      this.DocumentKontrolleAttachmentViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentKontrolleAttachmentViewModel>();
      this.DocumentKontrolleAttachmentViewModel.ViewModelValidityChanged += this.HandleViewModelValidChanged;
    }

    /// <summary>
    /// On a repeated call, the old frame view is detached and the handler is removed before a new
    /// frame is created. Without that step, PropertyChanged would be subscribed twice. The
    /// attachment list is then reloaded and preselected from Current, unless isNew is set.
    /// </summary>
    protected void PrepareAttachments(bool isNew = false)
    {
      if (this.DocumentFrameViewModel != null)
      {
        this.DocumentKontrolleAttachmentViewModel.DocumentFrameView = null;
        this.DocumentKontrolleAttachmentViewModel.PropertyChanged -= this.DocumentKontrolleAttachmentViewModelPropertyChanged;
      }

      this.DocumentFrameViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentFrameViewModel>();
      this.DocumentKontrolleAttachmentViewModel.DocumentFrameView = this.DocumentFrameViewModel.View;
      this.DocumentKontrolleAttachmentViewModel.PropertyChanged += this.DocumentKontrolleAttachmentViewModelPropertyChanged;

      this.DocumentFrameViewModel.ShowLoadAnim(false);

      this.availableAttachments = this.GetAvailableAttachments();
      this.PreselectAvailableAttachmets(this.Current, this.availableAttachments, isNew);
    }

    /// <summary>
    /// Defines the preselectAvailableAttachmets.
    /// </summary>
    /// <param name="kontrolle"></param>
    /// <param name="attachments">The attachments<see cref="IList{AvailableAttachmentViewType}"/></param>
    /// <param name="isNew"></param>
    public void PreselectAvailableAttachmets(KontrolleBase kontrolle, IList<AvailableAttachmentViewType> attachments, bool isNew)
    {
      if (isNew)
        return;

      if (attachments != null && kontrolle != null)
      {
        for (int i = 0; i < attachments.Count; i++)
        {
          if (attachments[i].Info.UserCanChangeSelection)
            attachments[i].IsCreateAttachment = kontrolle.IsExtensionOrReportWithIdSelected(attachments[i].Identifier);
        }
      }
    }

    private bool CanShowAttachments()
    {
      return this.availableAttachments != null && this.availableAttachments.Count > 0;
    }

    /// <summary>
    /// Stops if AllowStartSubProcess refuses. Otherwise it swaps the detail area to the attachment
    /// view between a fade-out and a fade-in and sets the step title and swipes. It then selects
    /// the first attachment marked for creation, or leaves the selection empty if none is marked.
    /// </summary>
    private void ShowAttachments()
    {
      if (!this.AllowStartSubProcess())
        return;

      this.DocumentKontrolleBaseViewModel.FadeOutDocumentationDetail();

      this.ProcessContainerViewModel.ProcessStepTitle = i18N.Loc("HEADER_KONTROLLE", i18N.Loc("BearbeitungAnlagen"));
      SetSwipes4Kontrolle(KontrolleProcessStepElement.Anlagen);
      this.DocumentKontrolleBaseViewModel.KontrolleDetailView = DocumentKontrolleAttachmentViewModel.View;
      this.DocumentKontrolleBaseViewModel.FadeInDocumentationDetail();
      this.DocumentKontrolleBaseViewModel.RecalcBoundings();

      this.DocumentKontrolleAttachmentViewModel.AvailableAttachments = this.availableAttachments;
      this.DocumentKontrolleAttachmentViewModel.SelectedAttachment = null;
      if (this.DocumentKontrolleAttachmentViewModel.AvailableAttachments.Any(a => a.IsCreateAttachment))
        this.DocumentKontrolleAttachmentViewModel.SelectedAttachment = this.DocumentKontrolleAttachmentViewModel.AvailableAttachments.FirstOrDefault(a => a.IsCreateAttachment);
    }

    /// <summary>
    /// Clears the frame and detail views, then walks availableAttachments; that list must not be
    /// null when the attachment view model exists. Each attachment with IsCreateAttachment adds its
    /// identifier to the returned list, in list order. If the attachment also has
    /// IsGenerateDocument, each page from 1 to its page count is rendered twice after running its
    /// exit actions; a 3-page attachment gives 6 render passes. Its attached documents are then
    /// appended to localInstance.AttachedDocuments.
    /// </summary>
    private List<string> StoreAttachments(TKontrolleBase localInstance)
    {
      List<string> attachmentIdList = new List<string>();

      if (this.DocumentFrameViewModel != null)
      {
        this.DocumentKontrolleAttachmentViewModel.DocumentFrameView = null;
        this.DocumentFrameViewModel.ShowLoadAnim(false);
        this.DocumentKontrolleBaseViewModel.KontrolleDetailView = null;
      }
      if (this.DocumentKontrolleAttachmentViewModel != null)
      {
        this.DocumentKontrolleAttachmentViewModel.DocumentFrameView = null;
        foreach (AvailableAttachmentViewType a in this.availableAttachments)
        {
          if (a.IsCreateAttachment)
            attachmentIdList.Add(a.Identifier);

          if (a.IsCreateAttachment && a.IsGenerateDocument)
          {
            var pageCount = this.GetAttachementPageCount(a.Identifier);
            // With a page count of zero, no pages are rendered, but attached documents are still
            // collected below.
            for (var pageNr = 1; pageNr <= pageCount; pageNr++)
            {
              for (var repeatIndex = 0; repeatIndex < 2; repeatIndex++)
              {
                this.InvokeExitActionsForAttachment(pageNr, a.Identifier);
                this.DocumentKontrolleBaseViewModel.AttachmentPrintRenderView = this.GetAttachementView(pageNr, a.Identifier);
                this.DocumentKontrolleBaseViewModel.UpdateRender();
              }
            }

            var attachments = this.GetAttachedDocumentsForAttachment(a.Identifier);
            if (attachments != null)
              localInstance.AttachedDocuments.AddRange(attachments);
          }
        }
        // Clears the render view once all attachments are processed, so no attachment page stays
        // in the print render area.
        this.DocumentKontrolleBaseViewModel.AttachmentPrintRenderView = null;
      }

      return attachmentIdList;
    }

    /// <summary>
    /// Handles selection changes in the attachment view model. Selecting an attachment first binds
    /// Current from every binder except the one for DocumentMassnahmenViewModel. It then fills the
    /// attachment's values, lists its pages and shows page 1 at the user's zoom level. A change of
    /// SelectedPage shows that page of the selected attachment.
    /// </summary>
    protected void DocumentKontrolleAttachmentViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      bool selWasChanging = false;
      if (e.PropertyName == "SelectedAttachment")
      {
        this.Current = this.Bind(this.Current, binder => !object.ReferenceEquals(binder.ViewModel, this.DocumentMassnahmenViewModel), false);
        AvailableAttachmentViewType selectedAvType = this.DocumentKontrolleAttachmentViewModel.SelectedAttachment;


        if (selectedAvType != null)
        {
          // Selecting an attachment the user can change also marks it for creation, so viewing it
          // includes it.
          if (selectedAvType.Info.UserCanChangeSelection)
          {
            selectedAvType.IsCreateAttachment = true;
          }

          this.SetAttachmentValues(this.Current, selectedAvType.Identifier);


          // The page list runs from 1 to the page count; a count of 2 gives [1, 2].
          var pageCount = this.GetAttachementPageCount(selectedAvType.Identifier);
          var pages = new List<int>();
          for (var pageNr = 1; pageNr <= pageCount; pageNr++)
            pages.Add(pageNr);

          this.DocumentKontrolleAttachmentViewModel.AttachmentPages = pages;
          // The document view is cleared before the first page is assigned.
          this.DocumentFrameViewModel.DocumentView = null;
          this.DocumentFrameViewModel.DocumentView = this.GetAttachementView(1, selectedAvType.Identifier);
          this.DocumentFrameViewModel.DocumentZoomLevel = (ZoomLevel)this.configurationService.GetUserSettings().DocumentZoomLevel;

          selWasChanging = true;
          this.DocumentKontrolleAttachmentViewModel.SelectedPage = 1;
          selWasChanging = false;

          // Shows the localized form-version label followed by the attachment's Version, separated
          // by one space.
          this.DocumentKontrolleAttachmentViewModel.VersionInfo = string.Format("{0} {1}", i18N.Loc("FormularVersion"), selectedAvType.Version);
        }
      }
      else if (e.PropertyName == "SelectedPage" && !selWasChanging)
      {
        var selAtt = this.DocumentKontrolleAttachmentViewModel.SelectedAttachment;
        // Nothing is shown when no attachment is selected.
        if (selAtt != null)
          this.DocumentFrameViewModel.DocumentView = this.GetAttachementView(this.DocumentKontrolleAttachmentViewModel.SelectedPage, selAtt.Identifier);
      }
    }

    /// <summary>
    /// Passes attachment validity changes to InternalValidityHandler with the localized
    /// "AttValidaiton" label.
    /// </summary>
    public void DefaultAttachmentValidityChangedEventHandler(object sender, bool isValid, string errors)
    {
      this.InternalValidityHandler(sender, isValid, errors, i18N.Loc("AttValidaiton"));
    }

    /// <summary>
    /// Applies the account from FbUserSettings to the selected attachment only. Nothing happens if
    /// no attachment is selected.
    /// </summary>
    private void ConfigurationChangedAttachments()
    {
      if (this.DocumentKontrolleAttachmentViewModel != null)
      {
        if (this.DocumentKontrolleAttachmentViewModel.SelectedAttachment != null)
          this.SetAttachmentAccount(ConfigurationService.GetFbUserSettings().Account, this.DocumentKontrolleAttachmentViewModel.SelectedAttachment.Identifier);
      }
    }

    #endregion

    #region PrintPreview

    /// <summary>
    /// Creates the print preview commands and view models. The print view model's view is embedded
    /// as ReportPreviewView, and AvailableKpList starts empty. This must run before
    /// PreparePrintPreview.
    /// </summary>
    protected void IntitalizePrintPreview()
    {
      this.printPreviewKontrolleCommand = new DelegateCommand(this.PrintPreviewKontrolle, this.CanPrintPreviewKontrolle);
      this.openReportSettingsCommand = new DelegateCommand(this.OpenReportSettings, this.CanOpenReportSettings);
      this.acceptReportSettingsCommand = new DelegateCommand(this.AcceptReportSettings);
      this.sortUpVerstossCommand = new DelegateCommand(this.SortUpVerstoss, this.CanSortUpVerstoss);
      this.sortDownVerstossCommand = new DelegateCommand(this.SortDownVerstoss, this.CanSortDownVerstoss);
      this.sortVerstossComand = new DelegateCommand(this.SortVerstoss, this.CanSortVerstoss);

      this.documentPrintViewModel = this.ViewFactoryService.CreateViewWithViewModel<DocumentPrintViewModel>();
      this.documentPrintViewModel.UpdateViewOnLoaded = false;
      this.printPreviewKontrolleViewModel = this.ViewFactoryService.CreateViewWithViewModel<PrintPreviewKontrolleViewModel>();
      this.printPreviewKontrolleViewModel.ReportPreviewView = this.documentPrintViewModel.View;
      this.printPreviewKontrolleViewModel.PropertyChanged += this.PrintPreviewKontrolleViewModelPropertyChanged;
      this.printPreviewKontrolleViewModel.OpenReportSettingsCommand = this.openReportSettingsCommand;
      this.printPreviewKontrolleViewModel.AcceptReportSettingsCommand = this.acceptReportSettingsCommand;
      this.printPreviewKontrolleViewModel.SortUpVerstossCommand = this.sortUpVerstossCommand;
      this.printPreviewKontrolleViewModel.SortDownVerstossCommand = this.sortDownVerstossCommand;
      this.printPreviewKontrolleViewModel.SortVerstossCommand = this.sortVerstossComand;
      this.printPreviewKontrolleViewModel.AvailableKpList = new ObservableCollection<KontrollPunktBase>();
      this.printPreviewKontrolleViewModel.ViewModelValidityChanged += this.HandleViewModelValidChanged;
    }

    private bool CanOpenReportSettings()
    {
      return true;
    }

    /// <summary>
    /// SelectedReport must be set. IsUnterschriften is true when the report has at least one entry
    /// in Singnees; in that case, existing signatures are cleared unless SignaturesProvided(false)
    /// confirms them. IsSortierung is true when either sorting tag exists.
    /// </summary>
    private void OpenReportSettings()
    {
      printPreviewKontrolleViewModel.IsUnterschriften = printPreviewKontrolleViewModel.SelectedReport.ReportInfo.Singnees != null && printPreviewKontrolleViewModel.SelectedReport.ReportInfo.Singnees.Length > 0;
      if (printPreviewKontrolleViewModel.IsUnterschriften && !SignaturesProvided(false))
        printPreviewKontrolleViewModel.ClearSignatures();

      printPreviewKontrolleViewModel.IsSortierung = printPreviewKontrolleViewModel.SelectedReport.ReportInfo.GetTag("SortVerstossList") != null || printPreviewKontrolleViewModel.SelectedReport.ReportInfo.GetTag("SortVerstossFeststellungList") != null;
    }

    private void AcceptReportSettings()
    {
      SetReportSettings();
    }

    /// <summary>
    /// Once a signature is provided, the report is marked for storing, and UhrzeitEnde may be
    /// preset to the current time in HH:mm, for example "14:05". The options are written to
    /// Current.ReportProperties, and the report is revalidated and rerendered by calling the
    /// SelectedReport handler directly.
    /// </summary>
    private void SetReportSettings(bool rerender = true)
    {
      if (printPreviewKontrolleViewModel.SelectedReport.IsSignatureProvided)
      {
        printPreviewKontrolleViewModel.SelectedReport.IsStoreReport = true;
        if (this.configurationService.GetUserSettings().IsPresetUhrzeitEndeKontrolle)
          this.DocumentKontrolleBaseDatenAViewModel.UhrzeitEnde = DateTime.Now.ToString("HH:mm");
      }
      // Remove before Add replaces any existing entry for this report identifier instead of adding
      // a second one.
      this.Current.ReportProperties.Remove(printPreviewKontrolleViewModel.SelectedReport.Identifier);
      this.Current.ReportProperties.Add(printPreviewKontrolleViewModel.SelectedReport.Identifier, this.printPreviewKontrolleViewModel.StoredReportOptionsInfo);

      if (rerender)
      {
        this.printPreviewKontrolleViewModel.ValidatePrintPreview();
        this.PrintPreviewKontrolleViewModelPropertyChanged(this, new PropertyChangedEventArgs("SelectedReport"));
      }

      // Settings für Reportkonfiguration in Local Settings ablegen...
      if (this.printPreviewSettings != null)
      {
        this.printPreviewSettings.Container.Remove(this.printPreviewKontrolleViewModel.SelectedReport.Identifier);
        this.printPreviewSettings.Container.Add(this.printPreviewKontrolleViewModel.SelectedReport.Identifier, this.printPreviewKontrolleViewModel.StoredReportOptionsInfo);
        this.printPreviewSettings.Store();
      }
    }

    /// <summary>
    /// Writes each item's list position into Sort; a list [X, Y, Z] gives Sort values 0, 1 and 2.
    /// The up and down commands are then refreshed.
    /// </summary>
    private void AcceptSortVerstoss()
    {
      int newSort;
      foreach (KontrollPunktBase kp in printPreviewKontrolleViewModel.AvailableKpList)
      {
        newSort = printPreviewKontrolleViewModel.AvailableKpList.IndexOf(kp);
        if (newSort > -1)
          kp.Sort = newSort;
      }

      printPreviewKontrolleViewModel.SortUpVerstossCommand.RaiseCanExecuteChanged();
      printPreviewKontrolleViewModel.SortDownVerstossCommand.RaiseCanExecuteChanged();
    }

    private bool CanSortVerstoss(object arg)
    {
      return true;
    }

    /// <summary>
    /// Expects a (from, to) tuple with both indexes inside AvailableKpList; any other argument does
    /// nothing. The item is moved and Sort is renumbered when overall sorting is allowed or both
    /// items share a GroupName.
    /// </summary>
    private void SortVerstoss(object obj)
    {
      Tuple<int, int> tuple = obj as Tuple<int, int>;
      if (tuple != null && tuple.Item1 >= 0 && tuple.Item1 < printPreviewKontrolleViewModel.AvailableKpList.Count && tuple.Item2 >= 0 && tuple.Item2 < printPreviewKontrolleViewModel.AvailableKpList.Count)
      {
        if (allowOverallSorting || string.Equals(printPreviewKontrolleViewModel.AvailableKpList[tuple.Item1].GroupName, printPreviewKontrolleViewModel.AvailableKpList[tuple.Item2].GroupName))
        {
          printPreviewKontrolleViewModel.AvailableKpList.Move(tuple.Item1, tuple.Item2);
          AcceptSortVerstoss();
        }
        else
        {
          // For a move across groups, the item is moved, the info message is shown and the item is
          // moved back. The list ends unchanged and Sort is not renumbered.
          printPreviewKontrolleViewModel.AvailableKpList.Move(tuple.Item1, tuple.Item2);
          MessageWindowService.ShowInfoMessage(i18N.Loc("SortVerstoss_Title"), i18N.Loc("SortVerstossInGroup"));
          printPreviewKontrolleViewModel.AvailableKpList.Move(tuple.Item2, tuple.Item1);
        }
      }
    }

    private bool CanSortUpVerstoss(object item)
    {
      return true;
    }

    /// <summary>
    /// Moves the item one place up. For the first item, index 0 gives (0, -1), which SortVerstoss
    /// rejects; an item not in the list gives -1 and is also ignored.
    /// </summary>
    private void SortUpVerstoss(object item)
    {
      KontrollPunktBase kp = item as KontrollPunktBase;
      int index = printPreviewKontrolleViewModel.AvailableKpList.IndexOf(kp);
      SortVerstoss(new Tuple<int, int>(index, index - 1));
    }

    private bool CanSortDownVerstoss(object item)
    {
      return true;
    }

    /// <summary>
    /// Moves the item one place down. For the last item, the target index equals Count, which
    /// SortVerstoss rejects.
    /// </summary>
    private void SortDownVerstoss(object item)
    {
      KontrollPunktBase kp = item as KontrollPunktBase;
      int index = printPreviewKontrolleViewModel.AvailableKpList.IndexOf(kp);
      SortVerstoss(new Tuple<int, int>(index, index + 1));
    }

    /// <summary>
    /// Resets the preview and rebuilds the report lists for the current Kontrolle. Removing the
    /// handler before adding it keeps exactly one RenderingCompleted subscription across repeated
    /// calls. If reports are not loaded, only an error is logged and the report lists stay empty.
    /// </summary>
    protected void PreparePrintPreview(bool isNew = false)
    {
      isNewInstance = isNew;
      this.ResetPrintPreview();
      this.documentPrintViewModel.SetActionButtonMenuVisibility(false);
      this.documentPrintViewModel.DocumentZoomLevel = (ZoomLevel)this.configurationService.GetUserSettings().DocumentZoomLevel;

      availableChecklistReports = new List<ReportViewType>();
      availableAttachmentReports = new List<ReportViewType>();

      this.ReportManager.RenderingCompleted -= this.HandleRenderingComplete;
      this.ReportManager.RenderingCompleted += this.HandleRenderingComplete;
      if (ReportManager.ReportsLoaded())
      {
        var reportList = this.GetAvailableReports();
        // Reports of class adcMobilDocument go to mobilReports; all other reports go to
        // allAvailableReports.
        this.mobilReports = reportList.Where(rep => rep.ReportInfo.DocumentClass == AttachedDocumentClass.adcMobilDocument).ToList();
        this.allAvailableReports = reportList.Where(rep => rep.ReportInfo.DocumentClass != AttachedDocumentClass.adcMobilDocument).ToList();
        this.SetChecklistReports(null);
        this.SetAttachmentReports(null);
        this.SetReports();
        this.PreselectStoredReports(this.Current, this.printPreviewKontrolleViewModel.AvailableReports, isNew);
      }
      else
      {
        BaseController.logger.Error("Reports wurden nicht geladen 20181009104417");
      }

      // The settings helper is created once and reused. For a new instance, unwanted stored
      // options are cleared. Turning the setting off sets the helper to null, which stops
      // SetReportSettings from persisting options.
      if (this.configurationService.GetFbUserSettings().IsStoreReportSettings)
      {
        if (this.printPreviewSettings == null)
        {
          this.printPreviewSettings = new SettingsHelper<Dictionary<string, List<ReportInfoTag>>>("Kontrolle.PrintPreview.ReportInfoTags");
        }

        if (isNew)
        {
          this.ClearUnwantedReportOptions();
        }
      }
      else
      {
        this.printPreviewSettings = null;
      }

      this.printPreviewKontrolleCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Builds the report list from ProvideReportInfo; the list is empty if reports are not loaded.
    /// A report with support for All checklists yields one clone per available checklist. A
    /// MandatoryAssignment report yields one clone per checklist whose DefinitionIdentifier is
    /// supported; for example, ids {D1} with checklists C1(D1) and C2(D2) give one clone, for C1.
    /// Every other report, and any checklist report when availableChecklists is null, is added
    /// once, but only if Current is set.
    /// </summary>
    private List<ReportViewType> GetAvailableReports()
    {
      var liste = new List<ReportViewType>();
      if (!ReportManager.ReportsLoaded())
        return liste;

      var source = this.ProvideReportInfo();
      foreach (ReportViewType reportViewType in source)
      {
        if (reportViewType.ReportInfo.ChecklistSupport == ReportChecklistSupport.All && this.availableChecklists != null)
          liste.AddRange(availableChecklists.Select(ac =>
          {
            // Each clone gets its own ActiveChecklistIdentifier, so the shared source report is
            // not changed.
            ReportViewType clonedVt = (ReportViewType)reportViewType.Clone();
            clonedVt.ActiveChecklistIdentifier = ac.Identifier;
            return clonedVt;
          }).ToList<ReportViewType>());
        else if (reportViewType.ReportInfo.ChecklistSupport == ReportChecklistSupport.MandatoryAssignment && this.availableChecklists != null &&
                 reportViewType.ReportInfo.SupportedChecklistDefinitionIds != null)
        {
          var ids = reportViewType.ReportInfo.SupportedChecklistDefinitionIds;
          liste.AddRange(this.availableChecklists.Where(ach => ids.Contains(ach.DefinitionIdentifier)).Select(acDefVt =>
          {
            ReportViewType clonedVt = (ReportViewType)reportViewType.Clone();
            clonedVt.ActiveChecklistIdentifier = acDefVt.Identifier;
            return clonedVt;
          }).ToList<ReportViewType>());
        }
        else if (base.Current != null)
          liste.Add(reportViewType);
      }

      return liste;
    }

    #endregion
  }
}
