/*
 * Holds a form's answers as boolean flags and strings on a view model and moves them to and from
 * an LmProbenahme. Each property setter stores a value and raises a change notification only when
 * the value actually differs. Several parent flags clear their dependent flags when set to false.
 * They do this by calling those flags' own setters, so each cleared flag raises its own
 * notification and any nested flags clear in turn. BindToViewModel first fills Verantwortlicher
 * from the LmProbenahme and then deserializes the property group stored under the class's full
 * type name. BindToModel serializes the view model back under that same name.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmpftNWZusatzstoffe
{
    /// <summary>
    /// Inherits its view, catalog repository, current LmProbenahme, CurrentAccount and
    /// RaisePropertyChanged from DocumentLmProbenahmeBase; this class adds only the stored answers,
    /// the clearing rules between them and the two binding methods. The class's full type name is
    /// the key of its stored property group, so after a rename or namespace move a lookup under the
    /// new name will not find groups stored under the old one.
    /// </summary>
    public class AttachmentFormNWZusatzstoffeViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Text of the Verantwortlicher property, filled by BindToViewModel from the bound
        /// LmProbenahme before the stored group is deserialized.
        /// </summary>
        private string verantwortlicher;
        /// <summary>
        /// Backing fields for the flags below. In this class's own code each field is assigned only
        /// inside its property's setter, so going through the property is what raises notifications
        /// and runs the clearing rules. A new flag needs both a field here and a property written
        /// the same way.
        /// </summary>
        private bool isAnlergeneSchriftlich;
        private bool isAnlergeneSchriftlichNichtVorhanden;
        private bool isAnlergeneSchriftlichSchild;
        private bool isAnlergeneSchriftlichKarte;
        private bool isAnlergeneSchriftlichAushang;
        private bool isAnlergeneSchriftlichMitteilung;
        private bool isAnlergeneSchriftlichFussnote;
        private bool isAnlergeneSchriftlichHinweisMitteilung;
        private bool isAnlergeneMuendlich;
        private bool isAnlergeneMuendlichSchildMI;
        private bool isAnlergeneMuendlichSchildMIWare;
        private bool isAnlergeneMuendlichSchildMIAushang;
        private bool isAnlergeneMuendlichSchildMINichtVorhanden;
        private bool isAnlergeneMuendlichSchildZA;
        private bool isAnlergeneMuendlichSchildZAWare;
        private bool isAnlergeneMuendlichSchildZAAushang;
        private bool isAnlergeneMuendlichSchildZANichtVorhanden;
        private bool isAnlergeneMuendlichSuZA;
        private bool isWeizen;
        private bool isWeizenKamut;
        private bool isWeizenDinkel;
        private bool isRoggen;
        private bool isGerste;
        private bool isHafer;
        private bool isKrebstiere;
        private bool isEier;
        private bool isFische;
        private bool isErdnuesse;
        private bool isSojabohnen;
        private bool isMilch;
        private bool isMandeln;
        private bool isHaselnuesse;
        private bool isWalnuesse;
        private bool isCashewnuesse;
        private bool isPecannuesse;
        private bool isPistazien;
        private bool isMacadamianuesse;
        private bool isSellerie;
        private bool isSenf;
        private bool isSesamsamen;
        private bool isSchwefeldioxid;
        private bool isLupinen;
        private bool isWeichtiere;
        private bool isParanuesse;
        private bool isZSSchild;
        private bool isZSAngabe;
        private bool isZSKarteFussnote;
        private bool isZSAngabeIsZSKarteFussnoteJa;
        private bool isZSAngabeIsZSKarteFussnoteNein;
        private bool isZSSonstiges;
        private string zSSonstigesText;
        private bool isZSPreisverzeichnis;
        private bool isZSsonstigerAushang;
        private bool isVAFarbstoff;
        private bool isVAKonservierungsstoff;
        private bool isVAKonservierungsstoffNitritpoekelsalz;
        private bool isVAKonservierungsstoffNitrat;
        private bool isVAKonservierungsstoffNitritpoekelsalzNitrat;
        private bool isVAAntioxidationsmittel;
        private bool isVAGeschmacksverstaerker;
        private bool isVAGeschwefelt;
        private bool isVAGeschwaerzt;
        private bool isVAGewachst;
        private bool isVAPhosphat;
        private bool isAZSAushang;
        private bool isAZSSchriftliche;
        private bool isAZSWare;
        private bool isAZSNichtVorhanden;
        private bool isAZSAushang2;
        private string klassenname1;
        private string klassenname2;
        private string klassenname3;
        private string klassenname4;
        private string klassenname5;
        private string verkehrsbezeichnung1;
        private string verkehrsbezeichnung2;
        private string verkehrsbezeichnung3;
        private string verkehrsbezeichnung4;
        private string verkehrsbezeichnung5;
        private string eNummer1;
        private string eNummer2;
        private string eNummer3;
        private string eNummer4;
        private string eNummer5;
        private bool isWASchild;
        private bool isWASonstiges;
        private string wASonstigesText;
        private bool isAZSChininhaltig;
        private bool isAZSGvo;
        private bool isAZSAufmerksamkeitKinder;
        private bool isAZSSuessungsmittel;
        private bool isAZSZuckerSuessungsmittel;
        private bool isAZSAspartam;
        private bool isAZSAbfuehrend;
        private bool isAZSSuessholz;
        private bool isAZSSuessholzBlutdruck;
        private bool isAZSKoffeingehalt;
        private bool isAZSKoffein;
        private bool isAZSPflanzensterinen;
        private bool isAZSFleisch;
        private bool isAZSFleischDatumJa;
        private bool isAZSFleischDatumNein;

        /// <summary>
        /// Passes the view and catalog repository to the base class and sets nothing else, so every
        /// flag starts false and every string null until BindToViewModel or the user changes them.
        /// </summary>
        public AttachmentFormNWZusatzstoffeViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            
        }
        [SerializeModelProperty(IsExportProperty =false)]
        public string Verantwortlicher
        {
            get { return this.verantwortlicher; }
            set 
            {
                // String != compares contents, so assigning an equal string raises nothing;
                // changing null to an empty string does count as a change and raises a
                // notification.
                if (this.verantwortlicher != value) 
                {
                    this.verantwortlicher = value; 
                    this.RaisePropertyChanged("Verantwortlicher");
                } 
            }
        }
        /// <summary>
        /// Turning this false clears all seven IsAnlergeneSchriftlich sub-flags through their
        /// setters; turning it true sets none of them. The notification for this flag is raised
        /// before the sub-flags are cleared, so a handler reacting to it still sees the old
        /// sub-flag values at that moment.
        /// </summary>
        [SerializeModelProperty(IsExportProperty =false)]
        public bool IsAnlergeneSchriftlich
        {
            get { return this.isAnlergeneSchriftlich; }
            set 
            {
                // The equality guard also keeps cascades short: a sub-flag that is already false
                // returns at once, so clearing never raises notifications for values that did not
                // change.
                if (this.isAnlergeneSchriftlich != value)
                {
                    this.isAnlergeneSchriftlich = value;
                    this.RaisePropertyChanged("IsAnlergeneSchriftlich");

                    // Example: with Schild and Karte true, setting the parent false raises
                    // IsAnlergeneSchriftlich, then IsAnlergeneSchriftlichSchild, then
                    // IsAnlergeneSchriftlichKarte; the other five are already false, so their
                    // setters return without a notification.
                    if (!value)
                    {
                        IsAnlergeneSchriftlichNichtVorhanden = false;
                        IsAnlergeneSchriftlichSchild = false;
                        IsAnlergeneSchriftlichKarte = false;
                        IsAnlergeneSchriftlichAushang = false;
                        IsAnlergeneSchriftlichMitteilung = false;
                        IsAnlergeneSchriftlichFussnote = false;
                        IsAnlergeneSchriftlichHinweisMitteilung = false;
                    }
                }
            }
        }

        /// <summary>
        /// Setting a sub-flag true does not turn IsAnlergeneSchriftlich on; the rule only runs
        /// downward, from a parent going false to its children.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichNichtVorhanden
        {
            get { return isAnlergeneSchriftlichNichtVorhanden; }
            set 
            {
                if (this.isAnlergeneSchriftlichNichtVorhanden != value) 
                {
                    this.isAnlergeneSchriftlichNichtVorhanden = value; 
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichNichtVorhanden");
                } 
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichSchild
        {
            get { return this.isAnlergeneSchriftlichSchild; }
            set
            {
                if (this.isAnlergeneSchriftlichSchild != value) 
                {
                    this.isAnlergeneSchriftlichSchild = value; 
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichSchild");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichKarte
        {
            get { return this.isAnlergeneSchriftlichKarte; }
            set
            {
                if (this.isAnlergeneSchriftlichKarte != value) 
                {
                    this.isAnlergeneSchriftlichKarte = value; 
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichKarte");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichAushang
        {
            get { return this.isAnlergeneSchriftlichAushang; }
            set
            {
                if (this.isAnlergeneSchriftlichAushang != value) 
                {
                    this.isAnlergeneSchriftlichAushang = value; 
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichAushang");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichMitteilung
        {
            get { return this.isAnlergeneSchriftlichMitteilung; }
            set
            {
                if (this.isAnlergeneSchriftlichMitteilung != value) 
                {
                    this.isAnlergeneSchriftlichMitteilung = value; 
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichMitteilung");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichFussnote
        {
            get { return this.isAnlergeneSchriftlichFussnote; }
            set
            {
                if (this.isAnlergeneSchriftlichFussnote != value) 
                {
                    this.isAnlergeneSchriftlichFussnote = value; 
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichFussnote");
                }
            }
        }
        /// <summary>
        /// Last of the seven sub-flags cleared by IsAnlergeneSchriftlich; a new sub-flag of that
        /// group must also be added to the clearing list there, or it will keep its value when the
        /// parent goes false.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneSchriftlichHinweisMitteilung
        {
            get { return this.isAnlergeneSchriftlichHinweisMitteilung; }
            set
            {
                if (this.isAnlergeneSchriftlichHinweisMitteilung != value)
                {
                    this.isAnlergeneSchriftlichHinweisMitteilung = value;
                    this.RaisePropertyChanged("IsAnlergeneSchriftlichHinweisMitteilung");
                }
            }
        }
        
        /// <summary>
        /// Clears three direct children. Two of them, IsAnlergeneMuendlichSchildMI and
        /// IsAnlergeneMuendlichSchildZA, have three children of their own, so a single false here
        /// can clear up to nine flags across two levels.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlich
        {
            get { return this.isAnlergeneMuendlich; }
            set 
            {
                if (this.isAnlergeneMuendlich != value)
                {
                    this.isAnlergeneMuendlich = value;
                    this.RaisePropertyChanged("IsAnlergeneMuendlich");

                    // Example: with SchildMI and SchildMIWare true, setting IsAnlergeneMuendlich
                    // false raises IsAnlergeneMuendlich, then IsAnlergeneMuendlichSchildMI, then,
                    // from inside that setter, IsAnlergeneMuendlichSchildMIWare. SchildZA is
                    // already false, so its setter returns early and its own children are not
                    // visited.
                    if(!value)
                    {
                        IsAnlergeneMuendlichSchildMI = false;
                        IsAnlergeneMuendlichSchildZA = false;
                        IsAnlergeneMuendlichSuZA = false;
                    }
                } 
            }
        }
        /// <summary>
        /// Clears its Ware, Aushang and NichtVorhanden flags when it turns false, whether the
        /// change comes from its own binding or from the IsAnlergeneMuendlich cascade.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildMI
        {
            get { return this.isAnlergeneMuendlichSchildMI; }
            set
            {
                if (this.isAnlergeneMuendlichSchildMI != value)
                {
                    this.isAnlergeneMuendlichSchildMI = value;
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildMI");

                    if(!value)
                    {
                        IsAnlergeneMuendlichSchildMIWare = false;
                        IsAnlergeneMuendlichSchildMIAushang = false;
                        IsAnlergeneMuendlichSchildMINichtVorhanden = false;
                    }
                }
            }
        }
        /// <summary>
        /// Leaf flag with no clearing of its own; the three MI leaf setters do not exclude one
        /// another, so more than one may be true at the same time.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildMIWare
        {
            get { return this.isAnlergeneMuendlichSchildMIWare; }
            set
            {
                if (this.isAnlergeneMuendlichSchildMIWare != value) 
                {
                    this.isAnlergeneMuendlichSchildMIWare = value; 
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildMIWare");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildMIAushang
        {
            get { return this.isAnlergeneMuendlichSchildMIAushang; }
            set
            {
                if (this.isAnlergeneMuendlichSchildMIAushang != value) 
                {
                    this.isAnlergeneMuendlichSchildMIAushang = value; 
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildMIAushang");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildMINichtVorhanden
        {
            get { return this.isAnlergeneMuendlichSchildMINichtVorhanden; }
            set
            {
                if (this.isAnlergeneMuendlichSchildMINichtVorhanden != value) 
                {
                    this.isAnlergeneMuendlichSchildMINichtVorhanden = value; 
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildMINichtVorhanden");
                }
            }
        }
        
        /// <summary>
        /// Follows the same pattern as IsAnlergeneMuendlichSchildMI for the ZA trio; the two
        /// branches share no fields, so clearing one leaves the other untouched.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildZA
        {
            get { return this.isAnlergeneMuendlichSchildZA; }
            set
            {
                if (this.isAnlergeneMuendlichSchildZA != value)
                {
                    this.isAnlergeneMuendlichSchildZA = value;
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildZA");

                    if (!value)
                    {
                        IsAnlergeneMuendlichSchildZAWare = false;
                        IsAnlergeneMuendlichSchildZAAushang = false;
                        IsAnlergeneMuendlichSchildZANichtVorhanden = false;
                    }
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildZAWare
        {
            get { return this.isAnlergeneMuendlichSchildZAWare; }
            set 
            {
                if (this.isAnlergeneMuendlichSchildZAWare != value) 
                { 
                    this.isAnlergeneMuendlichSchildZAWare = value; 
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildZAWare");
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildZAAushang
        {
            get { return this.isAnlergeneMuendlichSchildZAAushang; }
            set 
            {
                if (this.isAnlergeneMuendlichSchildZAAushang != value)
                {
                    this.isAnlergeneMuendlichSchildZAAushang = value;
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildZAAushang");
                } 
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSchildZANichtVorhanden
        {
            get { return this.isAnlergeneMuendlichSchildZANichtVorhanden; }
            set 
            {
                if (this.isAnlergeneMuendlichSchildZANichtVorhanden != value)
                {
                    this.isAnlergeneMuendlichSchildZANichtVorhanden = value;
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSchildZANichtVorhanden");
                } 
            }
        }
        /// <summary>
        /// A direct child of IsAnlergeneMuendlich with no children of its own; it is cleared only
        /// when that parent turns false.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlergeneMuendlichSuZA
        {
            get { return this.isAnlergeneMuendlichSuZA; }
            set 
            {
                if (this.isAnlergeneMuendlichSuZA != value) 
                {
                    this.isAnlergeneMuendlichSuZA = value; 
                    this.RaisePropertyChanged("IsAnlergeneMuendlichSuZA");
                } 
            }
        }
        /// <summary>
        /// Clears IsWeizenKamut and IsWeizenDinkel when set false. IsRoggen, IsGerste and IsHafer
        /// below are not its children and keep their values.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWeizen
        {
            get { return this.isWeizen; }
            set
            {
                if (this.isWeizen != value)
                {
                    this.isWeizen = value;
                    this.RaisePropertyChanged("IsWeizen");

                    if (!value)
                    {
                        IsWeizenKamut = false;
                        IsWeizenDinkel = false;
                    }
                }
            }
        }
        /// <summary>
        /// Same rule as the multi-line setters, written on one line: compare, store, then notify.
        /// The string passed to RaisePropertyChanged is a literal copy of the property name, so
        /// renaming a property means changing that literal too.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWeizenKamut
        {
            get { return this.isWeizenKamut; }
            set { if (this.isWeizenKamut != value) { this.isWeizenKamut = value; this.RaisePropertyChanged("IsWeizenKamut"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWeizenDinkel
        {
            get { return this.isWeizenDinkel; }
            set { if (this.isWeizenDinkel != value) { this.isWeizenDinkel = value; this.RaisePropertyChanged("IsWeizenDinkel"); } }
        }
        /// <summary>
        /// From here through IsParanuesse the flags are independent: none clears another, and no
        /// setter in this class clears any of them.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsRoggen
        {
            get { return this.isRoggen; }
            set { if (this.isRoggen != value) { this.isRoggen = value; this.RaisePropertyChanged("IsRoggen"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGerste
        {
            get { return this.isGerste; }
            set { if (this.isGerste != value) { this.isGerste = value; this.RaisePropertyChanged("IsGerste"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsHafer
        {
            get { return this.isHafer; }
            set { if (this.isHafer != value) { this.isHafer = value; this.RaisePropertyChanged("IsHafer"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKrebstiere
        {
            get { return this.isKrebstiere; }
            set { if (this.isKrebstiere != value) { this.isKrebstiere = value; this.RaisePropertyChanged("IsKrebstiere"); } } 
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEier
        {
            get { return this.isEier; }
            set { if (this.isEier != value) { this.isEier = value; this.RaisePropertyChanged("IsEier"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsFische
        {
            get { return this.isFische; }
            set { if (this.isFische != value) { this.isFische = value; this.RaisePropertyChanged("IsFische"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsErdnuesse
        {
            get { return this.isErdnuesse; }
            set { if (this.isErdnuesse != value) { this.isErdnuesse = value; this.RaisePropertyChanged("IsErdnuesse"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSojabohnen
        {
            get { return this.isSojabohnen; }
            set { if (this.isSojabohnen != value) { this.isSojabohnen = value; this.RaisePropertyChanged("IsSojabohnen"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsMilch
        {
            get { return this.isMilch; }
            set { if (this.isMilch != value) { this.isMilch = value; this.RaisePropertyChanged("IsMilch"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsMandeln
        {
            get { return this.isMandeln; }
            set { if (this.isMandeln != value) { this.isMandeln = value; this.RaisePropertyChanged("IsMandeln"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsHaselnuesse
        {
            get { return this.isHaselnuesse; }
            set { if (this.isHaselnuesse != value) { this.isHaselnuesse = value; this.RaisePropertyChanged("IsHaselnuesse"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWalnuesse
        {
            get { return this.isWalnuesse; }
            set { if (this.isWalnuesse != value) { this.isWalnuesse = value; this.RaisePropertyChanged("IsWalnuesse"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsCashewnuesse
        {
            get { return this.isCashewnuesse; }
            set { if (this.isCashewnuesse != value) { this.isCashewnuesse = value; this.RaisePropertyChanged("IsCashewnuesse"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsPecannuesse
        {
            get { return this.isPecannuesse; }
            set { if (this.isPecannuesse != value) { this.isPecannuesse = value; this.RaisePropertyChanged("IsPecannuesse"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsPistazien
        {
            get { return this.isPistazien; }
            set { if (this.isPistazien != value) { this.isPistazien = value; this.RaisePropertyChanged("IsPistazien"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsMacadamianuesse
        {
            get { return this.isMacadamianuesse; }
            set { if (this.isMacadamianuesse != value) { this.isMacadamianuesse = value; this.RaisePropertyChanged("IsMacadamianuesse"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSellerie
        {
            get { return this.isSellerie; }
            set { if (this.isSellerie != value) { this.isSellerie = value; this.RaisePropertyChanged("IsSellerie"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSenf
        {
            get { return this.isSenf; }
            set { if (this.isSenf != value) { this.isSenf = value; this.RaisePropertyChanged("IsSenf"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSesamsamen
        {
            get { return this.isSesamsamen; }
            set { if (this.isSesamsamen != value) { this.isSesamsamen = value; this.RaisePropertyChanged("IsSesamsamen"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSchwefeldioxid
        {
            get { return this.isSchwefeldioxid; }
            set { if (this.isSchwefeldioxid != value) { this.isSchwefeldioxid = value; this.RaisePropertyChanged("IsSchwefeldioxid"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLupinen
        {
            get { return this.isLupinen; }
            set { if (this.isLupinen != value) { this.isLupinen = value; this.RaisePropertyChanged("IsLupinen"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWeichtiere
        {
            get { return this.isWeichtiere; }
            set { if (this.isWeichtiere != value) { this.isWeichtiere = value; this.RaisePropertyChanged("IsWeichtiere"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsParanuesse
        {
            get { return this.isParanuesse; }
            set { if (this.isParanuesse != value) { this.isParanuesse = value; this.RaisePropertyChanged("IsParanuesse"); } }
        }
        /// <summary>
        /// Stands alone: IsZSAngabe does not clear it, and it clears nothing.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchild
        {
            get { return this.isZSSchild; }
            set { if (this.isZSSchild != value) { this.isZSSchild = value; this.RaisePropertyChanged("IsZSSchild"); } }
        }
        /// <summary>
        /// Clears IsZSKarteFussnote, IsZSPreisverzeichnis and IsZSsonstigerAushang when set false;
        /// clearing IsZSKarteFussnote then clears its Ja and Nein flags, so the cascade goes two
        /// levels. IsZSSonstiges and ZSSonstigesText are not in the list and keep their values when
        /// this parent goes false.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSAngabe
        {
            get { return this.isZSAngabe; }
            set
            {
                if (this.isZSAngabe != value) 
                {
                    this.isZSAngabe = value; 
                    this.RaisePropertyChanged("IsZSAngabe");
                    if (!value)
                    {
                        IsZSKarteFussnote = false;
                        IsZSPreisverzeichnis = false;
                        IsZSsonstigerAushang = false;
                    }
                }
            }
        }
        /// <summary>
        /// Child of IsZSAngabe and parent of the Ja and Nein flags. Example: Angabe, KarteFussnote
        /// and Ja all true; setting Angabe false raises IsZSAngabe, IsZSKarteFussnote and
        /// IsZSAngabeIsZSKarteFussnoteJa in that order, skips Nein because it is already false,
        /// then goes on to IsZSPreisverzeichnis.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSKarteFussnote
        {
            get { return this.isZSKarteFussnote; }
            set
            {
                if (this.isZSKarteFussnote != value)
                {
                    this.isZSKarteFussnote = value;
                    this.RaisePropertyChanged("IsZSKarteFussnote");

                    if (!value)
                    {
                        IsZSAngabeIsZSKarteFussnoteJa = false;
                        IsZSAngabeIsZSKarteFussnoteNein = false;
                    }
                }
            }
        }
        /// <summary>
        /// Ja and Nein are separate flags; these setters do not make them exclusive, so both can be
        /// true at once.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSAngabeIsZSKarteFussnoteJa
        {
            get { return this.isZSAngabeIsZSKarteFussnoteJa; }
            set { if (this.isZSAngabeIsZSKarteFussnoteJa != value) { this.isZSAngabeIsZSKarteFussnoteJa = value; this.RaisePropertyChanged("IsZSAngabeIsZSKarteFussnoteJa"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSAngabeIsZSKarteFussnoteNein
        {
            get { return this.isZSAngabeIsZSKarteFussnoteNein; }
            set { if (this.isZSAngabeIsZSKarteFussnoteNein != value) { this.isZSAngabeIsZSKarteFussnoteNein = value; this.RaisePropertyChanged("IsZSAngabeIsZSKarteFussnoteNein"); } }
        }
        /// <summary>
        /// Turning this false keeps ZSSonstigesText; no setter in this class clears that text.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSonstiges 
        { 
            get { return this.isZSSonstiges; }
            set 
            {
                if(this.isZSSonstiges != value) 
                {
                    this.isZSSonstiges = value; 
                    this.RaisePropertyChanged("IsZSSonstiges");
                } 
            } 
        }
        /// <summary>
        /// Free text paired with IsZSSonstiges by name only; it is stored and notified on its own,
        /// whatever the flag's value.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ZSSonstigesText
        {
            get { return this.zSSonstigesText; }
            set 
            {
                if(this.zSSonstigesText != value) 
                {
                    this.zSSonstigesText = value; 
                    this.RaisePropertyChanged("ZSSonstigesText");
                } 
            }
        }
        /// <summary>
        /// Cleared by IsZSAngabe going false, as is IsZSsonstigerAushang below.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSPreisverzeichnis { get { return this.isZSPreisverzeichnis; } set { if(this.isZSPreisverzeichnis != value) { this.isZSPreisverzeichnis = value; this.RaisePropertyChanged("IsZSPreisverzeichnis"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSsonstigerAushang { get { return this.isZSsonstigerAushang; } set { if(this.isZSsonstigerAushang != value) { this.isZSsonstigerAushang = value; this.RaisePropertyChanged("IsZSsonstigerAushang"); } } }
        /// <summary>
        /// Leaf flag; in the VA group only IsVAKonservierungsstoff has children.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAFarbstoff { get { return this.isVAFarbstoff; } set { if(this.isVAFarbstoff != value) { this.isVAFarbstoff = value; this.RaisePropertyChanged("IsVAFarbstoff"); } } }
        /// <summary>
        /// Clears its three IsVAKonservierungsstoff sub-flags when set false, after raising its own
        /// notification. The sub-flags are separate, so several may be true together, and setting
        /// one true does not turn this parent on.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAKonservierungsstoff { get { return this.isVAKonservierungsstoff; } set { 
            if(this.isVAKonservierungsstoff != value) { 
                this.isVAKonservierungsstoff = value; 
                this.RaisePropertyChanged("IsVAKonservierungsstoff");

                if(!value)
                {
                    IsVAKonservierungsstoffNitritpoekelsalz = false;
                    IsVAKonservierungsstoffNitrat = false;
                    IsVAKonservierungsstoffNitritpoekelsalzNitrat = false;
                }
            } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAKonservierungsstoffNitritpoekelsalz { get { return this.isVAKonservierungsstoffNitritpoekelsalz; } set { if(this.isVAKonservierungsstoffNitritpoekelsalz != value) { this.isVAKonservierungsstoffNitritpoekelsalz = value; this.RaisePropertyChanged("IsVAKonservierungsstoffNitritpoekelsalz"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAKonservierungsstoffNitrat { get { return this.isVAKonservierungsstoffNitrat; } set { if(this.isVAKonservierungsstoffNitrat != value) { this.isVAKonservierungsstoffNitrat = value; this.RaisePropertyChanged("IsVAKonservierungsstoffNitrat"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAKonservierungsstoffNitritpoekelsalzNitrat { get { return this.isVAKonservierungsstoffNitritpoekelsalzNitrat; } set { if(this.isVAKonservierungsstoffNitritpoekelsalzNitrat != value) { this.isVAKonservierungsstoffNitritpoekelsalzNitrat = value; this.RaisePropertyChanged("IsVAKonservierungsstoffNitritpoekelsalzNitrat"); } } }
        /// <summary>
        /// The remaining VA flags through IsVAPhosphat are leaves, with no clearing in either
        /// direction.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAAntioxidationsmittel { get { return this.isVAAntioxidationsmittel; } set { if(this.isVAAntioxidationsmittel != value) { this.isVAAntioxidationsmittel = value; this.RaisePropertyChanged("IsVAAntioxidationsmittel"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAGeschmacksverstaerker { get { return this.isVAGeschmacksverstaerker; } set { if(this.isVAGeschmacksverstaerker != value) { this.isVAGeschmacksverstaerker = value; this.RaisePropertyChanged("IsVAGeschmacksverstaerker"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAGeschwefelt { get { return this.isVAGeschwefelt; } set { if(this.isVAGeschwefelt != value) { this.isVAGeschwefelt = value; this.RaisePropertyChanged("IsVAGeschwefelt"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAGeschwaerzt { get { return this.isVAGeschwaerzt; } set { if(this.isVAGeschwaerzt != value) { this.isVAGeschwaerzt = value; this.RaisePropertyChanged("IsVAGeschwaerzt"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAGewachst { get { return this.isVAGewachst; } set { if(this.isVAGewachst != value) { this.isVAGewachst = value; this.RaisePropertyChanged("IsVAGewachst"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVAPhosphat { get { return this.isVAPhosphat; } set { if(this.isVAPhosphat != value) { this.isVAPhosphat = value; this.RaisePropertyChanged("IsVAPhosphat"); } } }
        /// <summary>
        /// Also raises IsAZS, because IsAZS has no field or setter, and bindings to it refresh only
        /// when one of its two inputs reports it. Example: Schriftliche false, Aushang true, IsAZS
        /// true; setting Aushang false raises IsAZSAushang and IsAZS, which is now false, and then
        /// clears Ware, NichtVorhanden and Aushang2.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSAushang 
        { 
            get { return this.isAZSAushang; }
            set
            {
                if(this.isAZSAushang != value) {
                    this.isAZSAushang = value; 
                    this.RaisePropertyChanged("IsAZSAushang");
                    this.RaisePropertyChanged("IsAZS");

                    // Reads IsAZSSchriftliche after this flag's own field has already changed, so
                    // the check sees the current state of both parents.
                    if(!value && !IsAZSSchriftliche)
                    {
                        IsAZSWare = false;
                        IsAZSNichtVorhanden = false;
                        IsAZSAushang2 = false;
                    }
                }
                
            }
        }
        /// <summary>
        /// Raises IsAZS for the same reason as IsAZSAushang does, since its value feeds the same
        /// computed property.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSSchriftliche 
        { 
            get { return this.isAZSSchriftliche;}
            set
            {
                if(this.isAZSSchriftliche != value) 
                { 
                    this.isAZSSchriftliche = value; 
                    this.RaisePropertyChanged("IsAZSSchriftliche");
                    this.RaisePropertyChanged("IsAZS");

                    // The shared sub-choices (Ware, NichtVorhanden, Aushang2) belong to both
                    // IsAZSSchriftliche and IsAZSAushang. They are cleared here only when neither
                    // is ticked any more. For example, if Schriftliche goes false while Aushang is
                    // still true, the sub-choices stay. The IsAZSAushang setter applies the same
                    // rule.
                    if(!value && !IsAZSAushang)
                    {
                        IsAZSWare = false;
                        IsAZSNichtVorhanden = false;
                        IsAZSAushang2 = false;
                    }
                }
            } 
        }
        /// <summary>
        /// Computed on each read from the two parent flags, and the only property here without
        /// SerializeModelProperty. A third parent would need to be added to this expression and
        /// made to raise IsAZS from its own setter.
        /// </summary>
        public bool IsAZS
        {
            get {
                return this.IsAZSSchriftliche || this.IsAZSAushang;
            }
        }
        /// <summary>
        /// Shared sub-choice of IsAZSSchriftliche and IsAZSAushang. It is cleared by either
        /// parent's setter, and only when both parents are false.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSWare { get { return this.isAZSWare; } set { if(this.isAZSWare != value) { this.isAZSWare = value; this.RaisePropertyChanged("IsAZSWare"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSNichtVorhanden { get { return this.isAZSNichtVorhanden; } set { if(this.isAZSNichtVorhanden != value) { this.isAZSNichtVorhanden = value; this.RaisePropertyChanged("IsAZSNichtVorhanden"); } } }
        /// <summary>
        /// Distinct from IsAZSAushang. This is one of the three shared sub-choices, while
        /// IsAZSAushang is one of their two parents; the names differ only by the trailing 2.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSAushang2 { get { return this.isAZSAushang2; } set { if(this.isAZSAushang2 != value) { this.isAZSAushang2 = value; this.RaisePropertyChanged("IsAZSAushang2"); } } }
        /// <summary>
        /// Three sets of five numbered strings (Klassenname, Verkehrsbezeichnung, ENummer), held as
        /// separate properties rather than a collection; a sixth slot means a new field and
        /// property in each set.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Klassenname1 { get { return this.klassenname1; } set { if(this.klassenname1 != value) { this.klassenname1 = value; this.RaisePropertyChanged("Klassenname1");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Klassenname2 { get { return this.klassenname2; } set { if(this.klassenname2 != value) { this.klassenname2 = value; this.RaisePropertyChanged("Klassenname2");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Klassenname3 { get { return this.klassenname3; } set { if(this.klassenname3 != value) { this.klassenname3 = value; this.RaisePropertyChanged("Klassenname3");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Klassenname4 { get { return this.klassenname4; } set { if(this.klassenname4 != value) { this.klassenname4 = value; this.RaisePropertyChanged("Klassenname4");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Klassenname5 { get { return this.klassenname5; } set { if(this.klassenname5 != value) { this.klassenname5 = value; this.RaisePropertyChanged("Klassenname5");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehrsbezeichnung1 { get { return this.verkehrsbezeichnung1; } set { if(this.verkehrsbezeichnung1 != value) { this.verkehrsbezeichnung1 = value; this.RaisePropertyChanged("Verkehrsbezeichnung1");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehrsbezeichnung2 { get { return this.verkehrsbezeichnung2; } set { if(this.verkehrsbezeichnung2 != value) { this.verkehrsbezeichnung2 = value; this.RaisePropertyChanged("Verkehrsbezeichnung2");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehrsbezeichnung3 { get { return this.verkehrsbezeichnung3; } set { if(this.verkehrsbezeichnung3 != value) { this.verkehrsbezeichnung3 = value; this.RaisePropertyChanged("Verkehrsbezeichnung3");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehrsbezeichnung4 { get { return this.verkehrsbezeichnung4; } set { if(this.verkehrsbezeichnung4 != value) { this.verkehrsbezeichnung4 = value; this.RaisePropertyChanged("Verkehrsbezeichnung4");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Verkehrsbezeichnung5 { get { return this.verkehrsbezeichnung5; } set { if(this.verkehrsbezeichnung5 != value) { this.verkehrsbezeichnung5 = value; this.RaisePropertyChanged("Verkehrsbezeichnung5");} } }
        /// <summary>
        /// Stored as free strings with no format check on set, so any text, empty or null, is
        /// accepted, and only a content change raises a notification.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ENummer1 { get { return this.eNummer1; } set { if(this.eNummer1 != value) { this.eNummer1 = value; this.RaisePropertyChanged("ENummer1");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string ENummer2 { get { return this.eNummer2; } set { if(this.eNummer2 != value) { this.eNummer2 = value; this.RaisePropertyChanged("ENummer2");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string ENummer3 { get { return this.eNummer3; } set { if(this.eNummer3 != value) { this.eNummer3 = value; this.RaisePropertyChanged("ENummer3");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string ENummer4 { get { return this.eNummer4; } set { if(this.eNummer4 != value) { this.eNummer4 = value; this.RaisePropertyChanged("ENummer4");} } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string ENummer5 { get { return this.eNummer5; } set { if(this.eNummer5 != value) { this.eNummer5 = value; this.RaisePropertyChanged("ENummer5");} } }
        /// <summary>
        /// IsWASchild and IsWASonstiges do not clear each other, and neither clears
        /// WASonstigesText.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWASchild { get { return this.isWASchild; } set { if(this.isWASchild != value) { this.isWASchild = value; this.RaisePropertyChanged("IsWASchild"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWASonstiges { get { return this.isWASonstiges; } set { if(this.isWASonstiges != value) { this.isWASonstiges = value; this.RaisePropertyChanged("IsWASonstiges"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public string WASonstigesText { get { return this.wASonstigesText; } set { if(this.wASonstigesText != value) { this.wASonstigesText = value; this.RaisePropertyChanged("WASonstigesText"); } } }
        /// <summary>
        /// From here to IsAZSPflanzensterinen the AZS flags are leaves. They are not among
        /// IsAZSWare, IsAZSNichtVorhanden and IsAZSAushang2, so the IsAZSSchriftliche and
        /// IsAZSAushang setters leave them alone.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSChininhaltig { get { return this.isAZSChininhaltig; } set { if(this.isAZSChininhaltig != value) { this.isAZSChininhaltig = value; this.RaisePropertyChanged("IsAZSChininhaltig"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSGvo { get { return this.isAZSGvo; } set { if(this.isAZSGvo != value) { this.isAZSGvo = value; this.RaisePropertyChanged("IsAZSGvo"); }  } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSAufmerksamkeitKinder { get { return this.isAZSAufmerksamkeitKinder; } set { if(this.isAZSAufmerksamkeitKinder != value) { this.isAZSAufmerksamkeitKinder = value; this.RaisePropertyChanged("IsAZSAufmerksamkeitKinder"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSSuessungsmittel { get { return this.isAZSSuessungsmittel; } set { if(this.isAZSSuessungsmittel != value) { this.isAZSSuessungsmittel = value; this.RaisePropertyChanged("IsAZSSuessungsmittel"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSZuckerSuessungsmittel { get { return this.isAZSZuckerSuessungsmittel; } set { if(this.isAZSZuckerSuessungsmittel != value) { this.isAZSZuckerSuessungsmittel = value; this.RaisePropertyChanged("IsAZSZuckerSuessungsmittel"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSAspartam { get { return this.isAZSAspartam; } set { if(this.isAZSAspartam != value) { this.isAZSAspartam = value; this.RaisePropertyChanged("IsAZSAspartam"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSAbfuehrend { get { return this.isAZSAbfuehrend; } set { if(this.isAZSAbfuehrend != value) { this.isAZSAbfuehrend = value; this.RaisePropertyChanged("IsAZSAbfuehrend"); } } }
        /// <summary>
        /// IsAZSSuessholzBlutdruck is not cleared when this goes false; that pair is independent,
        /// as are IsAZSKoffeingehalt and IsAZSKoffein.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSSuessholz { get { return this.isAZSSuessholz; } set { if(this.isAZSSuessholz != value) { this.isAZSSuessholz = value; this.RaisePropertyChanged("IsAZSSuessholz"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSSuessholzBlutdruck { get { return this.isAZSSuessholzBlutdruck; } set { if(this.isAZSSuessholzBlutdruck != value) { this.isAZSSuessholzBlutdruck = value; this.RaisePropertyChanged("IsAZSSuessholzBlutdruck"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSKoffeingehalt { get { return this.isAZSKoffeingehalt; } set { if(this.isAZSKoffeingehalt != value) { this.isAZSKoffeingehalt = value; this.RaisePropertyChanged("IsAZSKoffeingehalt"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSKoffein { get { return this.isAZSKoffein; } set { if(this.isAZSKoffein != value) { this.isAZSKoffein = value; this.RaisePropertyChanged("IsAZSKoffein"); } } }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSPflanzensterinen { get { return this.isAZSPflanzensterinen; } set { if(this.isAZSPflanzensterinen != value) { this.isAZSPflanzensterinen = value; this.RaisePropertyChanged("IsAZSPflanzensterinen"); } } }
        /// <summary>
        /// Clears IsAZSFleischDatumJa and IsAZSFleischDatumNein when set false, after its own
        /// notification; turning it true leaves both as they were.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSFleisch { get { return this.isAZSFleisch; } set 
            { 
                if(this.isAZSFleisch != value) 
                { 
                    this.isAZSFleisch = value; 
                    this.RaisePropertyChanged("IsAZSFleisch");

                    if (!value)
                    {
                        IsAZSFleischDatumJa = false;
                        IsAZSFleischDatumNein = false;
                    }
                } 
            } 
        }
        /// <summary>
        /// As with the Ja/Nein pair under IsZSKarteFussnote, these two setters do not exclude each
        /// other.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSFleischDatumJa
        {
            get { return this.isAZSFleischDatumJa; }
            set { if (this.isAZSFleischDatumJa != value) { this.isAZSFleischDatumJa = value; this.RaisePropertyChanged("IsAZSFleischDatumJa"); } }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAZSFleischDatumNein
        {
            get { return this.isAZSFleischDatumNein; }
            set { if (this.isAZSFleischDatumNein != value) { this.isAZSFleischDatumNein = value; this.RaisePropertyChanged("IsAZSFleischDatumNein"); } }
        }


        /// <summary>
        /// Binds in a fixed order: store the LmProbenahme and its Account, derive Verantwortlicher,
        /// then deserialize the stored group into this object. A linked Verantwortlicher object
        /// takes precedence over the VerantwortlicherNachname text. If neither is present, the
        /// property keeps its current value rather than being reset. Deserialize runs last, so any
        /// stored value it writes to a property overrides what the earlier steps set.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
        {
            this.currentLmProbenahme = lmProbenahme;
            this.CurrentAccount = lmProbenahme.Account;
            // Example: when Verantwortlicher is set, its KompletterName is used even if
            // VerantwortlicherNachname is also filled. When Verantwortlicher is null and Nachname
            // is non-empty, the Nachname is used. When both are missing, or Nachname is empty, the
            // property is left unchanged.
            if (currentLmProbenahme != null && currentLmProbenahme.Verantwortlicher != null)
            {
                this.Verantwortlicher = currentLmProbenahme.Verantwortlicher.KompletterName;
            } else if (currentLmProbenahme != null && !string.IsNullOrEmpty(currentLmProbenahme.VerantwortlicherNachname)) 
            {
                this.Verantwortlicher = currentLmProbenahme.VerantwortlicherNachname;
            }
           
            // The group key is this.GetType().FullName, the same key BindToModel writes. A derived
            // type's instance would therefore read and write under its own type name rather than
            // this class's.
            Foundation.PropterySerialization.ModelPropertySerializationService.Deserialize(lmProbenahme.ExtendedPropertiesContainer.GetPropertyGroup(this.GetType().FullName), this, null);
        }

        /// <summary>
        /// Serializes this view model and adds the result under the full type name that
        /// BindToViewModel reads back. It adds only the property group; nothing is written back to
        /// the LmProbenahme's own Verantwortlicher fields.
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme)
        {
            lmProbenahme.ExtendedPropertiesContainer.AddPropertyGroup(Foundation.PropterySerialization.ModelPropertySerializationService.Serialize(this), this.GetType().FullName);
        }

        /// <summary>
        /// Empty override: no defaults are applied, so values come only from field defaults,
        /// BindToViewModel and later property sets.
        /// </summary>
        public override void InitialValues()
        {

        }


    }
}
