using IBatisNet.DataMapper;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    using MobileClientXT.Domain.Catalogs;

    /// <summary>
    /// The field used to match catalog entries to external data, either ExternalId or Code.
    /// </summary>
    public enum FieldForExternalIdentificationType
    {
        /// <summary>
        /// Für die Identifikation wird das Feld ExternalId genommen
        /// </summary>
        efExternalId,
        /// <summary>
        /// Für die Identifikation wird das Feld Code genommen
        /// </summary>
        efCode
    }
}
