/*
 * Orders catalog import files. For each top-level XML file it reads the container timestamp and
 * the catalog alias, and drops files without an alias. It groups the rest by alias, sorts each
 * group by timestamp, and emits the groups in CatalogWorklist order. Files whose alias is not in
 * the worklist are left out of the returned list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using MobileClientXT.Domain.Settings;
using NLog;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Services.SyncJobs.ImportOrder
{
    public class ImportOrderOptimizerCatalog : IImportOrderOptimizer
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Must be set before OptimizeFileImportOrder runs; it defines which catalogs are imported
        /// and in what order.
        /// </summary>
        public List<ServerInterfaceDefinition> CatalogWorklist { get; set; }

        /// <summary>
        /// Reads the file as a stream and stops at the first alias element, so a timestamp is only
        /// picked up if it comes before the alias. Otherwise the fixed fallback timestamp stays.
        /// Read errors are logged and whatever was read is used. The method returns null when no
        /// alias was found.
        /// </summary>
        public Tuple<DateTime, string> CheckEntityContainerTypeAndDateAndCatalogId(string filename, string timestampXpath, string catalogIdXpath)
        {
            String catalogId = null;
            var timeStamp = new DateTime(1900, 1, 1);
            try
            {
                using (FastXPathReader r = new FastXPathReader(filename))
                {
                    while (r.Read())
                    {
                        if (r.NodeType == XmlNodeType.Element)
                        {
                            var xpath = r.XPath;
                            // XPaths are matched ignoring case under the current culture.
                            if (xpath.Equals(timestampXpath, StringComparison.CurrentCultureIgnoreCase))
                            {
                                timeStamp = r.ReadElementContentAsDateTime();
                            }
                            else if (xpath.Equals(catalogIdXpath, StringComparison.CurrentCultureIgnoreCase))
                            {
                                catalogId = r.ReadElementContentAsString();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Info("20150701142622");
                logger.Error(e);
            }

            if (string.IsNullOrEmpty(catalogId))
            {
                return null;
            }
            else
            {
                return new Tuple<DateTime, string>(timeStamp, catalogId);
            }
        }

        public List<Tuple<string, DateTime>> OptimizeFileImportOrder(string baseDirectory)
        {
            var fileList = new List<Tuple<string, Tuple<DateTime, string>>>();
            // Only *.xml files directly in the directory are considered; subdirectories are
            // ignored.
            var filenames = Directory.GetFiles(baseDirectory, "*.xml",
                                                                     SearchOption.TopDirectoryOnly);
            foreach (var filename in filenames)
            {
                var catalogInfo = CheckEntityContainerTypeAndDateAndCatalogId(filename, "//entityContainer/meta/timestamp", "//entityContainer/katalog/meta/alias");
                if (catalogInfo != null)
                {
                    fileList.Add(new Tuple<string, Tuple<DateTime, string>>(filename, catalogInfo));
                    logger.Info("Import File '{0}' passed signature check '{1}'. Timestamp of entityContainer is: '{2}'", filename, "//entityContainer/katalog/meta/alias", catalogInfo);
                }
            }// foreach
            Dictionary<string, List<Tuple<string, DateTime>>> catalogFileList = new Dictionary<string, List<Tuple<string, DateTime>>>();
            List<Tuple<string, DateTime>> fileEntry = new List<Tuple<string, DateTime>>();
            foreach (var catalogGroup in fileList.GroupBy(x => x.Item2.Item2))
            {
                // Within one alias, files are ordered by container timestamp, oldest first.
                catalogFileList.Add(catalogGroup.Key, catalogGroup.OrderBy(x => x.Item2.Item1).Select(x => new Tuple<string, DateTime>(x.Item1, x.Item2.Item1)).ToList());
            }
            foreach (var worklist in CatalogWorklist)
            {
                List<Tuple<string, DateTime>> dict;
                // Aliases are matched to InterfaceIdentifier with the dictionary's default
                // case-sensitive comparison. E.g. worklist [A, B] with files a2(A, later), a1(A,
                // earlier), b1(B) and c1(C) yields a1, a2, b1.
                catalogFileList.TryGetValue(worklist.InterfaceIdentifier, out dict);
                if (dict != null)
                {
                    fileEntry.AddRange(dict);
                }
            }
            // Each entry pairs the path with its container timestamp, which DoFileImport uses as
            // the result's execution time.
            return fileEntry;
        }
    }
}
