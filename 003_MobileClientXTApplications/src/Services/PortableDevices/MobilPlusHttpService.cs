/*
 * Runs an embedded NHttp server that answers data import and export requests on one fixed path.
 * Start replaces any existing server, wires the request handler and listens on all local addresses
 * at the configured port. Each request on that path can be checked by
 * HandleAuthenticationDelegate. It is then routed to ImportDataDelegate when it carries an import
 * query value, otherwise to ExportDataDelegate. The delegates run on the thread pool while the
 * request thread blocks for their result; they are read at request time, so they can be set or
 * changed after Start.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NHttp;
using NLog;

namespace MobileClientXT.Applications.Services.PortableDevices
{
    public class MobilPlusHttpService
    {
        /// <summary>
        /// The request path must equal this path exactly, including case and the trailing slash.
        /// </summary>
        public MobilPlusHttpService(int port = 6275, string path = "/mobil+/")
        {
            this.port = port;
            this.acceptedPath = path;
        }

        #region Delegates
        public Func<string, Tuple<string, string>> ExportDataDelegate { get; set; }
        /// <summary>
        /// The result pairs the response body (Item1) with the value sent in the
        /// mobilPlusEntityIdentifier header (Item2).
        /// </summary>
        private async Task<Tuple<string, string>> HandleExportDataAsync(string identifier = null)
        {
            return await Task.Run(() =>
            {
                return ExportDataDelegate(identifier);
            }).ConfigureAwait(false);
        }

        public Func<string, HttpRequestEventArgs, string> ImportDataDelegate { get; set; }

        private async Task<string> HandleImportDataAsync(string identifier, HttpRequestEventArgs httpRequestArgs)
        {
            return await Task.Run(() =>
            {
                return ImportDataDelegate(identifier, httpRequestArgs);
            }).ConfigureAwait(false);
        }

        public Action<Exception> HandleServerExceptionsDelegate { get; set; }

        /// <summary>
        /// Receives the mandantUserAuth request header; returning false ends the request without a
        /// body. When unset, every request on the accepted path is served.
        /// </summary>
        public Func<object, bool> HandleAuthenticationDelegate { get; set; }
        #endregion

        #region public members
        public void Start()
        {
            // reset the http service if running
            if (httpServer != null)
            {
                // Calling Start again disposes the current server and builds a fresh one with new
                // handlers.
                httpServer.Dispose();
            }

            httpServer = new HttpServer();
            httpServer.UnhandledException += (s, e) =>
            {
                logger.Error("Unerwarteter Fehler im Mobil+Datenserver 20171109140617", e.Exception);
                if (HandleServerExceptionsDelegate != null)
                {
                    HandleServerExceptionsDelegate(e.Exception);
                }
            }; ;
            httpServer.RequestReceived += (s, e) =>
            {
                // Requests for any other path, and requests the authentication delegate rejects,
                // return without a response body.
                if (!String.Equals(e.Request.Path, acceptedPath))
                {
                    return;
                }

                if (HandleAuthenticationDelegate != null 
                    && !HandleAuthenticationDelegate(e.Request.Headers["mandantUserAuth"]))
                {
                    return;
                }

                // data import request?
                var importString = e.Request.QueryString["import"];
                // A non-empty import value makes this an import request, and the export branch is
                // not reached.
                if (!string.IsNullOrEmpty(importString))
                {
                    // Import is not active
                    if (ImportDataDelegate == null)
                    {
                        e.Response.Headers["mobilPlusEntityIdentifier"] = "MobilMessageForward";
                        using (var writer = new StreamWriter(e.Response.OutputStream))
                        {
                            writer.Write("Kein Import spezifiziert. Bitte an 'support@vendor.example' wenden.");
                        }
                        return;
                    }

                    e.Response.Headers["mobilPlusEntityIdentifier"] = "MobilMessageForward";
                    using (var writer = new StreamWriter(e.Response.OutputStream))
                    {
                        // Result blocks this request until the import delegate returns; its string
                        // becomes the response body.
                        var _task = this.HandleImportDataAsync(importString, e);
                        writer.Write(_task.Result);
                    }

                    return;
                }

                // export is not active
                if (ExportDataDelegate == null)
                {
                    e.Response.Headers["mobilPlusEntityIdentifier"] = "MobilMessageForward";
                    using (var writer = new StreamWriter(e.Response.OutputStream))
                    {
                        writer.Write("Kein Export spezifiziert. Bitte an 'support@vendor.example' wenden.");
                    }
                    return;
                }

                // data export request
                var task = this.HandleExportDataAsync(e.Request.QueryString["entity"]);
                e.Response.Headers["mobilPlusEntityIdentifier"] = task.Result.Item2;
                using (var writer = new StreamWriter(e.Response.OutputStream))
                {
                    writer.Write(task.Result.Item1);
                }
            };

            // IPAddress.Any listens on every local network interface.
            httpServer.EndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, port);
            httpServer.Start();
        }

        public HttpServerState State
        {
            get
            {
                if (httpServer != null)
                {
                    return httpServer.State;
                }
                else
                {
                    // Reports Stopped when Start has never been called.
                    return HttpServerState.Stopped;
                }
            }
        }

        public int ServerPort
        {
            get
            {
                return this.port;
            }
        }

        public void Stop()
        {
            if (httpServer != null)
            {
                httpServer.Stop();
                httpServer.Dispose();
            }
        }

        public static Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region private members
        private readonly string acceptedPath;
        private readonly int port;

        private HttpServer httpServer;
        #endregion
    }
}
