/*
 * Wraps a MemoryStream together with an optional name.
 */
using System;
using System.IO;

namespace MobileClientXT.Domain.Sys
{
    public class StreamContainer
    {
        #region Konstruktor

        public StreamContainer()
        {
            Stream = new MemoryStream();
        }

        public StreamContainer(byte[] data)
        {
            Stream = new MemoryStream();
            // After the write, Position is at the end of the data, so readers must reset it to 0.
            // Passing null data throws.
            Stream.Write(data, 0, data.Length);
        }
        #endregion

        public MemoryStream Stream { get; private set; }
        public String Name { get; set; }
    }
}
