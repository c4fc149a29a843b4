// Small working replacement of the sync server, written for this project. It answers, on loopback only, what the
// client's RemoteServices send for a sync:
// - POST soapws/unifiedexportservice/: the export list (one file per export in the data folder, named
//   <identifier>_<version>.xml) and download tokens for those files;
// - GET rest/partitionedexport/{next|replay|dispose}/{token}: the file of a token in chunks with Content-MD5,
//   then the EOF marker; an unknown token gets NOT_INITIALIZED;
// - POST soapws/unifiedImportService/: the import list (lines "<identifier> <version>" of imports.txt in the data
//   folder) and imports, each stored under <data>/received/ and answered with one importResult per record; an import
//   that imports.txt does not list is not stored, and each of its records gets the status error with a message.
// Every SOAP call must carry the WS-Security UsernameToken of --user/--password, else it gets the login fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace SyncServer
{
    public class Server
    {
        private const int ChunkSize = 256;
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private static readonly XNamespace Export = "http://www.galsania.de/schemas/unified-export";
        private static readonly XNamespace Import = "http://www.galsania.de/schemas/unified-import";
        private static readonly XNamespace Schemas = "http://www.galsania.de/schemas";

        private readonly string data;
        private readonly string user;
        private readonly string password;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, ExportStream> streams = new Dictionary<string, ExportStream>();

        public Server(int port, string data, string user, string password)
        {
            this.data = Path.GetFullPath(data);
            this.user = user.Replace('\\', '/');
            this.password = password;
            Address = "http://localhost:" + port + "/";
            listener.Prefixes.Add(Address);
        }

        public string Address { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "SyncServer" }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    Send(context.Response, 500, Fault("Server", e.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
            Console.WriteLine("{0} {1}", context.Request.HttpMethod, path);
            if (path.StartsWith("/rest/partitionedexport/"))
            {
                string[] parts = path.Split('/');
                Send(context.Response, 200, Partition(parts[3], parts[4]), true);
                return;
            }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            XElement envelope;
            try
            {
                envelope = XElement.Parse(body);
            }
            catch (XmlException)
            {
                Send(context.Response, 400, Fault("Client", "unreadable request"));
                return;
            }
            XElement token = envelope.Descendants(Wsse + "UsernameToken").FirstOrDefault();
            if (token == null || !string.Equals(user, ((string)token.Element(Wsse + "Username") ?? "").Replace('\\', '/'), StringComparison.OrdinalIgnoreCase)
                || password != (string)token.Element(Wsse + "Password"))
            {
                Send(context.Response, 500, Fault("Client", "Security: the username or password is not valid"));
                return;
            }
            XElement request = envelope.Element(Soap + "Body").Elements().First();
            switch (request.Name.LocalName)
            {
                case "unifiedExportListRequest":
                    Send(context.Response, 200, Envelope(new XElement(Export + "unifiedExportListResponse", new XElement(Export + "availableExports", new XAttribute("context", "MOBIL"),
                        Exports().Select(e => new XElement(Export + "unifiedExport", new XElement(Export + "description", e.Item1), new XElement(Export + "exportIdentifier", e.Item1),
                            new XElement(Export + "exportVersion", e.Item2)))))));
                    break;
                case "unifiedExportDownloadTokenRequest":
                    string tokenId = DownloadToken(request);
                    Send(context.Response, tokenId == null ? 500 : 200, tokenId == null ? Fault("Server", "ResourceIsMissingException: no export " + (string)request.Element(Export + "exportIdentifier"))
                        : Envelope(new XElement(Export + "unifiedExportDownloadTokenResponse", new XElement(Export + "tokenId", tokenId))));
                    break;
                case "listUnifiedImportsRequest":
                    Send(context.Response, 200, Envelope(new XElement(Import + "listUnifiedImportsResponse", new XElement(Import + "availableImports", new XAttribute("context", "MOBIL"),
                        Imports().Select(line => new XElement(Import + "unifiedImportInfo", new XElement(Import + "description", line[0]), new XElement(Import + "importIdentifier", line[0]),
                                new XElement(Import + "importVersion", line[1])))))));
                    break;
                case "unifiedImportRequest":
                    Send(context.Response, 200, Envelope(new XElement(Import + "unifiedImportResponse", new XElement(Schemas + "ImportResponse", Store(request)))));
                    break;
                default:
                    Send(context.Response, 500, Fault("Client", "unknown request " + request.Name.LocalName));
                    break;
            }
        }

        /// <summary>The exports of the data folder: identifier and version from the file name.</summary>
        private IEnumerable<Tuple<string, string>> Exports()
        {
            return Directory.GetFiles(data, "*_*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(name => name)
                .Select(name => Tuple.Create(name.Substring(0, name.LastIndexOf('_')), name.Substring(name.LastIndexOf('_') + 1)));
        }

        /// <summary>The imports of imports.txt: identifier and version of each line.</summary>
        private IEnumerable<string[]> Imports()
        {
            string list = Path.Combine(data, "imports.txt");
            return (File.Exists(list) ? File.ReadAllLines(list) : new string[0]).Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(line => line.Length >= 2);
        }

        /// <summary>Opens a stream over the file of a listed export and gives its token; null for an unknown export.</summary>
        private string DownloadToken(XElement request)
        {
            string identifier = (string)request.Element(Export + "exportIdentifier");
            string version = (string)request.Element(Export + "exportVersion");
            Console.WriteLine("  export {0} {1} ({2})", identifier, version,
                string.Join(", ", request.Descendants(Export + "param").Select(p => (string)p.Attribute("name") + "=" + p.Value)));
            var export = Exports().FirstOrDefault(e => string.Equals(e.Item1, identifier, StringComparison.OrdinalIgnoreCase) && e.Item2 == version);
            if (export == null)
                return null;
            string tokenId = Guid.NewGuid().ToString("N");
            lock (streams)
                streams[tokenId] = new ExportStream { Content = File.ReadAllBytes(Path.Combine(data, export.Item1 + "_" + export.Item2 + ".xml")) };
            return tokenId;
        }

        /// <summary>The next chunk of a token's file, the last one again (replay), or the end of the stream.</summary>
        private byte[] Partition(string operation, string tokenId)
        {
            lock (streams)
            {
                ExportStream stream;
                if (!streams.TryGetValue(tokenId, out stream))
                    return Encoding.UTF8.GetBytes("<StreamPartitioner.NOT_INITIALIZED />");
                if (operation == "dispose")
                {
                    streams.Remove(tokenId);
                    return new byte[0];
                }
                if (operation == "next")
                {
                    stream.Last = stream.Position < stream.Content.Length
                        ? stream.Content.Skip(stream.Position).Take(ChunkSize).ToArray()
                        : Encoding.UTF8.GetBytes("<StreamPartitioner.EOF />");
                    stream.Position += ChunkSize;
                }
                return stream.Last;
            }
        }

        /// <summary>
        /// Stores the request under received/ and answers one importResult per record: each child of an entityContainer
        /// but meta (the children of a data list), with the record's id, else its instanceID, else the meta's entityID.
        /// A record of an import that imports.txt does not list is not taken: it gets the status error and a message.
        /// </summary>
        private IEnumerable<XElement> Store(XElement request)
        {
            string identifier = (string)request.Element(Import + "importIdentifier");
            string version = (string)request.Element(Import + "importVersion");
            bool offered = Imports().Any(line => line[0] == identifier && line[1] == version);
            string folder = Directory.CreateDirectory(Path.Combine(data, "received")).FullName;
            lock (streams)
                if (offered)
                    request.Save(Path.Combine(folder, string.Format("{0}_{1}_{2:000}.xml", identifier, version, Directory.GetFiles(folder).Length + 1)));
            var containers = request.Descendants(Schemas + "entityContainer").Where(c => c.Element(Schemas + "meta") != null).ToList();
            if (containers.Count == 0)
                return new[] { Result("error", null, "unreadable import " + identifier) };
            return containers.SelectMany(container => container.Elements().Where(e => e.Name.LocalName != "meta")
                .SelectMany(e => e.Name.LocalName == "data" ? e.Elements() : new[] { e })
                .Select(record => Result(offered ? "success" : "error", (string)record.Elements().FirstOrDefault(e => e.Name.LocalName == "id")
                    ?? (string)record.Descendants().FirstOrDefault(e => e.Name.LocalName == "instanceID")
                    ?? (string)container.Element(Schemas + "meta").Element(Schemas + "entityID"), offered ? null : "import " + identifier + " " + version + " not offered")));
        }

        private static XElement Result(string status, string id, string message)
        {
            return new XElement(Schemas + "importResult", new XElement(Schemas + "status", status), new XElement(Schemas + "id", id), new XElement(Schemas + "message", message));
        }

        private static string Envelope(XElement body)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting);
        }

        private static string Fault(string code, string text)
        {
            return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:" + code), new XElement("faultstring", text)));
        }

        private static void Send(HttpListenerResponse response, int status, string body)
        {
            Send(response, status, Encoding.UTF8.GetBytes(body), false);
        }

        private static void Send(HttpListenerResponse response, int status, byte[] bytes, bool withMd5)
        {
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            if (withMd5)
            {
                using (var md5 = MD5.Create())
                    response.AddHeader("Content-MD5", Convert.ToBase64String(md5.ComputeHash(bytes)));
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private class ExportStream
        {
            public byte[] Content;
            public int Position;
            public byte[] Last;
        }
    }
}
