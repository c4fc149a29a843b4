/*
 * Walks a small XML file with FastXPathReader and records the XPath of each element the reader
 * stops on. The path is the chain of element names from the root, prefixed with '//'. After
 * element content is read as a DateTime or a string, the reader moves on to the next element with
 * its path still correct. The alias, nested under a second meta element, is found by its full
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using MobileClientXT.Foundation;
using Xunit;

namespace MobileClientXT.Foundation.Tests
{
    public class FastXPathReaderTests
    {
        [Fact]
        public void PathFollowsTheElementsPastEmptyElementsAndReadContent()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "<entityContainer><meta><timestamp>2015-07-01T14:26:28</timestamp><x/></meta>"
                + "<katalog><meta><alias>K1</alias></meta></katalog></entityContainer>");
            try
            {
                var paths = new List<string>();
                string alias = null;
                using (var r = new FastXPathReader(file))
                {
                    while (r.Read())
                    {
                        // Only start elements are recorded; text and end nodes are skipped, so
                        // each element appears once.
                        if (r.NodeType != XmlNodeType.Element)
                            continue;
                        paths.Add(r.XPath);
                        // Wie ImportOrderOptimizerCatalog: der Inhalt wird gelesen, danach geht es mit dem nächsten Knoten weiter.
                        if (r.XPath == "//entityContainer/meta/timestamp")
                            Assert.Equal(new DateTime(2015, 7, 1, 14, 26, 28), r.ReadElementContentAsDateTime());
                        else if (r.XPath == "//entityContainer/katalog/meta/alias")
                            alias = r.ReadElementContentAsString();
                    }
                }

                // After the self-closing x under meta, the next path goes back up to
                // //entityContainer/katalog. So both the self-closing element and the element
                // whose content was read are popped off the path.
                Assert.Equal(new[] { "//entityContainer", "//entityContainer/meta", "//entityContainer/meta/timestamp", "//entityContainer/meta/x",
                    "//entityContainer/katalog", "//entityContainer/katalog/meta", "//entityContainer/katalog/meta/alias" }, paths);
                Assert.Equal("K1", alias);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
