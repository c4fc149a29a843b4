/*
 * Stores this form's fields as one property group in the control record's extended properties,
 * keyed by the view model's full type name. BindToViewModel reads that group back into this
 * instance, and BindToModel serializes this instance and adds it under the same key.
 */
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmkattHE.datenschutz
{
	public class AttachmentFormHEDatenschutzViewModel : DocumentLmKontrolleBase
	{
        public AttachmentFormHEDatenschutzViewModel(ILmProbenahmeView view, 
            ICatalogEntryRepository catalogEntryRepository,INumberValidationService numberValidationService)
            : base(view, catalogEntryRepository)
        {
            
        }

		public override void BindToViewModel(LmKontrolle lmKontrolle)
        {
            // GetType() gives the runtime type, so the load key matches the save key in
            // BindToModel only for the same concrete class.
            var propertyGroup = lmKontrolle.ExtendedPropertiesContainer.GetPropertyGroup(GetType().FullName);
            MobileClientXT.Foundation.PropterySerialization.ModelPropertySerializationService.Deserialize(propertyGroup, this, null);

        }

		public override void BindToModel(LmKontrolle lmKontrolle)
        {
			var serializedProperties = MobileClientXT.Foundation.PropterySerialization.ModelPropertySerializationService.Serialize(this);
			lmKontrolle.ExtendedPropertiesContainer.AddPropertyGroup(serializedProperties, GetType().FullName);

		}

        public override void InitialValues()
        {
            
        }

        private void NeueNummer()
        {
            
        }
	}
}
