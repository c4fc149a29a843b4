/*
 * Opens PDF reports with PDFsharp and write-protects them. The open methods and the byte-array
 * protection method answer password requests through a callback that supplies the fixed owner
 * password, which lets reports protected by this class be opened again. Protection sets an
 * optional user password and the owner password. It then forbids content extraction, form filling,
 * modification, annotations and page assembly, while allowing printing at full quality.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using System.IO;

namespace MobileClientXT.Applications.Services
{
    public class PdfService
    {
        private const string PDF_PASSWORD = "<pdf-owner-password>";

        /// <summary>
        /// The bytes are wrapped in a memory stream that is disposed when the method returns.
        /// </summary>
        public static PdfDocument OpenDocument(byte[] pdfReport, PdfDocumentOpenMode mode = PdfDocumentOpenMode.Import)
        {
            using (var stream = new MemoryStream(pdfReport))
            {
                return PdfReader.Open(stream, mode, new PdfPasswordProvider(ProvidePassword));
            }
        }

        public static PdfDocument OpenDocument(MemoryStream pdfReport, PdfDocumentOpenMode mode = PdfDocumentOpenMode.Import)
        {
            return PdfReader.Open(pdfReport, mode, new PdfPasswordProvider(ProvidePassword));
        }

        /// <summary>
        /// A null document, or one without security settings, is left untouched. With encrypt false
        /// no password is set, but the permission flags below are still applied. A null or empty
        /// user password keeps the document's current one.
        /// </summary>
        public static void SetPdfProtection(PdfDocument pdfReport, bool encrypt = true, string userPassword = null)
        {
            if (pdfReport == null)
                return;

            if (pdfReport.SecuritySettings == null)
                return;

            var sec = pdfReport.SecuritySettings;

            if (encrypt)
            {
                if (!string.IsNullOrEmpty(userPassword))
                    sec.UserPassword = userPassword;

                sec.OwnerPassword = PDF_PASSWORD;
            }

            // PermitAccessibilityExtractContent = true: PDFsharp 6 has no such setting (PDF 2.0 readers ignore that bit).
            sec.PermitExtractContent = false;
            sec.PermitFormsFill = false;
            sec.PermitModifyDocument = false;
            sec.PermitAnnotations = false;
            sec.PermitAssembleDocument = false;
            sec.PermitFullQualityPrint = true;
            sec.PermitPrint = true;
        }

        /// <summary>
        /// Opens a PDF from bytes in Modify mode, applies the protection, and saves the result to a
        /// new array, leaving the input array unchanged. The false argument keeps the output stream
        /// open so ToArray can still read it.
        /// </summary>
        public static byte[] SetPdfProtection(byte[] pdfReport, bool encrypt = true, string userPassword = null)
        {
            PdfDocument doc;

            using (var stream = new MemoryStream(pdfReport))
            {
                doc = PdfReader.Open(stream, PdfDocumentOpenMode.Modify, new PdfPasswordProvider(ProvidePassword));
            }

            SetPdfProtection(doc, encrypt, userPassword);

            using (var stream = new MemoryStream())
            {
                doc.Save(stream, false);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Every password request from PdfReader receives the owner password constant.
        /// </summary>
        private static void ProvidePassword(PdfPasswordProviderArgs args)
        {
            args.Password = PDF_PASSWORD;
        }
    }
}
