/*
 * Runs an NHttp HttpServer on a free loopback port and checks one full request. The handler copies
 * the request path into a response header and writes a query value into the body, and the client
 * reads both back. It also checks the server state after Start and after Stop.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using NHttp;
using Xunit;

namespace UiStubs.Tests
{
    public class HttpServerTests
    {
        [Fact]
        public void ServesRequestOnLoopbackPort()
        {
            // Port 0 makes the operating system choose an unused port, which is read and released
            // so the server can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var server = new HttpServer())
            {
                // As 003 MobilPlusHttpService answers: reads path and query, sets a header, writes the body and closes the writer.
                server.RequestReceived += (s, e) =>
                {
                    e.Response.Headers["mobilPlusEntityIdentifier"] = e.Request.Path;
                    using (var writer = new StreamWriter(e.Response.OutputStream))
                    {
                        writer.Write("entity=" + e.Request.QueryString["entity"]);
                    }
                };
                server.EndPoint = new IPEndPoint(IPAddress.Loopback, port);
                server.Start();
                Assert.Equal(HttpServerState.Started, server.State);

                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/mobil+/?entity=Betrieb");
                // No proxy, so the request goes straight to the loopback address.
                request.Proxy = null;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    Assert.Equal("/mobil+/", response.Headers["mobilPlusEntityIdentifier"]);
                    Assert.Equal("entity=Betrieb", reader.ReadToEnd());
                }

                server.Stop();
                Assert.Equal(HttpServerState.Stopped, server.State);
            }
        }
    }
}
