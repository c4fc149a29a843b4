namespace MobileClientXT.Applications.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Waf.Applications;
    using System.Windows.Input;
    using MobileClientXT.Applications.Views;
    using MobileClientXT.Foundation;

    /// <summary>
    /// Viewmodel of the product line switch modal.
    /// </summary>
    public class ProductLineSwitchViewModel : ViewModel<IModalContentView>, IModalContentViewModel
    {
        #region fields



        /// <summary>
        /// Each tuple holds the display name, product line name, product line id, and the command
        /// run when the entry is touched.
        /// </summary>
        private List<Tuple<string, string, FbGlobal.MobilFachbereich, ICommand>> availableProductLines;




        #endregion

        #region constructor


        /// <summary>
        /// Initializes a new instance of the <see cref="ProductLineSwitchViewModel"/> class.
        /// </summary>
        /// <param name="view">The view instance.</param>
        public ProductLineSwitchViewModel(IModalContentView view)
            : base(view)
        {

        }
        #endregion

        #region properties


        /// <summary>
        /// List of the available product lines a user can touch
        /// </summary>
        // Item 1: Display name
        // Item 2: Product line name
        // Item 3: id of the product line
        // Item 4: command called on touch action
        public List<Tuple<string, string, FbGlobal.MobilFachbereich, ICommand>> AvailableProductLines
        {
            get
            {
                return this.availableProductLines;
            }

            set
            {
                // Reference comparison means a list that is changed in place raises no
                // notification. A new list must be assigned for the view to refresh.
                if (this.availableProductLines != value)
                {
                    this.availableProductLines = value;
                    this.RaisePropertyChanged("AvailableProductLines");
                }
            }
        }


        /// <summary>
        /// gets or sets the content of the modal dialog
        /// </summary>
        public object ModalContentPresenter { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Prepares the view before it is shown.
        /// </summary>
        public void BeforeShow()
        {
            // The view is prepared before the modal is shown, so the view must be initialized by
            // then.
            ViewCore.BeforeShow();
        }
        #endregion
    }
}
