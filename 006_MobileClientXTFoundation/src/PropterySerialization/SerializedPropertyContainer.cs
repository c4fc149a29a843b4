/*
 * Holds named streams of serialized data and packs them into one zip byte array and unpacks them
 * again. Each group name maps to a Stream, usually XML under a SerializedModelProperties root.
 * Save passes all pairs to CommonUtils.CreateZipFromStream. Load clears the map and refills it
 * from the entries that CommonUtils.LoadEntriesFromZip returns. GetProperty reads a single value
 * directly from a stored group's XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using NLog;

namespace MobileClientXT.Foundation.PropterySerialization
{
    /// <summary>
    /// Container for serialized data
    /// Contains map of serialized properties
    /// </summary>
    public class SerializedPropertyContainer
    {
        /// <summary>
        /// Dictionary containing serialized properties
        /// <groupName,dataStream>
        /// </summary>
        private readonly Dictionary<string, Stream> properties;

        public SerializedPropertyContainer()
        {
            properties = new Dictionary<string, Stream>();
        }

        public void Clear()
        {
            properties.Clear();
        }

        /// <summary>
        /// Internal data
        /// </summary>
        public byte[] Data
        {
            // Each get zips the current groups into a new array; each set replaces all groups with
            // the ones unpacked from the value.
            get { return Save(); }
            set { Load(value); }
        }

        public void Load(byte[] data)
        {
            // Clears first, so a null array leaves the container empty and a failed unpack keeps
            // only the entries added before the error; errors are logged, not thrown.
            properties.Clear();
            try
            {
                if (data != null)
                {
                    MemoryStream stream = new MemoryStream(data);
                    IList<Tuple<string, MemoryStream>> list = CommonUtils.LoadEntriesFromZip(stream, null);
                    foreach (Tuple<string, MemoryStream> item in list)
                    {
                        AddPropertyGroup(item.Item2, item.Item1);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Info("20150701142935");
                logger.Error(e);
            }
        }

        public byte[] Save()
        {
            IList<Tuple<string, Stream>> list = new List<Tuple<string, Stream>>();
            // The tuples hold the stored stream objects themselves, not copies.
            foreach (string key in properties.Keys)
            {
                Tuple<string, Stream> t = new Tuple<string, Stream>(key, properties[key]);
                list.Add(t);
            }

            MemoryStream s = new MemoryStream();
            CommonUtils.CreateZipFromStream(list, s);

            return s.ToArray();
        }

        /// <summary>
        /// Adds a new Dictionary to the container
        /// </summary>
        public void AddPropertyGroup(Stream s, string groupName)
        {
            // A repeated group name replaces the earlier stream instead of throwing as
            // Dictionary.Add would.
            if (properties.ContainsKey(groupName))
                properties[groupName] = s;
            else
                properties.Add(groupName, s);
        }

        /// <summary>
        /// Returns a Dictionary as MemoryStream
        /// </summary>
        public Stream GetPropertyGroup(string name)
        {
            Stream result = null;
            // Leaves result null when the name is unknown.
            properties.TryGetValue(name, out result);
            return result;
        }

        public string GetProperty(string groupName, string propertyName)
        {
            string result = null;
            Stream s = GetPropertyGroup(groupName);
            if (s != null){
                // Rewinds because the stored stream is shared and may already have been read.
                s.Seek(0, SeekOrigin.Begin);
                XmlDocument doc = new XmlDocument();
                // With no resolver, no external DTDs or entities are fetched while loading.
                doc.XmlResolver = null;
                doc.Load(s);
                // The root name matches the one ModelPropertySerializationService writes. For a
                // group holding
                // <SerializedModelProperties><Title><string>abc</string></Title></SerializedModelProperties>,
                // GetProperty(group, "Title") finds Title, takes its first child <string> and
                // returns "abc".
                XmlNode node = doc.SelectSingleNode("//SerializedModelProperties/"+ propertyName);
                if (node !=null)
                {
                    XmlNode c = node.FirstChild;
                    // An empty value returns null, the same as a missing group or property.
                    if (c != null && !string.IsNullOrEmpty(c.InnerText))
                    {
                        result = c.InnerText;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Return the number of properties
        /// </summary>
        public int Count { get { return properties.Count; } }

        /// <summary>
        /// Returns the property Dictionary 
        /// </summary>
        public Dictionary<string, Stream> Properties { get { return properties; } }

        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
