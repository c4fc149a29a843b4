namespace MobileClientXT.ExtensionInterface.Shared
{
	/// <summary>
	/// Eine Klasse die <see cref="IPropertyBinder"/> implementiert erlaubt es, Daten aus der View bzw. die View
	/// an das Domain-Model zu binden um es persistieren zu können. Dieses Interface muss von einem ViewModel implementiert
	/// werden.
	/// </summary>
	public interface IPropertyBinder
    {
        /// <summary>
        /// target should be the domain object; implementations may ignore other types.
        /// </summary>
        void WriteProperty(object target);
        /// <summary>
        /// Reads the bound value from source into the view model.
        /// </summary>
        void ReadProperty(object source);
    }
}
