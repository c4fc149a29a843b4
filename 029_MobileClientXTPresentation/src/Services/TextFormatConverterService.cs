/*
 * Extracts the plain text of an RTF string by loading it into a WPF FlowDocument. The data is
 * always read as RTF, whatever textFormatType says. Null input or a failed load gives an empty
 * string, and a failure is logged.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;

using MobileClientXT.Applications.Services;

using NLog;


namespace MobileClientXT.Presentation.Services
{
    [Export(typeof(ITextFormatConverterService))]
    public class TextFormatConverterService : ITextFormatConverterService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public string ConvertTextFormatToPlainText(string data, TextFormatType textFormatType)
        {
            String textFormat = "";

            if (data != null)
            {
                try
                {
                    MemoryStream ms = new MemoryStream();
                    // The string is written as ASCII bytes, so any character above 127 becomes a
                    // '?' byte before parsing.
                    ms.Write(Encoding.ASCII.GetBytes(data), 0, Encoding.ASCII.GetByteCount(data));
                    ms.Position = 0;
                    FlowDocument doc = new FlowDocument();
                    TextRange tr = new TextRange(doc.ContentStart, doc.ContentEnd);
                    tr.Load(ms, DataFormats.Rtf);
                    textFormat = tr.Text;
                }
                catch (Exception ex)
                {

                    logger.Info("20150701142343");
                    logger.Error(ex);
                }
            }

            return textFormat;
        }


    }
}
