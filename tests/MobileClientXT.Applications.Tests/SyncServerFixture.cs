using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Domain.Sync;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// The sync server of stubs/SyncServer, started in this process on a free loopback port over a copy of the test
    /// data folder WsData (one file per export, named identifier_version.xml; imports.txt lists the accepted
    /// imports). The client is pointed at it as the configuration dialog stores it: SyncSettings.ServerAddress with
    /// the port, RemoteDomain and RemoteUsername; Token is what the password dialog makes of them.
    /// </summary>
    public sealed class SyncServerFixture : IDisposable
    {
        public const string Domain = "AMT", User = "meier", Password = "geheim";

        private readonly SyncServer.Server server;

        /// <param name="moreDataFolders">test data folders beside the test assembly whose files the server holds besides WsData</param>
        public SyncServerFixture(params string[] moreDataFolders)
        {
            DataFolder = ServicesFixture.NewFolder("mcxt-syncserver-");
            foreach (var folder in new[] { "WsData" }.Concat(moreDataFolders))
            {
                foreach (var file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(SyncServerFixture).Assembly.Location), folder)))
                    File.Copy(file, Path.Combine(DataFolder, Path.GetFileName(file)), true);
            }
            server = new SyncServer.Server(FreePort(), DataFolder, Domain + "/" + User, Password);
            server.Start();
        }

        public string DataFolder { get; private set; }

        public string Address => server.Address;

        public UsernameToken Token => new UsernameToken { UserName = Domain + "/" + User, Password = Password };

        /// <summary>User settings as the configuration dialog stores them for this server.</summary>
        public UserSettings NewUserSettings()
        {
            return new UserSettings { SyncSettings = new SyncSettings { ServerAddress = Address, RemoteDomain = Domain, RemoteUsername = User } };
        }

        /// <summary>Lets the server hold an export without entries for each definition it does not hold yet.</summary>
        public void ServeEmpty(IEnumerable<ServerInterfaceDefinition> definitions)
        {
            foreach (var definition in definitions)
            {
                string file = Path.Combine(DataFolder, definition.InterfaceIdentifier + "_" + definition.Version + ".xml");
                if (!File.Exists(file))
                    File.WriteAllText(file, "<export />");
            }
        }

        /// <summary>The import requests the server stored for one import identifier, oldest first.</summary>
        public List<XElement> Received(string importIdentifier)
        {
            string folder = Path.Combine(DataFolder, "received");
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, importIdentifier + "_*.xml").OrderBy(f => f).Select(XElement.Load).ToList()
                : new List<XElement>();
        }

        public static int FreePort()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }

        public void Dispose()
        {
            server.Stop();
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
