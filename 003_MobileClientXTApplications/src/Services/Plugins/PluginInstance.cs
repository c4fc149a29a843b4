/*
 * Loads and verifies a plugin package, which is a password-protected zip holding
 * plugin-manifest.xml and a content file named in that manifest. LoadFromStream deserialises the
 * manifest, requires an id and a version, and checks the manifest signature unless the plugin type
 * is PluginFree. It then compares the MD5 of the content file with the hash in the manifest. The
 * zip entries and the content can be read during loading, or on first access through Files and
 * ContentStream. Those properties reopen the path recorded by LoadFromFile and cache what they
 * read. Every failed check throws PluginLoaderException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MobileClientXT.Domain.Plugins;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Services.Plugins
{
    /// <summary>
    /// Thrown for a missing package file, a missing manifest, id or version, an invalid manifest
    /// signature, and a missing or mismatching content file.
    /// </summary>
    public class PluginLoaderException : Exception
    {
        public PluginLoaderException(string msg) : base(msg)
        {

        }
    }

    public class PluginInstance
    {
        public const string DefaultFileExtension = "plugin";
        public const string DefaultZipPassword = "<plugin-zip-password>";

        /// <summary>
        /// Filled either during loading with loadContent or on first access through the properties,
        /// and returned as is after that.
        /// </summary>
        private IList<Tuple<string, MemoryStream>> files;
        private MemoryStream contentStream;

        /// <summary>
        /// The path is recorded before loading, so error messages and later lazy reads can use it.
        /// A missing file throws PluginLoaderException. Content is not loaded here, so Files and
        /// ContentStream later reopen this path.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            if (File.Exists(filename))
            {
                this.PluginFile = filename;
                FileStream file = new FileStream(filename, FileMode.Open);
                this.LoadFromStream(file);
                file.Close();
            }
            else
            {
                throw new PluginLoaderException(string.Format("Pluginfile: {0} not found", filename));
            }
        }

        /// <summary>
        /// The stream has to be seekable, because its position is reset before each re-read. If
        /// loaded only from a stream, PluginFile stays unset. Without loadContent, Files and
        /// ContentStream will then return null.
        /// </summary>
        public void LoadFromStream(Stream stream, bool loadContent = false)
        {
            var fileEntries = CommonUtils.LoadEntriesFromZip(stream, DefaultZipPassword);

            XmlSerializer manifestSerializer = new XmlSerializer(typeof(PluginManifest));
            var manifestFile = fileEntries.FirstOrDefault(file => file.Item1.Equals("plugin-manifest.xml"));

            if (manifestFile != null && manifestFile.Item2 != null)
            {
                manifestFile.Item2.Position = 0;
                this.PluginManifest = (PluginManifest)manifestSerializer.Deserialize(manifestFile.Item2);

                if (string.IsNullOrEmpty(this.PluginManifest.Id))
                {
                    throw new PluginLoaderException(string.Format("Plugin ID is not set!"));
                }

                if (string.IsNullOrEmpty(this.PluginManifest.PluginVersion))
                {
                    throw new PluginLoaderException(string.Format("Plugin Version is not set!"));
                }

                // Deserialising moved the entry's position, so it is rewound to let the signature
                // check read the whole manifest.
                manifestFile.Item2.Position = 0L;
                if (this.PluginManifest.PluginType == PluginType.PluginFree 
                    || CommonUtils.VerifySignature(manifestFile.Item2, false, "PluginManifest"))
                {
                    // The content file name is matched ignoring case.
                    var contentFile = fileEntries.FirstOrDefault(file => file.Item1.Equals(this.PluginManifest.ContentFilename, StringComparison.CurrentCultureIgnoreCase));
                    // VerifyContent either returns true or throws, so execution continues past
                    // this point only when the content hash matched.
                    this.IsLoadedAndVerified = this.VerifyContent(contentFile);
                    if (this.IsLoadedAndVerified)
                    {
                        if (loadContent)
                        {
                            // The whole package is parsed again for each read, so the stream is
                            // rewound each time. ReadContent checks the content hash a second
                            // time.
                            stream.Position = 0L;
                            this.files = this.ReadFiles(stream);
                            stream.Position = 0L;
                            this.contentStream = this.ReadContent(stream);
                        }
                    }
                }
                else
                {
                    throw new PluginLoaderException(string.Format("Signature of plugin-manifest.xml is not valid!"));
                }
            }
            else
            {
                throw new PluginLoaderException(string.Format("Could not find plugin-manifest.xml."));
            }
        }

        /// <summary>
        /// Compares the MD5 of the entry's bytes with ContentHash, ignoring case. A missing entry
        /// or a different hash throws instead of returning false.
        /// </summary>
        private bool VerifyContent(Tuple<string, MemoryStream> content)
        {
            if (content != null && content.Item2 != null)
            {
                content.Item2.Position = 0L;
                var md5 = CommonUtils.GetMd5(content.Item2.ToArray());

                if (string.Equals(this.PluginManifest.ContentHash, md5, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }

                throw new PluginLoaderException(string.Format("Hash of Content file: {0} is invalid ! Hash is {1} and should be {2} [Pluginfile: {3}]", this.PluginManifest.ContentFilename, md5, this.PluginManifest.ContentHash, this.PluginFile));
            }
            throw new PluginLoaderException(string.Format("Could not find declared Content file: {0} ! [Pluginfile: {1}]", this.PluginManifest.ContentFilename, this.PluginFile));
        }

        public string PluginFile { get; private set; }

        public PluginManifest PluginManifest { get; set; }

        /// <summary>
        /// Returns the cached entries if any. Otherwise, for a verified plugin loaded from a file,
        /// it reopens the file, reads all zip entries once and caches them. In every other case it
        /// returns null.
        /// </summary>
        public IList<Tuple<string, MemoryStream>> Files
        {
            get
            {
                if (this.files != null)
                {
                    return this.files;
                }

                if (this.IsLoadedAndVerified && !string.IsNullOrEmpty(this.PluginFile))
                {
                    FileStream file = new FileStream(this.PluginFile, FileMode.Open);
                    this.files = this.ReadFiles(file);
                    file.Close();
                    return this.files;
                }

                return null;
            }
        }

        private IList<Tuple<string, MemoryStream>> ReadFiles(Stream stream)
        {
            var files = CommonUtils.LoadEntriesFromZip(stream, DefaultZipPassword);

            return files;
        }

        /// <summary>
        /// Works like Files, but caches only the verified content entry.
        /// </summary>
        public MemoryStream ContentStream
        {
            get
            {
                if (this.contentStream != null)
                {
                    return this.contentStream;
                }
                
                
                if (this.IsLoadedAndVerified && !string.IsNullOrEmpty(this.PluginFile))
                {
                    FileStream file = new FileStream(this.PluginFile, FileMode.Open);
                    this.contentStream = this.ReadContent(file);
                    file.Close();
                    return this.contentStream;
                }

                return null;
            }
        }

        /// <summary>
        /// Parses the zip again, checks the content entry's hash, and returns a new stream over a
        /// copy of its bytes, positioned at the start.
        /// </summary>
        private MemoryStream ReadContent(Stream stream)
        {
            var files = CommonUtils.LoadEntriesFromZip(stream, DefaultZipPassword);
            var contentFile = files.FirstOrDefault(file => file.Item1.Equals(this.PluginManifest.ContentFilename, StringComparison.CurrentCultureIgnoreCase));
            if (this.VerifyContent(contentFile))
            {
                contentFile.Item2.Position = 0;
                return new MemoryStream(contentFile.Item2.ToArray());
            }

            return null;
        }

        /// <summary>
        /// Only LoadFromStream sets this, and only after the content check. A load that throws
        /// leaves the previous value in place.
        /// </summary>
        public bool IsLoadedAndVerified { get; private set; }
    }
}
