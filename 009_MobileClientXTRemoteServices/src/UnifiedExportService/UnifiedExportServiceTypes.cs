/*
 * Declares the two SOAP contracts of the unified-export service called by UnifiedExportService:
 * one asks for a download token for a context, export identifier, version and optional parameters,
 * the other lists the exports available in a context. Both use XmlSerializer formatting with fault
 * support, an empty Action and a wildcard ReplyAction.
 */
using MobileClientXT.RemoteServices.EntityAccessService;

#region XmlSerializer generated code

namespace MobileClientXT.RemoteServices.UnifiedExportService
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Xml.Serialization;
 
    [ServiceContract(Namespace="http://www.galsania.de/schemas/unified-export")]
    public interface IUnifiedExportDownloadTokenService {
    
        /// <remarks/>
        [OperationContract(Action="", ReplyAction="*", Name = "unifiedExportDownloadTokenRequest")]
        [XmlSerializerFormat(SupportFaults = true)]
        MobileClientXT.RemoteServices.EntityAccessService.unifiedExportDownloadTokenResponseType unifiedExportDownloadTokenRequest(string context, string exportIdentifier, string exportVersion, List<unifiedExportParamType> unifiedExportParams);
    }

    [ServiceContract(Namespace = "http://www.galsania.de/schemas/unified-export")]
    public interface IUnifiedExportListService
    {
        /// <remarks/>
        [OperationContract(Action = "", ReplyAction = "*", Name = "unifiedExportListRequest")]
        [XmlSerializerFormat(SupportFaults = true)]
        MobileClientXT.RemoteServices.EntityAccessService.unifiedExportListResponseType unifiedExportListRequest(string context);
    }
}
#endregion
