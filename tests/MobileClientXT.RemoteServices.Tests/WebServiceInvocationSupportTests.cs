/*
 * Pins the helpers in WebServiceInvocationSupport: URL joining with and without a port, and the
 * SOAP 1.1 custom binding with HTTPS transport only when SSL is requested. It also covers the
 * mapping of exceptions to WSFault values. The HTTP cases raise real WebExceptions by calling
 * LoopbackServer, or an unused port, with WebRequest.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using MobileClientXT.Domain.Sync;
using Xunit;

namespace MobileClientXT.RemoteServices.Tests
{
    public class WebServiceInvocationSupportTests
    {
        [Fact]
        public void EndPointUrlJoinsServerAddressPortAndServiceName()
        {
            // Whether or not the address ends with a slash, exactly one slash separates it from
            // the path; a null port leaves the host as given, 8443 is inserted after it.
            Assert.Equal("http://localhost/soapws/unifiedexportservice/",
                WebServiceInvocationSupport.BuildEndPointUrl("http://localhost/", null, "soapws/unifiedexportservice/"));
            Assert.Equal("https://localhost:8443/rest/partitionedexport/next/T1",
                WebServiceInvocationSupport.BuildEndPointUrl("https://localhost", 8443, "rest/partitionedexport/next/T1"));
        }

        [Fact]
        public void BindingIsSoap11AndUsesHttpsTransportOnlyForSsl()
        {
            // Only the last flag differs between the two bindings; the 90 shows up as a send
            // timeout of 90 seconds.
            CustomBinding http = WebServiceInvocationSupport.GetDefaultBinding(1000, 90, false, false);
            CustomBinding https = WebServiceInvocationSupport.GetDefaultBinding(1000, 90, false, true);

            Assert.Equal(MessageVersion.Soap11, http.MessageVersion);
            Assert.Equal(TimeSpan.FromSeconds(90), http.SendTimeout);
            Assert.Null(http.Elements.Find<HttpsTransportBindingElement>());
            Assert.NotNull(https.Elements.Find<HttpsTransportBindingElement>());
            Assert.Equal(MessageVersion.Soap11, https.MessageVersion);
        }

        [Fact]
        public void LoginFaultTextBecomesAuthenticationFailed()
        {
            var fault = new FaultException("WS-Security: The security token could not be authenticated (wrong username or password)");

            Assert.Equal(WSFault.AuthenticationFailed, WebServiceInvocationSupport.ConvertExceptionToFault(fault));
        }

        [Theory]
        [InlineData(407, WSFault.ProxyAuthenticationRequired)]
        [InlineData(500, WSFault.UnCaptuered)]
        [InlineData(503, WSFault.ServerBandwidthExceeded)]
        public void HttpErrorStatusBecomesItsFault(int status, WSFault expected)
        {
            // The server sends just the status with an empty body, so each row checks the mapping
            // for that status alone.
            using (var server = new LoopbackServer((request, body) => Tuple.Create(status, "")))
            {
                WebException error = Assert.Throws<WebException>(() => WebRequest.Create(server.Address + "rest/partitionedexport/next/T1").GetResponse());

                Assert.Equal(expected, WebServiceInvocationSupport.ConvertExceptionToFault(error));
            }
        }

        [Fact]
        public void NoListenerBecomesAConnectionFault()
        {
            string address = "http://localhost:" + LoopbackServer.FreePort() + "/";
            WebException error = Assert.Throws<WebException>(() => WebRequest.Create(address).GetResponse());

            Assert.Equal(WSFault.UnableToSendRequest, WebServiceInvocationSupport.ConvertExceptionToFault(error));
        }
    }
}
