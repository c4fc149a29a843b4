/*
 * Declares the SOAP contract that asks the unified-import service for the imports available in a
 * given context, with XmlSerializer formatting and fault support.
 */
using System.ServiceModel;

namespace MobileClientXT.RemoteServices.UnifiedImportService
{
    [ServiceContract(Namespace = "http://www.galsania.de/schemas/unified-import")]
    public interface IUnifiedImportListService
    {
        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*", Name = "listUnifiedImportsRequest")]
        [XmlSerializerFormat(SupportFaults = true)]
        listUnifiedImportsResponseType listUnifiedImportsRequest(string context);
    }
}
