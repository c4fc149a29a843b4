/*
 * Replaces how a client operation reads its reply. When the behavior is applied,
 * ApplyClientBehavior wraps the operation's existing formatter in a CustomProxyFormatter, using
 * the return type of the operation's synchronous method. Requests still pass through the wrapped
 * formatter unchanged. Replies skip it and are read straight from the message body by an
 * XmlSerializer built for that return type.
 */
using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace MobileClientXT.RemoteServices.Behaviors
{
    public class CustomResponseDeserializerBehavior : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription description, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        { }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            var current = proxy.Formatter;
            // The return type of the synchronous contract method decides which type the reply body
            // is deserialized into.
            proxy.Formatter = new CustomProxyFormatter(current, description.SyncMethod.ReturnType);
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        { }

        public void Validate(OperationDescription operationDescription)
        {
        }
    }

    internal class CustomProxyFormatter : IClientMessageFormatter
    {
        private IClientMessageFormatter original;
        private Type responseType;

        public CustomProxyFormatter(IClientMessageFormatter actual, Type responseType)
        {
            original = actual;
            this.responseType = responseType;
        }

        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            return original.SerializeRequest(messageVersion, parameters);
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            var serializer = new XmlSerializer(responseType);
            // The parameters array is not touched, so out or ref values of the operation are not
            // filled. Reading the body consumes the message.
            return serializer.Deserialize(message.GetReaderAtBodyContents());
        }
    }
}
