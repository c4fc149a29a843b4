/*
 * Loads a plugin package from a zip stream, checks its manifest and creates the extension object
 * that the host calls into. LoadFromStream can hash the whole stream into PluginMd5. It then reads
 * the zip: the extension.json text goes to CompiledExtension, and each lib entry is collected as
 * raw bytes in ExtensionAssemblies, with script-named entries moved to the front. The manifest is
 * parsed through ExtensionJsonReader. Depending on IsScriptPlugin, the first assembly is loaded
 * into the current AppDomain and either a scripting host or the native extension type becomes
 * ExtensionInstance. CreateMainFunctionDelegate reflects over that instance, so it needs a
 * successful load first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using MobileClientXT.Domain.Plugins;
using MobileClientXT.Foundation;
using NLog;
using OnMobile.Interfaces;

namespace MobileClientXT.Applications.Services.Plugins
{
    public class PluginInstance
    {
        /// <summary>
        /// we use a MainFunctionDelegate type for error handling.
        /// </summary>
        /// <param name="hostObject"></param>
        /// <param name="textArgs"></param>
        /// <param name="byteArgs"></param>
        /// <returns></returns>
        public delegate IList<byte> MainFunctionDelegate(object hostObject, object textArgs, IList<byte> byteArgs);

        private static Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ExtensionJsonReader extManifestReader;

        public PluginInstance()
        {
            extManifestReader = new ExtensionJsonReader();
            ExtensionAssemblies = new List<List<byte>>();
        }
        
        /// <summary>
        /// Set to false at the start of LoadFromStream and to true only as its last step, so an
        /// exception anywhere during loading leaves it false.
        /// </summary>
        public bool IsLoadedAndVerified { get; private set; }

        public string CompiledExtension { get; set; }

        /// <summary>
        /// The as-casts make this null when the created type does not implement IExtension.
        /// </summary>
        public IExtension ExtensionInstance { get; set; }

        /// <summary>
        /// For script plugins, LoadFromStream reads this stream as a zip to collect the js files
        /// for the scripting host; LoadFromStream does not set it.
        /// </summary>
        public MemoryStream ExtensionZip { get; set; }
        /// <summary>
        /// After loading, the first entry has been removed and loaded; the remaining assemblies are
        /// either passed to the scripting host or left here for the native extension.
        /// </summary>
        public List<List<byte>> ExtensionAssemblies { get; set; }
        /// <summary>
        /// Each load sets this to the MD5 of a fresh GUID string, giving a random identifier per
        /// load rather than a file path.
        /// </summary>
        public string PluginFile { get; set; }
        /// <summary>
        /// Upper-case hex MD5 of the whole package stream; set only when LoadFromStream gets
        /// calcHashMd5 true, otherwise left unchanged.
        /// </summary>
        public string PluginMd5 { get; set; }

        /// <summary>
        /// The extension manifest is currently not cached
        /// </summary>
        public PluginManifest PluginManifest { get; set; }

        /// <summary>
        /// Load the plugin
        /// </summary>
        /// <param name="pluginFile"></param>
        /// <returns></returns>
        public void LoadFromFile(string pluginFile)
        {
            LoadFromStream(new FileStream(pluginFile, FileMode.Open),true);
        }

        /// <summary>
        /// Compiles the extension
        /// </summary>
        /// <param name="zipFileStream"></param>
        /// <param name="calcHashMd5"></param>
        /// <returns></returns>
        public void LoadFromStream(Stream zipFileStream, bool calcHashMd5)
        {
            IsLoadedAndVerified = false;
            PluginFile = CommonUtils.GetMd5(Guid.NewGuid().ToString());

            if (calcHashMd5)
            {
                // ComputeHash reads the stream to its end, so the position is reset before hashing
                // and again before the zip reader uses the stream.
                zipFileStream.Position = 0;
                PluginMd5 = "";
                using (var md5 = MD5.Create())
                {
                    md5.ComputeHash(zipFileStream);

                    var hash = md5.Hash;
                    var strBuilder = new System.Text.StringBuilder();
                    var num = hash.Length;
                    // Each hash byte becomes two upper-case hex digits, e.g. bytes 0x0A 0xFF give
                    // "0AFF".
                    for (var i = 0; i < num; i++)
                        strBuilder.Append(hash[i].ToString("X2"));

                    PluginMd5 = strBuilder.ToString();
                }
            }
    
            zipFileStream.Position = 0;

            // plugin is included as zip file
            using (var zipStorer = new ZipFileManager(zipFileStream))
            {
                foreach (var file in zipStorer.ListFiles())
                {
                    // Path.Combine uses the platform separator, so the entry matches only when it
                    // uses that separator, e.g. resources\extension.json on Windows.
                    if (file.Equals(Path.Combine("resources", "extension.json")))
                    {
                        CompiledExtension = zipStorer.ExtractFileAsString(file);
                    }
                    else if (file.StartsWith("lib"))
                    {
                        var content = zipStorer.ExtractFileAsBytes(file);
                        // Any lib entry whose name contains "script" is inserted at index 0; if
                        // several do, the last one listed ends up first, and all other entries
                        // keep their zip order after it.
                        if (file.Contains("script"))
                        {
                            ExtensionAssemblies.Insert(0, content);
                        }
                        else
                        {
                            ExtensionAssemblies.Add(content);
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(CompiledExtension))
            {
                throw new FileLoadException("Extension not found");
            }

            PluginManifest = JsonDeSerialize(CompiledExtension);
            // A null result from the reader and a MainFunction other than exactly "main"
            // (case-sensitive) are both rejected.
            if (PluginManifest == null || PluginManifest.MainFunction != "main")
            {
                throw new InvalidDataException("Invalid extension manifest");
            }

            if (string.IsNullOrEmpty(PluginManifest.FilePrefix))
            {
                // Default prefix, used by PluginManager.InstallPlugin as the first part of the
                // installed file name.
                PluginManifest.FilePrefix = "onMobile";
            }

            if (PluginManifest.IsScriptPlugin)
            {
                // A script plugin needs the scripting assembly plus at least one more, and the
                // first must not be empty; a package with a single lib entry is rejected here.
                if (ExtensionAssemblies.Count < 2 || ExtensionAssemblies[0].Count == 0)
                {
                    throw new FileLoadException("Scripting assembly not found");
                }
                var assemblyToCache = ExtensionAssemblies[0].ToArray();
                ExtensionAssemblies.RemoveAt(0);

                // Loads the assembly from its raw bytes into the current AppDomain; an invalid
                // image makes Load throw.
                var scriptAssembly = AppDomain.CurrentDomain.Load(assemblyToCache);
                if (scriptAssembly == null)
                {
                    throw new FileLoadException("Scripting assembly is not supported on device");
                }
                // The host type is looked up by full name; if it is missing, GetType returns null
                // and CreateInstance throws before the null check below is reached.
                var scripHost = Activator.CreateInstance(scriptAssembly.GetType("OnMobile.Backend.MoScriptingHost")) as IExtension;
                if (scripHost == null)
                {
                    throw new InvalidDataException("Scripting host could not be created");
                }

                // Init receives the manifest, the remaining lib assemblies and a map from
                // lower-cased js file name to bytes taken from ExtensionZip.
                scripHost.Init(PluginManifest, ExtensionAssemblies, ZipExtensionFilesToMemory(ExtensionZip));
                ExtensionInstance = scripHost;
            }
            else
            {
                // Load the extension itself
                var assemblyToCache = ExtensionAssemblies[0].ToArray();
                // The first lib entry is taken as the native extension assembly; the others stay
                // in ExtensionAssemblies.
                ExtensionAssemblies.RemoveAt(0);

                var nativeAssembly = AppDomain.CurrentDomain.Load(assemblyToCache);
                if (nativeAssembly == null)
                {
                    throw new FileLoadException("Native extension assembly is not supported on device");
                }
                ExtensionInstance = Activator.CreateInstance(nativeAssembly.GetType("MoBackend.MoBackendExtension")) as IExtension;
            }

            IsLoadedAndVerified = true;
        }

        /// <summary>
        /// Binds a public method with this name on the runtime type of ExtensionInstance to that
        /// instance, or returns null when no such method exists.
        /// </summary>
        public MainFunctionDelegate CreateMainFunctionDelegate(string name)
        {
            var t = ExtensionInstance.GetType();
            var m = t.GetMethod(name);

            if (m != null)
            {
                // CreateDelegate throws ArgumentException when the method's signature does not
                // match MainFunctionDelegate.
                return (MainFunctionDelegate)Delegate.CreateDelegate(typeof(MainFunctionDelegate), ExtensionInstance, m);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Call Json.Net to deserialize the extension manifest
        /// </summary>
        /// <param name="compiledExtension"></param>
        /// <returns></returns>
        private PluginManifest JsonDeSerialize(string compiledExtension)
        {
            return extManifestReader.ReadString(compiledExtension);
        }

        /// <summary>
        /// Convert file list to file dictionary
        /// </summary>
        /// <param name="extensionFiles"></param>
        /// <returns></returns>
        private Dictionary<string, byte[]> ZipExtensionFilesToMemory(MemoryStream extensionFiles)
        {
            var files = new Dictionary<string, byte[]>();
            using (var zipStorer = new ZipFileManager(extensionFiles))
            {
                foreach (var file in zipStorer.ListContentFiles(@"\js\"))
                {
                    // The key is the part after the first js\ in the entry path, reduced to its
                    // file name and lower-cased, e.g. resources\js\Main.JS gives main.js on
                    // Windows.
                    var fileName = new FileInfo(file.Substring(file.IndexOf(@"js\") + 3)).Name.ToLower();
                    var buffer = zipStorer.ExtractFileAsBytes(file);
                    // Dictionary.Add throws on a duplicate key, so two js entries with the same
                    // lower-cased file name in different subfolders make the load fail.
                    files.Add(fileName, buffer);
                }
            }

            return files;
        }
    }
}
