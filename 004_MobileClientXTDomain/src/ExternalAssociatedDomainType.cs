/*
 * Adds an id from an external system to the base domain type; the validation rules shown here
 * relax for some fields once it is set.
 */
namespace MobileClientXT.Domain
{
    public class ExternalAssociatedDomainType : DomainType    {
        #region Properties
        public string ExternalId { get; set; }
        #endregion
    }
}
