// Small working replacement for NHttp, written for this project: the request a handler reads.
using System.Collections.Specialized;
using System.IO;
using System.Net;

namespace NHttp
{
    public class HttpRequest
    {
        internal HttpRequest(HttpListenerRequest request)
        {
            Path = request.Url.AbsolutePath;
            Headers = request.Headers;
            QueryString = request.QueryString;
            InputStream = request.InputStream;
        }

        public string Path { get; private set; }

        public NameValueCollection Headers { get; private set; }

        public NameValueCollection QueryString { get; private set; }

        public Stream InputStream { get; private set; }
    }
}
