/*
 * View model for one Fm labelling control position: it holds catalog selections (FuttermittelArt,
 * HerkunftsLand, Hersteller, InverkehrbringerArt and Inverkehrbringer), free-text alternatives,
 * flags and batch data, and raises a change notification for each property that actually changes.
 * The constructor registers four validation rules with the inherited dataErrorSupport, and each
 * rule reads the backing fields directly. The Is…TextEmpty flags feed into the validation of their
 * catalog property, so changing a flag also re-announces that property. Choosing a FuttermittelArt
 * writes into the inherited HandelsBezeichnung and kpViewType. Changing InverkehrbringerArt
 * re-announces the derived flags and then calls a callback supplied by the owner.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;

namespace MobileClientXT.Applications.ViewTypes.Fm
{
    public class FmKennzeichnungsKontrollPositionViewType : KennzeichnungsKontrollPositionBaseViewType
    {
        /// <summary>
        /// Must stay non-null for the position to validate, because ValidateFuttermittelArt has no
        /// escape flag.
        /// </summary>
        private FuttermittelartCatalogEntry futtermittelArt;

        private LaenderCatalogEntry herkunftsLand;
        /// <summary>
        /// When true, a missing HerkunftsLand is not reported as an error. It starts true, so a new
        /// position shows no HerkunftsLand error.
        /// </summary>
        private bool isHerkunftsLandTextEmpty;
        private HerstellerCatalogEntry hersteller;

        private InverkehrbringerArtenCatalogEntry inverkehrbringerArt;
        private CatalogEntryWithAddress inverkehrbringer;
        private IEnumerable<CatalogEntryWithAddress> invAddressesCatalog;
        private bool isInvAddressTextEmpty;
        private bool isNichtProduktbegleitend;
        private bool isHerstellerTextEmpty;

        /// <summary>
        /// Nullable so that the count can be left blank. The constructor sets it to 1.
        /// </summary>
        private double? anzahl;

        public FmKennzeichnungsKontrollPositionViewType()
        {
            // A new position starts with a count of 1.
            anzahl = 1;
            // Each rule is keyed by property name and returns an error text, or an empty string
            // when the value passes.
            dataErrorSupport.AddValidationRule("HerkunftsLand", ValidateHerkunftsLand)
                .AddValidationRule("Hersteller", ValidateHersteller)
                .AddValidationRule("FuttermittelArt", ValidateFuttermittelArt)
                .AddValidationRule("Inverkehrbringer", ValidateInverkehrbringer);
            isHerkunftsLandTextEmpty = true;
            // This goes through the property rather than the field, so it raises
            // IsHerstellerTextEmpty and Hersteller notifications. Its two siblings set only their
            // fields.
            IsHerstellerTextEmpty = true;
            isInvAddressTextEmpty = true;
        }

        /// <summary>
        ///     Futtermittelart muss "FuttermittelArt" heißen, da bei der Änderung im VM sonst die Validierung angeschmissen wird (siehe UpdateVerknuepung)
        /// </summary>
        public FuttermittelartCatalogEntry FuttermittelArt
        {
            get { return futtermittelArt; }
            set
            {
                if (futtermittelArt != value)
                {
                    futtermittelArt = value;
                    RaisePropertyChanged("FuttermittelArt");
                    // Clearing the selection to null leaves HandelsBezeichnung, the control area
                    // and IsKontrolliert as they were.
                    if (futtermittelArt != null)
                    {
                        // Only an empty trade name is overwritten. For example, an art named "X"
                        // with HandelsBezeichnung "" sets both the name and a new control area to
                        // "X", while an existing name "Y" is kept.
                        if (string.IsNullOrEmpty(HandelsBezeichnung))
                        {
                            HandelsBezeichnung = futtermittelArt.Name;
                            kpViewType.KontrollBereich = new KontrollBereichViewType {Name = futtermittelArt.Name};
                        }
                        // This runs on every change to a non-null art, even when the trade name
                        // was already filled.
                        kpViewType.IsKontrolliert = true;
                    }
                }
            }
        }

        public LaenderCatalogEntry HerkunftsLand
        {
            get { return herkunftsLand; }
            set
            {
                if (herkunftsLand != value)
                {
                    herkunftsLand = value;
                    RaisePropertyChanged("HerkunftsLand");
                }
            }
        }

        public bool IsHerkunftsLandTextEmpty
        {
            get { return isHerkunftsLandTextEmpty; }
            set
            {
                if (isHerkunftsLandTextEmpty != value)
                {
                    isHerkunftsLandTextEmpty = value;
                    RaisePropertyChanged("IsHerkunftsLandTextEmpty");
                    // Re-announces HerkunftsLand so that bindings on it re-read the property and
                    // its validation, whose result depends on this flag.
                    RaisePropertyChanged("HerkunftsLand");
                }
            }
        }

        /// <summary>
        ///     Hersteller muss "Hersteller" heißen, da bei der Änderung im VM sonst die Validierung angeschmissen wird (siehe UpdateVerknuepung)
        /// </summary>
        public HerstellerCatalogEntry Hersteller
        {
            get { return hersteller; }
            set
            {
                if (hersteller != value)
                {
                    hersteller = value;
                    RaisePropertyChanged("Hersteller");
                }
            }
        }

        public InverkehrbringerArtenCatalogEntry InverkehrbringerArt
        {
            get { return inverkehrbringerArt; }
            set
            {
                if (inverkehrbringerArt != value)
                {
                    inverkehrbringerArt = value;
                    // The two derived flags below are computed from inverkehrbringerArt, so they
                    // are announced here too.
                    RaisePropertyChanged("InverkehrbringerArt");
                    RaisePropertyChanged("IsSelectInverkehrbringerAddressEnabled");
                    RaisePropertyChanged("IsCustomInvTextVisible");
                    // The callback runs after all notifications and receives this position and the
                    // new art, which may be null.
                    if (AfterInvArtChangedAction != null)
                    {
                        AfterInvArtChangedAction.Invoke(this, inverkehrbringerArt);
                    }
                }
            }
        }

        public Action<FmKennzeichnungsKontrollPositionViewType,InverkehrbringerArtenCatalogEntry> AfterInvArtChangedAction { get; set; }

        public bool IsSelectInverkehrbringerAddressEnabled
        {
            get
            {
                // Only the art catalog entries with ExternalId 11, 12 or 14 allow an address to be
                // picked. A null art gives false.
                return inverkehrbringerArt != null &&
                       (inverkehrbringerArt.ExternalId == 11 ||
                        inverkehrbringerArt.ExternalId == 12 ||
                        inverkehrbringerArt.ExternalId == 14);
            }
        }

        public CatalogEntryWithAddress Inverkehrbringer
        {
            get { return inverkehrbringer; }
            set
            {
                if (inverkehrbringer != value)
                {
                    inverkehrbringer = value;
                    RaisePropertyChanged("Inverkehrbringer");
                }
            }
        }

        public IEnumerable<CatalogEntryWithAddress> InvAddressesCatalog
        {
            get { return invAddressesCatalog; }
            set
            {
                if (invAddressesCatalog != value)
                {
                    invAddressesCatalog = value;
                    RaisePropertyChanged("InvAddressesCatalog");
                    // Replacing the catalog drops the current selection, so Inverkehrbringer
                    // cannot keep an entry from the previous list. This raises its own
                    // notification only if a selection existed.
                    Inverkehrbringer = null;
                }
            }
        }
        public bool IsInvAddressTextEmpty
        {
            get { return isInvAddressTextEmpty; }
            set
            {
                if (isInvAddressTextEmpty != value)
                {
                    isInvAddressTextEmpty = value;
                    RaisePropertyChanged("IsInvAddressTextEmpty");
                    // Re-announces Inverkehrbringer because its validation depends on this flag.
                    RaisePropertyChanged("Inverkehrbringer");
                }
            }
        }

        /// <summary>
        /// Wenn für Zutaten Liefernachweispflicht besteht dann wird hier 'nicht produktbegleitend' eingetragen 
        /// zur Dokumentation.
        /// </summary>
        public bool IsNichtProduktbegleitend
        {
            get { return isNichtProduktbegleitend; }
            set
            {
                if (isNichtProduktbegleitend != value)
                {
                    isNichtProduktbegleitend = value;
                    RaisePropertyChanged("IsNichtProduktbegleitend");
                }
            }
        }
        public bool IsHerstellerTextEmpty
        {
            get { return isHerstellerTextEmpty; }
            set
            {
                if (isHerstellerTextEmpty != value)
                {
                    isHerstellerTextEmpty = value;
                    RaisePropertyChanged("IsHerstellerTextEmpty");
                    // Re-announces Hersteller because ValidateHersteller depends on this flag.
                    RaisePropertyChanged("Hersteller");
                }
            }
        }

        public double? Anzahl
        {
            get { return anzahl; }
            set
            {
                if (anzahl != value)
                {
                    anzahl = value;
                    RaisePropertyChanged("Anzahl");
                }
            }
        }

        /// <summary>
        /// Folgende Eigenschaften besitzen die Zutaten (= Kennzeichnungskontrollposition) in der Untersuchungsbericht-Anwendung.
        /// Sie wurde hier in den ViewType aufgenommen, da dort auch die Untersuchungskontrollposition abgebildet wird.
        /// </summary>
        private string identPartie;
        public string IdentPartie
        {
            get { return identPartie; }
            set
            {
                if (identPartie != value)
                {
                    identPartie = value;
                    RaisePropertyChanged("IdentPartie");
                }
            }
        }

        private string liefernachweisNr;
        public string LiefernachweisNr
        {
            get { return liefernachweisNr; }
            set
            {
                if (liefernachweisNr != value) 
                {
                    liefernachweisNr = value;
                    RaisePropertyChanged("LiefernachweisNr");
                }
            }
        }

        private string mhd;
        public string Mhd
        {
            get { return mhd; }
            set
            {
                if (mhd != value)
                {
                    mhd = value;
                    RaisePropertyChanged("Mhd");
                }
            }
        }

        public string HerstellerCustomText
        {
            get { return herstellerCustomText; }
            set
            {
                if (herstellerCustomText != value)
                {
                    herstellerCustomText = value;
                    RaisePropertyChanged("HerstellerCustomText");
                }
            }
        }
        public string InverkehrbringerCustomText
        {
            get { return inverkehrbringerCustomText; }
            set
            {
                if (inverkehrbringerCustomText != value)
                {
                    inverkehrbringerCustomText = value;
                    RaisePropertyChanged("InverkehrbringerCustomText");
                }
            }
        }

        /// <summary>
        /// Backing fields for the custom-text properties declared above and below.
        /// </summary>
        string herstellerCustomText;
        string inverkehrbringerCustomText;
        bool isCustomHerstellerText;
        public bool IsCustomHerstellerText
        {
            get { return isCustomHerstellerText; }
            set
            {
                if (isCustomHerstellerText != value)
                {
                    isCustomHerstellerText = value;
                    RaisePropertyChanged("IsCustomHerstellerText");
                }
            }
        }

        bool isCustomInverkehrbringerText;
        public bool IsCustomInverkehrbringerText
        {
            get { return isCustomInverkehrbringerText; }
            set
            {
                if (isCustomInverkehrbringerText != value)
                {
                    isCustomInverkehrbringerText = value;
                    RaisePropertyChanged("IsCustomInverkehrbringerText");
                    // Both the visibility flag and the Inverkehrbringer validation depend on this
                    // value, so both are re-announced.
                    RaisePropertyChanged("IsCustomInvTextVisible");
                    RaisePropertyChanged("Inverkehrbringer");
                }
            }
        }

        public bool IsCustomInvTextVisible
        {
            // For example, an art with ExternalId 13 together with the custom flag set gives
            // false, because address selection is disabled for that art.
            get { return IsSelectInverkehrbringerAddressEnabled && isCustomInverkehrbringerText; }
        }
        private string ValidateHerkunftsLand(object objectInstance, string memberName)
        {
            // A missing country counts as an error only when the entered text is not empty.
            if (herkunftsLand == null && !isHerkunftsLandTextEmpty)
                return "Ein Herkunftsland muss gewählt werden";
            return "";
        }

        private string ValidateHersteller(object objectInstance, string memberName)
        {
            if(hersteller == null && !isHerstellerTextEmpty)
                return "Ein Hersteller muss gewählt werden";
            return "";
        }
        private string ValidateInverkehrbringer(object objectInstance, string memberName)
        {
            // All four conditions must hold: nothing is selected, text was entered, the art allows
            // address selection, and no custom text replaces the address. If either flag is set,
            // or the art is not 11, 12 or 14, no error is reported.
            if (inverkehrbringer == null && !isInvAddressTextEmpty && IsSelectInverkehrbringerAddressEnabled && !IsCustomInverkehrbringerText)
                return "Ein Inverkehrbringer muss gewählt werden";
            return "";
        }

        private string ValidateFuttermittelArt(object objectInstance, string memberName)
        {
            if (futtermittelArt == null)
                return "Eine Futtermittelart muss gewählt werden";
            return "";
        }

        public new FmKennzeichnungsKontrollPositionViewType Clone()
        {
            // MemberwiseClone copies fields shallowly. The clone therefore shares every referenced
            // object with the source, including the catalog entries, InvAddressesCatalog and
            // AfterInvArtChangedAction.
            return (FmKennzeichnungsKontrollPositionViewType) MemberwiseClone();
        }
    }
}
