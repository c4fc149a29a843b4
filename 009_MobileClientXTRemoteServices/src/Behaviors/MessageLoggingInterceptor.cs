/*
 * Logs the SOAP messages a client sends and receives, with the plain-text password element cut
 * out. Both inspector hooks buffer the message, render one copy to a string and hand a fresh copy
 * back to the channel, because a message can be read only once. Each rendered message is appended
 * to a shared buffer, and it is also logged at once when instant logging is on.
 * WriteBufferedMessagesToLog writes the whole buffer at a chosen level and then empties it.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;
using LogLevel = NLog.LogLevel;
using LogManager = NLog.LogManager;

namespace MobileClientXT.RemoteServices.Behaviors
{
    public class MessageLoggingInterceptor : IClientMessageInspector
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private const string PASSWORT_TOKEN_START = "<Password type=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText\">";
        private const string PASSWORD_TOKEN_END = "</Password>";
        private readonly bool instantLogging;
        /// <summary>
        /// Collects every traced message until WriteBufferedMessagesToLog writes and clears it.
        /// </summary>
        private readonly StringBuilder sb;

        public MessageLoggingInterceptor(bool instantLogging)
        {
            this.instantLogging = instantLogging;
            sb = new StringBuilder();
        }

        private Message TraceMessage(MessageBuffer buffer)
        {
            var msg = buffer.CreateMessage();
            var messageContent = RemovePasswordToken(msg.ToString());
            sb.Append(messageContent);
            sb.AppendLine();
            if (instantLogging)
                logger.Info("\n{0}\n", messageContent);
            return buffer.CreateMessage();
        }

        private string RemovePasswordToken(string soapMessage)
        {
            if (!String.IsNullOrEmpty(soapMessage))
            {
                int start = soapMessage.IndexOf(PASSWORT_TOKEN_START, StringComparison.CurrentCultureIgnoreCase);
                int end = soapMessage.IndexOf(PASSWORD_TOKEN_END, StringComparison.CurrentCultureIgnoreCase);

                // start > 0 rules out a missing opening tag (-1) as well as one at position 0. The
                // closing tag must come after the opening tag, otherwise the text is kept as is.
                // Only the first password element is cut.
                if ((start > 0) && (end > start))
                {
                    // Drops the opening tag, the password and the closing tag. For example, with
                    // start 10 and end 40 the kept text is characters 0 to 9 plus everything from
                    // index 51, since the closing tag is 11 characters long.
                    soapMessage = soapMessage.Substring(0, start) + soapMessage.Substring(end + PASSWORD_TOKEN_END.Length);
                }
            }

            return soapMessage;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Int32.MaxValue lets the buffer hold a reply of any size. The reply the channel
            // continues with is a new copy made from that buffer.
            reply = TraceMessage(reply.CreateBufferedCopy(Int32.MaxValue));
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            request = TraceMessage(request.CreateBufferedCopy(Int32.MaxValue));
            return null;
        }

        public void WriteBufferedMessagesToLog(LogLevel logLevel)
        {
            logger.Log(logLevel, sb.ToString());
            sb.Clear();
        }
    }
}
