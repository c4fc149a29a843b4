/*
 * Wraps a Termin domain object with a completion flag for binding. Both setters raise
 * PropertyChanged only when the new value differs; for Termin, that comparison uses the !=
 * operator.
 */
using MobileClientXT.Domain;
using System.ComponentModel;


namespace MobileClientXT.Applications.ViewTypes
{
    public class TerminViewType : INotifyPropertyChanged
    {
        #region Fields ********************************************************
        private Termin termin;
        private bool isAbgeschlossen;
        #endregion

        #region Public Properties ********************************************************
        public Termin Termin
        {
            get { return termin; }
            set
            {
                if (this.termin != value)
                {
                    termin = value;
                    RaisePropertyChanged("Termin");
                }
            }
        }

        /// <summary>
        /// The flag is stored only here and is not written to the Termin object.
        /// </summary>
        public bool IsAbgeschlossen
        {
            get { return isAbgeschlossen; }
            set
            {
                if (isAbgeschlossen != value)
                {
                    isAbgeschlossen = value;
                    RaisePropertyChanged("IsAbgeschlossen");
                } 
            }
        }
        #endregion

        #region INotifyPropertyChanged  ********************************************************
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by both setters; nothing is raised when no handler is attached.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
          if (PropertyChanged != null)
          {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
          }
        }
        #endregion
    }
}
