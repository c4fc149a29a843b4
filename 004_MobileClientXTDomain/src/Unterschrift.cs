/*
 * A signature, held as both a bitmap and a stroke string, which tells bound views when either of
 * them changes. Two instances count as equal when their Identifier strings match, and the hash
 * code uses the same string, so the two stay consistent in sets and dictionaries.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace MobileClientXT.Domain
{
    public class Unterschrift: INotifyPropertyChanged
    {
        /// <summary>
        /// Only Identifier takes part in equality; image, strokes and info text are ignored.
        /// </summary>
        protected bool Equals(Unterschrift other)
        {
            return string.Equals(Identifier, other.Identifier);
        }

        public override int GetHashCode()
        {
            // Null identifiers hash to 0, which matches String.Equals treating two nulls as equal.
            return Identifier != null ? Identifier.GetHashCode() : 0;
        }

        private Bitmap signatur;
        private string strokes;

        public string Identifier { get; set; }

        public Bitmap Signatur
        {
            get { return signatur; }
            set
            {
                // Compares references, so assigning a different bitmap with the same content still
                // raises the event.
                if (!ReferenceEquals(signatur, value))
                {
                    signatur = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string SignatureInfoText { get; set; }

        public string Strokes
        {
            get { return strokes; }
            set
            {
                // String comparison by value, so assigning the same text raises no event.
                if (strokes != value)
                {
                    strokes = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Two signatures that both have a null Identifier compare as equal.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            var other = obj as Unterschrift;
            return (other != null) && String.Equals(Identifier, other.Identifier);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so the setters pass no
        /// argument.
        /// </summary>
        private void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
