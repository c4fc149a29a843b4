/*
 * View model for an attachment form made of many independent check flags and four free-text
 * fields, all stored as extended properties of an LmProbenahme document. Every property follows
 * one pattern: a backing field, a getter, and a setter that writes the field and raises
 * PropertyChanged only when the value really changes. Each property also carries
 * SerializeModelProperty with IsExportProperty set to false. BindToViewModel restores the values
 * from the property group stored under the class's full type name, and BindToModel writes them
 * back under that same key, so the two methods work as a pair. No property reads or changes
 * another, so no combination of flags is enforced here.
 */
using System.Runtime.CompilerServices;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Extensions.lmpftNIZusatzstoffe
{
  /// <summary>
  ///   ViewModel of the additives attachment form. It has methods for saving and
  ///   restoring the current workload.
  /// </summary>
  public class AttachmentFormNIZusatzstoffeViewModel : DocumentLmProbenahmeBase
  {
    /// <summary>
    /// Backing fields for the check flags; nothing in this class assigns them outside their
    /// setters, so a fresh instance has all of them false until deserialization or the UI sets
    /// them.
    /// </summary>
    private bool isAushang;
    private bool isAufzeichnung;
    /// <summary>
    /// Nein and Ja are two independent fields rather than one value, so both, one or neither may be
    /// true at the same time.
    /// </summary>
    private bool isAufzeichnungEndverbraucherNein;
    private bool isAufzeichnungEndverbraucherJa;
    /// <summary>
    /// Same two-field layout as the Endverbraucher pair, with no code keeping Nein and Ja
    /// exclusive.
    /// </summary>
    private bool isHinweisAufzeichnungNein;
    private bool isHinweisAufzeichnungJa;
    /// <summary>
    /// The blank-line groups below only order the fields; they carry no behavior, and each field
    /// belongs to exactly one property.
    /// </summary>
    private bool isNatriumacetat;
    private bool isAscorbinsaeure;
    private bool isNatriumascorbat;
    private bool isNatriumlactat;
    private bool isNatriumzitrat;
    private bool isNatriumdiphosphat;
    private bool isNatriumpolyphosphat;

    private bool isEssig;
    private bool isMilchsaeure;
    private bool isZitronenaeure;
    private bool isGlucono;

    private bool isTocopherol;
    private bool isIsoascorbinsaeure;
    private bool isNatriumisoascorbat;

    private bool isKaliumsorbat;
    private bool isBenzoesaeure;
    private bool isNatriumbenzoat;

    private bool isNitritpoekelsalz;
    private bool isJodNitritpoekelsalz;
    private bool isNatriumnitrat;
    private bool isKaliumnitrat;

    private bool isMononatriumglutamat;
    private bool isNatriumguanylat;
    private bool isNatriuminosinat;

    private bool isLecithin;
    private bool isMonoDiglycerid;

    private bool isCarrageen;
    private bool isGuarkernmehl;
    private bool isXanthan;

    private bool isKarmin;
    private bool isZuckerkuloer;

    private bool isCarotine;
    private bool isPaprikaextrakt;

    private bool isSaccharin;
    private bool isRauch;

    /// <summary>
    /// The four Sonst flags sit apart from the four texts below; they are tied only by the number
    /// in their names, not by any code.
    /// </summary>
    private bool isSonst1;
    private bool isSonst2;
    private bool isSonst3;
    private bool isSonst4;


    /// <summary>
    /// Text fields start as null rather than as an empty string, which matters for the change check
    /// in their setters.
    /// </summary>
    private string sonstEins;
    private string sonstZwei;
    private string sonstDrei;
    private string sonstVier;


    /// <summary>
    /// Adds no setup of its own: the view and the catalog repository go straight to
    /// DocumentLmProbenahmeBase, and all values keep their defaults until BindToViewModel runs.
    /// </summary>
    public AttachmentFormNIZusatzstoffeViewModel(ILmProbenahmeView view,
        ICatalogEntryRepository catalogEntryRepository)
        : base(view, catalogEntryRepository)
    {
    }


    /// <summary>
    /// The same attribute, with IsExportProperty set to false, marks every property of this class;
    /// the bind methods hand the whole object to ModelPropertySerializationService.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsAushang
    {
      get { return isAushang; }
      set
      {
        // An equal value returns without storing or notifying, so assigning true to a flag that is
        // already true sends no redundant refresh to bindings.
        if (isAushang != value)
        {
          isAushang = value;
          // The notified name is a literal string that must match the property name exactly; a
          // mismatch would leave bound controls showing the old value without any error.
          RaisePropertyChanged("IsAushang");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsAufzeichnung
    {
      get { return isAufzeichnung; }
      set
      {
        if (isAufzeichnung != value)
        {
          isAufzeichnung = value;
          RaisePropertyChanged("IsAufzeichnung");
        }
      }
    }

    /// <summary>
    /// Written in the expanded layout, but behaves exactly like the compact properties.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsAufzeichnungEndverbraucherNein
    {
      get
      {
        return isAufzeichnungEndverbraucherNein;
      }
      set
      {
        if (isAufzeichnungEndverbraucherNein != value)
        {
          isAufzeichnungEndverbraucherNein = value;
          // Example: with IsAufzeichnungEndverbraucherJa already true, setting this to true leaves
          // Ja true as well, since neither setter touches the other field.
          RaisePropertyChanged("IsAufzeichnungEndverbraucherNein");
        }
      }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsAufzeichnungEndverbraucherJa
    {
      get
      {
        return isAufzeichnungEndverbraucherJa;
      }
      set
      {
        if (isAufzeichnungEndverbraucherJa != value)
        {
          isAufzeichnungEndverbraucherJa = value;
          RaisePropertyChanged("IsAufzeichnungEndverbraucherJa");
        }
      }
    }

    /// <summary>
    /// Like the Endverbraucher pair, this flag and IsHinweisAufzeichnungJa are stored and notified
    /// independently.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsHinweisAufzeichnungNein
    {
        get { return isHinweisAufzeichnungNein; }
        set
        {
            if (isHinweisAufzeichnungNein != value)
            {
                isHinweisAufzeichnungNein = value;
                RaisePropertyChanged("IsHinweisAufzeichnungNein");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsHinweisAufzeichnungJa
    {
        get { return isHinweisAufzeichnungJa; }
        set
        {
            if (isHinweisAufzeichnungJa != value)
            {
                isHinweisAufzeichnungJa = value;
                RaisePropertyChanged("IsHinweisAufzeichnungJa");
            }
        }
    }

    /// <summary>
    /// From here on the flags share one uniform shape; a change from false to true stores the value
    /// and raises exactly one notification under the property's own name.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumacetat
    {
        get { return isNatriumacetat; }
        set
        {
            if (isNatriumacetat != value)
            {
                isNatriumacetat = value;
                RaisePropertyChanged("IsNatriumacetat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsAscorbinsaeure
    {
        get { return isAscorbinsaeure; }
        set
        {
            if (isAscorbinsaeure != value)
            {
                isAscorbinsaeure = value;
                RaisePropertyChanged("IsAscorbinsaeure");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumascorbat
    {
        get { return isNatriumascorbat; }
        set
        {
            if (isNatriumascorbat != value)
            {
                isNatriumascorbat = value;
                RaisePropertyChanged("IsNatriumascorbat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumlactat
    {
        get { return isNatriumlactat; }
        set
        {
            if (isNatriumlactat != value)
            {
                isNatriumlactat = value;
                RaisePropertyChanged("IsNatriumlactat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumzitrat
    {
        get { return isNatriumzitrat; }
        set
        {
            if (isNatriumzitrat != value)
            {
                isNatriumzitrat = value;
                RaisePropertyChanged("IsNatriumzitrat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumdiphosphat
    {
        get { return isNatriumdiphosphat; }
        set
        {
            if (isNatriumdiphosphat != value)
            {
                isNatriumdiphosphat = value;
                RaisePropertyChanged("IsNatriumdiphosphat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumpolyphosphat
    {
        get { return isNatriumpolyphosphat; }
        set
        {
            if (isNatriumpolyphosphat != value)
            {
                isNatriumpolyphosphat = value;
                RaisePropertyChanged("IsNatriumpolyphosphat");
            }
        }
    }

    /// <summary>
    /// Each flag in this run is separate, so several checked flags in one group are stored as they
    /// are, with no limit on how many are true.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsEssig
    {
        get { return isEssig; }
        set
        {
            if (isEssig != value)
            {
                isEssig = value;
                RaisePropertyChanged("IsEssig");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsMilchsaeure
    {
        get { return isMilchsaeure; }
        set
        {
            if (isMilchsaeure != value)
            {
                isMilchsaeure = value;
                RaisePropertyChanged("IsMilchsaeure");
            }
        }
    }

    /// <summary>
    /// Notification names are spelled exactly as the property, here IsZitronenaeure, so renaming a
    /// property means changing the literal as well.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsZitronenaeure
    {
        get { return isZitronenaeure; }
        set
        {
            if (isZitronenaeure != value)
            {
                isZitronenaeure = value;
                RaisePropertyChanged("IsZitronenaeure");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGlucono
    {
        get { return isGlucono; }
        set
        {
            if (isGlucono != value)
            {
                isGlucono = value;
                RaisePropertyChanged("IsGlucono");
            }
        }
    }

    /// <summary>
    /// Setting a flag to false when it is already false does nothing, and false is the state of
    /// every flag on a new instance that has not yet been deserialized.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsTocopherol
    {
        get { return isTocopherol; }
        set
        {
            if (isTocopherol != value)
            {
                isTocopherol = value;
                RaisePropertyChanged("IsTocopherol");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsIsoascorbinsaeure
    {
        get { return isIsoascorbinsaeure; }
        set
        {
            if (isIsoascorbinsaeure != value)
            {
                isIsoascorbinsaeure = value;
                RaisePropertyChanged("IsIsoascorbinsaeure");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumisoascorbat
    {
        get { return isNatriumisoascorbat; }
        set
        {
            if (isNatriumisoascorbat != value)
            {
                isNatriumisoascorbat = value;
                RaisePropertyChanged("IsNatriumisoascorbat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsKaliumsorbat
    {
        get { return isKaliumsorbat; }
        set
        {
            if (isKaliumsorbat != value)
            {
                isKaliumsorbat = value;
                RaisePropertyChanged("IsKaliumsorbat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsBenzoesaeure
    {
        get { return isBenzoesaeure; }
        set
        {
            if (isBenzoesaeure != value)
            {
                isBenzoesaeure = value;
                RaisePropertyChanged("IsBenzoesaeure");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumbenzoat
    {
        get { return isNatriumbenzoat; }
        set
        {
            if (isNatriumbenzoat != value)
            {
                isNatriumbenzoat = value;
                RaisePropertyChanged("IsNatriumbenzoat");
            }
        }
    }

    /// <summary>
    /// This flag and IsJodNitritpoekelsalz are independent; nothing here prevents both from being
    /// true.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNitritpoekelsalz
    {
        get { return isNitritpoekelsalz; }
        set
        {
            if (isNitritpoekelsalz != value)
            {
                isNitritpoekelsalz = value;
                RaisePropertyChanged("IsNitritpoekelsalz");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsJodNitritpoekelsalz
    {
        get { return isJodNitritpoekelsalz; }
        set
        {
            if (isJodNitritpoekelsalz != value)
            {
                isJodNitritpoekelsalz = value;
                RaisePropertyChanged("IsJodNitritpoekelsalz");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumnitrat
    {
        get { return isNatriumnitrat; }
        set
        {
            if (isNatriumnitrat != value)
            {
                isNatriumnitrat = value;
                RaisePropertyChanged("IsNatriumnitrat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsKaliumnitrat
    {
        get { return isKaliumnitrat; }
        set
        {
            if (isKaliumnitrat != value)
            {
                isKaliumnitrat = value;
                RaisePropertyChanged("IsKaliumnitrat");
            }
        }
    }

    /// <summary>
    /// Only this field is written and only this name is notified; no property in the class derives
    /// a value from another.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsMononatriumglutamat
    {
        get { return isMononatriumglutamat; }
        set
        {
            if (isMononatriumglutamat != value)
            {
                isMononatriumglutamat = value;
                RaisePropertyChanged("IsMononatriumglutamat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriumguanylat
    {
        get { return isNatriumguanylat; }
        set
        {
            if (isNatriumguanylat != value)
            {
                isNatriumguanylat = value;
                RaisePropertyChanged("IsNatriumguanylat");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsNatriuminosinat
    {
        get { return isNatriuminosinat; }
        set
        {
            if (isNatriuminosinat != value)
            {
                isNatriuminosinat = value;
                RaisePropertyChanged("IsNatriuminosinat");
            }
        }
    }

    /// <summary>
    /// A change from true to false is stored and notified just like false to true, so unchecking a
    /// box is kept and picked up by the next BindToModel.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsLecithin
    {
        get { return isLecithin; }
        set
        {
            if (isLecithin != value)
            {
                isLecithin = value;
                RaisePropertyChanged("IsLecithin");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsMonoDiglycerid
    {
        get { return isMonoDiglycerid; }
        set
        {
            if (isMonoDiglycerid != value)
            {
                isMonoDiglycerid = value;
                RaisePropertyChanged("IsMonoDiglycerid");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsCarrageen
    {
        get { return isCarrageen; }
        set
        {
            if (isCarrageen != value)
            {
                isCarrageen = value;
                RaisePropertyChanged("IsCarrageen");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsGuarkernmehl
    {
        get { return isGuarkernmehl; }
        set
        {
            if (isGuarkernmehl != value)
            {
                isGuarkernmehl = value;
                RaisePropertyChanged("IsGuarkernmehl");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsXanthan
    {
        get { return isXanthan; }
        set
        {
            if (isXanthan != value)
            {
                isXanthan = value;
                RaisePropertyChanged("IsXanthan");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsKarmin
    {
        get { return isKarmin; }
        set
        {
            if (isKarmin != value)
            {
                isKarmin = value;
                RaisePropertyChanged("IsKarmin");
            }
        }
    }

    /// <summary>
    /// The property and its field share the spelling Zuckerkuloer, and the notification uses the
    /// same string.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsZuckerkuloer
    {
        get { return isZuckerkuloer; }
        set
        {
            if (isZuckerkuloer != value)
            {
                isZuckerkuloer = value;
                RaisePropertyChanged("IsZuckerkuloer");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsCarotine
    {
        get { return isCarotine; }
        set
        {
            if (isCarotine != value)
            {
                isCarotine = value;
                RaisePropertyChanged("IsCarotine");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsPaprikaextrakt
    {
        get { return isPaprikaextrakt; }
        set
        {
            if (isPaprikaextrakt != value)
            {
                isPaprikaextrakt = value;
                RaisePropertyChanged("IsPaprikaextrakt");
            }
        }
    }

    /// <summary>
    /// These setters accept every value without checks and never change IsValid themselves.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSaccharin
    {
        get { return isSaccharin; }
        set
        {
            if (isSaccharin != value)
            {
                isSaccharin = value;
                RaisePropertyChanged("IsSaccharin");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsRauch
    {
        get { return isRauch; }
        set
        {
            if (isRauch != value)
            {
                isRauch = value;
                RaisePropertyChanged("IsRauch");
            }
        }
    }

    /// <summary>
    /// Clearing IsSonst1 does not clear SonstEins, so a saved form can hold text for an unchecked
    /// flag.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSonst1
    {
        get { return isSonst1; }
        set
        {
            if (isSonst1 != value)
            {
                isSonst1 = value;
                RaisePropertyChanged("IsSonst1");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSonst2
    {
        get { return isSonst2; }
        set
        {
            if (isSonst2 != value)
            {
                isSonst2 = value;
                RaisePropertyChanged("IsSonst2");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSonst3
    {
        get { return isSonst3; }
        set
        {
            if (isSonst3 != value)
            {
                isSonst3 = value;
                RaisePropertyChanged("IsSonst3");
            }
        }
    }

    /// <summary>
    /// Last of the flags; the four free-text properties follow.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public bool IsSonst4
    {
        get { return isSonst4; }
        set
        {
            if (isSonst4 != value)
            {
                isSonst4 = value;
                RaisePropertyChanged("IsSonst4");
            }
        }
    }

    /// <summary>
    /// The free-text values use the same guarded setter as the flags.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string SonstEins
    {
        get { return sonstEins; }
        set
        {
            // The != operator on strings compares their contents ordinally, so "a" to "A" counts
            // as a change, and so does null to an empty string.
            if (sonstEins != value)
            {
                sonstEins = value;
                RaisePropertyChanged("SonstEins");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string SonstZwei
    {
        get { return sonstZwei; }
        set
        {
            if (sonstZwei != value)
            {
                sonstZwei = value;
                RaisePropertyChanged("SonstZwei");
            }
        }
    }

    [SerializeModelProperty(IsExportProperty = false)]
    public string SonstDrei
    {
        get { return sonstDrei; }
        set
        {
            if (sonstDrei != value)
            {
                sonstDrei = value;
                RaisePropertyChanged("SonstDrei");
            }
        }
    }

    /// <summary>
    /// As with the other texts, an empty value is kept as given and is not turned back into null.
    /// </summary>
    [SerializeModelProperty(IsExportProperty = false)]
    public string SonstVier
    {
        get { return sonstVier; }
        set
        {
            if (sonstVier != value)
            {
                sonstVier = value;
                RaisePropertyChanged("SonstVier");
            }
        }
    }


    /// <summary>
    ///   Restores the ViewModel from the data of the Document persisted in the DB.
    /// </summary>
    public override void BindToViewModel(LmProbenahme lmProbenahme)
    {
      // Stores the loaded document in the base class field before any value is read, so it is
      // already in place when deserialization sets the properties.
      currentLmProbenahme = lmProbenahme;
      // The account is taken from the same document that is being loaded.
      CurrentAccount = lmProbenahme.Account;


      // Reads the group stored under this object's runtime full type name, the same key
      // BindToModel writes, and deserializes it into this instance; because the key is the full
      // type name, renaming the class or its namespace means earlier saved groups are no longer
      // found.
      ModelPropertySerializationService.Deserialize(lmProbenahme.ExtendedPropertiesContainer.GetPropertyGroup(GetType().FullName), this, null);
    }

    /// <summary>
    ///   Saves the ViewModel to the underlying DB object (LmProbenahme).
    /// </summary>
    public override void BindToModel(LmProbenahme lmProbenahme)
    {
      // Serializes this whole object and adds the result to the passed document under
      // GetType().FullName; it writes only to the argument and leaves currentLmProbenahme
      // untouched, so the caller chooses which document receives the values.
      lmProbenahme.ExtendedPropertiesContainer.AddPropertyGroup(
          ModelPropertySerializationService.Serialize(this), GetType().FullName);
    }

    /// <summary>
    /// Sets no values, so a new form keeps the defaults: every flag false and every text null.
    /// </summary>
    public override void InitialValues()
    {
    }
  }
}
