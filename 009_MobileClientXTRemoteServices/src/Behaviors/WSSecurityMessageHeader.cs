using System.ServiceModel.Channels;
using System.Xml;

namespace MobileClientXT.RemoteServices.Behaviors
{
    /// <summary>
    /// WS-Security header with a UsernameToken whose password is sent as plain text
    /// (PasswordText). The elements carry no prefix, so MessageLoggingInterceptor finds the
    /// password element and removes it from the log.
    /// </summary>
    public class WSSecurityMessageHeader : MessageHeader
    {
        public const string WSSE_NAMESPACE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string PASSWORD_TEXT_TYPE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

        private readonly string username;
        private readonly string password;

        public WSSecurityMessageHeader(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        public override string Name
        {
            get { return "Security"; }
        }

        public override string Namespace
        {
            get { return WSSE_NAMESPACE; }
        }

        protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement(string.Empty, Name, Namespace);
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement("UsernameToken", WSSE_NAMESPACE);
            // Der Benutzername wird unverändert übertragen, auch in der Form DOMAIN\user.
            writer.WriteElementString("Username", WSSE_NAMESPACE, username ?? string.Empty);
            writer.WriteStartElement("Password", WSSE_NAMESPACE);
            writer.WriteAttributeString("Type", PASSWORD_TEXT_TYPE);
            writer.WriteString(password ?? string.Empty);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
