/*
 * Exposes a server export as a forward-only, read-only stream. When singleRequest is given, Read
 * just forwards to one response stream that is fetched on first use. Otherwise Read drains an
 * in-memory chunk and calls NextChunk for the next one until the EOF marker has been seen.
 * NextChunk answers null responses with replay requests and wait-marker responses with pauses,
 * drawing both from one MaxRetries budget per chunk, and it throws on error markers. Unset markers
 * never match. Close discards an unfinished chunked export on the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;

namespace MobileClientXT.RemoteServices.UnifiedExportService
{
    /// <summary>
    /// Liest einen partitionierten Export als einen durchgehenden Stream. Jeder Block wird einzeln
    /// beim Server abgeholt (next), ein fehlerhafter Block wird erneut angefordert (replay). Der
    /// Server meldet mit Markierungen, dass der Export noch nicht bereit ist (WaitMarker), dass er
    /// beendet ist (EOFMarker) oder dass ein Fehler vorliegt (ErrorMarker).
    /// </summary>
    public class UnifiedNetworkStream : Stream
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly string token;
        private readonly Func<string, bool, Stream> partitionRequest;
        private readonly Action<string> disposeAction;
        private readonly Func<string, bool, Stream> singleRequest;

        private Stream singleStream;
        /// <summary>
        /// The current chunk and the read offset into it; Read fetches a new chunk when
        /// chunkPosition reaches chunk.Length.
        /// </summary>
        private byte[] chunk;
        private int chunkPosition;
        /// <summary>
        /// Set when the EOF marker is found (chunked mode) or a read returns 0 (single mode); Close
        /// relies on it to decide whether to discard the export.
        /// </summary>
        private bool eof;
        /// <summary>
        /// Makes the server-side discard run at most once, even if Close or Dispose is called
        /// repeatedly.
        /// </summary>
        private bool closed;

        /// <param name="token">Download-Token des Exports</param>
        /// <param name="partitionRequest">liefert den nächsten Block (replay = true: den letzten Block erneut), null bei fehlerhafter Antwort</param>
        /// <param name="disposeAction">bricht den Export auf dem Server ab</param>
        /// <param name="singleRequest">optional: liefert den ganzen Export in einer Antwort statt in Blöcken</param>
        public UnifiedNetworkStream(string token, Func<string, bool, Stream> partitionRequest, Action<string> disposeAction, Func<string, bool, Stream> singleRequest)
        {
            this.token = token;
            this.partitionRequest = partitionRequest;
            this.disposeAction = disposeAction;
            this.singleRequest = singleRequest;
        }

        public byte[] EOFMarker { get; set; }

        public byte[] WaitMarker { get; set; }

        public List<byte[]> ErrorMarker { get; set; }

        public int MaxRetries { get; set; }

        public int WaitSeconds { get; set; }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // Single mode skips all marker and retry handling; the bytes are returned as they
            // arrive.
            if (singleRequest != null)
            {
                if (singleStream == null)
                    singleStream = singleRequest(token, false);
                int read = singleStream.Read(buffer, offset, count);
                eof = read == 0;
                return read;
            }
            // This loops because a chunk can be empty, for example when the EOF marker is at
            // position 0 or a response body has no bytes, so one Read may fetch several chunks.
            while (!eof && (chunk == null || chunkPosition >= chunk.Length))
            {
                chunk = NextChunk();
                chunkPosition = 0;
            }
            // Reached only after eof with no bytes left; returning 0 signals the end of the
            // stream.
            if (chunk == null || chunkPosition >= chunk.Length)
                return 0;
            // A Read never spans two chunks; with 10 bytes left and a count of 4096, it copies 10.
            int length = Math.Min(count, chunk.Length - chunkPosition);
            Array.Copy(chunk, chunkPosition, buffer, offset, length);
            chunkPosition += length;
            return length;
        }

        private byte[] NextChunk()
        {
            // One counter covers both replays and waits: with MaxRetries 3, the fourth failure of
            // either kind throws, and with MaxRetries 0 the first one does.
            int retries = 0;
            bool replay = false;
            while (true)
            {
                byte[] data = null;
                using (Stream response = partitionRequest(token, replay))
                {
                    if (response != null)
                    {
                        // Die Antwort kann bereits gelesen vorliegen (MemoryStream am Ende)
                        if (response.CanSeek)
                            response.Seek(0, SeekOrigin.Begin);
                        var memoryStream = new MemoryStream();
                        response.CopyTo(memoryStream);
                        data = memoryStream.ToArray();
                    }
                }
                // Null comes only from partitionRequest; an empty body gives an empty array and
                // continues below.
                if (data == null)
                {
                    // Block unvollständig (Checksumme): den letzten Block erneut anfordern
                    if (++retries > MaxRetries)
                        throw new IOException("Der Export-Block konnte nicht vollständig gelesen werden.");
                    logger.Warn("Block wird erneut angefordert ({0}/{1})", retries, MaxRetries);
                    replay = true;
                    continue;
                }
                // Error markers are checked before the wait and EOF markers, so a chunk that holds
                // both an error marker and the EOF marker is rejected.
                if (ErrorMarker != null && ErrorMarker.Any(marker => IndexOf(data, marker) >= 0))
                {
                    // The whole chunk is decoded as UTF-8, so the server's text appears in the
                    // exception message.
                    throw new InvalidOperationException("Der Export wurde vom Server abgewiesen: " + System.Text.Encoding.UTF8.GetString(data));
                }
                // A wait response carries no data; after the pause, a regular (non-replay) request
                // is sent again.
                if (IndexOf(data, WaitMarker) >= 0)
                {
                    if (++retries > MaxRetries)
                        throw new TimeoutException("Der Export wurde vom Server nicht rechtzeitig bereitgestellt.");
                    logger.Debug("Export noch nicht bereit, warte {0} s ({1}/{2})", WaitSeconds, retries, MaxRetries);
                    Thread.Sleep(TimeSpan.FromSeconds(WaitSeconds));
                    replay = false;
                    continue;
                }
                // Keeps the bytes before the marker and drops the marker and everything after it;
                // for example, 5 data bytes followed by the marker return those 5 bytes and end
                // the stream.
                int eofPosition = IndexOf(data, EOFMarker);
                if (eofPosition >= 0)
                {
                    eof = true;
                    return data.Take(eofPosition).ToArray();
                }
                return data;
            }
        }

        /// <summary>
        /// Returns the first start index of marker in data, or -1. A null or empty marker never
        /// matches, and a marker longer than data skips the loop entirely.
        /// </summary>
        private static int IndexOf(byte[] data, byte[] marker)
        {
            if (marker == null || marker.Length == 0)
                return -1;
            for (int start = 0; start <= data.Length - marker.Length; start++)
            {
                int i = 0;
                while (i < marker.Length && data[start + i] == marker[i])
                    i++;
                if (i == marker.Length)
                    return start;
            }
            return -1;
        }

        public override void Close()
        {
            if (!closed)
            {
                closed = true;
                // In single mode, only the response stream is closed; the discard below applies to
                // chunked mode alone.
                if (singleStream != null)
                    singleStream.Close();
                // Ein vorzeitig beendeter Export wird auf dem Server verworfen
                if (!eof && singleRequest == null && disposeAction != null)
                {
                    // A failed discard is only logged, so Close does not throw during disposal.
                    try
                    {
                        disposeAction(token);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(ex, "Der Export {0} konnte auf dem Server nicht verworfen werden.", token);
                    }
                }
            }
            // Runs on every call and performs the base Stream disposal.
            base.Close();
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            // Length and Position are not known for a network export read chunk by chunk, so these
            // members throw, like Seek and SetLength.
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
