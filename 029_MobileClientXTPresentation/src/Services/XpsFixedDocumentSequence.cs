/*
 * Pairs a fixed document sequence with the XPS file behind it. The finalizer deletes that file
 * only when the garbage collector finalizes the object, so the file can outlive its last use.
 * Deletion errors are logged.
 */
using System;
using System.IO;
using System.Windows.Documents;
using NLog;

namespace MobileClientXT.Presentation.Services
{
    public class XpsFixedDocumentSequence
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public FixedDocumentSequence DocumentSequence { get; set; }
        public string XpsFileName { get; set; }
        
        ~XpsFixedDocumentSequence() 
        {
            DocumentSequence = null;
            try
            {
                if (File.Exists(XpsFileName))
                {
                    File.Delete(XpsFileName);
                }
            }
            catch (Exception ex)
            {

                logger.Info("20150701142353");
                logger.Error(ex);
            }
        }
    }
}
