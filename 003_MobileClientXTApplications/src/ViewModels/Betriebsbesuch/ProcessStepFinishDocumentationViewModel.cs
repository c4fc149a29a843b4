using MobileClientXT.Applications.Views.Betriebsbesuch;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Waf.Applications;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Betriebsbesuch
{
    /// <summary>
    /// Final process step of the documentation
    /// </summary>
    public class ProcessStepFinishDocumentationViewModel : ViewModel<IProcessStepFinishDocumentationView>
    {
        /// <summary>
        /// Heading (2 line of the first head row) will shown in the head row.
        /// </summary>
        private string heading;

        /// <summary>
        /// SubHeading (2 line of the first head row) will shown in the head row.
        /// </summary>
        private string subHeading;

        /// <summary>
        /// InfoHeading (2 line of the first head row) will shown in the head row.
        /// </summary>
        private string infoHeading;

        /// <summary>
        /// InfoText (text area in middle of the page) will shown in the head row.
        /// </summary>
        private string infoText;

        /// <summary>
        /// List of info texts shown in the middle of the page.
        /// </summary>
        private IEnumerable<Tuple<string, string>> infoTextList;

        /// <summary>
        /// Logical Command to navigate back to the navigation page if the documentation is finish.
        /// </summary>
        private ICommand showMenuCommand;

        /// <summary>
        /// Logical Command to document new activity
        /// </summary>
        private ICommand documentNewActivityCommand;

        /// <summary>
        /// HasDocuments shows if any document has written.
        /// </summary>
        private bool hasDocuments;

        /// <summary>
        /// Ausgabe einstellungen anzeigen
        /// </summary>
        private object documentOutputSettingsView;

        /// <summary>
        /// Aktionen, die in das Dropdownmenu gelegt werden sollen
        /// </summary>
        private ObservableCollection<Tuple<ICommand, string>> furtherActions;

        /// <summary>
        /// Initialisiert eine neue <see cref="ProcessStepFinishDocumentationViewModel"/>-Klasse.
        /// </summary>
        /// <param name="view"><see cref="IProcessStepFinishDocumentationView"/>-Objekt</param>
        public ProcessStepFinishDocumentationViewModel(IProcessStepFinishDocumentationView view)
            : base(view)
        {
        }

        /// <summary>
        /// Gets or sets the heading (2 line of the first head row).
        /// </summary>
        public string Heading
        {
            get
            {
                return this.heading;
            }

            set
            {
                // Strings compare by value, so re-assigning the same heading text does not raise a
                // notification.
                if (value != this.heading)
                {
                    this.heading = value;
                    this.RaisePropertyChanged("Heading");
                }
            }
        }

        /// <summary>
        /// Gets or sets the subheading (2 line of the first head row).
        /// </summary>
        public string SubHeading
        {
            get
            {
                return this.subHeading;
            }

            set
            {
                if (value != this.subHeading)
                {
                    this.subHeading = value;
                    this.RaisePropertyChanged("SubHeading");
                }
            }
        }

        /// <summary>
        /// Gets or sets the InfoHeading (2 line of the first head row).
        /// </summary>
        public string InfoHeading
        {
            get
            {
                return this.infoHeading;
            }

            set
            {
                if (value != this.infoHeading)
                {
                    this.infoHeading = value;
                    this.RaisePropertyChanged("InfoHeading");
                }
            }
        }

        /// <summary>
        /// Gets or sets the InfoText (text area in middle of the page).
        /// </summary>
        public string InfoText
        {
            get
            {
                return this.infoText;
            }

            set
            {
                if (value != this.infoText)
                {
                    this.infoText = value;
                    this.RaisePropertyChanged("InfoText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Logical Command to navigate back to the navigation page.
        /// </summary>
        public ICommand ReturnToNavigationCommand
        {
            get
            {
                return this.showMenuCommand;
            }
            set
            {
                if (value != this.showMenuCommand)
                {
                    this.showMenuCommand = value;
                    // The notification name follows the public property, not the field named
                    // showMenuCommand; both must stay in step for the binding to refresh.
                    this.RaisePropertyChanged("ReturnToNavigationCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Logical Command to document a new activity.
        /// </summary>
        public ICommand DocumentNewActivityCommand
        {
            get
            {
                return this.documentNewActivityCommand;
            }
            set
            {
                if (value != this.documentNewActivityCommand)
                {
                    this.documentNewActivityCommand = value;
                    this.RaisePropertyChanged("DocumentNewActivityCommand");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="InfoTextList"/>. (for outcourcing functionas)
        /// </summary>
        public IEnumerable<Tuple<string, string>> InfoTextList
        {
            get
            {
                return this.infoTextList;
            }

            set
            {
                // Reference comparison: a new enumerable with the same entries still raises a
                // notification, while changes inside the current sequence do not.
                if (this.infoTextList != value)
                {
                    // The sequence is stored as given and not copied, so a lazy sequence is
                    // enumerated again whenever the view reads it.
                    this.infoTextList = value;
                    this.RaisePropertyChanged("InfoTextList");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance [has documents].
        /// </summary>
        public bool HasDocuments
        {
            get
            {
                return this.hasDocuments;
            }

            set
            {
                // Only a real true/false change raises a notification, so setting the same value
                // repeatedly costs nothing.
                if (this.hasDocuments != value)
                {
                    this.hasDocuments = value;
                    this.RaisePropertyChanged("HasDocuments");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DocumentOutputSettingsView"/>.
        /// </summary>
        public object DocumentOutputSettingsView
        {
            get
            {
                return this.documentOutputSettingsView;
            }

            set
            {
                // The output settings view is compared by reference; only a different object
                // replaces what the view shows.
                if (this.documentOutputSettingsView != value)
                {
                    this.documentOutputSettingsView = value;
                    this.RaisePropertyChanged("DocumentOutputSettingsView");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="FurtherActions"/>.
        /// </summary>
        public ObservableCollection<Tuple<ICommand, string>> FurtherActions
        {
            // This may be null until a collection is assigned; there is no default instance.
            get { return this.furtherActions; }
            set 
            { 
                // Replacing the collection raises a notification; adding or removing actions in
                // the current collection is reported by the ObservableCollection itself.
                if(this.furtherActions != value)
                {
                    this.furtherActions = value;
                    this.RaisePropertyChanged("FurtherActions");
                }
            }
        }
    }
}
