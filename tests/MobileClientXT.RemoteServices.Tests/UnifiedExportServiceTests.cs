/*
 * Runs UnifiedExportService against LoopbackServer to check three paths. A SOAP fault with a login
 * message turns into AuthenticationFailed. A port with no listener turns into
 * ServerConnectionFailed. A download token followed by REST chunk requests yields entities through
 * EntityDeserializedEvent. The Envelope format string wraps each SOAP body the local server
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.RemoteServices.Tests
{
    public class UnifiedExportServiceTests
    {
        private const string Envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>{0}</s:Body></s:Envelope>";

        [Fact]
        public void ConnectionTestSendsTheUsernameTokenAndSeesTheLoginFault()
        {
            // Status 500 carrying a Fault body is how a SOAP 1.1 server reports a fault; the
            // faultstring wording is what must end up as AuthenticationFailed.
            string loginFault = string.Format(Envelope, "<s:Fault><faultcode>s:Client</faultcode><faultstring>Security: invalid username or password</faultstring></s:Fault>");
            using (var server = new LoopbackServer((request, body) => Tuple.Create(500, loginFault)))
            {
                var service = new UnifiedExportService.UnifiedExportService(new SyncSettings { ServerAddress = server.Address });
                // The asserts show the failure is reported through a null result and the Fault
                // property, not by an exception escaping the call.
                var result = service.GetUnifiedExportDownloadToken(new UsernameToken { UserName = @"AMT\meier", Password = "geheim" }, "d0101", "1.0");

                Assert.Null(result);
                Assert.Equal(WSFault.AuthenticationFailed, service.Fault);
                Assert.Equal("/soapws/unifiedexportservice/", server.LastRequestUrl);
                Assert.Equal("no-cache, no-store, must-revalidate", server.LastRequestHeaders["Cache-Control"]);

                XNamespace wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
                // The WS-Security header must carry the user name unchanged, backslash included,
                // and the password as plain text, marked by the PasswordText type suffix.
                XElement token = XDocument.Parse(server.LastRequestBody).Descendants(wsse + "UsernameToken").Single();
                Assert.Equal(@"AMT\meier", token.Element(wsse + "Username").Value);
                Assert.Equal("geheim", token.Element(wsse + "Password").Value);
                Assert.EndsWith("#PasswordText", token.Element(wsse + "Password").Attribute("Type").Value);
            }
        }

        [Fact]
        public void NoServerGivesAConnectionFault()
        {
            // FreePort gives a port nothing listens on, so the connection is refused without any
            // server object.
            var service = new UnifiedExportService.UnifiedExportService(new SyncSettings { ServerAddress = "http://localhost:" + LoopbackServer.FreePort() });

            service.GetUnifiedExportDownloadToken(new UsernameToken(), "d0101", "1.0");

            Assert.Equal(WSFault.ServerConnectionFailed, service.Fault);
        }

        [Fact]
        public void StreamedChunksAreDeserializedIntoEntities()
        {
            string token = string.Format(Envelope, "<unifiedExportDownloadTokenResponse xmlns=\"http://www.galsania.de/schemas/unified-export\"><tokenId>T1</tokenId></unifiedExportDownloadTokenResponse>");
            // One chunk is served per GET on the next path for token T1. The first two split one
            // export element across two responses. All three must be fetched, as the Assert.Empty
            // below shows.
            var chunks = new Queue<string>(new[]
            {
                "<export xmlns=\"http://www.galsania.de/schemas\"><betrieb><id>B1</id></betrieb>",
                "<betrieb><id>B2</id></betrieb></export>",
                "<StreamPartitioner.EOF />"
            });
            // Holds the body the handler just chose, so the headers callback, which runs after the
            // handler for the same request, hashes exactly those bytes for Content-MD5.
            string chunk = null;
            using (var server = new LoopbackServer(
                (request, body) =>
                {
                    // Only the token request is treated as a POST; any other request counts as a
                    // chunk fetch, and paths other than the T1 next path get an empty body.
                    if (request.HttpMethod == "POST")
                        return Tuple.Create(200, token);
                    chunk = request.Url.AbsolutePath.StartsWith("/rest/partitionedexport/next/T1") ? chunks.Dequeue() : "";
                    return Tuple.Create(200, chunk);
                },
                response => response.AddHeader("Content-MD5", CommonUtils.GetMd5B64(System.Text.Encoding.UTF8.GetBytes(chunk ?? "")))))
            {
                var service = new UnifiedExportService.UnifiedExportService(new SyncSettings { ServerAddress = server.Address });
                var entities = new List<betriebType>();
                service.EntityDeserializedEvent += (sender, e) => entities.Add((betriebType)e.Entity);

                service.InvokeEntityStreaming<betriebType>(new UsernameToken(), "d0101_FM", "1.7", "betrieb",
                    new List<Tuple<string, string>> { Tuple.Create("LAST_SYNC", "01.01.2020 00:00:00") });

                Assert.Equal(WSFault.NoFault, service.Fault);
                Assert.Equal(new[] { "B1", "B2" }, entities.Select(b => b.id));
                Assert.Empty(chunks);
                // FirstRequestBody is the token POST, because the later chunk GETs overwrite
                // LastRequestBody; the LAST_SYNC pair must appear there as a string param.
                Assert.Contains("<unifiedExportParams><param name=\"LAST_SYNC\" type=\"string\">01.01.2020 00:00:00</param></unifiedExportParams>", server.FirstRequestBody);
            }
        }
    }
}
