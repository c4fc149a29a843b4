/*
 * Document-form base bound to LmKontrolle domain objects, exposing the record being edited as a
 * property that notifies bindings.
 */
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public abstract class DocumentLmKontrolleBase : DocumentFormBase<LmKontrolle>
    {
        public DocumentLmKontrolleBase(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            this.currentLmKontrolle = null;
        }

        #region Properties

        protected LmKontrolle currentLmKontrolle;
        public LmKontrolle CurrentLmKontrolle
        {
            get { return this.currentLmKontrolle; }
            set 
            {
                // Notification fires only when a value that differs by LmKontrolle's != is
                // assigned, so assigning the same object again raises nothing.
                if(this.currentLmKontrolle != value)
                {
                    this.currentLmKontrolle = value;
                    this.RaisePropertyChanged("CurrentLmKontrolle");
                }
            }
        }

        #endregion
    }
}
