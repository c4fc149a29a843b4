/*
 * Holds one note text for binding and raises PropertyChanged for Text only when the assigned value
 * differs from the current one.
 */
using System.ComponentModel;

namespace MobileClientXT.Applications.ViewTypes
{
    public class NotizViewType : INotifyPropertyChanged
    {
        #region Fields ********************************************************
        private string text;
        #endregion
	    
        #region Public Proeprties ***********************************************
        public string Text
        {
            get { return text; }
            set
            {
                if (text != value)
                {
                    text = value;
                    this.OnPropertyChanged("Text");
                }
            }
        }

        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so subclasses can add behaviour around notifications; the event is raised only
        /// when at least one handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
      #endregion ****************************************************************
    }

}
