using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using MobileClientXT.Domain.External;
using MobileClientXT.Domain.External.Generated;

namespace MobileClientXT.RemoteServices.UnifiedImportService
{
    /// <summary>
    /// Nutzdaten eines unifiedImportRequest: der entityContainer mit meta und dem Datensatz, so wie
    /// ihn auch der Datei-Export schreibt.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.galsania.de/schemas/unified-import")]
    public class UnifiedImportPayload
    {
        [XmlAnyElement]
        public XmlElement Any { get; set; }

        /// <summary>
        /// Legt meta und den Datensatz in den entityContainer, dessen Datenelement den Typ des
        /// Datensatzes hat; hält der Container eine Liste dieses Typs (Probenahmen, Textbausteine),
        /// eine Liste mit diesem einen Datensatz, wie sie auch der Datei-Export schreibt.
        /// </summary>
        public void SetPayload(Tuple<metaType, object> payload)
        {
            Type dataType = payload.Item2.GetType();
            Type listType = typeof(List<>).MakeGenericType(dataType);
            PropertyInfo dataProperty = typeof(EntityContainerBase).Assembly.GetTypes()
                .Where(type => type.IsSubclassOf(typeof(EntityContainerBase)))
                .SelectMany(type => type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                .FirstOrDefault(property => property.PropertyType == dataType || property.PropertyType == listType);
            if (dataProperty == null)
            {
                throw new ArgumentException("Kein entityContainer für " + dataType.FullName, "payload");
            }

            var container = (EntityContainerBase)Activator.CreateInstance(dataProperty.DeclaringType);
            container.meta = payload.Item1;
            object data = payload.Item2;
            if (dataProperty.PropertyType == listType)
            {
                data = Activator.CreateInstance(listType);
                ((IList)data).Add(payload.Item2);
            }
            dataProperty.SetValue(container, data, null);

            var document = new XmlDocument();
            using (XmlWriter writer = document.CreateNavigator().AppendChild())
            {
                new XmlSerializer(dataProperty.DeclaringType).Serialize(writer, container);
            }
            Any = document.DocumentElement;
        }
    }
}
