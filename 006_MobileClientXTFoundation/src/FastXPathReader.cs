using System;
using System.Collections.Generic;
using System.Xml;

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Reads an XML file forward only and keeps the element path of the current node, so callers
    /// can look at the head of a large file (e.g. "//entityContainer/meta/timestamp") without
    /// loading it.
    /// </summary>
    public class FastXPathReader : IDisposable
    {
        private readonly XmlReader reader;
        private readonly List<string> path = new List<string>();
        // The current element ends with this node (empty element or end tag): leave it on the next Read.
        private bool leavePending;
        // ReadElementContentAs... already moved the reader onto the next node.
        private bool positioned;

        public FastXPathReader(string file)
        {
            reader = XmlReader.Create(file);
        }

        public XmlNodeType NodeType
        {
            get { return reader.NodeType; }
        }

        /// <summary>
        /// "//" followed by the local names of the open elements from the root down, joined by "/";
        /// an end tag still has the path of its element.
        /// </summary>
        public string XPath
        {
            get { return "//" + string.Join("/", path); }
        }

        public bool Read()
        {
            if (leavePending)
            {
                path.RemoveAt(path.Count - 1);
                leavePending = false;
            }
            if (positioned)
            {
                positioned = false;
                if (reader.EOF)
                    return false;
            }
            else if (!reader.Read())
            {
                return false;
            }

            if (reader.NodeType == XmlNodeType.Element)
            {
                path.Add(reader.LocalName);
                leavePending = reader.IsEmptyElement;
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                leavePending = true;
            }
            return true;
        }

        public string ReadElementContentAsString()
        {
            var value = reader.ReadElementContentAsString();
            LeaveElement();
            return value;
        }

        public DateTime ReadElementContentAsDateTime()
        {
            var value = reader.ReadElementContentAsDateTime();
            LeaveElement();
            return value;
        }

        public void Dispose()
        {
            reader.Close();
        }

        private void LeaveElement()
        {
            path.RemoveAt(path.Count - 1);
            leavePending = false;
            positioned = true;
        }
    }
}
