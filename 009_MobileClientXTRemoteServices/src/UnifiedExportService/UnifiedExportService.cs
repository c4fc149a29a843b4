/*
 * Fetches export data from the server in two stages: a SOAP call obtains a download token for a
 * named, versioned export definition, then REST requests keyed by that token pull the data
 * partition by partition through a UnifiedNetworkStream. The XML read from that stream is cut at
 * each element named by the caller, deserialized into the requested entity type and handed out one
 * at a time through EntityDeserializedEvent. Every public method writes its outcome to the shared
 * fault field, so Fault must be read right after the call it should describe. The REST requests
 * take the server address, timeout and optional client certificate from the SyncSettings given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Xml;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;
using MobileClientXT.Foundation;
using MobileClientXT.RemoteServices.EntityAccessService;
using MobileClientXT.RemoteServices.EventArguments;
using NLog;

namespace MobileClientXT.RemoteServices.UnifiedExportService
{
    public class UnifiedExportService
    {
        #region private fields
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Captured once at construction; every SOAP configuration and every REST URL, timeout and
        /// certificate lookup reads from this object.
        /// </summary>
        private readonly SyncSettings syncSettings;

        /// <summary>
        /// Construktor
        /// </summary>
        public UnifiedExportService(SyncSettings settings)
        {
            syncSettings = settings;
            // Both invokers target the same SOAP service path and differ only in the contract and
            // response type they call.
            serviceInvoker = new GenericServiceInvoker<IUnifiedExportDownloadTokenService, unifiedExportDownloadTokenResponseType>(settings.ServerAddress, CATALOG_ACCESS_URL_SERVICE_NAME);
            serviceInvoker4List = new GenericServiceInvoker<IUnifiedExportListService, unifiedExportListResponseType>(settings.ServerAddress, CATALOG_ACCESS_URL_SERVICE_NAME);
        }

        /// <summary>
        /// Path appended to the server address for the SOAP endpoint; the REST paths below are
        /// appended the same way, with the token added at the end.
        /// </summary>
        private const string CATALOG_ACCESS_URL_SERVICE_NAME = "soapws/unifiedexportservice/";
        private const string BASE_REST_URL = "rest/unifiedexport/";
        /// <summary>
        /// RestRequest chooses between the NEXT and REPLAY paths by its replay flag, and
        /// DisposeFunc uses the CANCEL path.
        /// </summary>
        private const string NEXT_REST_URL = "rest/partitionedexport/next/";
        private const string REPLAY_REST_URL = "rest/partitionedexport/replay/";
        private const string CANCEL_REST_URL = "rest/partitionedexport/dispose/";
        private readonly GenericServiceInvoker<IUnifiedExportDownloadTokenService, unifiedExportDownloadTokenResponseType> serviceInvoker;
        private readonly GenericServiceInvoker<IUnifiedExportListService, unifiedExportListResponseType> serviceInvoker4List;

        #endregion

        #region properties

        /// <summary>
        /// Outcome of the most recent call; every public method overwrites it.
        /// </summary>
        private WSFault fault;

        public WSFault Fault
        {
            get { return fault; }
        }
        #endregion

        #region interface methods

        /// <summary>
        /// Liefert die Metatdaten für das Abholen eines Export-Streams vom WebService.
        /// </summary>
        public unifiedExportDownloadTokenResponseType GetUnifiedExportDownloadToken(
            UsernameToken usernameToken, string exportIdentifier, string exportVersion, List<unifiedExportParamType> unifiedExportParams = null)
        {
            // The invoker is configured anew with the caller's credentials on each call, because
            // the same instance serves every token request.
            serviceInvoker.Configure(syncSettings, usernameToken);

            // Null entries in the parameter list are left out of the log; e.g. parameters a=1 and
            // b=2 appear as (a=1,b=2).
            logger.Info("Requesting data for export-definition [{0},{1},({3})] from {2}", exportIdentifier, exportVersion, syncSettings.ServerAddress,
                unifiedExportParams != null ? string.Join(",", unifiedExportParams.Where(p => p != null).Select(p => (p.name + "=" + p.Value))) : "");
            unifiedExportDownloadTokenResponseType result = serviceInvoker.InvokeService(delegate(IUnifiedExportDownloadTokenService invocationTarget)
            {
                // The context sent to the service is the literal MOBIL; the parameter list is null
                // when no filters were given.
                return invocationTarget.unifiedExportDownloadTokenRequest("MOBIL", exportIdentifier, exportVersion, unifiedExportParams);
            });
            // Copying the invoker's fault right after the call lets callers inspect Fault
            // alongside the returned value.
            fault = serviceInvoker.Fault;

            return result;
        }

        public unifiedExportListResponseType GetUnifiedExportList(UsernameToken usernameToken)
        {
            serviceInvoker4List.Configure(syncSettings, usernameToken);
            // Message logging is switched off for the list invoker only; the token invoker keeps
            // its own setting.
            serviceInvoker4List.EnableMessageLogging = false;

            logger.Info("Requesting list data for interface-definitions from {0}", "exportListRequest", syncSettings.ServerAddress);
            unifiedExportListResponseType catalogSummary = serviceInvoker4List.InvokeService(delegate(IUnifiedExportListService invocationTarget)
            {
                return invocationTarget.unifiedExportListRequest("MOBIL");
            });
            fault = serviceInvoker4List.Fault;

            return catalogSummary;
        }

        /// <summary>
        /// Dieser Service wird von GetDataService verwedet, um Entities per Stream auf dem Endgerät einzulesen.
        /// Es wird zunächst ein Metadatensatz informiert, der zum Abholen des Exports berechtigt. Danach werden mit Hilfe des UnifiedNetowrkStreams die
        /// Entities abgeholt und die Events zum Echtzeit-Speichern in der Datenbank gefeuert.
        /// </summary>
        /// <typeparam name="TEntity">
        /// Der Entitätstyp, der aus der Schnittstelle zurückzuliefern ist. Alle erlaubten Schnittstellen sind auf der ServerSide unter dem Referenzpunkt
        /// "Configuration" in der EXPORT-Dateinamenskonvention mit Bindestrichen getrennt abgelegt (xxx_[exportdefname]-dd-vv.xml). Die definierten Feldtypen sind gleichzeitig im XSD
        /// referenziert, um die verwendeten Klassennamen (XmlRoot mit der RootName-Konvention: XxxRootType->Xxx) ableiten zu können.
        /// Mit Hilfe der abgeleiteten Klassenzuordnung aus der XSD-Definition und dem XmlRoot, wird im UnifiedNetowrkStream die Typisierung und Deserialisierung auf der
        /// DeviceSide durchgeführt.
        /// </typeparam>
        /// <param name="usernameToken">Token für Authentisierung</param>
        /// <param name="exportIdentifier">Zugriff auf die Schnittstelle über den eindeutigen Schnittstellenbezeichner</param>
        /// <param name="exportVersion">Zugriff auf die Schnittstelle in der bekannten Version des aufgerufenen Services</param>
        /// <param name="baseElementName">Analog zum XmlRoottName wird hier wieder der konkrete Typ spezifiziert</param>
        /// <param name="postParams">Filter-Parameter die in der Schnittstellendefinition eingearbeitet sind</param>
        public void InvokeEntityStreaming<TEntity>(UsernameToken usernameToken, string exportIdentifier, string exportVersion, string baseElementName,
            List<Tuple<string, string>> postParams) where TEntity : class
        {
            // The token request below overwrites this again with the token invoker's fault.
            fault = WSFault.NoFault;
            List<unifiedExportParamType> unifiedExportParams = null;
            // Null or empty postParams give a null parameter list, not an empty one; each tuple
            // becomes a parameter of type string, e.g. ("id","7") yields name id and Value 7.
            if (postParams != null && postParams.Count > 0)
            {
                unifiedExportParams = postParams.Select(param => new unifiedExportParamType { name = param.Item1, Value = param.Item2, type = "string" }).ToList();
            }
            var exportDownloadTokenResponseType = GetUnifiedExportDownloadToken(usernameToken, exportIdentifier, exportVersion, unifiedExportParams);
            // Streaming starts only with a non-empty token; otherwise the else branch reports the
            // token invoker's fault.
            if (exportDownloadTokenResponseType != null && !string.IsNullOrEmpty(exportDownloadTokenResponseType.tokenId))
            {
                string debugString = null;
                try
                {
                    // The stream receives the token, RestRequest for fetching data and
                    // DisposeFunc, which calls the dispose path, together with the marker byte
                    // sequences and retry settings below; the XML reader then reads from it as one
                    // continuous document.
                    var stream = new UnifiedNetworkStream(exportDownloadTokenResponseType.tokenId, RestRequest, DisposeFunc, null)
                        {
                            EOFMarker = Encoding.UTF8.GetBytes("<StreamPartitioner.EOF />"),
                            WaitMarker = Encoding.UTF8.GetBytes("<StreamPartitioner.NOT_READY />"),
                            ErrorMarker = new List<byte[]> {Encoding.UTF8.GetBytes("<StreamPartitioner.NOT_INITIALIZED />")},
                            MaxRetries = 6,
                            WaitSeconds = 10
                        };

                    var reader = XmlReader.Create(stream);
                    // This first Read moves the reader onto the first node so its Name can be
                    // tested by the loop condition.
                    reader.Read();
                    // ReadOuterXml leaves the reader on the node right after the element it
                    // consumed; when that node is the next element of the same name,
                    // ReadToFollowing would skip past it, so the name test comes first. The loop
                    // ends once no further element of that name follows.
                    while (string.Equals(reader.Name, baseElementName) || reader.ReadToFollowing(baseElementName))
                    {
                        // Placeholder, so that if ReadOuterXml throws, the error log shows this
                        // text instead of the previous element.
                        debugString = "could not read..";
                        debugString = reader.ReadOuterXml();
                        // Entities that deserialize to null are dropped; every other one is raised
                        // at once, so handlers receive entities while the stream is still being
                        // read.
                        TEntity entity = AdvancedSerializationService<TEntity>.Deserialize(debugString);
                        if (entity != null)
                            RaiseEntityDeserializedEvent(entity);
                    }
                    reader.Close();
                    stream.Close();
                }
                catch (Exception ex)
                {
                    logger.Error("Möglicher Fehler: " + debugString);
                    logger.Error(ex);
                    // A truncated stream surfaces as an XmlException whose message reports an
                    // unexpected end of file in German or English wording; it maps to
                    // UnableToSendRequest, while every other exception goes through
                    // ConvertExceptionToFault.
                    if (ex is XmlException)
                    {
                        if (ex.Message.IndexOf("unerwartetes dateiende", StringComparison.OrdinalIgnoreCase) >= 0 ||
                            ex.Message.IndexOf("unexpected end of file", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            fault = WSFault.UnableToSendRequest;
                        }
                        else
                        {
                            fault = WebServiceInvocationSupport.ConvertExceptionToFault(ex);
                        }
                    }
                    else
                    {
                        fault = WebServiceInvocationSupport.ConvertExceptionToFault(ex);
                    }
                }
            }
            else
            {
                fault = serviceInvoker.Fault;
            }
        }

        /// <summary>
        /// Fetches one partition for the token. The whole body is buffered in memory and returned
        /// only if its length equals a known Content-Length, or the length is unknown, and the
        /// Content-MD5 header equals the Base64 MD5 of the bytes. A length mismatch, a missing
        /// header or a checksum mismatch returns null, and the network stream is closed in every
        /// case.
        /// </summary>
        private Stream RestRequest(string token, bool replay = false)
        {
            HttpWebRequest request = replay ? CreateRestRequest(REPLAY_REST_URL + token) : CreateRestRequest(NEXT_REST_URL + token);
            var response = request.GetResponse() as HttpWebResponse;
            Stream s = response.GetResponseStream();
            try
            {
                // ContentLength is -1 when the server sends none; e.g. declared 1024 with 1024
                // bytes received goes on to the checksum test, while 1000 bytes received returns
                // null.
                var streamLength = response.ContentLength;
                if (streamLength < 0)
                {
                    // Wenn der Server in einem Octet (ME) über den ContentGetStream streamt, wird oftmals kein ContentLength gesetzt, weil dann
                    // der ContentLength im CustomBinding nicht gesetzt wird. Es hat sich gezeigt, dass der ChecksumCheck immer vorhanden ist.
                    logger.Debug("No size given!");
                }
                var memStream = new MemoryStream();
                s.CopyTo(memStream);
                if ((memStream.Length == streamLength) || streamLength < 0)
                {
                    // Checksum-Check
                    string md5 = response.Headers[HttpResponseHeader.ContentMd5];
                    // Without a Content-MD5 header the partition is rejected even when the length
                    // matched.
                    if (md5 != null)
                    {
                        // zu prüfender Reststream MD5
                        string streamMd5 = CommonUtils.GetMd5B64(memStream.ToArray());
                        if (!string.Equals(md5, streamMd5))
                        {
                            logger.Warn("Die Antwort des Servers war nicht vollständig (Checksum-Error)");
                            return null;
                        }
                    }
                    else
                    {
                        logger.Warn("No checksum present!");
                        return null;
                    }
                    return memStream;
                }
            }
            finally
            {
                if (s != null)
                    s.Close();
            }
            return null;
        }

        private Stream SingleRequest(string token, bool error = false)
        {
            if (error)
            {
                return new MemoryStream(Encoding.UTF8.GetBytes("<StreamPartitioner.EOF />"));
            }
            HttpWebRequest request = CreateRestRequest(BASE_REST_URL + token);
            var response = request.GetResponse() as HttpWebResponse;
            return response.GetResponseStream();
        }

        /// <summary>
        /// Sends a GET to the dispose path for the token; the response is disposed at once and its
        /// body is ignored.
        /// </summary>
        private void DisposeFunc(string token)
        {
            HttpWebRequest request = CreateRestRequest(CANCEL_REST_URL + token);
            using (request.GetResponse())
            {
            }
        }

        /// <summary>
        /// Builds a request from the server address, the REST path and a ticks-based query
        /// parameter, with no port; returns null when WebRequest.Create yields no HttpWebRequest,
        /// e.g. for a non-HTTP address.
        /// </summary>
        private HttpWebRequest CreateRestRequest(string restUrl, bool appendRESTful = true)
        {
            // DateTime.Now.Ticks wird nur zu dem Zweck des Cache-Defaultings angehängt...
            if (appendRESTful)
            {
                restUrl = string.Format("{0}?pss={1}", restUrl, DateTime.Now.Ticks);
            }
            var webRequest = WebRequest.Create(WebServiceInvocationSupport.BuildEndPointUrl(syncSettings.ServerAddress, null, restUrl)) as HttpWebRequest;
            if (webRequest == null)
            {
                return null;
            }
            // SendTimeout is read as minutes here; e.g. 5 gives 300000 ms.
            webRequest.Timeout = Convert.ToInt32(TimeSpan.FromMinutes(syncSettings.SendTimeout).TotalMilliseconds);
            // A configured serial number that matches no certificate only logs a warning, and the
            // request is sent without a client certificate.
            if (syncSettings.CertificateDescriptor != null && !string.IsNullOrEmpty(syncSettings.CertificateDescriptor.SerialNumber))
            {
                var cert = FindCertBySerialNumber(syncSettings.CertificateDescriptor.SerialNumber);
                if (cert != null)
                    webRequest.ClientCertificates.Add(cert);
                else
                    logger.Warn("Das Zertifikat mit der Seriennummer {0} konnte nicht gefunden werden.", syncSettings.CertificateDescriptor.SerialNumber);
            }
            return webRequest;
        }

        /// <summary>
        /// Searches the personal store of the current user for the serial number, accepting only
        /// certificates that pass validation, and returns the first match or null.
        /// </summary>
        private X509Certificate2 FindCertBySerialNumber(string serial)
        {
            X509Certificate2 result = null;
            X509Store store = new X509Store(StoreLocation.CurrentUser);
            // OpenExistingOnly makes Open throw instead of creating the store when it does not
            // exist.
            store.Open(OpenFlags.OpenExistingOnly);
            if (store.Certificates != null)
            {
                X509Certificate2Collection fcollection = store.Certificates.Find(X509FindType.FindBySerialNumber, serial, true);
                if (fcollection != null && fcollection.Count > 0)
                {
                    result = fcollection[0];
                }
            }
            store.Close();

            return result;
        }
        #endregion

        #region UnifiedClientStream Event EntityDeserialized
        public delegate void EntityDeserializedHandler(object sender, EntityDeserializedEventArgs e);
        public event EntityDeserializedHandler EntityDeserializedEvent;

        protected virtual void RaiseEntityDeserializedEvent(object entity)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            var handler = EntityDeserializedEvent;
            if (handler != null) handler(this, new EntityDeserializedEventArgs(entity));
        }
        #endregion
    }
}
