/*
 * Push service for the DateiUpload interface, version 1.0. It only supplies this definition and
 * keeps the base class's push path unchanged, for every Fachbereich.
 */
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.RemoteServices.UnifiedImportService;
using MobileClientXT.RemoteServices;

namespace MobileClientXT.RemoteServices.PushServices
{
    public class ServiceInvokerPushAttachedFile : WsDataPushService
    {
        public ServiceInvokerPushAttachedFile(string serverAddress) : base(serverAddress)
        {
        }

        public override ServerInterfaceDefinition GetServerInterfaceDefinition()
        {
            return new ServerInterfaceDefinition("DateiUpload", "1.0", "Upload von Dateien und Bildern zu Tätigkeiten");
        }
    }
}
