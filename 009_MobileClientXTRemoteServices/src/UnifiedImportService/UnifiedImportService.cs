/*
 * Fetches the server's unified import list and decodes import results from unified import
 * responses. GetUnifiedImportList reconfigures its invoker with the stored settings and the given
 * token on every call, then copies the invoker's Fault for callers to read. ExtractImportResponse
 * is static and needs no server access; it only interprets elements that have already been
 * received.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using NLog;

namespace MobileClientXT.RemoteServices.UnifiedImportService
{
    public class UnifiedImportService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private const string IMPORT_URL_SERVICE_NAME = "soapws/unifiedImportService/";

        private readonly SyncSettings syncSettings;
        /// <summary>
        /// Reused across calls; each call's Configure replaces the token it holds.
        /// </summary>
        private readonly GenericServiceInvoker<IUnifiedImportListService, listUnifiedImportsResponseType> serviceInvoker4List;
        /// <summary>
        /// Mirrors the invoker's fault from the latest GetUnifiedImportList call.
        /// </summary>
        private WSFault fault;

        public UnifiedImportService(SyncSettings settings)
        {
            syncSettings = settings;
            serviceInvoker4List = new GenericServiceInvoker<IUnifiedImportListService, listUnifiedImportsResponseType>(settings.ServerAddress, IMPORT_URL_SERVICE_NAME);
        }

        public WSFault Fault
        {
            get { return fault; }
        }

        /// <summary>
        /// Liefert die Import-Schnittstellen, die der Server anbietet.
        /// </summary>
        public listUnifiedImportsResponseType GetUnifiedImportList(UsernameToken usernameToken)
        {
            serviceInvoker4List.Configure(syncSettings, usernameToken);
            // The request and response of this call are not written to the log; the invoker's own
            // error logging on failure is unaffected.
            serviceInvoker4List.EnableMessageLogging = false;

            logger.Info("Requesting list data for import-definitions from {0}", syncSettings.ServerAddress);
            // On a fault this returns the default value, and Fault tells why.
            listUnifiedImportsResponseType result = serviceInvoker4List.InvokeService(invocationTarget => invocationTarget.listUnifiedImportsRequest(DefaultServiceSettings.MOBIL_CONTEXT_NAME_ROOT));
            fault = serviceInvoker4List.Fault;

            return result;
        }

        /// <summary>
        /// Liest die Import-Ergebnisse aus der Antwort, als ImportResponse-Element oder als einzelne importResult-Elemente.
        /// </summary>
        public static List<importResultType> ExtractImportResponse(unifiedImportResponseType response)
        {
            // A null response gives null rather than an empty list, so "no response" stays
            // distinguishable from "no results".
            if (response == null)
            {
                return null;
            }
            var result = new List<importResultType>();
            // Null entries in Any are skipped, and elements with any other local name are ignored.
            foreach (XmlElement element in response.Any.Where(e => e != null))
            {
                if (element.LocalName == "ImportResponse")
                {
                    // The root attribute takes the element's own namespace, so deserialization
                    // follows whatever namespace the server used.
                    var serializer = new XmlSerializer(typeof(TaetigkeitImportResponseType), new XmlRootAttribute("ImportResponse") { Namespace = element.NamespaceURI });
                    // All importResult entries of one ImportResponse are appended in their order.
                    result.AddRange(((TaetigkeitImportResponseType)serializer.Deserialize(new XmlNodeReader(element))).importResult);
                }
                else if (element.LocalName == "importResult")
                {
                    var serializer = new XmlSerializer(typeof(importResultType), new XmlRootAttribute("importResult") { Namespace = element.NamespaceURI });
                    result.Add((importResultType)serializer.Deserialize(new XmlNodeReader(element)));
                }
            }
            return result;
        }
    }
}
