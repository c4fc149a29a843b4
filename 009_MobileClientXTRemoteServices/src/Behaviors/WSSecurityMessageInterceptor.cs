/*
 * Prepares each outgoing client request. It adds a WSSecurityMessageHeader built from the stored
 * user name and password. It then sets HTTP headers that ask every cache along the way not to
 * store or reuse the response. Replies pass through untouched.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace MobileClientXT.RemoteServices.Behaviors
{
    public class WSSecurityMessageInterceptor : IClientMessageInspector
    {
        private readonly string username;
        private readonly string password;

        public WSSecurityMessageInterceptor(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(new WSSecurityMessageHeader(this.username, this.password));

            // Um Probleme mit einer Zwischeninstanz (WSDL-Service) zu umgehen, wird das Caching für REST-Abfragen deaktiviert.
            HttpRequestMessageProperty httpRequest;
            // An HTTP request property may already be on the message. Reusing it keeps the headers
            // set elsewhere, and a new property is added only when none exists.
            if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
            {
                httpRequest = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
            }
            else
            {
                httpRequest = new HttpRequestMessageProperty();
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
            }
            httpRequest.Headers["Cache-Control"] = "no-cache, no-store, must-revalidate";
            httpRequest.Headers["Pragma"] = "no-cache";
            httpRequest.Headers["Expires"] = "0";

            return null;
        }
    }
}
