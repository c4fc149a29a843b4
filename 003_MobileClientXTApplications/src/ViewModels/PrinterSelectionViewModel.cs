/*
 * Holds the settings and preview state of a print dialog: the printers offered and the one chosen,
 * copy count, page range, collation and scaling options, and a preview image with paging commands.
 * Outside code supplies and reads all values and commands; apart from raising PropertyChanged only
 * when a value actually changes, the class checks nothing. The constructor sets the defaults of
 * printing all pages at 100 percent with automatic size adjustment. ShowDialog and GetWindowHandle
 * pass straight through to the window.
 */
using System;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views;
using System.Windows.Media.Imaging;

namespace MobileClientXT.Applications.ViewModels
{
    public class PrinterSelectionViewModel : ViewModel<IPrinterSelectionWindow>
    {
        #region ViewModel Properties
        /// <summary>
        /// Liste mit den für den Bediener verfügbaren Druckern
        /// </summary>
        private List<SelectedPrinterViewType> printers;
        /// <summary>
        /// A plain List: items added to or removed from the existing list raise no notification,
        /// only assigning a different list updates bindings.
        /// </summary>
        public List<SelectedPrinterViewType> Printers
        {
            get { return printers; }
            set
            {
                if (printers != value)
                {
                    printers = value;
                    RaisePropertyChanged("Printers");
                }
            }
        }

        /// <summary>
        /// Der ausgewählte Drucker
        /// </summary>
        private SelectedPrinterViewType selectedPrinter;
        public SelectedPrinterViewType SelectedPrinter
        {
            get { return selectedPrinter; }
            set
            {
                if (selectedPrinter != value)
                {
                    selectedPrinter = value;
                    RaisePropertyChanged("SelectedPrinter");
                }
            }
        }

        /// <summary>
        /// Befehl: Öffnet Printer Settings Dialog
        /// </summary>
        private ICommand openPrinterSettingsCommand;
        public ICommand OpenPrinterSettingsCommand
        {
            get { return openPrinterSettingsCommand; }
            set
            {
                if (openPrinterSettingsCommand != value)
                {
                    openPrinterSettingsCommand = value;
                    RaisePropertyChanged("OpenPrinterSettingsCommand");
                }
            }
        }

        /// <summary>
        /// Anzahl der Exemplare je Dokument
        /// </summary>
        private short numberOfCopies;
        /// <summary>
        /// Starts at 0, since the constructor does not set it; neither a lower nor an upper bound
        /// is checked.
        /// </summary>
        public short NumberOfCopies
        {
            get { return numberOfCopies; }
            set { if (numberOfCopies != value) { numberOfCopies = value; RaisePropertyChanged("NumberOfCopies"); } }
        }

        /// <summary>
        /// Option: Alle Seiten
        /// </summary>
        private bool isPrintAllPages;
        /// <summary>
        /// IsPrintAllPages and IsPageRange are two independent flags; nothing here clears one when
        /// the other is set, so the view or the caller has to keep them mutually exclusive.
        /// </summary>
        public bool IsPrintAllPages
        {
            get { return isPrintAllPages; }
            set { if (isPrintAllPages != value) { isPrintAllPages = value; RaisePropertyChanged("IsPrintAllPages"); } }
        }

        /// <summary>
        /// Option: Seiten
        /// </summary>
        private bool isPageRange;
        public bool IsPageRange
        {
            get { return isPageRange; }
            set { if (isPageRange != value) { isPageRange = value; RaisePropertyChanged("IsPageRange"); } }
        }

        /// <summary>
        /// Option: Sortierte Kopien
        /// </summary>
        private bool isCollate;
        public bool IsCollate
        {
            get { return isCollate; }
            set { if (isCollate != value) { isCollate = value; RaisePropertyChanged("IsCollate"); } }
        }

        /// <summary>
        /// Option: Automatische Größenanpassung
        /// </summary>
        private bool isAutoAdjustSize;
        /// <summary>
        /// IsAutoAdjustSize, IsDefaultSize and IsUserDefinedSize are likewise three separate flags
        /// with no coupling in this class; after construction only IsAutoAdjustSize is true.
        /// </summary>
        public bool IsAutoAdjustSize
        {
            get { return isAutoAdjustSize; }
            set { if (isAutoAdjustSize != value) { isAutoAdjustSize = value; RaisePropertyChanged("IsAutoAdjustSize"); } }
        }

        /// <summary>
        /// Option: Standard
        /// </summary>
        private bool isDefaultSize;
        public bool IsDefaultSize
        {
            get { return isDefaultSize; }
            set { if (isDefaultSize != value) { isDefaultSize = value; RaisePropertyChanged("IsDefaultSize"); } }
        }

        /// <summary>
        /// Option: Benutzerdefiniert
        /// </summary>
        private bool isUserDefinedSize;
        public bool IsUserDefinedSize
        {
            get { return isUserDefinedSize; }
            set { if (isUserDefinedSize != value) { isUserDefinedSize = value; RaisePropertyChanged("IsUserDefinedSize"); } }
        }

        /// <summary>
        /// Vorschaubild
        /// </summary>
        private BitmapSource previewImage;
        public BitmapSource PreviewImage
        {
            get { return previewImage; }
            set
            {
                if (previewImage != value)
                {
                    previewImage = value;
                    RaisePropertyChanged("PreviewImage");
                }
            }
        }

        /// <summary>
        /// Vorschau vorherige Seite
        /// </summary>
        private ICommand prevPageCommand;
        public ICommand PrevPageCommand
        {
            get { return prevPageCommand; }
            set { if (prevPageCommand != value) { prevPageCommand = value; RaisePropertyChanged("PrevPageCommand"); } }
        }

        /// <summary>
        /// Vorschau nächste Seite
        /// </summary>
        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get { return nextPageCommand; }
            set { if (nextPageCommand != value) { nextPageCommand = value; RaisePropertyChanged("NextPageCommand"); } }
        }

        /// <summary>
        /// Text Seitennummer
        /// </summary>
        private string currentPageNumberText;
        /// <summary>
        /// Set from outside; the class does not derive this text from FromPage, ToPage or MaxPages.
        /// </summary>
        public string CurrentPageNumberText
        {
            get { return currentPageNumberText; }
            set { if (currentPageNumberText != value) { currentPageNumberText = value; RaisePropertyChanged("CurrentPageNumberText"); } }
        }

        /// <summary>
        /// Druckskalierung in Prozent
        /// </summary>
        private int printScale;
        /// <summary>
        /// Percent value where 100 means unscaled; the constructor sets 100 and no range is
        /// enforced, so 0 or negative values are accepted.
        /// </summary>
        public int PrintScale
        {
            get { return printScale; }
            set { if (printScale != value) { printScale = value; RaisePropertyChanged("PrintScale"); } }
        }

        /// <summary>
        /// Von Seite
        /// </summary>
        private int fromPage;
        /// <summary>
        /// FromPage, ToPage and MaxPages are not checked against each other, so a range such as
        /// FromPage 5 with ToPage 2, or ToPage above MaxPages, is accepted here as is.
        /// </summary>
        public int FromPage
        {
            get { return fromPage; }
            set { if (fromPage != value) { fromPage = value; RaisePropertyChanged("FromPage"); } }
        }

        /// <summary>
        /// Bis Seite
        /// </summary>
        private int toPage;
        public int ToPage
        {
            get { return toPage; }
            set { if (toPage != value) { toPage = value; RaisePropertyChanged("ToPage"); } }
        }

        /// <summary>
        /// Maximale Seitenzahl
        /// </summary>
        private int maxPages;
        public int MaxPages
        {
            get { return maxPages; }
            set { if (maxPages != value) { maxPages = value; RaisePropertyChanged("MaxPages"); } }
        }

#endregion

        /// <summary>
        /// The defaults go through the property setters, and each differs from the field's initial
        /// false or 0, so each raises PropertyChanged once during construction.
        /// </summary>
        public PrinterSelectionViewModel(IPrinterSelectionWindow view)
            : base(view)
        {
            IsPrintAllPages = true;
            PrintScale = 100;
            IsAutoAdjustSize = true;
        }

        /// <summary>
        /// Returns the window's nullable result unchanged; owner is handed on without any check.
        /// </summary>
        public Nullable<bool> ShowDialog(object owner)
        {
            return ViewCore.ShowDialog(owner);
        }

        /// <summary>
        /// Forwards to the window for callers that need its native handle as an IntPtr.
        /// </summary>
        public IntPtr GetWindowHandle()
        {
            return ViewCore.GetWindowHandle();
        }
    }
}
