// Small working replacement for NHttp, written for this project: the arguments of HttpServer.RequestReceived
// and HttpServer.UnhandledException.
using System;

namespace NHttp
{
    public class HttpRequestEventArgs : EventArgs
    {
        public HttpRequestEventArgs(HttpRequest request, HttpResponse response)
        {
            Request = request;
            Response = response;
        }

        public HttpRequest Request { get; private set; }

        public HttpResponse Response { get; private set; }
    }

    public class HttpExceptionEventArgs : EventArgs
    {
        public HttpExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
