/*
 * Wraps one KontrollPunktBase record as a bindable, validatable view object for a control point.
 * BindToViewModel copies a record in, the property setters keep the derived flags and texts in
 * step while the user edits, and BindToModel writes the state back into a record. Setters cascade:
 * entering a text, entering a remedy text or setting a violation marks the point as checked, and
 * that change is pushed to the owning KontrollBereich. Choosing a detail catalog entry recomputes
 * TextblockContext and drops texts that still equal their remembered catalog default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewTypes
{
    public class KontrollPunktBaseViewType : INotifyPropertyChanged,
        IModelBinder<KontrollPunktBase>,
         IDataErrorInfo
    {
        private bool isValid;
        /// <summary>
        /// Holds the validation rules; Clone replaces it so the copy validates its own state
        /// instead of the original's.
        /// </summary>
        private DataErrorSupport dataErrorSupport;

        public KontrollPunktBaseViewType()
        {
            // Starts with an empty remedy result whose Behebung is kpbNone, and BindToViewModel
            // writes into this object rather than creating a new one.
            BehebungsZeitraumResult = new BehebungsZeitraumResult();
            BehebungsZeitraumResult.Behebung = KontrollPunktBehebung.kpbNone;
            isVorbelegterVerstoss = false;

            // A new GUID is the default Id; BindToViewModel overwrites it with the record's Id,
            // and Clone keeps the same Id.
            Id = CommonUtils.GenerateGUID();

            // Validierungsregeln
            dataErrorSupport = new DataErrorSupport(this)
                .AddValidationRule("DetailKontrollPunkt", ValidateDetailKontrollPunkt);
        }

        #region IDataErrorInfo

        /// <summary>
        /// Asked with a field key whether that field is required; while it is unset,
        /// ValidateDetailKontrollPunkt never reports an error.
        /// </summary>
        public Func<string, bool> GetIsMandatoryField
        { get; set; }

        /// <summary>
        /// Callback that the IsValid setter invokes; Clone shares it with the copy because
        /// MemberwiseClone copies references.
        /// </summary>
        public Action RenewValidation { get; set; }

        string IDataErrorInfo.Error
        {
            get { return dataErrorSupport.Error; }
        }

        string IDataErrorInfo.this[string memberName]
        {
            get { return dataErrorSupport[memberName]; }
        }

        public DataErrorSupport DataErrorSupport
        {
            get { return dataErrorSupport; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set
            {
                if (isValid != value)
                {
                    isValid = value;
                    RaisePropertyChanged("IsValid");
                }

                // Runs on every assignment, also when the value did not change.
                if (RenewValidation != null)
                {
                    RenewValidation();
                }
            }
        }

        /// <summary>
        /// Validation rule for DetailKontrollPunkt that returns an error text, or an empty string
        /// when there is no error. An error arises only when the point is checked, no detail entry
        /// is chosen and GetIsMandatoryField reports the key KontrolleDetailKontrollPunkt as
        /// mandatory. The message names as much as is known: area and main entry, area only, or
        /// neither.
        /// </summary>
        public virtual string ValidateDetailKontrollPunkt(object objectInstance, string memberName)
        {
            if (IsKontrolliert && DetailKontrollPunkt == null &&
                GetIsMandatoryField != null && GetIsMandatoryField("KontrolleDetailKontrollPunkt"))
            {
                // Prüfungen/Kontrollen
                if (KontrollBereich != null && KontrollPunktCatEntry != null &&
                    !KontrollPunktCatEntry.UseInKennzichnungsKontrolle == true)
                {
                    // Reached only when both the area and the main entry exist and the entry's
                    // UseInKennzichnungsKontrolle is false; area 'A' with entry 'B' gives "'A' >
                    // 'B': Ein Detailkontrollpunkt muss zugeordnet werden".
                    return string.Format("'{0}' > '{1}': Ein Detailkontrollpunkt muss zugeordnet werden",
                        KontrollBereich.Name, KontrollPunktCatEntry.ShortName);
                }

                // A main entry whose UseInKennzichnungsKontrolle is set, or no main entry at all,
                // falls through to the area-only message.
                if (KontrollBereich != null)
                {
                    return string.Format("'{0}': Ein Detailkontrollpunkt muss zugeordnet werden",
                        KontrollBereich.Name);
                }

                return "Ein Detailkontrollpunkt muss zugeordnet werden";
            }
            // An empty string is the IDataErrorInfo convention for no error.
            return "";
        }

        #endregion

        /// <summary>
        /// Code of the detail entry if one is chosen, otherwise the code of the main entry; it is
        /// recomputed whenever either entry is assigned.
        /// </summary>
        private string textblockContext;

        private string text;
        private string behebungstext;
        private KontrollBereichViewType kontrollBereich;
        private KontrollPunkteCatalogEntry kontrollPunktCatEntry;
        private IEnumerable<KontrollPunkteCatalogEntry> detailCatalog;
        private Domain.Catalogs.KontrollPunkteCatalogEntry detailKontrollPunkt;
        private bool isKontrolliert;
        private bool isVerstoss;
        /// <summary>
        /// While this field is set, typing a Text does not mark the point as checked, even after
        /// the point has become checked or a violation.
        /// </summary>
        private bool isVorbelegterVerstoss;

        private bool isPictureAttached;
        private BehebungsZeitraumResult behebungsZeitraumResult;
        private KontrollPunktBase kontrollPunkt;
        /// <summary>
        /// Any non-empty value locks the detail entry; see CanChangeDetailKontrollPunkt.
        /// </summary>
        private string kpaNode;

        public string Id { get; set; }

        public bool HasCatalogDescription
        {
            get { return KontrollPunktCatEntry != null && !string.IsNullOrEmpty(KontrollPunktCatEntry.Description); }
        }

        public string TextblockContext
        {
            get { return textblockContext; }
            set
            {
                if (textblockContext != value)
                {
                    textblockContext = value;
                    RaisePropertyChanged("TextblockContext");
                }
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                if (text != value)
                {
                    text = value;
                    // The raw field is tested, not IsVorbelegterVerstoss. Clearing the text never
                    // unchecks the point.
                    if (!string.IsNullOrEmpty(text) && !isVorbelegterVerstoss)
                    {
                        IsKontrolliert = true;
                    }
                    RaisePropertyChanged("Text");
                    // TextEntered is derived from Text, so it is announced here too.
                    RaisePropertyChanged("TextEntered");
                }
            }
        }

        public bool TextEntered
        {
            get { return !string.IsNullOrEmpty(Text); }
        }

        public string Behebungstext
        {
            get { return behebungstext; }
            set
            {
                if (behebungstext != value)
                {
                    behebungstext = value;
                    // Any non-empty remedy text marks the point as checked, with no pre-fill
                    // exception; clearing it never unchecks.
                    if (!string.IsNullOrEmpty(behebungstext))
                    {
                        IsKontrolliert = true;
                    }
                    RaisePropertyChanged("Behebungstext");
                }
            }
        }

        public KontrollBereichViewType KontrollBereich
        {
            get { return kontrollBereich; }
            set
            {
                if (kontrollBereich != value)
                {
                    kontrollBereich = value;
                    RaisePropertyChanged("KontrollBereich");
                }
            }
        }

        public KontrollPunkteCatalogEntry KontrollPunktCatEntry
        {
            get { return kontrollPunktCatEntry; }
            set
            {
                if (kontrollPunktCatEntry != value)
                {
                    kontrollPunktCatEntry = value;
                    RaisePropertyChanged("KontrollPunktCatEntry");
                    // HasCatalogDescription depends on this entry, and DetailKontrollPunkt is
                    // re-announced because its validation message names this entry.
                    RaisePropertyChanged("HasCatalogDescription");
                    RaisePropertyChanged("DetailKontrollPunkt");
                }

                // Runs on every assignment, changed or not. Example: a detail code "A.1.2" wins
                // over a main code "A.1"; with no detail entry "A.1" is used, and with neither the
                // context becomes null.
                TextblockContext = detailKontrollPunkt != null ? detailKontrollPunkt.Code : kontrollPunktCatEntry != null ? kontrollPunktCatEntry.Code : null;
            }
        }

        public IEnumerable<KontrollPunkteCatalogEntry> DetailCatalog
        {
            get { return detailCatalog; }
            set
            {
                if (detailCatalog != value)
                {
                    detailCatalog = value;
                    RaisePropertyChanged("DetailCatalog");
                }
            }
        }

        public Domain.Catalogs.KontrollPunkteCatalogEntry DetailKontrollPunkt
        {
            get { return detailKontrollPunkt; }
            set
            {
                if (detailKontrollPunkt != value)
                {
                    detailKontrollPunkt = value;
                    RaisePropertyChanged("DetailKontrollPunkt");
                    // Only a real change of detail entry resets the texts; ResetText decides which
                    // texts are dropped.
                    ResetText();
                }

                TextblockContext = detailKontrollPunkt != null ? detailKontrollPunkt.Code : kontrollPunktCatEntry != null ? kontrollPunktCatEntry.Code : null;
            }
        }

        public bool IsKontrolliert
        {
            get { return isKontrolliert; }
            set
            {
                if (isKontrolliert != value)
                {
                    isKontrolliert = value;
                    RaisePropertyChanged("IsKontrolliert");
                    // IsVorbelegterVerstoss and the DetailKontrollPunkt validation both read
                    // IsKontrolliert, so both are re-announced.
                    RaisePropertyChanged("IsVorbelegterVerstoss");
                    RaisePropertyChanged("DetailKontrollPunkt");

                    // Both area notifications are skipped when no area is assigned.
                    if (kontrollBereich != null)
                    {
                        KontrollBereich.RaiseVorbelegteVerstoesseChanged();
                        kontrollBereich.RaiseKontrollPunkteChanged();
                    }
                }
            }
        }

        public bool IsVerstoss
        {
            get { return isVerstoss; }
            set
            {
                if (isVerstoss != value)
                {
                    if (value)
                    {
                        // This runs before isVerstoss is stored, so the notifications raised by
                        // IsKontrolliert still see the old violation state.
                        IsKontrolliert = true;
                    }
                    isVerstoss = value;

                    // The text is replaced only if the user has not written their own: switching
                    // on inserts VerstossText, switching off inserts FeststellungsText. OldText
                    // then records it, so ResetText later treats it as unedited.
                    if (CanReplaceTextWithDefault() && detailKontrollPunkt != null)
                    {
                        Text = value ? detailKontrollPunkt.VerstossText : detailKontrollPunkt.FeststellungsText;
                        OldText = Text; // old text ist der gleiche, da es vom catalog neu kommt
                    }

                    RaisePropertyChanged("IsVerstoss");
                    RaisePropertyChanged("IsVorbelegterVerstoss");
                    if (kontrollBereich != null)
                    {
                        KontrollBereich.RaiseVorbelegteVerstoesseChanged();
                    }
                }
            }
        }

        /// <summary>
        /// True when Text is empty or, ignoring whitespace, equals either catalog default of the
        /// chosen detail entry; "Mangel  vorhanden" matches a VerstossText "Mangel vorhanden".
        /// </summary>
        private bool CanReplaceTextWithDefault()
        {
            return
                string.IsNullOrEmpty(text) ||
                 (detailKontrollPunkt != null &&
                   (string.Equals(text.RemoveWhitespace(), detailKontrollPunkt.VerstossText.RemoveWhitespace()) ||
                    string.Equals(text.RemoveWhitespace(), detailKontrollPunkt.FeststellungsText.RemoveWhitespace())));
        }

        public bool IsVorbelegterVerstoss
        {
            // Reports a pre-filled violation only while the point is neither a violation nor
            // checked; the stored flag itself stays set.
            get { return isVorbelegterVerstoss && !isVerstoss && !isKontrolliert; }
            set
            {
                if (isVorbelegterVerstoss != value)
                {
                    isVorbelegterVerstoss = value;
                    RaisePropertyChanged("IsVorbelegterVerstoss");
                }
            }
        }

        public bool IsPictureAttached
        {
            get { return isPictureAttached; }
            set
            {
                if (isPictureAttached != value)
                {
                    isPictureAttached = value;
                    RaisePropertyChanged("IsPictureAttached");
                }
            }
        }

        public BehebungsZeitraumResult BehebungsZeitraumResult
        {
            get { return behebungsZeitraumResult; }
            set
            {
                if (behebungsZeitraumResult != value)
                {
                    behebungsZeitraumResult = value;
                    RaisePropertyChanged("BehebungsZeitraumResult");
                }
            }
        }

        public KontrollPunktBase KontrollPunkt
        {
            get { return kontrollPunkt; }
            set
            {
                if (kontrollPunkt != value)
                {
                    kontrollPunkt = value;
                    RaisePropertyChanged("KontrollPunkt");
                }
            }
        }

        public string KpaNode
        {
            get { return kpaNode; }
            set
            {
                if (kpaNode != value)
                {
                    kpaNode = value;
                    RaisePropertyChanged("KpaNode");
                    RaisePropertyChanged("CanChangeDetailKontrollPunkt");
                }
            }
        }

        public bool CanChangeDetailKontrollPunkt
        {
            // False as soon as KpaNode holds any text; the KpaNode setter announces this change.
            get { return string.IsNullOrEmpty(KpaNode); }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private
            void RaisePropertyChanged(string propertyName)
        {
            // The delegate is copied to a local so a handler removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Loads a record into this view object; a null record leaves everything unchanged. Order
        /// matters: IsKontrolliert and IsVerstoss are set before Text, so a violation may first
        /// insert a catalog default that the record's Text then overwrites, and a non-empty Text
        /// can still mark the point as checked even when the record says it is not.
        /// </summary>
        public void BindToViewModel(KontrollPunktBase instance)
        {
            if (instance == null)
                return;

            Id = instance.Id;

            BehebungsZeitraumResult.DeadLine = instance.BehebungsZeitraum;
            BehebungsZeitraumResult.BehebungsDatum = instance.BehebungsDatum;
            BehebungsZeitraumResult.Behebung = instance.KontrollPunktBehebung;

            IsKontrolliert = instance.IsKontrolliert;

            // Only a true flag is copied, so a violation already set on this object is not cleared
            // by a record without one.
            if (instance.IsVerstoss)
            {
                IsVerstoss = true;
            }

            Text = instance.Text;
            Behebungstext = instance.Behebungstext;

            KpaNode = instance.KpaNode;

            KontrollPunkt = instance;
        }

        /// <summary>
        /// Writes the current state into the caller's record and returns that same record, so the
        /// record must not be null.
        /// </summary>
        public KontrollPunktBase BindToModel(KontrollPunktBase instance)
        {
            if (BehebungsZeitraumResult != null)
            {
                instance.BehebungsZeitraum = BehebungsZeitraumResult.DeadLine;
                instance.BehebungsDatum = BehebungsZeitraumResult.BehebungsDatum;
                instance.KontrollPunktBehebung = BehebungsZeitraumResult.Behebung;
            }

            instance.IsKontrolliert = IsKontrolliert;
            instance.IsVerstoss = IsVerstoss;
            // The detail entry is stored only if it has an Id; otherwise the main entry, which may
            // be null, is stored.
            instance.KontrollPunkteCatalogEntry = DetailKontrollPunkt != null && DetailKontrollPunkt.Id != null ?
                DetailKontrollPunkt : KontrollPunktCatEntry;

            // Empty text is stored as null, and the remedy text is kept only for violations.
            instance.Text = string.IsNullOrEmpty(Text) ? null : Text;
            instance.Behebungstext = IsVerstoss ? Behebungstext : null;

            // Without a main entry, name and code become empty strings rather than null.
            instance.HauptKontrollPunktBezeichnung = KontrollPunktCatEntry != null
                ? KontrollPunktCatEntry.ShortName
                : "";

            instance.HauptKontrollPunktCode = KontrollPunktCatEntry != null ? KontrollPunktCatEntry.Code : "";

            instance.KpaNode = KpaNode;

            instance.Id = Id;

            return instance;
        }

        /// <summary>
        /// Sets both entries from one catalog entry c. The main entry is the item with the longest
        /// code that prefixes c.Code: for "A.1.2" and main codes "A", "A.1" and "B", the item "A.1"
        /// wins. With no match, or a null c or code, it becomes null. The detail entry is the first
        /// item whose ExternalId equals c's by object.Equals. A null list leaves its entry
        /// unchanged.
        /// </summary>
        public void AssignKontrollPunktCatalogEntry(KontrollPunkteCatalogEntry c,
            IEnumerable<KontrollPunkteCatalogEntry> hauptKpList,
            IEnumerable<KontrollPunkteCatalogEntry> detailKpList
            )
        {
            if (hauptKpList != null)
            {
                // Finde den höchsten Code der dem Haupt-KP des Detail-KPs entspricht
                KontrollPunktCatEntry = hauptKpList
                    .Where(fav => fav != null && fav.Code != null && c != null && c.Code != null && c.Code.StartsWith(fav.Code))
                    .OrderByDescending(fav => fav.Code.Length).FirstOrDefault();
            }

            if (detailKpList != null)
            {
                DetailKontrollPunkt = detailKpList.FirstOrDefault(val =>
                    Equals(val.ExternalId, c.ExternalId));
            }
        }

        /// <summary>
        /// A shallow copy: the clone shares the PropertyChanged subscribers, the callbacks, the Id
        /// and the BehebungsZeitraumResult object with the original. Only the validation support is
        /// rebuilt, so its rule reads the clone's state.
        /// </summary>
        public KontrollPunktBaseViewType Clone()
        {
            var clone = (KontrollPunktBaseViewType)MemberwiseClone();
            clone.dataErrorSupport = new DataErrorSupport(clone)
                .AddValidationRule("DetailKontrollPunkt", clone.ValidateDetailKontrollPunkt);
            return clone;
        }

        /// <summary>
        /// Called when the detail entry changes. After trimming, a text is dropped if it still
        /// equals its remembered default and is not the new entry's own default. With OldText and
        /// Text both "X" and a new VerstossText "Y", Text becomes null; with a VerstossText "X" it
        /// stays.
        /// </summary>
        void ResetText()
        {
            if (Text != null)
            {
                // Trimming goes through the setters, so a changed non-empty text also marks the
                // point as checked.
                Text = Text.TrimEnd('\r', '\n');
            }

            if (Behebungstext != null)
            {
                Behebungstext = Behebungstext.TrimEnd('\r', '\n');
            }

            if (!string.IsNullOrEmpty(Text) && string.Equals(OldText, Text))
            {
                if (DetailKontrollPunkt == null || !string.Equals(Text, DetailKontrollPunkt.VerstossText))
                {
                    Text = null;
                }
            }

            if (!string.IsNullOrEmpty(Behebungstext) && string.Equals(OldBText, Behebungstext))
            {
                if (DetailKontrollPunkt == null || !string.Equals(Behebungstext, DetailKontrollPunkt.BehebungsText))
                {
                    Behebungstext = null;
                }
            }
        }

        /// <summary>
        /// The text last inserted from the catalog by the IsVerstoss setter; ResetText compares
        /// against it.
        /// </summary>
        public string OldText { get; set; }

        /// <summary>
        /// Remedy-text counterpart of OldText, compared in ResetText and not assigned within this
        /// class.
        /// </summary>
        public string OldBText { get; set; }
    }
}
