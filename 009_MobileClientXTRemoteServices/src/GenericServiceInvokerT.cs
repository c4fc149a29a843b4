/*
 * Calls a server SOAP operation through a WCF channel factory that is built fresh for each call.
 * Any exception is turned into a WSFault, which callers read from Fault instead of catching.
 * Configure stores settings and credentials that CreateChannelFactory reads on the next
 * InvokeService; without it, the constructor address and a newly constructed UsernameToken are
 * used. InvokeService resets Fault, builds the factory, lets the handler call the channel, and
 * then closes or aborts the factory. With logging on, one interceptor buffers the exchange and
 * writes it afterwards: at Debug level on success and at Warn level on a fault.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.RemoteServices.Behaviors;
using NLog;

namespace MobileClientXT.RemoteServices
{
    /// <summary>
    /// Ruft einen SOAP-Service des Servers über eine ChannelFactory auf. Jede Anfrage trägt den
    /// WS-Security-Header, die Antwort wird direkt in den Rückgabetyp gelesen
    /// (CustomResponseDeserializerBehavior). Ausnahmen werden in WSFaults umgesetzt.
    /// </summary>
    public class GenericServiceInvoker<TInterface, TResponseType>
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>maximale Größe einer Antwort</summary>
        private const long MAX_MESSAGE_SIZE = Int32.MaxValue;

        /// <summary>
        /// Fallback address, used when no SyncSettings were configured or their ServerAddress is
        /// null.
        /// </summary>
        private readonly string serverAddress;
        private readonly string serviceName;
        /// <summary>
        /// Set only by Configure and read on every factory build, so a later Configure takes effect
        /// on the next InvokeService.
        /// </summary>
        private SyncSettings syncSettings;
        private UsernameToken usernameToken;
        /// <summary>
        /// Outcome of the latest InvokeService only; it is reset to NoFault at the start of each
        /// call.
        /// </summary>
        private WSFault fault;

        /// <param name="serverAddress">Server-Adresse; darf null sein, dann gilt die Adresse aus den SyncSettings von Configure</param>
        /// <param name="serviceName">Pfad des Services unter der Server-Adresse</param>
        public GenericServiceInvoker(string serverAddress, string serviceName)
        {
            this.serverAddress = serverAddress;
            this.serviceName = serviceName;
            // Logging is on by default; UnifiedImportService switches it off for its list request.
            EnableMessageLogging = true;
        }

        /// <summary>
        /// Protokolliert Anfrage und Antwort (ohne Passwort) nach jedem Aufruf.
        /// </summary>
        public bool EnableMessageLogging { get; set; }

        /// <summary>
        /// Check this after InvokeService: on a fault the result is default(TResponseType), which
        /// alone cannot be told apart from a handler that returned that value.
        /// </summary>
        public WSFault Fault
        {
            get { return fault; }
        }

        public void Configure(SyncSettings settings, UsernameToken token)
        {
            syncSettings = settings;
            usernameToken = token;
        }

        public TResponseType InvokeService(HandleInvocationDelegate<TInterface, TResponseType> invocationHandler)
        {
            fault = WSFault.NoFault;
            ChannelFactory<TInterface> factory = null;
            // Created before the try block so the finally block can still flush whatever was
            // buffered when building the factory or the call fails.
            MessageLoggingInterceptor loggingInterceptor = EnableMessageLogging ? new MessageLoggingInterceptor(false) : null;
            try
            {
                factory = CreateChannelFactory(loggingInterceptor);
                TInterface channel = factory.CreateChannel();
                TResponseType result = invocationHandler(channel);
                ((IClientChannel)channel).Close();
                return result;
            }
            catch (Exception e)
            {
                logger.Error(e, "Fehler beim Aufruf von {0}", serviceName);
                // Ein HTTP-Fehlerstatus (407, 500, 503) steckt in der WebException unter der WCF-Ausnahme
                var webException = e.InnerException as WebException;
                // Only a WebException with ProtocolError status replaces the outer exception, so a
                // 503 response is classified by its HTTP status. Other inner statuses, such as a
                // failed connection, are converted from the WCF exception itself.
                fault = WebServiceInvocationSupport.ConvertExceptionToFault(webException != null && webException.Status == WebExceptionStatus.ProtocolError ? webException : e);
                return default(TResponseType);
            }
            finally
            {
                if (factory != null)
                {
                    // A faulted factory cannot be closed gracefully, so it is aborted instead.
                    if (factory.State == CommunicationState.Faulted)
                        factory.Abort();
                    else
                        factory.Close();
                }
                // Runs for both outcomes, and fault is already final here, so the log level
                // matches the result of this call.
                if (loggingInterceptor != null)
                    loggingInterceptor.WriteBufferedMessagesToLog(fault == WSFault.NoFault ? LogLevel.Debug : LogLevel.Warn);
            }
        }

        private ChannelFactory<TInterface> CreateChannelFactory(MessageLoggingInterceptor loggingInterceptor)
        {
            // Without Configure, only the address is set, so SendTimeout, proxy profile and
            // certificate take the SyncSettings defaults.
            SyncSettings settings = syncSettings ?? new SyncSettings { ServerAddress = serverAddress };
            // A configured ServerAddress wins; the constructor value applies only when it is null.
            string address = settings.ServerAddress ?? serverAddress;
            string serialNumber = settings.CertificateDescriptor != null ? settings.CertificateDescriptor.SerialNumber : null;
            bool useSsl = address.StartsWith("https", StringComparison.OrdinalIgnoreCase);
            bool useClientCert = useSsl && !string.IsNullOrEmpty(serialNumber);
            // Any profile other than puNoProxy makes the binding use a proxy; an explicit proxy
            // address is applied only below.
            bool useProxy = settings.ProxyUsageProfile != ProxyUsageProfile.puNoProxy;

            // The timeout argument is SendTimeout * 60; for example, a setting of 5 is passed as
            // 300.
            CustomBinding binding = WebServiceInvocationSupport.GetDefaultBinding(MAX_MESSAGE_SIZE, settings.SendTimeout * 60, useClientCert, useSsl, useProxy);
            var factory = new ChannelFactory<TInterface>(binding, WebServiceInvocationSupport.BuildEndPointAddress(address, null, serviceName));

            if (useProxy && !string.IsNullOrEmpty(settings.ProxyServerAddress))
            {
                // eigener Proxy aus den Einstellungen statt des System-Proxys
                var transport = binding.Elements.Find<HttpTransportBindingElement>();
                // ProxyAddress only takes effect once the default web proxy is switched off.
                transport.UseDefaultWebProxy = false;
                transport.ProxyAddress = new Uri(string.Format("http://{0}:{1}", settings.ProxyServerAddress, settings.ProxyPort));
                if (!string.IsNullOrEmpty(settings.ProxyAuthUsername))
                {
                    transport.ProxyAuthenticationScheme = AuthenticationSchemes.Basic;
                    // These factory credentials serve Basic proxy authentication; the server login
                    // itself travels in the WS-Security header.
                    factory.Credentials.UserName.UserName = settings.ProxyAuthUsername;
                    factory.Credentials.UserName.Password = settings.PlainTextProxyPassword;
                }
            }
            if (useClientCert)
            {
                // Looks up the certificate by serial number in the current user's personal store.
                // A failed lookup throws inside InvokeService's try block and ends as a fault.
                factory.Credentials.ClientCertificate.SetCertificate(StoreLocation.CurrentUser, StoreName.My, X509FindType.FindBySerialNumber, serialNumber);
            }

            foreach (OperationDescription operation in factory.Endpoint.Contract.Operations)
            {
                // Added to every operation of the contract, so each response is read by
                // CustomResponseDeserializerBehavior.
                operation.Behaviors.Add(new CustomResponseDeserializerBehavior());
            }
            var token = usernameToken ?? new UsernameToken();
            // The security interceptor comes first, so with logging on the logged request already
            // carries the header. A null loggingInterceptor is skipped when the behavior is
            // applied.
            factory.Endpoint.Behaviors.Add(new ClientInspectorBehavior(new WSSecurityMessageInterceptor(token.UserName, token.Password), loggingInterceptor));
            return factory;
        }

        /// <summary>
        /// Hängt die Message-Inspectoren an den Client-Endpunkt.
        /// </summary>
        private class ClientInspectorBehavior : IEndpointBehavior
        {
            /// <summary>
            /// May contain null entries; ApplyClientBehavior filters them out.
            /// </summary>
            private readonly IClientMessageInspector[] inspectors;

            public ClientInspectorBehavior(params IClientMessageInspector[] inspectors)
            {
                this.inspectors = inspectors;
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
            }

            /// <summary>
            /// The only member that does anything; the other IEndpointBehavior members are empty.
            /// </summary>
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                foreach (var inspector in inspectors)
                {
                    if (inspector != null)
                        clientRuntime.MessageInspectors.Add(inspector);
                }
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }
    }
}
