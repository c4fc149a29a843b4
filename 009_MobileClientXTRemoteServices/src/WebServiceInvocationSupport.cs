/*
 * Static helpers shared by the service callers: they build a SOAP 1.1 custom binding, compose
 * endpoint URLs from server address, optional port and service path, map exceptions raised during
 * calls to WSFault values, and set process-wide ServicePointManager options for TLS and server
 * certificate checks. The class keeps no state of its own, but SetupServicePointManager changes
 * global settings that affect every later HTTP request in the process.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using NLog;

#region Using directives

using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using TextMessageEncodingBindingElement = System.ServiceModel.Channels.TextMessageEncodingBindingElement;

#endregion

namespace MobileClientXT.RemoteServices
{
    public class WebServiceInvocationSupport
    {
        #region Log Support
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region public static methods

        /// <summary>
        /// Starts from a WSHttpBinding so that its security settings produce the transport
        /// elements, then forces SOAP 1.1 on the text encoder and wraps the elements in a
        /// CustomBinding. useSsl selects Transport security over None, the certificate credential
        /// type is set only when useClientCert is true, and the timeout here is given in seconds.
        /// </summary>
        public static CustomBinding GetDefaultBinding(long maxMessageSize, int sendTimeoutSeconds, bool useClientCert, bool useSsl, bool useProxyServer = false)
        {
            WSHttpBinding wsBinding = null;
            if (useSsl)
            {
                wsBinding = new WSHttpBinding(SecurityMode.Transport);
            }
            else
            {
                wsBinding = new WSHttpBinding(SecurityMode.None);
            }
            wsBinding.UseDefaultWebProxy = useProxyServer;
            wsBinding.MaxReceivedMessageSize = maxMessageSize;
            if (useClientCert)
            {
                wsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
            }
            BindingElementCollection elements = wsBinding.CreateBindingElements();
            elements.Find<TextMessageEncodingBindingElement>().MessageVersion = MessageVersion.Soap11;
            // No transaction is flowed; under Mono this element leaves a completed TransactionScope on the calling thread.
            elements.Remove<TransactionFlowBindingElement>();
            return new CustomBinding(elements)
                {
                    SendTimeout = TimeSpan.FromSeconds(sendTimeoutSeconds)
                };
        }

        /// <summary>
        /// Removes one trailing slash from the server address, then adds the port if one is given,
        /// then the service path; e.g. srv/ with port 8443 and path a/ gives srv:8443/a/, and
        /// without a port srv/a/. The service path is appended unchanged.
        /// </summary>
        public static string BuildEndPointUrl(string serverUrl, int?serverPort, string serviceName)
        {
            string endPointUrl = serverUrl;
            if (serverUrl.EndsWith("/"))
            {
                endPointUrl = endPointUrl.Remove(endPointUrl.Length - 1, 1);
            }
            if (serverPort != null)
            {
                endPointUrl = endPointUrl + ":" + serverPort;
            }
            endPointUrl = endPointUrl + "/" + serviceName;
            return endPointUrl;
        }

        public static EndpointAddress BuildEndPointAddress(string serverUrl, int?serverPort, string serviceName)
        {
            return new EndpointAddress(BuildEndPointUrl(serverUrl, serverPort, serviceName));
        }

        /// <summary>
        /// konvertiert die von den Invokern aufgelaufenen Exceptions ind WSFault-Typen
        /// </summary>
        /// <param name="e">auslösende Exception</param>
        /// <returns>die eingetretene WSFault-Konstellation</returns>
        public static WSFault ConvertExceptionToFault(Exception e)
        {
            // The checks run in order and the first match wins: two message-text tests, then
            // exception types, then HTTP status codes, then a broad group of network exceptions;
            // anything else maps to UnCaptuered.
            string exceptionText = e.Message.ToLower();
            if (exceptionText.Contains("resourceismissingexception"))
            {
                return WSFault.EntityNotAvailabel;
            }
            // Both words must occur somewhere in the lowercased message, in any order.
            if (exceptionText.Contains("security") && exceptionText.Contains("username"))
            {
                return WSFault.AuthenticationFailed;
            }
            if (e is EndpointNotFoundException)
            {
                return WSFault.ServerConnectionFailed;
            }
            if (e is TimeoutException)
            {
                return WSFault.TimeoutOccured;
            }
            // A protocol error with a 500 response maps to UnCaptuered and one with a 503 response
            // to ServerBandwidthExceeded; other status codes fall through to the general network
            // case below.
            if (e is WebException && (e as WebException).Status == WebExceptionStatus.ProtocolError && (e as WebException).Response != null && ((e as WebException).Response as HttpWebResponse).StatusCode == HttpStatusCode.InternalServerError)
            {
                return WSFault.UnCaptuered;
            }
            if (e is WebException && (e as WebException).Status == WebExceptionStatus.ProtocolError && (e as WebException).Response != null && ((e as WebException).Response as HttpWebResponse).StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                return WSFault.ServerBandwidthExceeded;
            }
            string exceptionFullTypeName = e.GetType().FullName;
            // Besides the listed types, any exception whose type lies in the System.Net namespace
            // counts as a send failure; e.g. a WebException whose message contains 407 gives
            // ProxyAuthenticationRequired, any other gives UnableToSendRequest.
            if (e is CommunicationException || e is WebException || e is ProtocolViolationException || e is IOException || (exceptionFullTypeName != null && exceptionFullTypeName.StartsWith("System.Net.")))
            {
                if (exceptionText.Contains("407"))
                {
                    return WSFault.ProxyAuthenticationRequired;
                }
                return WSFault.UnableToSendRequest;
            }
            return WSFault.UnCaptuered;
        }

        /// <summary>
        /// Aktiviert den Zertifikats-Validierungs-Mechanismus, der alle SSL/TLSServer-Zertifikate validiert und ggf. beim Verbindungsaufbau zurückweist.
        /// </summary>
        public static void SetupServicePointManager()
        {
            // With Expect100Continue off, POST requests send their body without first waiting for
            // a 100 Continue reply from the server.
            if (ServicePointManager.Expect100Continue)
            {
                ServicePointManager.Expect100Continue = false;
            }

            //@Info: TLS,TLS11,TLS12 sind nicht kompatibel mit WinXP und Win2003 - nur einstellen, wenn eine reduzierte Systemvoraussetzung voraussichtlich ist.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // ServerCertificate-Validation aktivieren...
            ServicePointManager.ServerCertificateValidationCallback +=
                delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                    {
                        // Only server certificates without policy errors are accepted; each call
                        // of this method appends one more handler to the process-wide callback.
                        if (sslPolicyErrors != SslPolicyErrors.None)
                            logger.Info("Fehler bei der Validierung des Serverzertifikats. {0}", sslPolicyErrors);
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };
        }

        #endregion
    }
}
