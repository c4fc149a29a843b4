/*
 * Packs a manifest and a content file into an in-memory zip and feeds it to
 * PluginInstance.LoadFromStream. Because the hash declared in the manifest is set apart from the
 * content, one test can make them agree and the other can make them differ. A load that passes
 * exposes the manifest and the unpacked content bytes; a load that fails throws and leaves the
 * instance unverified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using MobileClientXT.Applications.Services.Plugins;
using MobileClientXT.Domain.Plugins;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Applications.Tests
{
    /// <summary>
    /// Loading a plug-in package: a free plug-in needs no signature, but its content must match
    /// the hash its manifest declares.
    /// </summary>
    public class PluginInstanceTests
    {
        /// <summary>
        /// The manifest names content.bin as its content file, which matches the second zip entry,
        /// and declares a free plug-in, so no signature takes part.
        /// </summary>
        private static MemoryStream Package(byte[] content, string declaredHash)
        {
            var manifest = new PluginManifest
            {
                Id = "test-plugin",
                PluginVersion = "1.0",
                Name = "Test",
                ContentFilename = "content.bin",
                ContentHash = declaredHash,
                PluginType = PluginType.PluginFree
            };
            var manifestStream = new MemoryStream();
            new XmlSerializer(typeof(PluginManifest)).Serialize(manifestStream, manifest);
            // After serializing, the stream sits at its end; rewinding lets the zip read the
            // manifest from its first byte.
            manifestStream.Position = 0;
            var package = new MemoryStream();
            // The manifest is stored under PluginManifest.DEFAULT_FILENAME, and the finished
            // package is rewound before it is returned so LoadFromStream starts at the beginning.
            CommonUtils.CreateZipFromStream(new List<Tuple<string, Stream>>
            {
                new Tuple<string, Stream>(PluginManifest.DEFAULT_FILENAME, manifestStream),
                new Tuple<string, Stream>("content.bin", new MemoryStream(content))
            }, package);
            package.Position = 0;
            return package;
        }

        [Fact]
        public void Free_plugin_with_matching_content_hash_is_loaded_with_its_content()
        {
            var content = Encoding.UTF8.GetBytes("report layout");
            var plugin = new PluginInstance();

            // The declared hash is the MD5 of exactly the packed bytes, so verification succeeds.
            plugin.LoadFromStream(Package(content, CommonUtils.GetMd5(content)), true);

            Assert.True(plugin.IsLoadedAndVerified);
            Assert.Equal("test-plugin", plugin.PluginManifest.Id);
            // The loaded content stream holds exactly the bytes packed as content.bin.
            Assert.Equal(content, plugin.ContentStream.ToArray());
        }

        [Fact]
        public void Plugin_whose_content_does_not_match_the_declared_hash_is_refused()
        {
            var plugin = new PluginInstance();

            // The manifest declares the MD5 of "original" while the packed content is "changed",
            // so the hashes differ and loading throws.
            Assert.Throws<PluginLoaderException>(() => plugin.LoadFromStream(Package(Encoding.UTF8.GetBytes("changed"), CommonUtils.GetMd5("original")), true));
            // After the refusal the instance does not count as loaded and verified.
            Assert.False(plugin.IsLoadedAndVerified);
        }
    }
}
