/*
 * Chooses and orders import files by reading each XML file as a stream. OptimizeFileImportOrder
 * lists the .xml files directly in a directory, keeps only those for which
 * CheckEntityContainerTypeAndDate returns a timestamp, and sorts them ascending by it. The check
 * walks the elements until it reaches SignatureCheckXpath and returns the last timestamp read at
 * TimestampXpath before that point, or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using MobileClientXT.Foundation;
using MobileClientXT.RemoteServices;
using NLog;

namespace MobileClientXT.Applications.Services.SyncJobs.ImportOrder
{
    public class ImportOrderOptimizerTimestamp : IImportOrderOptimizer
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region Public Properties

        /// <summary>
        /// Both paths must be set before OptimizeFileImportOrder is called; each is compared
        /// case-insensitively with every element's path.
        /// </summary>
        public string SignatureCheckXpath { get; set; }
        public string TimestampXpath { get; set; }

        #endregion

        #region Public Methods

        public List<Tuple<string, DateTime>> OptimizeFileImportOrder(string baseDirectory)
        {
            var result = new List<Tuple<string, DateTime>>();
            // Subdirectories are not searched.
            var files = Directory.GetFiles(baseDirectory, "*.xml", SearchOption.TopDirectoryOnly);

            foreach (string file in files)
            {
                var fileTimestamp = CheckEntityContainerTypeAndDate(file, SignatureCheckXpath, TimestampXpath);
                // Files without a matching container, without a timestamp before it, or that fail
                // to read are left out of the result.
                if (fileTimestamp != null)
                {
                    result.Add(new Tuple<string, DateTime>(file, fileTimestamp.Value));
                    logger.Info("Import File '{0}' passed signature check '{1}'. Timestamp of entityContainer is: '{2}'", file, SignatureCheckXpath, fileTimestamp);
                }
            }

            // OrderBy is stable, so files with equal timestamps keep the order Directory.GetFiles
            // returned. For example, files with timestamps T2, T1, T2 come back as T1, T2, T2.
            return result.OrderBy(x => x.Item2).ToList();
        }

        public DateTime? CheckEntityContainerTypeAndDate(string filename, string signatureCheckXpath, string timestampXpath)
        {
            DateTime? timestamp = null;

            bool innerContainerFound = false;

            try
            {
                using (FastXPathReader fastXPathReader = new FastXPathReader(filename))
                {
                    bool stop = false;
                    while (!stop && fastXPathReader.Read())
                    {
                        if (fastXPathReader.NodeType == XmlNodeType.Element)
                        {
                            string sXPath = fastXPathReader.XPath;

                            // A timestamp element that comes after the signature element is never
                            // read, because the loop leaves at the signature.
                            if (sXPath.Equals(timestampXpath, StringComparison.CurrentCultureIgnoreCase))
                            {
                                timestamp = fastXPathReader.ReadElementContentAsDateTime();
                            }
                            else if (sXPath.Equals(signatureCheckXpath, StringComparison.CurrentCultureIgnoreCase))
                            {
                                innerContainerFound = true;
                                // Reading stops at the first signature match; the rest of the file
                                // is not parsed.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception faultyXml)
            {
                logger.Info("20150701142628");
                logger.Error(faultyXml);
            }

            // A timestamp without the signature gives null, and so does a signature with no
            // timestamp before it. An exception raised before the signature leaves
            // innerContainerFound false, so null is returned in that case too.
            return innerContainerFound ? timestamp : null;
        }

        #endregion
    }
}
