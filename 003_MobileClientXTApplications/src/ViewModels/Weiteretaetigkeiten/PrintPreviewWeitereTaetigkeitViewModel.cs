/*
 * Drives the print preview for a WeitereTaetigkeit: it holds the available reports, the selected
 * one, its preview view and the report option flags. The main rule lives in ValidatePrintPreview,
 * which scans every report's signature and store state. From that scan it derives validity and
 * whether signatures stay enabled. Setting IsValid then reports the result, with a localized
 * message, to whoever listens on ViewModelValidityChanged. The other methods forward waiting,
 * scrolling, option panel and signature actions to the IPrintPreviewView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain.Reports;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Domain;
using MobileClientXT.Applications.ViewTypes;

namespace MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten
{
    /// <summary>
    /// Notifying view model for the print preview of a WeitereTaetigkeit; it starts valid.
    /// </summary>
    public class PrintPreviewWeitereTaetigkeitViewModel : ViewModel<IPrintPreviewView>
    {
        private bool isValid;
        /// <summary>
        /// A public delegate field, not an event; each IsValid assignment invokes it with this
        /// instance, the validity and a localized message.
        /// </summary>
        public ViewModelValidityChangedEventHandler ViewModelValidityChanged;

        /// <summary>
        /// Message texts come from this resource set; only the key FalscheAngabenPrintPreview is
        /// used here.
        /// </summary>
        private I18N i18N = new I18N("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");

        public PrintPreviewWeitereTaetigkeitViewModel(IPrintPreviewView view)
            : base(view)
        {
            isValid = true;
        }

        public bool IsValid
        {
            get { return isValid; }
            set
            {
                if (isValid != value)
                {
                    isValid = value;
                    RaisePropertyChanged("IsValid");
                }

                // Runs on every assignment, even when the value did not change, so listeners are
                // told the validity again each time ValidatePrintPreview runs.
                if (ViewModelValidityChanged != null)
                {
                    // The same localized text is sent whether the model is valid or not; the bool
                    // tells listeners which case applies.
                    ViewModelValidityChanged(this, isValid, i18N.Loc("FalscheAngabenPrintPreview"));
                }
            }
        }

        #region Report Options

        private DelegateCommand openReportSettingsCommand;
        public DelegateCommand OpenReportSettingsCommand
        {
            get { return openReportSettingsCommand; }
            set
            {
                if (openReportSettingsCommand != value)
                {
                    openReportSettingsCommand = value;
                    RaisePropertyChanged("OpenReportSettingsCommand");
                }
            }
        }

        private ICommand acceptReportSettingsCommand;
        public ICommand AcceptReportSettingsCommand
        {
            get { return acceptReportSettingsCommand; }
            set
            {
                if (acceptReportSettingsCommand != value)
                {
                    acceptReportSettingsCommand = value;
                    RaisePropertyChanged("AcceptReportSettingsCommand");
                }
            }
        }

        /// <summary>
        /// True shows the report options panel and false hides it; the view does the switching.
        /// </summary>
        public void ShowReportSettings(bool show)
        {
            ViewCore.SwitchReportOptionsPanel(show);
        }

        private bool isUnterschriften;
        public bool IsUnterschriften
        {
            get { return isUnterschriften; }
            set
            {
                if (isUnterschriften != value)
                {
                    isUnterschriften = value;
                    RaisePropertyChanged("IsUnterschriften");
                }
            }
        }
        private bool isSortierung;
        public bool IsSortierung
        {
            get { return isSortierung; }
            set
            {
                if (isSortierung != value)
                {
                    isSortierung = value;
                    RaisePropertyChanged("IsSortierung");
                }
            }
        }

        private List<ReportInfoTag> storedReportOptionsInfo;
        public List<ReportInfoTag> StoredReportOptionsInfo
        {
            get { return storedReportOptionsInfo; }
            set
            {
                if (storedReportOptionsInfo != value)
                {
                    storedReportOptionsInfo = value;
                    RaisePropertyChanged("StoredReportOptionsInfo");
                }
            }
        }

        #endregion

        private WeitereTaetigkeit instanceWt;
        public WeitereTaetigkeit InstanceWeitereTaetigkeit
        {
            get { return instanceWt; }
            set
            {
                if (instanceWt != value)
                {
                    instanceWt = value;
                    RaisePropertyChanged("InstanceWeitereTaetigkeit");
                }
            }
        }

        private List<ReportViewType> availableReports;
        public List<ReportViewType> AvailableReports
        {
            get { return availableReports; }
            set
            {
                if (availableReports != value)
                {
                    availableReports = value;
                    RaisePropertyChanged("AvailableReports");
                }
            }
        }

        private ReportViewType selectedReport;
        public ReportViewType SelectedReport
        {
            get { return selectedReport; }
            set
            {
                if (selectedReport != value)
                {
                    selectedReport = value;
                    RaisePropertyChanged("SelectedReport");
                }
            }
        }

        private object reportPreviewView;
        public object ReportPreviewView
        {
            get { return reportPreviewView; }
            set
            {
                if (reportPreviewView != value)
                {
                    reportPreviewView = value;
                    RaisePropertyChanged("ReportPreviewView");
                }
            }
        }

        public void RestoreVerticalScrollPosition()
        {
            IDocumentPrintView view = ReportPreviewView as IDocumentPrintView;
            // Needs both a selected report and a preview that implements IDocumentPrintView;
            // otherwise nothing happens.
            if (SelectedReport != null && view != null)
                view.SetVerticalOffset(Math.Max(SelectedReport.LastVerticalScrollPosition - 0.1, 0));

        }

        private bool isEnableSignatures;
        /// <summary>
        /// Set only by ValidatePrintPreview; once true it keeps signatures enabled whatever
        /// IsEnableSignatures is set to.
        /// </summary>
        private bool signaturesAlreadyProvided;

        public bool IsEnableSignatures
        {
            // Reads true if the flag was set or any report already has a signature, so setting
            // false can still read back true.
            get { return isEnableSignatures || signaturesAlreadyProvided; }
            set
            {
                // Compares with the private flag only, not the combined value the getter returns.
                if (isEnableSignatures != value)
                {
                    isEnableSignatures = value;
                    RaisePropertyChanged("IsEnableSignatures");
                }
            }
        }

        private string versionInfo;
        public string VersionInfo
        {
            get { return versionInfo; }
            set
            {
                if (versionInfo != value)
                {
                    versionInfo = value;
                    RaisePropertyChanged("VersionInfo");
                }
            }
        }

        public void StartWait()
        {
            ViewCore.StartWait();
        }

        public void StopWait()
        {
            ViewCore.StopWait();
        }

        public void StartStopWait()
        {
            ViewCore.StartStopWait();
        }

        public void ClearSignatures()
        {
            ViewCore.ClearSignatures();
        }

        public void ValidatePrintPreview()
        {
            // Requires AvailableReports to be assigned, since Any throws ArgumentNullException on
            // a null source.
            signaturesAlreadyProvided = AvailableReports.Any(rvt => rvt.IsSignatureProvided);

            // Invalid as soon as one report is signed but not stored. For example, A signed and
            // stored with B signed and not stored gives false; an empty list gives true.
            IsValid = !AvailableReports.Any(rvt => rvt.IsSignatureProvided && !rvt.IsStoreReport);
            // Raised by hand because signaturesAlreadyProvided was written directly, and the
            // getter's result may have changed.
            RaisePropertyChanged("IsEnableSignatures");
        }
    }
}
