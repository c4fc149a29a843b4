/*
 * A reusable text block with a name, position, content and context.
 */
using MobileClientXT.Foundation;
using System;

namespace MobileClientXT.Domain
{
    public class TextBaustein : Transferable
    {
        private const int PREVIEW_LENGTH = 100;

        public String Name { get; set; }
        public int Position { get; set; }
        public String Content { get; set; }     
        public string AdditionalContent { get; set; }       
        /// <summary>
        /// Computed on every read from Content with a limit of 100 characters, so it follows any
        /// change to Content.
        /// </summary>
        public String ContentPreview { get { return Content.ShortenString(PREVIEW_LENGTH); } }
        public String Context { get; set; }
        public String Process { get; set; }
        public Boolean Edit{get; set; }
    }
}
