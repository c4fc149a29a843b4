/*
 * Splits a payload into numbered chunks sized for QR codes and exposes the current chunk for
 * display. SetQrCodeData takes a seekable byte stream and yields 1015-byte chunks in QrData.
 * SetQrText compresses text with CommonUtils.CompressBase64 and yields 1000-character chunks in
 * QrText. Both start at the first chunk. Show builds the current chunk behind a header of the
 * hashed data id, the one-based chunk number and the chunk count, and updates QrMessage and the
 * navigation flags. Next and Previous move CodeIndex and call Show again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.Services.PortableDevices
{
    public class MobilPlusQrCodeService
    {
        /// <summary>
        /// Only the starting value of maxSize; each Set method overwrites it with its own chunk
        /// size.
        /// </summary>
        private const long maxqrSize = 1060;

        public int NumberOfCodes { get; private set; }

        public int CodeIndex { get; private set; }

        public bool IsNextData { get; private set; }

        public bool IsPreviousData { get; private set; }

        public string QrMessage { get; private set; }
        public string QrText { get; private set; }

        public MemoryStream QrData { get; private set; }

        /// <summary>
        /// Set a memory stream for the QR code display. The memory stream will be splitted if neccessary.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public MemoryStream SetQrCodeData(MemoryStream data, string dataId = null)
        {
            if (data == null || !data.CanSeek)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(dataId))
            {
                this.dataId = dataId;
            }

            maxSize = 1015;
            originalText = null;
            originalData = data;
            originalData.Position = 0;
            CodeIndex = 0;
            // The chunk count is rounded up, e.g. 2500 bytes / 1015 gives 3. A payload that fits
            // in one chunk gets 0, meaning a single code.
            if (originalData.Length > maxSize)
            {
                CodeIndex = 0;
                NumberOfCodes = (int)Math.Ceiling((double)originalData.Length / maxSize);
            }
            else
            {
                // QrMessage is cleared here because Show sets it only when NumberOfCodes is
                // positive.
                this.QrMessage = null;
                NumberOfCodes = 0;
            }

            this.Show();

            return QrData;
        }

        public string SetQrText(string data, string dataId = null)
        {
            if(string.IsNullOrEmpty(data))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(dataId))
            {
                this.dataId = dataId;
            }

            maxSize = 1000;

            originalData = null;
            // Chunking applies to the compressed Base64 text, so the chunk count depends on how
            // well the input compresses.
            originalText = CommonUtils.CompressBase64(data);
            CodeIndex = 0;
            if (originalText.Length > maxSize)
            {
                CodeIndex = 0;
                NumberOfCodes = (int)Math.Ceiling((double)originalText.Length / maxSize);
            }
            else
            {
                this.QrMessage = null;
                NumberOfCodes = 0;
            }

            this.Show();

            return QrText;
        }
        private void Show()
        {
            if (!string.IsNullOrEmpty(originalText))
            {
                long offset = CodeIndex * maxSize;
                if (offset >= originalText.Length)
                {
                    this.Reset();
                    return;
                }
                // The header is Base64-encoded on its own and put before the chunk, e.g. chunk 2
                // of 3 carries the encoded hash/00002/00003/ followed by characters 1000 to 1999.
                string header = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}/{1}/{2}/", CommonUtils.GetMd5Utf8(this.dataId), string.Format("{0:d5}", CodeIndex + 1), string.Format("{0:d5}", NumberOfCodes))));
                QrData = null;
                QrText = header + originalText.Substring((int)offset, (int)Math.Min(maxSize, originalText.Length - offset));
                // For 2500 characters, index 2 ends at 3000, so no next chunk is reported.
                this.IsNextData = ((CodeIndex + 1) * maxSize) < originalText.Length;
                this.IsPreviousData = offset > 0;
            }
            else
            { 
                if (originalData == null)
                {
                    this.Reset();
                    return;
                }

                originalData.Position = CodeIndex * maxSize;
                if (originalData.Position >= originalData.Length)
                {
                    this.Reset();
                    return;
                }

                byte[] buffer = new byte[maxSize];
                MemoryStream memoryStream = new MemoryStream();
                {
                    int read;
                    if ((read = originalData.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Exactly 45 header bytes are written; the slashes and the two five-digit
                        // counters take 13, leaving 32 for the hashed data id.
                        memoryStream.Write(Encoding.UTF8.GetBytes(string.Format("{0}/{1}/{2}/", CommonUtils.GetMd5Utf8(this.dataId), string.Format("{0:d5}", CodeIndex + 1), string.Format("{0:d5}", NumberOfCodes))), 0, 45);
                        memoryStream.Write(buffer, 0, read);
                        
                        memoryStream.Flush();
                    }
                    QrText = null;
                    QrData = memoryStream;
                }

                // The flags come from the position after the read, e.g. with 2500 bytes, index 1
                // reads up to 2030, so both a next and a previous chunk exist.
                this.IsNextData = originalData.Position < originalData.Length;
                this.IsPreviousData = originalData.Position > maxSize;
            }

            if (NumberOfCodes > 0)
            {
                QrMessage = string.Format("{0}/{1}", CodeIndex+1, NumberOfCodes);
            }
        }

        public bool Next()
        {
            // CodeIndex can reach NumberOfCodes, one past the last chunk, where Show finds the
            // offset beyond the data and Reset clears the outputs. For a single code NumberOfCodes
            // is 0, so Next returns false.
            if (CodeIndex >= NumberOfCodes)
            {
                return false;
            }

            CodeIndex++;
            this.Show();
            return true;
        }

        public bool Previous()
        {
            if (CodeIndex <= 0)
            {
                return false;
            }

            CodeIndex--;
            this.Show();
            return true;
        }

        /// <summary>
        /// Clears only the chunk outputs; the source payload, CodeIndex and the navigation flags
        /// keep their values.
        /// </summary>
        public void Reset()
        {
            QrData = null;
            QrText = null;
            
        }

        private string originalText; 
        private MemoryStream originalData;
        private long maxSize = maxqrSize;
        /// <summary>
        /// Hashed into every chunk header; a non-empty dataId passed to a Set method replaces it
        /// for later calls too.
        /// </summary>
        private string dataId = "onMobileExport";
    }
}
