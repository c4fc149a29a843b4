/*
 * Splits a seekable byte stream or a text into QR-code-sized pieces and shows them one at a time
 * in a modal view, either stepped by hand or as a timed slide show. SetQrCodeData or SetQrText
 * stores the source, picks the payload size and the number of codes, and calls Show. Show builds
 * the current piece with a header holding a hash of the data id, the 1-based index and the count,
 * and publishes it through QrData or QrText. Next, Previous and the BackgroundWorker-driven
 * SlideShow change CodeIndex and call Show again. Stepping past the last piece aborts and closes
 * the view.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MobileClientXT.Applications.Views;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.ViewModels.Betriebe
{
    public class BetriebListQrViewModel : System.Waf.Applications.ViewModel<IModalContentView>, IModalContentViewModel
    {
        /// <summary>
        /// Total capacity per code. Each Set method subtracts its header size from this to get
        /// maxSize, the payload per piece.
        /// </summary>
        private const long maxqrSize = 1060;
        private long maxSize = BetriebListQrViewModel.maxqrSize;
        /// <summary>
        /// Hashed into every piece's header. Only a non-empty id passed to a Set method replaces
        /// it; otherwise the previous id stays.
        /// </summary>
        private string dataId = "onMobileExport";

        /// <summary>
        /// Only sleeps. Its completion event drives SlideShow, which restarts it while playing.
        /// </summary>
        private BackgroundWorker timerWorker;
        private MemoryStream originalData;
        private MemoryStream qrData;
        private string originalText;
        private string qrText;
        private string qrMessage;
        private int numberOfCodes;
        private int codeIndex;
        private bool isNextData;
        private bool isPrviousData;
        private bool isPlaying;
        /// <summary>
        /// Seconds to wait between slides, read by Timing on each run.
        /// </summary>
        public int ScrollInterval
        {
            get;
            set;
        }

        public BetriebListQrViewModel(IModalContentView view)
            : base(view)
        {
            this.timerWorker = new BackgroundWorker();
            this.timerWorker.DoWork += new DoWorkEventHandler(this.Timing);
            this.timerWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.SlideShow);
        }

        private void Timing(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so it touches no view-model state.
            Thread.Sleep(ScrollInterval * 1000);
        }

        public void SetQrCodeData(MemoryStream data, string dataId = null)
        {
            // Show sets Position for each piece, so a stream that cannot seek is ignored and the
            // previous content stays.
            if (data == null || !data.CanSeek)
            {
                return;
            }

            if (!string.IsNullOrEmpty(dataId))
            {
                this.dataId = dataId;
            }

            // 45 bytes are kept free for the raw header that Show writes in front of each binary
            // piece, leaving 1015 payload bytes.
            maxSize = BetriebListQrViewModel.maxqrSize - 45;
            originalText = null;
            originalData = data;
            originalData.Position = 0;

            CodeIndex = 0;

            // Example: 2500 bytes give ceil(2500 / 1015) = 3 codes. Data that fits in one code
            // leaves NumberOfCodes at 0, so the header shows 00000 as the count and no position
            // message appears.
            if (originalData.Length > maxSize)
            {
                CodeIndex = 0;
                NumberOfCodes = (int)Math.Ceiling((double)originalData.Length / maxSize);
            }
            else
            {
                QrMessage = null;
                NumberOfCodes = 0;
            }

            Show();
        }

        public MemoryStream QrData
        {
            get
            {
                return qrData;
            }
            set
            {
                if (qrData != value)
                {
                    qrData = value;
                    RaisePropertyChanged("QrData");
                };
            }
        }

        public void SetQrText(string data, string dataId = null)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            if (!string.IsNullOrEmpty(dataId))
            {
                this.dataId = dataId;
            }

            // 60 characters are kept free for the Base64-encoded header, leaving 1000 per piece.
            // The split below measures the compressed Base64 text, not the input.
            maxSize = BetriebListQrViewModel.maxqrSize - 60;
            originalData = null;
            originalText = CommonUtils.CompressBase64(data);

            CodeIndex = 0;

            // Example: 2500 compressed characters give 3 codes, covering 0-999, 1000-1999 and
            // 2000-2499.
            if (originalText.Length > maxSize)
            {
                CodeIndex = 0;
                NumberOfCodes = (int)Math.Ceiling((double)originalText.Length / maxSize);
            }
            else
            {
                QrMessage = null;
                NumberOfCodes = 0;
            }

            Show();
        }

        public string QrText
        {
            get
            {
                return qrText;
            }

            set
            {
                if (qrText != value)
                {
                    qrText = value;
                    RaisePropertyChanged("QrText");
                };
            }
        }

        public string QrMessage
        {
            get
            {
                return qrMessage;
            }

            set
            {
                if (qrMessage != value)
                {
                    qrMessage = value;
                    RaisePropertyChanged("QrMessage");
                };
            }
        }

        public int NumberOfCodes
        {
            get
            {
                return numberOfCodes;
            }

            set
            {
                if (numberOfCodes != value)
                {
                    numberOfCodes = value;
                    RaisePropertyChanged("NumberOfCodes");
                };
            }
        }

        public int CodeIndex
        {
            get
            {
                return codeIndex;
            }

            set
            {
                if (codeIndex != value)
                {
                    codeIndex = value;
                    RaisePropertyChanged("CodeIndex");
                };
            }
        }

        public bool IsNextData
        {
            get
            {
                return isNextData;
            }

            set
            {
                if (isNextData != value)
                {
                    isNextData = value;
                    RaisePropertyChanged("IsNextData");
                };
            }
        }

        public bool IsPreviousData
        {
            get
            {
                return isPrviousData;
            }

            set
            {
                if (isPrviousData != value)
                {
                    isPrviousData = value;
                    RaisePropertyChanged("IsPreviousData");
                };
            }
        }

        public bool IsPlaying
        {
            get
            {
                return isPlaying;
            }

            set
            {
                if (isPlaying != value)
                {
                    isPlaying = value;
                    RaisePropertyChanged("IsPlaying");
                };
            }
        }

        /// <summary>
        /// Text is checked first. Each Set method nulls the other source, so only one source is
        /// active.
        /// </summary>
        private void Show()
        {
            if (!string.IsNullOrEmpty(originalText))
            {
                // Start offset of the current piece. An index beyond the last piece ends the
                // display through Abort.
                long i = codeIndex * maxSize;
                if (i >= originalText.Length)
                {
                    Abort();
                    return;
                }

                // Header: the hash of dataId, then the 1-based index and the total, each padded to
                // five digits and separated by slashes.
                string finalize = CommonUtils.GetMd5Utf8(dataId) + "/" + string.Format("{0:d5}", CodeIndex + 1) + "/" + string.Format("{0:d5}", NumberOfCodes) + "/";
                finalize = Convert.ToBase64String(Encoding.UTF8.GetBytes(finalize));

                // Clearing QrData before setting QrText leaves only one of the two outputs
                // non-null for the view.
                QrData = null;
                QrText = finalize + originalText.Substring((int)i, (int)Math.Min(maxSize, originalText.Length - i));
                // For index 2 of 2500 characters, 3000 < 2500 is false, so no next piece is
                // offered.
                IsNextData = (codeIndex + 1) * maxSize < originalText.Length;
                IsPreviousData = i > 0;
            }
            else if (originalData != null)
            {
                originalData.Position = codeIndex * maxSize;
                if (originalData.Position >= originalData.Length)
                {
                    Abort();
                    return;
                }

                // A new stream is made per piece, so the published QrData reference is replaced
                // rather than overwritten.
                byte[] _buffer = new byte[maxSize];
                MemoryStream partData = new MemoryStream();
                {
                    int bytesRead;
                    if ((bytesRead = originalData.Read(_buffer, 0, _buffer.Length)) > 0)
                    {
                        string finalize = CommonUtils.GetMd5Utf8(dataId) + "/" +
                            string.Format("{0:d5}", CodeIndex + 1) + "/" +
                            string.Format("{0:d5}", NumberOfCodes) + "/";
                        byte[] data = Encoding.UTF8.GetBytes(finalize);
                        // Exactly 45 header bytes are written, the amount reserved in
                        // SetQrCodeData.
                        const int len = 45;

                        partData.Write(data, 0, len);
                        partData.Write(_buffer, 0, bytesRead);
                        partData.Flush();
                    }

                    QrText = null;
                    QrData = partData;
                }

                // Both flags come from the position after the read. For index 0 it is at most
                // maxSize, so there is no previous piece. For index 1 it lies past 1015.
                IsNextData = originalData.Position < originalData.Length;
                IsPreviousData = originalData.Position > maxSize;
            }
            else
            {
                Abort();
                return;
            }

            // A message such as 2/3 appears only when there are several codes.
            if (numberOfCodes > 0)
            {
                QrMessage = string.Format("{0}/{1}", CodeIndex + 1, NumberOfCodes);
            }
        }

        /// <summary>
        /// Stepping by hand stops a running slide show. SlideShow then returns without advancing
        /// when the pending wait ends.
        /// </summary>
        public void Next()
        {
            CodeIndex = CodeIndex + 1;
            IsPlaying = false;

            Show();
        }

        public void Previous()
        {
            CodeIndex = CodeIndex - 1;
            IsPlaying = false;

            Show();
        }

        /// <summary>
        /// Starts the worker only when it is idle. Toggling during a wait lets that wait finish,
        /// and SlideShow then acts on the current IsPlaying.
        /// </summary>
        public void PlayStop()
        {
            IsPlaying = !IsPlaying;

            if (!timerWorker.IsBusy)
            {
                timerWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Advances one piece per finished wait. Past the last piece Show calls Abort, which clears
        /// IsPlaying, so the worker is not restarted.
        /// </summary>
        private void SlideShow(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!isPlaying)
            {
                return;
            }

            CodeIndex = CodeIndex + 1;

            Show();

            if (isPlaying && !timerWorker.IsBusy)
            {
                timerWorker.RunWorkerAsync();
            }
        }

        public void Close()
        {
            ViewCore.Close();
        }

        /// <summary>
        /// Clears the binary output and stops playing before closing the view.
        /// </summary>
        public void Abort()
        {
            QrData = null;
            IsPlaying = false;

            Close();
        }

        public object ModalContentPresenter
        {
            get;
            set;
        }

        public void BeforeShow()
        {
            ViewCore.BeforeShow();
        }
    }
}
