using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using NLog;
using System.Xml;

 namespace MobileClientXT.Foundation.PropterySerialization
{
    /// <summary>
    ///  The <see cref="ModelPropertySerializationService"/> provides simple functions to serialize the properties of an object instance
    ///  marked with the <see cref="SerializeModelProperty"/> attribute. The values are serialized using XML.
    ///  The underlying object has to provide a default constructor.
    /// </summary>
    public class ModelPropertySerializationService
    {
        public const string DOC_ROOT_ELEMENT_NAME = "SerializedModelProperties";
        
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Serializes the given model to a new <c>byte[]</c>
        /// </summary>
        /// <param name="sourceModel">The model instance to serialize</param>
        /// <returns>The new <c>byte[]</c> with the serialized model values</returns>
        public static byte[] SerializeToByteArray(object sourceModel)
        {

            // Serialize throws on a null model rather than returning null.
            Stream s = Serialize(sourceModel);
            if (s==null)
            {
                return null;
            }
            // ToArray copies the whole buffer, whatever the stream position.
            return (s as MemoryStream).ToArray();
        }

        /// <summary>
        /// Serializes the given model to a new <c>MemoryStream</c>
        /// </summary>
        /// <param name="sourceModel">The model instance to serialize</param>
        /// <returns>The new <c>MemoryStream</c> with the serialized model values</returns>
       
        public static Stream Serialize(object sourceModel)
        {
            MemoryStream ms = new MemoryStream();
            XmlDocument doc = new XmlDocument();
            XmlNode rootElem = doc.CreateElement(DOC_ROOT_ELEMENT_NAME);
            doc.AppendChild(rootElem);

            // A null sourceModel throws NullReferenceException here.
            Type sourceModelType = sourceModel.GetType();
            int propsToSerialize = 0;
            // Only public instance properties are considered. Marked properties without both
            // getter and setter are skipped silently.
            foreach (PropertyInfo p in sourceModelType.GetProperties())
            {
                object[] attributes = p.GetCustomAttributes(typeof(SerializeModelProperty), false);
                if (attributes != null && attributes.Length > 0 && p.CanRead && p.CanWrite) //serialize only properties with both read/write access
                {
                    // property marked with the SerializeModelProperty attribute are always serialized
                    // to be able to replace it with the deserialized value
                    SerializeModelProperty attrData = (SerializeModelProperty)attributes[0];

                    MemoryStream tmpStream = new MemoryStream();
                    XmlSerializer serializer = new XmlSerializer(p.PropertyType);
                    serializer.Serialize(tmpStream, p.GetValue(sourceModel, null));
                    tmpStream.Seek(0, SeekOrigin.Begin);
                    XmlDocument tmpDoc = new XmlDocument();
                    tmpDoc.Load(tmpStream);
                    // Deserialize maps elements back by property name, so a custom Name only
                    // round-trips if it equals a property name.
                    string elementName = string.IsNullOrEmpty(attrData.Name) ? p.Name : attrData.Name;
                    XmlNode tmpNode = doc.CreateElement(elementName);
                    // The marker is written only for false. A missing attribute means an export
                    // property. Deserialize does not read it.
                    if (!attrData.IsExportProperty)
                    {
                        var attr = doc.CreateAttribute("IsExportProperty");
                        attr.Value = "false";
                        tmpNode.Attributes.Append(attr);
                    }

                    rootElem.AppendChild(tmpNode);
                    // The node belongs to tmpDoc and must be imported before it can join doc.
                    // Result for an int property Foo = 5: <Foo><int>5</int></Foo> under the root,
                    // namespace declarations aside.
                    tmpNode.AppendChild(doc.ImportNode(tmpDoc.DocumentElement, true));
                    tmpStream.Close();
                    propsToSerialize++;
                }
            }

            // The declaration must precede the root element, hence InsertBefore.
            doc.InsertBefore(doc.CreateXmlDeclaration("1.0", "utf-8", null), rootElem);

            doc.Save(ms);
            logger.Debug("Serialized result {0}", doc.OuterXml);
                        
            // After Save the position is at the end, so readers must seek to 0 first, as
            // GetProperty and Deserialize do.
            return ms; 
        }

        /// <summary>
        /// Deserializes the serialized data to model
        /// </summary>
        /// <param name="source">The stream to read the serialized data</param>
        /// <param name="targetModel">The target object</param>
        public static int Deserialize(Stream source, object targetModel, Action<string,string> errorDelegate = null)
        {
            int deserializedPropertiesCount = 0;
            // Returns the number of properties set. A null source or target returns 0.
            Type targetModelType = targetModel != null ? targetModel.GetType() : null;

            if (source != null && targetModel!=null)
            {
                // Requires a seekable stream.
                source.Seek(0, SeekOrigin.Begin);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(source);

                // The root is matched by tag name anywhere in the document, and only the first
                // match is used.
                XmlNodeList nl = doc.GetElementsByTagName(DOC_ROOT_ELEMENT_NAME);
                if (nl.Count>0)
                {
                    XmlNode rootNode = nl.Item(0);
                    foreach (XmlNode propElem in rootNode.ChildNodes)
                    {
                        try
                        {
                            // Matching is case-sensitive. Unknown elements and empty elements are
                            // skipped without error and not counted.
                            PropertyInfo pi = targetModelType.GetProperty(propElem.Name);

                            if (pi != null && propElem.FirstChild != null && pi.CanRead && pi.CanWrite)
                            {
                                XmlSerializer ser = new XmlSerializer(pi.PropertyType);
                                MemoryStream tmpStream = new MemoryStream();
                                XmlDocument tmpDoc = new XmlDocument();
                                // Rebuilds the value element as its own document so XmlSerializer
                                // sees it as the root.
                                tmpDoc.AppendChild(tmpDoc.ImportNode(propElem.FirstChild, true));
                                tmpDoc.Save(tmpStream);
                                tmpStream.Seek(0, SeekOrigin.Begin);

                                logger.Debug("Deserializing property {0}:{1}", pi.Name, tmpDoc.OuterXml);

                                pi.SetValue(targetModel, ser.Deserialize(tmpStream), null);
                                tmpStream.Close();
                                deserializedPropertiesCount++;
                            }
                        }
                        catch (Exception e)
                        { // wenn fehler passieren beim lesen einzelner properties soll das deserialisieren nicht gleich abbrechen, daher hier nur logging
                            logger.Info("20150701142925");
                            logger.Error(e);

                            if (errorDelegate != null)
                            {
                                // Receives the element name and its raw text.
                                errorDelegate(propElem.Name, propElem.InnerText);
                            }
                        }
                    }
                }
            }
            else
            {
                logger.Debug("Source stream is null, can not deserialize model properties.");
            }
            

            return deserializedPropertiesCount;
        }
    }
}
