/*
 * Holds the connection settings for synchronisation, either against a server address or through
 * import and export directories, and is serialized to XML. The proxy password is kept in memory as
 * PlainTextProxyPassword, which XmlSerializer skips. The serialized ProxyAuthPassword property
 * encrypts that text with CommonUtils.EncryptBufferWithAES when read and decrypts into it when
 * written. The read-only Is... properties derive the sync mode from the address and directory
 * strings.
 */
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MobileClientXT.Domain.Settings
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SyncSettings 
    {
        /// <summary>
        /// Members not set here, such as ServerAddress and both directories, start as null, so
        /// IsServerModeConfigured and IsFileModeConfigured are false until they are configured.
        /// </summary>
        public SyncSettings()
        {
            ArchiveFileAfterImport = true;
            SendTimeout = 1;
            RemoteAuthenticationSystem = RemoteAuthenticationSystem.rasGalsaniaIp;
            ProxyUsageProfile = ProxyUsageProfile.puNoProxy;
            ProxyPort = 8000;
            RetryCount = 3;
            WaitTimeBeforeRetry = 10;
        }

        public string RemoteUsername { get; set; }

        public string RemoteDomain { get; set; }

        /// <summary>
        /// Server-URL. Soll konstant bleiben und nicht individuell veränderbar sein
        /// </summary>
        public string ServerAddress { get; set; }

        public int SendTimeout { get; set; }

        public ProxyUsageProfile ProxyUsageProfile { get; set; }

        public string ProxyServerAddress { get; set; }

        public int ProxyPort { get; set; }

        public string ProxyAuthUsername { get; set; }

        [XmlElement(DataType = "base64Binary")]
        public byte[] ProxyAuthPassword
        {
            get
            {
                // Every read encrypts again, and a null or empty password is serialized as an
                // empty byte array.
                if (!String.IsNullOrEmpty(PlainTextProxyPassword))
                {
                    return CommonUtils.EncryptBufferWithAES(System.Text.Encoding.UTF8.GetBytes(PlainTextProxyPassword), null, null);
                }
                return new Byte[0];
            }
            set
            {
                // Any exception from decryption or UTF-8 decoding leaves PlainTextProxyPassword
                // null instead of stopping the XML deserialization.
                try
                {
                    var decryptedBuffer = CommonUtils.DecryptBufferWithAES(value, null, null);
                    PlainTextProxyPassword = System.Text.Encoding.UTF8.GetString(decryptedBuffer);
                }
                catch (Exception)
                {
                    //Exception unterdrücken!
                    //Passwort wird auf NULL gesetzt
                    PlainTextProxyPassword = null;
                }
            }
        }
        [XmlIgnore]
        public String PlainTextProxyPassword { get; set; }

        public RemoteAuthenticationSystem RemoteAuthenticationSystem { get; set; }

        public CertificateDescriptor CertificateDescriptor { get; set; }

        /// <summary>
        /// Files can be Updated (within ReadOnly Directory)
        /// if File is imported (MoveOn Mode) it will be archived in the same directory
        /// </summary>
        public Boolean ArchiveFileAfterImport { get; set; }

        /// <summary>
        /// FS-Sync: Import files will be looked up/imported from this directory
        /// </summary>
        public string ImportDirectory { get; set; }

        /// <summary>
        /// FS-Sync: Export will be generated to this directory(Move Mode + Copy Mode)
        /// </summary>
        public string ExportDirectory { get; set; }

        public Boolean IsSSLServerAddress
        {
            get
            {
                return ServerAddress != null && 
                    ServerAddress.StartsWith("https", StringComparison.CurrentCultureIgnoreCase);
            }
        }

        public Boolean IsServerModeConfigured
        {
            get
            {
                return !String.IsNullOrEmpty(ServerAddress);
            }
        }

        public Boolean IsFileModeConfigured
        {
            get
            {
                // File mode needs both directories, so with only ImportDirectory set this is
                // false.
                return !String.IsNullOrEmpty(ImportDirectory) && 
                    !String.IsNullOrEmpty(ExportDirectory);
            }
        }

        public int RetryCount { get; set; }

        public int WaitTimeBeforeRetry { get; set; }
    }
}
