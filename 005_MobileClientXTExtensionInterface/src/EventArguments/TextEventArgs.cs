/*
 * Carries the data of a text-entry request: a title, text and length limit, each with an
 * additional counterpart, plus an optional spellcheck flag, a context and a process string. The
 * constructor sets only Title and MaxLength, and MaxLength defaults to 0.
 */
using System;

namespace MobileClientXT.ExtensionInterface.EventArguments
{
    public class TextEventArgs : EventArgs
    {
        public TextEventArgs(string title = null, int maxLength = 0)
        {
            Title = title;
            MaxLength = maxLength;
        }

        public string Title { get; set; }
        public string AdditionalTitle { get; set; }
        public string Text { get; set; }
        public string AdditionalText { get; set; }
        public int MaxLength { get; set; }
        public int AdditionalMaxLength { get; set; }
        public bool? IsSpellcheck { get; set; }
        public string Context { get; set; }
        public string Process { get; set; }
    }
}
