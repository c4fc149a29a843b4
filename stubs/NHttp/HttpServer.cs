// Small working replacement for NHttp's HttpServer, written for this project on System.Net.HttpListener.
// Listens on EndPoint (IPAddress.Any means all addresses), raises RequestReceived for each request on a
// worker thread and sends what the handler wrote. A handler exception raises UnhandledException and
// answers 500. On Windows, listening on all addresses needs a URL reservation (netsh http add urlacl).
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace NHttp
{
    public class HttpServer : IDisposable
    {
        private HttpListener listener;
        private Thread acceptThread;

        public HttpServer()
        {
            EndPoint = new IPEndPoint(IPAddress.Loopback, 0);
            State = HttpServerState.Stopped;
        }

        public event EventHandler<HttpRequestEventArgs> RequestReceived;

        public event EventHandler<HttpExceptionEventArgs> UnhandledException;

        public IPEndPoint EndPoint { get; set; }

        public HttpServerState State { get; private set; }

        public void Start()
        {
            if (State != HttpServerState.Stopped)
            {
                throw new InvalidOperationException("Server is not stopped");
            }

            State = HttpServerState.Starting;
            try
            {
                listener = new HttpListener();
                var host = EndPoint.Address.Equals(IPAddress.Any) || EndPoint.Address.Equals(IPAddress.IPv6Any)
                    ? "+"
                    : (EndPoint.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + EndPoint.Address + "]" : EndPoint.Address.ToString());
                listener.Prefixes.Add("http://" + host + ":" + EndPoint.Port + "/");
                // NHttp's HttpServer writes the bound endpoint back to EndPoint after starting, so
                // a port of 0 reports the chosen port. This stub leaves EndPoint as it was set.
                listener.Start();
            }
            catch
            {
                listener = null;
                State = HttpServerState.Stopped;
                throw;
            }

            var currentListener = listener;
            acceptThread = new Thread(() => AcceptLoop(currentListener)) { IsBackground = true, Name = "NHttp" };
            acceptThread.Start();
            State = HttpServerState.Started;
        }

        public void Stop()
        {
            if (listener == null)
            {
                return;
            }

            State = HttpServerState.Stopping;
            var stoppingListener = listener;
            listener = null;
            stoppingListener.Close();
            State = HttpServerState.Stopped;
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop(HttpListener currentListener)
        {
            while (currentListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = currentListener.GetContext();
                }
                catch (Exception)
                {
                    // Stop() closed the listener.
                    return;
                }

                Task.Run(() => HandleContext(context));
            }
        }

        private void HandleContext(HttpListenerContext context)
        {
            var response = new HttpResponse();
            try
            {
                RequestReceived?.Invoke(this, new HttpRequestEventArgs(new HttpRequest(context.Request), response));
                foreach (string name in response.Headers)
                {
                    context.Response.Headers[name] = response.Headers[name];
                }

                var body = response.GetBody();
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception exception)
            {
                UnhandledException?.Invoke(this, new HttpExceptionEventArgs(exception));
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The connection is gone.
                }
            }
        }
    }
}
