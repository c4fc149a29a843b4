/*
 * Runs an HttpListener on a port chosen by FreePort and handles requests one at a time on a
 * background thread until the listener is closed. For each request the thread reads the whole body
 * as UTF-8 and records it with the path and headers. It then asks the handler for a status and a
 * body, and writes them back as UTF-8 XML. The optional headers callback can add response headers
 * just before the length is set. Tests read the recorded properties after their client call
 * returns.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MobileClientXT.RemoteServices.Tests
{
    /// <summary>
    /// Stand-in server on a free loopback port: answers every request with the status, body and
    /// headers the handler chooses, and keeps the last request body.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        /// <summary>
        /// The handler gets the request and its already-read body, and returns (status, body); a
        /// null body is sent as an empty one.
        /// </summary>
        public LoopbackServer(Func<HttpListenerRequest, string, Tuple<int, string>> handler, Action<HttpListenerResponse> headers = null)
        {
            Address = "http://localhost:" + FreePort() + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        var context = listener.GetContext();
                        string body;
                        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                            body = reader.ReadToEnd();
                        // Only the first body ever received is kept here, so a test that makes
                        // several requests can still check the opening one.
                        if (FirstRequestBody == null)
                            FirstRequestBody = body;
                        LastRequestBody = body;
                        LastRequestUrl = context.Request.Url.AbsolutePath;
                        LastRequestHeaders = context.Request.Headers;
                        var answer = handler(context.Request, body);
                        var bytes = Encoding.UTF8.GetBytes(answer.Item2 ?? "");
                        context.Response.StatusCode = answer.Item1;
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        // Runs after the handler, status and content type, and before the length
                        // and body are written, so it can still add headers for exactly the body
                        // just chosen.
                        headers?.Invoke(context.Response);
                        context.Response.ContentLength64 = bytes.Length;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // listener stopped
                }
            }) { IsBackground = true };
            thread.Start();
        }

        public string Address { get; }

        public string LastRequestBody { get; private set; }

        public string LastRequestUrl { get; private set; }

        public System.Collections.Specialized.NameValueCollection LastRequestHeaders { get; private set; }

        public string FirstRequestBody { get; private set; }

        /// <summary>A loopback port on which nothing listens.</summary>
        public static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port; the listener is stopped at
            // once so the number is free again for the caller.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
