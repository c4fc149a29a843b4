using System;
using System.Runtime.CompilerServices;
using System.Waf.Foundation;
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain {
    /// <summary>
    /// Basisklasse für alle Datenklassen des Datenmodels.
    /// Beinhaltet diverse zwingen notwendige Eigenschaften.
    /// </summary>
    public class DomainType : Model, IObjectState {
        /// <summary>
        /// Backing field shared by PersistenceState, which stamps timestamps, and
        /// SetPersistenceState, which does not.
        /// </summary>
        private ObjectState state;

        /// <summary>
        /// Initialisiert das Datenelement.
        /// Falls noch keine Id gesetzt wurde wird eine neue erzeugt.
        /// </summary>
        public void Initialize() {
            // Keeps an existing Id, so calling this twice never changes identity.
            if (String.IsNullOrEmpty(Id)){
                Id = CommonUtils.GenerateGUID();
            }
        }

        /// <summary>
        /// Methode Initialise und setzt die Modell auf Added.
        /// </summary>
        public void InitializeAndAdd()
        {
            Initialize();
            // Setting Added through the property also sets CreatedOn and UpdatedOn to now.
            PersistenceState = ObjectState.Added;
        }
        
        #region Properties
        /// <summary>
        /// Gets or sets the unique identifier of this DomainType.
        /// </summary>
        /// <value>The unique identifier of this DomainType.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the creation time of this DomainType.
        /// </summary>
        /// <value>The creation time of this DomainType.</value>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the last update time of this DomainType.
        /// </summary>
        /// <value>The last update time of this DomainType.</value>
        public DateTime UpdatedOn { get; set; }
        
        public Int32 Deleted { get; set; }
        /// <summary>
        /// Gets or sets the object state that is used for persistence.
        /// </summary>
        public ObjectState PersistenceState {
            get {
                return state;
            }
            set {
                // Added resets both timestamps to the same instant; Modified only moves UpdatedOn;
                // other states leave timestamps untouched.
                if (value == ObjectState.Added) {
                    CreatedOn = DateTime.Now;
                    UpdatedOn = CreatedOn;
                }
                else if (value == ObjectState.Modified) {
                    UpdatedOn = DateTime.Now;
                }

                state = value;
            }
        }
        #endregion
        /// <summary>
        /// Methode die die objektStatus updated
        /// </summary>
        public void SetPersistenceState(ObjectState objectState)
        {
            // Changes state without touching CreatedOn or UpdatedOn, e.g. when restoring a loaded
            // object.
            state = objectState;
        }
        
        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Objects of different runtime types are never equal, even with the same Id.
            if (GetType() != obj.GetType()) return false;
            return Equals((DomainType) obj);
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // DomainType values always count as changed, since their Equals compares by Id and
            // would hide a swapped instance with the same Id.
            if (!(field is DomainType) && Object.Equals(field, value))
                return false;

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
        
        private bool Equals(DomainType other) {
            // Equal when both Ids are non-empty and match, or when it is the same reference; two
            // unsaved objects with empty Ids are equal only to themselves.
            return !String.IsNullOrEmpty(Id) && !String.IsNullOrEmpty(other.Id) && String.Equals(Id, other.Id) || ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            // Hash code follows the Id when it is set, so equal objects hash alike; objects
            // without an Id are equal only to themselves and keep the reference-based hash.
            return String.IsNullOrEmpty(Id) ? base.GetHashCode() : Id.GetHashCode();
        }
    }
}
