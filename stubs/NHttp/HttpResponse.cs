// Small working replacement for NHttp, written for this project: the response a handler fills. Headers and body
// are collected and sent when the handler returns; the handler may close OutputStream (e.g. by disposing a writer).
using System.Collections.Specialized;
using System.IO;

namespace NHttp
{
    public class HttpResponse
    {
        private readonly MemoryStream outputStream = new MemoryStream();

        public HttpResponse()
        {
            Headers = new NameValueCollection();
        }

        public NameValueCollection Headers { get; private set; }

        public Stream OutputStream
        {
            get { return outputStream; }
        }

        internal byte[] GetBody()
        {
            return outputStream.ToArray();
        }
    }
}
