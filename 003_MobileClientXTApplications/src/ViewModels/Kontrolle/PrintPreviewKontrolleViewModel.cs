/*
 * Holds the state behind a report print preview: the available reports and the selected one, the
 * hosted preview view, a list of KontrollPunktBase items with sort commands, and stored
 * ReportInfoTag options. Commands are assigned from outside, and wait indicators, the options
 * panel and signature clearing are forwarded to the view. ValidatePrintPreview recomputes validity
 * from each report's signature and store flags. It reports the result through IsValid, which
 * raises ViewModelValidityChanged with a localized message. AvailableReports must be set before
 * validating, and StoredReportOptionsInfo before GetStoredReportInfoTag is called.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Foundation;
using MobileClientXT.ExtensionInterface;
using System.Collections.ObjectModel;

#endregion Using Directives

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
	public class PrintPreviewKontrolleViewModel : ViewModel<IPrintPreviewView>
	{
		/// <summary>
		/// Public delegate field rather than an event; the IsValid setter invokes it on every
		/// assignment.
		/// </summary>
		public ViewModelValidityChangedEventHandler ViewModelValidityChanged;

		private bool isValid;
		private DelegateCommand openReportSettingsCommand;
		private ICommand acceptReportSettingsCommand;

		private bool isUnterschriften;
		private bool isSortierung;
		private List<ReportInfoTag> storedReportOptionsInfo;

		private DelegateCommand sortUpVerstossCommand;
		private DelegateCommand sortDownVerstossCommand;
		private DelegateCommand sortVerstossComand;

		private ObservableCollection<KontrollPunktBase> availableKpList;
		private KontrollPunktBase selectedKontrollPunkt;
		private KontrolleBase instanceKontrolle;
		private List<ReportViewType> availableReports;
		private ReportViewType selectedReport;
		private object reportPreviewView;

		private bool isEnableSignatures;
		private string versionInfo;

		/// <summary>
		/// Resource lookup that supplies the message passed with each validity notification.
		/// </summary>
		MobileClientXT.Applications.Services.I18N i18N = new I18N ("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");
		
		public PrintPreviewKontrolleViewModel (IPrintPreviewView view)
			: base (view)
		{
			// Starts valid, so the preview is not flagged before ValidatePrintPreview has run.
			isValid = true;
		}

		public bool IsValid {
			get { return isValid; }
			set {
				if (isValid != value) {
					isValid = value;
					RaisePropertyChanged ("IsValid");
				}
				// Runs even when the value did not change, so every validation pass reports the
				// current state to listeners.
				if (ViewModelValidityChanged != null) {
					ViewModelValidityChanged(this, isValid, i18N.Loc("FalscheAngabenPrintPreview" ));
				}
			}
		}

		public DelegateCommand OpenReportSettingsCommand {
			get { return openReportSettingsCommand; }
			set { if (openReportSettingsCommand != value) {
					openReportSettingsCommand = value;
					RaisePropertyChanged ("OpenReportSettingsCommand");
				}
			}
		}

		public ICommand AcceptReportSettingsCommand {
			get { return acceptReportSettingsCommand; }
			set { if (acceptReportSettingsCommand != value) {
					acceptReportSettingsCommand = value;
					RaisePropertyChanged ("AcceptReportSettingsCommand");
				}
			}
		}

		public void ShowReportOptions (bool show)
		{
			ViewCore.SwitchReportOptionsPanel (show);
		}

		public bool IsUnterschriften {
			get{ return isUnterschriften; }
			set { 
				if (isUnterschriften != value) {
					isUnterschriften = value;
					RaisePropertyChanged ("IsUnterschriften");
				}
			}
		}

		public bool IsSortierung {
			get{ return isSortierung; }
			set { 
				if (isSortierung != value) {
					isSortierung = value;
					RaisePropertyChanged ("IsSortierung");
				}
			}
		}

		public List<ReportInfoTag> StoredReportOptionsInfo
		{
			get { return storedReportOptionsInfo; }
			set { 
				if (storedReportOptionsInfo != value) {
					storedReportOptionsInfo = value;
					RaisePropertyChanged ("StoredReportOptionsInfo");
				}
			}
		}

		/// <summary>
		/// Returns null for a null or empty key without touching the list. Otherwise it returns the
		/// first tag whose Key equals the key, using ordinal comparison. With create set, a miss
		/// appends a new tag carrying only the key, so a later call with the same key returns that
		/// same instance. StoredReportOptionsInfo must not be null, or FirstOrDefault throws.
		/// Adding to the list raises no property change.
		/// </summary>
		public ReportInfoTag GetStoredReportInfoTag(string key, bool create = false)
		{
			if (string.IsNullOrEmpty(key))
			{
				return null;
			}
			var result = StoredReportOptionsInfo.FirstOrDefault (srit => string.Equals (srit.Key, key));
			if (create && result == null)
			{
				result = new ReportInfoTag { Key = key };
				StoredReportOptionsInfo.Add (result);
			}
			return result;
		}

		public DelegateCommand SortUpVerstossCommand {
			get { return sortUpVerstossCommand; }
			set { if (sortUpVerstossCommand != value) {
					sortUpVerstossCommand = value;
					RaisePropertyChanged ("SortUpVerstossCommand");
				}
			}
		}

		public DelegateCommand SortDownVerstossCommand {
			get { return sortDownVerstossCommand; }
			set { if (sortDownVerstossCommand != value) {
					sortDownVerstossCommand = value;
					RaisePropertyChanged ("SortDownVerstossCommand");
				}
			}
		}

		public DelegateCommand SortVerstossCommand {
			get { return sortVerstossComand; }
			set { 
				if (sortVerstossComand != value) {
					sortVerstossComand = value;
					RaisePropertyChanged ("SortVerstossCommand");
				}
			}
		}

		public ObservableCollection<KontrollPunktBase> AvailableKpList {
			get { return availableKpList; }
			set { if (availableKpList != value) {
					availableKpList = value;
					RaisePropertyChanged ("AvailableKpList");
				}
			}
		}

		public KontrollPunktBase SelectedKontrollPunkt {
			get { return selectedKontrollPunkt; }
			set { if (selectedKontrollPunkt != value) {
					selectedKontrollPunkt = value;
					RaisePropertyChanged ("SelectedKontrollPunkt");
				}
			}
		}

		public KontrolleBase InstanceKontrolle {
			get{ return instanceKontrolle; }
			set{ if (instanceKontrolle != value) {
					instanceKontrolle = value;
					RaisePropertyChanged ("InstanceKontrolle");
				}
			}
		}

		public List<ReportViewType> AvailableReports {
			get{ return availableReports; }
			set { if (availableReports != value) {
					availableReports = value;
					RaisePropertyChanged ("AvailableReports");
				}
			}
		}

		public ReportViewType SelectedReport {
			get { return selectedReport; }
			set { if (selectedReport != value) {
					selectedReport = value;
					RaisePropertyChanged ("SelectedReport");
				}
			}
		}

		public object ReportPreviewView {
			get { return reportPreviewView; }
			set {
				if (reportPreviewView != value) {
					reportPreviewView = value;
					RaisePropertyChanged ("ReportPreviewView");
				}
			}
		}

		/// <summary>
		/// Does nothing unless a report is selected and the preview view implements
		/// IDocumentPrintView.
		/// </summary>
		public void RestoreVerticalScrollPosition()
		{
			var documentPrintView = ReportPreviewView as IDocumentPrintView;
			if (SelectedReport !=  null && documentPrintView != null)
			{
				// Example: a stored position of 120.0 scrolls to 119.9, while 0.05 gives -0.05 and
				// is clamped to 0.
				documentPrintView.SetVerticalOffset (Math.Max (SelectedReport.LastVerticalScrollPosition - 0.1, 0.0));
			}
		}

		public bool IsEnableSignatures {
			// The stored flag is ORed with signaturesAlreadyProvided, so once any report has a
			// signature this reads true. In that case, setting it to false still raises a change,
			// but the getter stays true.
			get{ return isEnableSignatures || signaturesAlreadyProvided; }
			set { 
				if (isEnableSignatures != value) {
					isEnableSignatures = value;
					RaisePropertyChanged ("IsEnableSignatures");
				}
			}
		}

		public string VersionInfo {
			get{ return versionInfo; }
			set { 
				if (versionInfo != value) {
					versionInfo = value;
					RaisePropertyChanged ("VersionInfo");
				}
			}
		}

		public bool IsReportDevelopmentModeActive {
			// Read-only and taken from a command-line flag, so it raises no change notification.
			get { return CommonUtils.CommandLineForceReportReloading; }
		}

		public void StartWait ()
		{
			ViewCore.StartWait ();
		}

		public void StopWait ()
		{
			ViewCore.StopWait ();
		}

		public void StartStopWait()
		{
			ViewCore.StartStopWait();
		}

		/// <summary>
		/// Written only by ValidatePrintPreview and read through IsEnableSignatures.
		/// </summary>
		private bool signaturesAlreadyProvided;

		/// <summary>
		/// AvailableReports must not be null. Example: if report A is signed and stored and report
		/// B is signed but not stored, signaturesAlreadyProvided becomes true and IsValid becomes
		/// false. If no report is signed, IsValid is true.
		/// </summary>
		public void ValidatePrintPreview()
		{
			signaturesAlreadyProvided = AvailableReports.Any(rvt => rvt.IsSignatureProvided);

			IsValid = !AvailableReports.Any(rvt => rvt.IsSignatureProvided && !rvt.IsStoreReport);

			// Raised by hand because the getter depends on signaturesAlreadyProvided, whose change
			// the setter cannot see.
			RaisePropertyChanged("IsEnableSignatures");
		}

		public void ClearSignatures ()
		{
			ViewCore.ClearSignatures ();
		}
	}
}
