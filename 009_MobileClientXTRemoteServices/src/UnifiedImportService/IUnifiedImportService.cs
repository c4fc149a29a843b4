/*
 * Defines a SOAP service contract with a single request-reply import call that sends context,
 * identifier, version and payload, and returns a response object.
 */
namespace MobileClientXT.RemoteServices.UnifiedImportService {
	[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.galsania.de/schemas/unified-import")]
	public interface IUnifiedImportService {

		/// <summary>
		/// IsOneWay is false, so each call waits for the reply; SupportFaults makes the
		/// XmlSerializer handle fault messages too.
		/// </summary>
		[System.ServiceModel.OperationContractAttribute(Name="unifiedImportRequest", IsOneWay=false, Action="", ReplyAction="*")]
		[System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
		unifiedImportResponseType unifiedImportRequest(string context, string importIdentifier, string importVersion, UnifiedImportPayload payload);
	}
}
