/*
 * Turns objects of the type argument into XML text, streams or files and back, through one
 * XmlSerializer kept per type argument. The writing paths share one pattern: build an XmlWriter
 * over a MemoryStream with the requested encoding, let an optional callback write first,
 * serialize, then rewind the buffer and either copy it out or decode it to a string. SaveToFile
 * writes that string to disk, and LoadFromFile reads the file's text and passes it to the string
 * Deserialize. The bool-returning overloads wrap the throwing ones and return false plus the
 * caught exception instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MobileClientXT.Foundation
{
    public class AdvancedSerializationService<TSerializableClass>
    {
        /// <summary>
        /// This field is static in a generic class, so each closed type such as
        /// AdvancedSerializationService&lt;Foo&gt; holds its own serializer; it starts null and the
        /// Serializer property fills it.
        /// </summary>
        private static XmlSerializer serializer;

        /// <summary>
        /// Builds the serializer on first access and returns the same instance afterwards, so every
        /// method here shares it.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                    serializer = new XmlSerializer(typeof(TSerializableClass));
                return serializer;
            }
        }

        /// <summary>
        /// Receives the writer before the object is serialized, so anything it writes comes ahead
        /// of the object's XML.
        /// </summary>
        public delegate void BeforeSerializationDelegate(System.Xml.XmlWriter xmlWriter);
        /// <summary>
        /// The XML is built in a memory buffer and then copied into targetStream at that stream's
        /// current position; targetStream itself is neither rewound nor closed here.
        /// </summary>
        public static void SerializeToStream(System.Text.Encoding encoding, TSerializableClass obj, Stream targetStream, BeforeSerializationDelegate beforeSerializationDelegate = null)
        {
            StreamReader reader = null;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = encoding;
                XmlWriter writer = XmlWriter.Create(ms, settings);

                if (beforeSerializationDelegate != null)
                    beforeSerializationDelegate(writer);

                Serializer.Serialize(writer, obj);

                // Rewinds the buffer so CopyTo starts at the first byte rather than at the current
                // end.
                ms.Seek(0, SeekOrigin.Begin);

                ms.CopyTo(targetStream);
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                if (ms != null)
                    ms.Dispose();
            }
        }
        /// <summary>
        /// Uses the same buffering as SerializeToStream, but decodes the bytes back into a string
        /// with the same encoding.
        /// </summary>
        public static string Serialize(System.Text.Encoding encoding, TSerializableClass obj, BeforeSerializationDelegate beforeSerializationDelegate = null)
        {
            StreamReader reader = null;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream();

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = encoding;
                XmlWriter writer = XmlWriter.Create(ms, settings);

                if (beforeSerializationDelegate != null)
                    beforeSerializationDelegate(writer);
                
                Serializer.Serialize(writer, obj);
                
                ms.Seek(0, SeekOrigin.Begin);
                // StreamReader decodes with the chosen encoding and still honours a byte order
                // mark, so the text decodes back correctly.
                reader = new StreamReader(ms, encoding);
                return reader.ReadToEnd();
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
                if (ms != null)
                    ms.Dispose();
            }
        }

        /// <summary>
        /// Uses UTF-8 and no callback.
        /// </summary>
        public static string Serialize(TSerializableClass obj)
        {
            return Serialize(Encoding.UTF8, obj);
        }

        /// <summary>
        /// On failure obj stays default (null for reference types) and exception holds the caught
        /// error; on success exception is null.
        /// </summary>
        public static bool Deserialize(string xml, out TSerializableClass obj, out Exception exception)
        {
            exception = null;
            obj = default(TSerializableClass);
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        /// <summary>
        /// Discards the exception, so callers see only true or false.
        /// </summary>
        public static bool Deserialize(string xml, out TSerializableClass obj)
        {
            Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Parses from text, so the characters are already decoded and an encoding named in the XML
        /// declaration does not change how they are read. Errors such as malformed XML propagate to
        /// the caller.
        /// </summary>
        public static TSerializableClass Deserialize(string xml)
        {
            StringReader reader = null;
            try
            {
                reader = new StringReader(xml);
                return (TSerializableClass)Serializer.Deserialize(System.Xml.XmlReader.Create(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }
        }

        /// <summary>
        /// Reads raw bytes and lets XmlReader choose the encoding from a byte order mark or the XML
        /// declaration.
        /// </summary>
        public static TSerializableClass Deserialize(byte[] xmlBuffer)
        {
            MemoryStream reader = null;
            try
            {
                reader = new MemoryStream(xmlBuffer);
                return (TSerializableClass)Serializer.Deserialize(System.Xml.XmlReader.Create(reader));
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

        }

        /// <summary>
        /// Unlike the other overloads this is an instance method; it calls the static SaveToFile
        /// and reports failure through its return value and exception.
        /// </summary>
        public virtual bool SaveToFile(string fileName, Encoding encoding, TSerializableClass obj, out Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName, encoding, obj);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static void SaveToFile(string fileName, TSerializableClass obj, BeforeSerializationDelegate beforeSerializationDelegate = null)
        {
            SaveToFile(fileName, Encoding.UTF8, obj, beforeSerializationDelegate);
        }
        
        /// <summary>
        /// Serializes to a string first, then writes it with a StreamWriter in the same encoding,
        /// overwriting any existing file because append is false. WriteLine adds a line break after
        /// the XML.
        /// </summary>
        public static void SaveToFile(string fileName, Encoding encoding, TSerializableClass obj, BeforeSerializationDelegate beforeSerializationDelegate = null)
        {
            StreamWriter sw = null;
            try
            {
                string xml = Serialize(encoding, obj, beforeSerializationDelegate);
                sw = new StreamWriter(fileName, false, encoding);
                sw.WriteLine(xml);
                sw.Close();
            }
            finally
            {
                if (sw != null)
                    sw.Dispose();
            }
        }

        /// <summary>
        /// On failure, such as when opening, reading or parsing throws, obj is default and false is
        /// returned.
        /// </summary>
        public static bool LoadFromFile(string fileName, Encoding encoding, out TSerializableClass obj, out Exception exception)
        {
            exception = null;
            obj = default(TSerializableClass);
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out TSerializableClass obj, out Exception exception)
        {
            return LoadFromFile(fileName, Encoding.UTF8 , out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out TSerializableClass obj)
        {
            Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static TSerializableClass LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, Encoding.UTF8);
        }

        /// <summary>
        /// Opens the file read-only, so a missing file throws from the FileStream constructor.
        /// </summary>
        public static TSerializableClass LoadFromFile(string fileName, Encoding encoding)
        {
            FileStream fs = null;
            StreamReader sw = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sw = new StreamReader(fs, encoding);
                // Reads all of the text before parsing; StreamReader decodes it with the given
                // encoding unless a byte order mark in the file names another.
                string xml = sw.ReadToEnd();
                sw.Close();
                fs.Close();

                return Deserialize(xml);
            }
            finally
            {
                // Closing the reader already closed the file stream, and a second Dispose does
                // nothing more.
                if (fs != null)
                    fs.Dispose();
                if (sw != null)
                    sw.Dispose();
            }
        }
    }
}
