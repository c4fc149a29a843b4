/*
 * Builds the set of push services by reflection and reports their server interface definitions.
 * The constructor scans the running assembly for every type that has a namespace and derives from
 * WsDataPushService, and it creates one instance of each. GetAllServerInterfaceDefinitions asks
 * each instance for its definition. It leaves out any service that throws, such as one not offered
 * for the current Fachbereich.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using MobileClientXT.RemoteServices.PushServices;

namespace MobileClientXT.RemoteServices.PushServices
{
    [Export(typeof(IPushServiceManager))]
    public class PushServiceManager : IPushServiceManager
    {
        private List<WsDataPushService> services;

        public PushServiceManager()
        {
            services = new List<WsDataPushService>();

            // IsSubclassOf leaves out WsDataPushService itself.
            var serviceList = Assembly.GetExecutingAssembly().GetTypes()
                .Where(type => !String.IsNullOrEmpty(type.Namespace))
                .Where(type => type.IsSubclassOf(typeof(WsDataPushService)));

            foreach (var type in serviceList)
            {
                // new object[1] passes a single null argument, which matches the one-string
                // serverAddress constructor of the push services.
                dynamic instance = Activator.CreateInstance(type, new object[1]);
                services.Add(instance);
            }
        }

        public List<Domain.Settings.ServerInterfaceDefinition> GetAllServerInterfaceDefinitions()
        {
            var infoList = new List<Domain.Settings.ServerInterfaceDefinition>();

            // The empty catch swallows any exception, for example
            // ServiceInvokerNotAvailableException, so one failing service does not stop the list.
            foreach (WsDataPushService service in services) {
                try {
                    infoList.Add(service.GetServerInterfaceDefinition());
                } catch {
                }
            }

            return infoList;
        }
    }
}
