using System;
using System.ComponentModel;

namespace MobileClientXT.Applications.ViewTypes
{
    /// <summary>
    /// Type of  file with filter
    /// </summary>
    public class DataFileExtensionViewType : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes the <see cref="DataFileExtensionViewType"/> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="type">The type.</param>
        public DataFileExtensionViewType(string filter, FileType type = FileType.Unknown)
        {
            // Every instance starts out marked as user-defined. Callers clear IsUser for other
            // entries.
            IsUser = true;
            Filter = filter;
            Type = type;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public FileType Type { get; set; }

        /// <summary>
        /// Gets filter.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public string Filter { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is user; otherwise, <c>false</c>.
        /// </value>
        public bool IsUser { get; set; }

        private bool isActive;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
