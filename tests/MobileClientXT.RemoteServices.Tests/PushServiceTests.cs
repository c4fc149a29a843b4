/*
 * Checks the push side of the remote services. The Kontrolle push invoker picks its interface
 * identifier and version from FbGlobal.Current. The MEF-built manager lists only the definitions
 * for that value. A push through LoopbackServer sends a SOAP import request and parses the import
 * result. Since the tests change the static FbGlobal.Current, the assembly-level attribute keeps
 * test classes from running in parallel.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Xml.Linq;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.RemoteServices.PushServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileClientXT.RemoteServices.Tests
{
    public class PushServiceTests
    {
        /// <summary>
        /// Each row sets FbGlobal.Current first; the invoker gets a null address because only its
        /// interface definition is read, not a connection.
        /// </summary>
        [Theory]
        [InlineData(FbGlobal.MobilFachbereich.LM, "LmKontrolle", "1.9")]
        [InlineData(FbGlobal.MobilFachbereich.FM, "FmKontrolle", "1.4")]
        [InlineData(FbGlobal.MobilFachbereich.TAM, "TamKontrolle", "1.2")]
        public void KontrollePushChoosesServiceAndVersionByFachbereich(FbGlobal.MobilFachbereich fachbereich, string identifier, string version)
        {
            FbGlobal.Current = fachbereich;

            var definition = new ServiceInvokerPushKontrolle(null).GetServerInterfaceDefinition();

            Assert.Equal(identifier, definition.InterfaceIdentifier);
            Assert.Equal(version, definition.Version);
        }

        [Fact]
        public void ManagerFromMefListsOnlyTheServicesOfTheCurrentFachbereich()
        {
            FbGlobal.Current = FbGlobal.MobilFachbereich.TAM;
            // The catalog covers the whole assembly that defines IPushServiceManager, so the
            // manager and the services it lists all come from MEF exports.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(IPushServiceManager).Assembly));

            var identifiers = container.GetExportedValue<IPushServiceManager>().GetAllServerInterfaceDefinitions().Select(d => d.InterfaceIdentifier + " " + d.Version).ToList();

            Assert.Contains("TamKontrolle 1.2", identifiers);
            Assert.Contains("TamTextbausteine 1.1", identifiers);
            Assert.Contains("Betriebe 1.8", identifiers);
            // For TAM none of these name prefixes may appear, while the Betriebe entry checked
            // above still does.
            Assert.DoesNotContain(identifiers, i => i.StartsWith("LmProbenahme") || i.StartsWith("FmProbenahme") || i.StartsWith("HygProbenahme") || i.StartsWith("WeitereTaetigkeit"));
        }

        [Fact]
        public void PushSendsTheEntityContainerToItsImportAndReadsTheResult()
        {
            FbGlobal.Current = FbGlobal.MobilFachbereich.FM;
            // The server answers every request with this one success envelope; its id K1 matches
            // the pushed entityID, so the parsed result can be compared with the input.
            const string answer = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + "<unifiedImportResponse xmlns=\"http://www.galsania.de/schemas/unified-import\"><ImportResponse xmlns=\"http://www.galsania.de/schemas\">"
                + "<importResult><status>success</status><id>K1</id></importResult></ImportResponse></unifiedImportResponse></s:Body></s:Envelope>";
            using (var server = new LoopbackServer((request, body) => Tuple.Create(200, answer)))
            {
                var settings = new SyncSettings { ServerAddress = server.Address };
                var push = new ServiceInvokerPushKontrolle(settings.ServerAddress);

                // The tuple pairs the meta block with the entity typed as object; the FM entity
                // type is what must show up in the request as kontrolleFmInstance.
                var result = push.PushDataToWs(settings, new UsernameToken { UserName = "AMT/meier", Password = "geheim" },
                    Tuple.Create(new metaType { entityID = "K1" }, (object)new kontrolleFMType()));

                Assert.Equal(WSFault.NoFault, push.GetFault());
                Assert.Equal("K1", result.Single().id);
                Assert.Equal(importResultTypeStatus.success, result.Single().status);
                // The path shows which service URL the invoker appended to the server address.
                Assert.Equal("/soapws/unifiedImportService/", server.LastRequestUrl);

                XNamespace import = "http://www.galsania.de/schemas/unified-import";
                XNamespace schemas = "http://www.galsania.de/schemas";
                // The body is parsed as XML and the single unifiedImportRequest is found by
                // namespace, so the checks do not depend on envelope prefixes or header elements.
                XElement request = XDocument.Parse(server.LastRequestBody).Descendants(import + "unifiedImportRequest").Single();
                Assert.Equal("FmKontrolle", request.Element(import + "importIdentifier").Value);
                Assert.Equal("1.4", request.Element(import + "importVersion").Value);
                XElement container = request.Element(import + "payload").Element(schemas + "entityContainer");
                Assert.Equal("K1", container.Element(schemas + "meta").Element(schemas + "entityID").Value);
                Assert.NotNull(container.Element(schemas + "kontrolleFmInstance"));
            }
        }
    }
}
