/*
 * View model for one node in the control point assistant tree. A node is a folder or a control
 * point, and its id and kind are fixed at construction. Name, TextPreview, HasChildren and
 * HasSubFolder raise change notifications. IsFolder, IsKontrollPunkt and part of HasChildren are
 * derived from the kind. Equality and hashing use only the id, so nodes can be found in lists and
 * sets by id.
 */
using System.ComponentModel;

namespace MobileClientXT.Applications.ViewTypes
{
    public class KontrollPunktAssistentItemViewType : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only in the constructor, and read through GetId, Equals and GetHashCode.
        /// </summary>
        private string id;
        private KontrollPunktAssistentItemType kpaType;
        private string name;
        private string text;
        private bool hasChildren;
        private bool hasSubFolder;
        public bool AllNodesLoaded { get; set; }

        public KontrollPunktAssistentItemViewType(string id, KontrollPunktAssistentItemType kpaType, int? hervorhebung = null)
        {
            this.id = id;
            this.kpaType = kpaType;
            Hervorhebung = hervorhebung;
            // A new node starts as fully loaded.
            AllNodesLoaded = true;
        }

        public int? Hervorhebung { get; set; }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string TextPreview
        {
            get
            {
                // Text made only of whitespace is shown as no preview. For example, "  " gives
                // null, while " a " is returned unchanged.
                if (text != null && text.Trim() == string.Empty)
                    return null;
                return text;
            }
            set
            {
                // The comparison uses the raw stored text, so changing "  " to "" raises a
                // notification even though the getter returns null both times.
                if (text != value)
                {
                    text = value;
                    RaisePropertyChanged("TextPreview");
                }
            }
        }

        public bool HasChildren
        {
            get
            {
                // A control point node always reports children. For such a node, the setter still
                // stores and announces the flag, but the getter does not change.
                return hasChildren || kpaType == KontrollPunktAssistentItemType.kpaiKontrollpunkt;
            }
            set
            {
                if (hasChildren != value)
                {
                    hasChildren = value;
                    RaisePropertyChanged("HasChildren");
                }
            }
        }

        public bool HasSubFolder
        {
            get { return hasSubFolder; }
            set
            {
                if (hasSubFolder != value)
                {
                    hasSubFolder = value;
                    RaisePropertyChanged("HasSubFolder");
                }
            }
        }

        public bool IsFolder
        {
            get { return kpaType == KontrollPunktAssistentItemType.kpaiFolder; }
        }

        public bool IsKontrollPunkt
        {
            get { return kpaType == KontrollPunktAssistentItemType.kpaiKontrollpunkt; }
        }

        public string GetId()
        {
            return id;
        }

        public KontrollPunktAssistentItemType GetItemType()
        {
            return kpaType;
        }

        // jetziger Pfad relativ zum Kp-Assistent
        public string Path { get; set; }

        #region INotifyPropertyChanged, Aktualisierung der UI

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Equality uses only the id, so two nodes with the same id but different names or paths
        /// are equal. GetHashCode also uses only the id, so hash-based collections treat such
        /// nodes as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as KontrollPunktAssistentItemViewType;
            // Two nodes with null ids are equal, because string.Equals treats two nulls as equal.
            return other != null && string.Equals(other.id, id);
        }

        public override int GetHashCode()
        {
            // A null id hashes to 0, which matches Equals treating null ids as equal.
            return id != null ? id.GetHashCode() : 0;
        }
    }
}
