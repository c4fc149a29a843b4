/*
 * Holds the state of an allergen sampling form as a view model over an LmProbenahme document,
 * built on DocumentLmProbenahmeBase. Each box on the form is a bool, string or nullable date
 * property that raises a change notification only when its value actually changes. Several boxes
 * form parent-child groups: turning a parent off clears its dependent boxes through private reset
 * helpers, which go through the public setters so bound views see each cleared child. For the
 * cereal and nut groups the children are cleared only once both the Z and the S flag of the group
 * are off. BindToViewModel and BindToModel pass the account between the document and
 * CurrentAccount around the base binding, and InitialValues stamps the sampling date with the
 * current local time.
 */
using System;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation.PropterySerialization;
using NLog;

namespace MobileClientXT.Extensions.braroRo.allergene
{
    /// <summary>
    /// HE-Allergene Formular
    /// </summary>
    public class AttachmentFormHEAllergeneViewModel : DocumentLmProbenahmeBase
    {
        #region fields
        /// <summary>
        /// Top-level marking flags 1 to 6. Only 2, 4 and 5 have dependent boxes, and their setters
        /// clear those boxes when the flag goes false; 1, 3 and 6 stand alone and have no side
        /// effects.
        /// </summary>
        private bool isKenntlichmachung1;

        private bool isKenntlichmachung2;

        private bool isKenntlichmachung3;

        private bool isKenntlichmachung4;

        private bool isKenntlichmachung5;

        private bool isKenntlichmachung6;

        /// <summary>
        /// Child of flag 2. ResetKenntlichmachung2 clears it, and it is itself the parent of the
        /// FussJa/FussNein pair, which its own setter clears when it goes false.
        /// </summary>
        private bool isKenntlichmachungZu2;

        /// <summary>
        /// Ja and Nein are stored as two separate flags. Setting one leaves the other as it is, so
        /// the code allows both to be true at once; they only go false together, through
        /// ResetKenntlichmachung2Fuss.
        /// </summary>
        private bool isKenntlichmachungZu2FussJa;

        private bool isKenntlichmachungZu2FussNein;

        /// <summary>
        /// Child of flag 4 and parent of the HinweisJa/HinweisNein pair. The structure is the same
        /// as the Zu2 branch, but the reset helpers used are the ones for 4.
        /// </summary>
        private bool isKenntlichmachungZu4;

        /// <summary>
        /// A pair with no link between its two halves; only ResetKenntlichmachung4Hinweis sets
        /// both, and it only sets them to false.
        /// </summary>
        private bool isKenntlichmachungZu4HinweisJa;

        private bool isKenntlichmachungZu4HinweisNein;

        /// <summary>
        /// Child of flag 5 and parent of its own HinweisJa/HinweisNein pair. It is cleared through
        /// ResetKenntlichmachung5 and clears the pair through ResetKenntlichmachung5Hinweis.
        /// </summary>
        private bool isKenntlichmachungZu5;

        private bool isKenntlichmachungZu5HinweisJa;

        private bool isKenntlichmachungZu5HinweisNein;

        /// <summary>
        /// Group flags for cereals. While either Z or S is true, the per-grain pairs below keep
        /// their values. Once both are false, ResetZSGetreide clears all twelve per-grain flags,
        /// while the group flags themselves stay as the user left them.
        /// </summary>
        private bool isZSGetreideZ;

        private bool isZSGetreideS;

        /// <summary>
        /// Per-grain Z/S pairs, six grains with two flags each. Their own setters have no side
        /// effects, so only the two group flags above can clear them.
        /// </summary>
        private bool isZSGetreideWeizenZ;

        private bool isZSGetreideWeizenS;

        private bool isZSGetreideRoggenZ;

        private bool isZSGetreideRoggenS;

        private bool isZSGetreideGersteZ;

        private bool isZSGetreideGersteS;

        private bool isZSGetreideHaferZ;

        private bool isZSGetreideHaferS;

        private bool isZSGetreideDinkelZ;

        private bool isZSGetreideDinkelS;

        private bool isZSGetreideKamutZ;

        private bool isZSGetreideKamutS;

        /// <summary>
        /// Milk has a Z/S pair and a free text with no dependency between them. Changing either
        /// flag leaves ZSMilchFreitext untouched, and there is no reset helper for milk.
        /// </summary>
        private bool isZSMilchZ;

        private bool isZSMilchS;

        private string zSMilchFreitext;

        /// <summary>
        /// From here through the sesame pair, each allergen has a plain Z/S pair with no parent, no
        /// children and no reset helper. Each flag changes only when it is set directly.
        /// </summary>
        private bool isZSKrebstiereZ;

        private bool isZSKrebstiereS;

        private bool isZSFischZ;

        private bool isZSFischS;

        private bool isZSWeichtiereZ;

        private bool isZSWeichtiereS;

        private bool isZSEierZ;

        private bool isZSEierS;

        private bool isZSSojabohnenZ;

        private bool isZSSojabohnenS;

        private bool isZSLupinenZ;

        private bool isZSLupinenS;

        private bool isZSSchwefeldioxidZ;

        private bool isZSSchwefeldioxidS;

        private bool isZSSellerieZ;

        private bool isZSSellerieS;

        private bool isZSSenfZ;

        private bool isZSSenfS;

        private bool isZSErdnuesseZ;

        private bool isZSErdnuesseS;

        private bool isZSSesamsamenZ;

        private bool isZSSesamsamenS;

        /// <summary>
        /// Group flags for tree nuts, with the same rule as the cereal group. The sixteen per-nut
        /// flags below are cleared by ResetSchalenfruechte only when a change leaves both of these
        /// false.
        /// </summary>
        private bool isZSSchalenfruechteZ;

        private bool isZSSchalenfruechteS;

        /// <summary>
        /// Per-nut Z/S pairs, eight nuts with two flags each. Their setters only store and notify.
        /// </summary>
        private bool isZSSchalenfruechteMandelnZ;

        private bool isZSSchalenfruechteMandelnS;

        private bool isZSSchalenfruechteHaselnuesseZ;

        private bool isZSSchalenfruechteHaselnuesseS;

        private bool isZSSchalenfruechteWalnuesseZ;

        private bool isZSSchalenfruechteWalnuesseS;

        private bool isZSSchalenfruechteKaschunuesseZ;

        private bool isZSSchalenfruechteKaschunuesseS;

        private bool isZSSchalenfruechtePecannuesseZ;

        private bool isZSSchalenfruechtePecannuesseS;

        private bool isZSSchalenfruechteParanuesseZ;

        private bool isZSSchalenfruechteParanuesseS;

        private bool isZSSchalenfruechtePistazienZ;

        private bool isZSSchalenfruechtePistazienS;

        private bool isZSSchalenfruechteMacadamiaZ;

        private bool isZSSchalenfruechteMacadamiaS;

        /// <summary>
        /// Flag for other information. It has no link to its free text: neither setter changes the
        /// other.
        /// </summary>
        private bool isZSAndereAngaben;

        /// <summary>
        /// Backs ZSAndereAngabenFreitext. The field name has a doubled leading z while the property
        /// has one, so search for it by this exact spelling.
        /// </summary>
        private string zZSAndereAngabenFreitext;

        /// <summary>
        /// Free-text remark for the whole form. It has no dependencies on any flag.
        /// </summary>
        private string bemerkungFreitext;

        /// <summary>
        /// Sampling date. Being a DateTime?, it starts as null until something assigns it;
        /// InitialValues sets it to the current local time.
        /// </summary>
        private DateTime? entnahmeDatum;
        #endregion

        #region constructor
        /// <summary>
        /// Passes the view and the catalog entry repository straight to the base constructor and
        /// adds no state. Every field starts at its default, false for the flags and null for the
        /// texts and the date, so a new form shows every box unticked and no date until
        /// InitialValues runs.
        /// </summary>
        public AttachmentFormHEAllergeneViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {

        }
        #endregion

        #region methods

        /// <summary>
        /// Clears the whole branch under flag 2. Setting IsKenntlichmachungZu2 to false already
        /// triggers ResetKenntlichmachung2Fuss through that setter, but only when Zu2 was true. The
        /// explicit call after it covers the case where Zu2 was already false while a foot flag was
        /// still set; when Zu2 did change, that second call finds both foot flags false and raises
        /// nothing.
        /// </summary>
        private void ResetKenntlichmachung2()
        {
            IsKenntlichmachungZu2 = false;
            ResetKenntlichmachung2Fuss();
        }

        /// <summary>
        /// Sets both foot flags through their properties rather than their fields, so each one that
        /// was true raises its own notification. A flag that is already false is skipped by its
        /// setter's equality check.
        /// </summary>
        private void ResetKenntlichmachung2Fuss()
        {
            IsKenntlichmachungZu2FussJa = false;
            IsKenntlichmachungZu2FussNein = false;
        }

        /// <summary>
        /// Clears the branch under flag 4, in the same two steps as ResetKenntlichmachung2. The
        /// explicit Hinweis reset also catches Hinweis flags left set while Zu4 was already false.
        /// </summary>
        private void ResetKenntlichmachung4()
        {
            IsKenntlichmachungZu4 = false;
            ResetKenntlichmachung4Hinweis();
        }

        /// <summary>
        /// Clears both Hinweis flags of branch 4 through their setters, so only those that were
        /// true notify.
        /// </summary>
        private void ResetKenntlichmachung4Hinweis()
        {
            IsKenntlichmachungZu4HinweisJa = false;
            IsKenntlichmachungZu4HinweisNein = false;
        }

        /// <summary>
        /// Clears the branch under flag 5 in the same two steps as the helpers for 2 and 4.
        /// </summary>
        private void ResetKenntlichmachung5()
        {
            IsKenntlichmachungZu5 = false;
            ResetKenntlichmachung5Hinweis();
        }

        /// <summary>
        /// Clears both Hinweis flags of branch 5 through their setters, so a flag that is already
        /// false raises nothing.
        /// </summary>
        private void ResetKenntlichmachung5Hinweis()
        {
            IsKenntlichmachungZu5HinweisJa = false;
            IsKenntlichmachungZu5HinweisNein = false;
        }

        /// <summary>
        /// Clears the twelve per-grain flags through their setters, grain by grain. It leaves
        /// IsZSGetreideZ and IsZSGetreideS as they are, and its callers invoke it only after both
        /// have gone false. Example: with WeizenZ and HaferS true, turning off the last remaining
        /// group flag raises IsZSGetreideWeizenZ and then IsZSGetreideHaferS, and the group flag's
        /// own notification comes after both.
        /// </summary>
        private void ResetZSGetreide()
        {
            IsZSGetreideWeizenZ = false;
            IsZSGetreideWeizenS = false;
            IsZSGetreideGersteZ = false;
            IsZSGetreideGersteS = false;
            IsZSGetreideDinkelZ = false;
            IsZSGetreideDinkelS = false;
            IsZSGetreideRoggenZ = false;
            IsZSGetreideRoggenS = false;
            IsZSGetreideHaferZ = false;
            IsZSGetreideHaferS = false;
            IsZSGetreideKamutZ = false;
            IsZSGetreideKamutS = false;
        }

        /// <summary>
        /// Clears the sixteen per-nut flags through their setters in the same way as
        /// ResetZSGetreide. It does not touch the nut group flags themselves.
        /// </summary>
        private void ResetSchalenfruechte()
        {
            IsZSSchalenfruechteMandelnZ = false;
            IsZSSchalenfruechteMandelnS = false;
            IsZSSchalenfruechteHaselnuesseZ = false;
            IsZSSchalenfruechteHaselnuesseS = false;
            IsZSSchalenfruechteWalnuesseZ = false;
            IsZSSchalenfruechteWalnuesseS = false;
            IsZSSchalenfruechteKaschunuesseZ = false;
            IsZSSchalenfruechteKaschunuesseS = false;
            IsZSSchalenfruechtePecannuesseZ = false;
            IsZSSchalenfruechtePecannuesseS = false;
            IsZSSchalenfruechteParanuesseZ = false;
            IsZSSchalenfruechteParanuesseS = false;
            IsZSSchalenfruechtePistazienZ = false;
            IsZSSchalenfruechtePistazienS = false;
            IsZSSchalenfruechteMacadamiaZ = false;
            IsZSSchalenfruechteMacadamiaS = false;
        }

        #endregion

        #region public properties
        /// <summary>
        /// Every property below follows this pattern. The property carries SerializeModelProperty
        /// with IsExportProperty set to false, and its setter writes the field and raises
        /// RaisePropertyChanged only when the new value differs, so assigning the same value again
        /// raises nothing. The name is passed as a literal string that must match the property name
        /// exactly; renaming one without the other leaves bindings on the old name without updates.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachung1
        {
            get { return this.isKenntlichmachung1; }
            set
            {
                if (this.isKenntlichmachung1 != value)
                {
                    isKenntlichmachung1 = value;
                    RaisePropertyChanged("IsKenntlichmachung1");
                }
            }
        }

        /// <summary>
        /// The field is written before the reset, and the parent's notification is raised last. A
        /// view therefore sees the dependent boxes go false before IsKenntlichmachung2 itself.
        /// Setting the flag to true clears nothing and does not turn on any child.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachung2
        {
            get { return this.isKenntlichmachung2; }
            set
            {
                if (this.isKenntlichmachung2 != value)
                {
                    isKenntlichmachung2 = value;
                    // Only a change to false cascades. Trace: with 2, Zu2 and FussJa all true,
                    // setting 2 to false sets Zu2 to false, whose setter clears FussJa.
                    // Notifications then arrive in the order IsKenntlichmachungZu2FussJa,
                    // IsKenntlichmachungZu2, IsKenntlichmachung2, and FussNein raises nothing
                    // because it was already false.
                    if (!value)
                    {
                        ResetKenntlichmachung2();
                    }

                    RaisePropertyChanged("IsKenntlichmachung2");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachung3
        {
            get { return this.isKenntlichmachung3; }
            set
            {
                if (this.isKenntlichmachung3 != value)
                {
                    isKenntlichmachung3 = value;
                    RaisePropertyChanged("IsKenntlichmachung3");
                }
            }
        }

        /// <summary>
        /// Same parent rule as flag 2, applied to the Zu4 branch. The field is written first and
        /// the flag's own notification comes after any cleared child.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachung4
        {
            get { return this.isKenntlichmachung4; }
            set
            {
                if (this.isKenntlichmachung4 != value)
                {
                    isKenntlichmachung4 = value;
                    if (!value)
                    {
                        // A change to false clears Zu4 and both Hinweis flags. A change to true
                        // leaves the children as they are.
                        ResetKenntlichmachung4();
                    }

                    RaisePropertyChanged("IsKenntlichmachung4");
                }
            }
        }

        /// <summary>
        /// Same parent rule as flags 2 and 4, applied to the Zu5 branch.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachung5
        {
            get { return this.isKenntlichmachung5; }
            set
            {
                if (this.isKenntlichmachung5 != value)
                {
                    isKenntlichmachung5 = value;
                    // A change to false clears Zu5 and its Hinweis pair. The notifications of the
                    // cleared children come before IsKenntlichmachung5.
                    if (!value)
                    {
                        ResetKenntlichmachung5();
                    }

                    RaisePropertyChanged("IsKenntlichmachung5");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachung6
        {
            get { return this.isKenntlichmachung6; }
            set
            {
                if (this.isKenntlichmachung6 != value)
                {
                    isKenntlichmachung6 = value;
                    RaisePropertyChanged("IsKenntlichmachung6");
                }
            }
        }

        /// <summary>
        /// Middle level of branch 2. It clears only the foot pair and never changes
        /// IsKenntlichmachung2, so Zu2 can be turned off on its own while flag 2 stays on.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu2
        {
            get { return this.isKenntlichmachungZu2; }
            set
            {
                if (this.isKenntlichmachungZu2 != value)
                {
                    isKenntlichmachungZu2 = value;
                    if (!value)
                    {
                        // Runs only on a change to false. Foot flags that are already false raise
                        // nothing.
                        ResetKenntlichmachung2Fuss();
                    }

                    RaisePropertyChanged("IsKenntlichmachungZu2");
                }
            }
        }

        /// <summary>
        /// No side effects. The setter does not check that Zu2 or flag 2 is on, so this flag can be
        /// true while its parents are false until a reset clears it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu2FussJa
        {
            get { return this.isKenntlichmachungZu2FussJa; }
            set
            {
                if (this.isKenntlichmachungZu2FussJa != value)
                {
                    isKenntlichmachungZu2FussJa = value;
                    RaisePropertyChanged("IsKenntlichmachungZu2FussJa");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu2FussNein
        {
            get { return this.isKenntlichmachungZu2FussNein; }
            set
            {
                if (this.isKenntlichmachungZu2FussNein != value)
                {
                    isKenntlichmachungZu2FussNein = value;
                    RaisePropertyChanged("IsKenntlichmachungZu2FussNein");
                }
            }
        }

        /// <summary>
        /// Middle level of branch 4. It clears only its Hinweis pair and leaves IsKenntlichmachung4
        /// unchanged.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu4
        {
            get { return this.isKenntlichmachungZu4; }
            set
            {
                if (this.isKenntlichmachungZu4 != value)
                {
                    isKenntlichmachungZu4 = value;
                    if (!value)
                    {
                        ResetKenntlichmachung4Hinweis();
                    }

                    RaisePropertyChanged("IsKenntlichmachungZu4");
                }
            }
        }

        /// <summary>
        /// No side effects and no check of the parent flags. Only ResetKenntlichmachung4Hinweis
        /// changes it indirectly.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu4HinweisJa
        {
            get { return this.isKenntlichmachungZu4HinweisJa; }
            set
            {
                if (this.isKenntlichmachungZu4HinweisJa != value)
                {
                    isKenntlichmachungZu4HinweisJa = value;
                    RaisePropertyChanged("IsKenntlichmachungZu4HinweisJa");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu4HinweisNein
        {
            get { return this.isKenntlichmachungZu4HinweisNein; }
            set
            {
                if (this.isKenntlichmachungZu4HinweisNein != value)
                {
                    isKenntlichmachungZu4HinweisNein = value;
                    RaisePropertyChanged("IsKenntlichmachungZu4HinweisNein");
                }
            }
        }

        /// <summary>
        /// Middle level of branch 5. It clears only its Hinweis pair and leaves IsKenntlichmachung5
        /// unchanged.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu5
        {
            get { return this.isKenntlichmachungZu5; }
            set
            {
                if (this.isKenntlichmachungZu5 != value)
                {
                    isKenntlichmachungZu5 = value;
                    if (!value)
                    {
                        ResetKenntlichmachung5Hinweis();
                    }

                    RaisePropertyChanged("IsKenntlichmachungZu5");
                }
            }
        }

        /// <summary>
        /// No side effects and no check of the parent flags. Only ResetKenntlichmachung5Hinweis
        /// changes it indirectly.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu5HinweisJa
        {
            get { return this.isKenntlichmachungZu5HinweisJa; }
            set
            {
                if (this.isKenntlichmachungZu5HinweisJa != value)
                {
                    isKenntlichmachungZu5HinweisJa = value;
                    RaisePropertyChanged("IsKenntlichmachungZu5HinweisJa");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKenntlichmachungZu5HinweisNein
        {
            get { return this.isKenntlichmachungZu5HinweisNein; }
            set
            {
                if (this.isKenntlichmachungZu5HinweisNein != value)
                {
                    isKenntlichmachungZu5HinweisNein = value;
                    RaisePropertyChanged("IsKenntlichmachungZu5HinweisNein");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideZ
        {
            get { return this.isZSGetreideZ; }
            set
            {
                if (this.isZSGetreideZ != value)
                {
                    isZSGetreideZ = value;
                    // The condition reads IsZSGetreideS after this field is written, so the grains
                    // are cleared only when this change leaves both group flags false. Trace: with
                    // Z true, S true and WeizenZ true, setting Z to false leaves S true and clears
                    // nothing. Setting S to false afterwards finds Z false and clears WeizenZ.
                    if(!value && !IsZSGetreideS)
                    {
                        ResetZSGetreide();
                    }
                    
                    RaisePropertyChanged("IsZSGetreideZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideS
        {
            get { return this.isZSGetreideS; }
            set
            {
                if (this.isZSGetreideS != value)
                {
                    isZSGetreideS = value;
                    // Mirror of the check in IsZSGetreideZ. Whichever of the two group flags goes
                    // false last triggers ResetZSGetreide, and it does so before its own
                    // notification.
                    if (!value && !IsZSGetreideZ)
                    {
                        ResetZSGetreide();
                    }
                    RaisePropertyChanged("IsZSGetreideS");
                }
            }
        }

        /// <summary>
        /// Per-grain flags have no side effects and do not turn on the group flags. A grain can
        /// therefore be ticked while both group flags are off, until the next reset clears it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideWeizenZ
        {
            get { return this.isZSGetreideWeizenZ; }
            set
            {
                if (this.isZSGetreideWeizenZ != value)
                {
                    isZSGetreideWeizenZ = value;
                    RaisePropertyChanged("IsZSGetreideWeizenZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideWeizenS
        {
            get { return this.isZSGetreideWeizenS; }
            set
            {
                if (this.isZSGetreideWeizenS != value)
                {
                    isZSGetreideWeizenS = value;
                    RaisePropertyChanged("IsZSGetreideWeizenS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideRoggenZ
        {
            get { return this.isZSGetreideRoggenZ; }
            set
            {
                if (this.isZSGetreideRoggenZ != value)
                {
                    isZSGetreideRoggenZ = value;
                    RaisePropertyChanged("IsZSGetreideRoggenZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideRoggenS
        {
            get { return this.isZSGetreideRoggenS; }
            set
            {
                if (this.isZSGetreideRoggenS != value)
                {
                    isZSGetreideRoggenS = value;
                    RaisePropertyChanged("IsZSGetreideRoggenS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideGersteZ
        {
            get { return this.isZSGetreideGersteZ; }
            set
            {
                if (this.isZSGetreideGersteZ != value)
                {
                    isZSGetreideGersteZ = value;
                    RaisePropertyChanged("IsZSGetreideGersteZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideGersteS
        {
            get { return this.isZSGetreideGersteS; }
            set
            {
                if (this.isZSGetreideGersteS != value)
                {
                    isZSGetreideGersteS = value;
                    RaisePropertyChanged("IsZSGetreideGersteS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideHaferZ
        {
            get { return this.isZSGetreideHaferZ; }
            set
            {
                if (this.isZSGetreideHaferZ != value)
                {
                    isZSGetreideHaferZ = value;
                    RaisePropertyChanged("IsZSGetreideHaferZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideHaferS
        {
            get { return this.isZSGetreideHaferS; }
            set
            {
                if (this.isZSGetreideHaferS != value)
                {
                    isZSGetreideHaferS = value;
                    RaisePropertyChanged("IsZSGetreideHaferS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideDinkelZ
        {
            get { return this.isZSGetreideDinkelZ; }
            set
            {
                if (this.isZSGetreideDinkelZ != value)
                {
                    isZSGetreideDinkelZ = value;
                    RaisePropertyChanged("IsZSGetreideDinkelZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideDinkelS
        {
            get { return this.isZSGetreideDinkelS; }
            set
            {
                if (this.isZSGetreideDinkelS != value)
                {
                    isZSGetreideDinkelS = value;
                    RaisePropertyChanged("IsZSGetreideDinkelS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideKamutZ
        {
            get { return this.isZSGetreideKamutZ; }
            set
            {
                if (this.isZSGetreideKamutZ != value)
                {
                    isZSGetreideKamutZ = value;
                    RaisePropertyChanged("IsZSGetreideKamutZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSGetreideKamutS
        {
            get { return this.isZSGetreideKamutS; }
            set
            {
                if (this.isZSGetreideKamutS != value)
                {
                    isZSGetreideKamutS = value;
                    RaisePropertyChanged("IsZSGetreideKamutS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSMilchZ
        {
            get { return this.isZSMilchZ; }
            set
            {
                if (this.isZSMilchZ != value)
                {
                    isZSMilchZ = value;
                    RaisePropertyChanged("IsZSMilchZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSMilchS
        {
            get { return this.isZSMilchS; }
            set
            {
                if (this.isZSMilchS != value)
                {
                    isZSMilchS = value;
                    RaisePropertyChanged("IsZSMilchS");
                }
            }
        }

        /// <summary>
        /// String != compares contents, so assigning an equal string raises nothing. Null and an
        /// empty string count as different and do raise a notification.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ZSMilchFreitext
        {
            get { return this.zSMilchFreitext; }
            set
            {
                if (zSMilchFreitext != value)
                {
                    zSMilchFreitext = value;
                    RaisePropertyChanged("ZSMilchFreitext");
                }
            }
        }

        /// <summary>
        /// Plain pair like the ones before it. Nothing else reads or clears these flags in this
        /// class.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSKrebstiereZ
        {
            get { return this.isZSKrebstiereZ; }
            set
            {
                if (this.isZSKrebstiereZ != value)
                {
                    isZSKrebstiereZ = value;
                    RaisePropertyChanged("IsZSKrebstiereZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSKrebstiereS
        {
            get { return this.isZSKrebstiereS; }
            set
            {
                if (this.isZSKrebstiereS != value)
                {
                    isZSKrebstiereS = value;
                    RaisePropertyChanged("IsZSKrebstiereS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSFischZ
        {
            get { return this.isZSFischZ; }
            set
            {
                if (this.isZSFischZ != value)
                {
                    isZSFischZ = value;
                    RaisePropertyChanged("IsZSFischZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSFischS
        {
            get { return this.isZSFischS; }
            set
            {
                if (this.isZSFischS != value)
                {
                    isZSFischS = value;
                    RaisePropertyChanged("IsZSFischS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSWeichtiereZ
        {
            get { return this.isZSWeichtiereZ; }
            set
            {
                if (this.isZSWeichtiereZ != value)
                {
                    isZSWeichtiereZ = value;
                    RaisePropertyChanged("IsZSWeichtiereZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSWeichtiereS
        {
            get { return this.isZSWeichtiereS; }
            set
            {
                if (this.isZSWeichtiereS != value)
                {
                    isZSWeichtiereS = value;
                    RaisePropertyChanged("IsZSWeichtiereS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSEierZ
        {
            get { return this.isZSEierZ; }
            set
            {
                if (this.isZSEierZ != value)
                {
                    isZSEierZ = value;
                    RaisePropertyChanged("IsZSEierZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSEierS
        {
            get { return this.isZSEierS; }
            set
            {
                if (this.isZSEierS != value)
                {
                    isZSEierS = value;
                    RaisePropertyChanged("IsZSEierS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSojabohnenZ
        {
            get { return this.isZSSojabohnenZ; }
            set
            {
                if (this.isZSSojabohnenZ != value)
                {
                    isZSSojabohnenZ = value;
                    RaisePropertyChanged("IsZSSojabohnenZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSojabohnenS
        {
            get { return this.isZSSojabohnenS; }
            set
            {
                if (this.isZSSojabohnenS != value)
                {
                    isZSSojabohnenS = value;
                    RaisePropertyChanged("IsZSSojabohnenS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSLupinenZ
        {
            get { return this.isZSLupinenZ; }
            set
            {
                if (this.isZSLupinenZ != value)
                {
                    isZSLupinenZ = value;
                    RaisePropertyChanged("IsZSLupinenZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSLupinenS
        {
            get { return this.isZSLupinenS; }
            set
            {
                if (this.isZSLupinenS != value)
                {
                    isZSLupinenS = value;
                    RaisePropertyChanged("IsZSLupinenS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchwefeldioxidZ
        {
            get { return this.isZSSchwefeldioxidZ; }
            set
            {
                if (this.isZSSchwefeldioxidZ != value)
                {
                    isZSSchwefeldioxidZ = value;
                    RaisePropertyChanged("IsZSSchwefeldioxidZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchwefeldioxidS
        {
            get { return this.isZSSchwefeldioxidS; }
            set
            {
                if (this.isZSSchwefeldioxidS != value)
                {
                    isZSSchwefeldioxidS = value;
                    RaisePropertyChanged("IsZSSchwefeldioxidS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSellerieZ
        {
            get { return this.isZSSellerieZ; }
            set
            {
                if (this.isZSSellerieZ != value)
                {
                    isZSSellerieZ = value;
                    RaisePropertyChanged("IsZSSellerieZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSellerieS
        {
            get { return this.isZSSellerieS; }
            set
            {
                if (this.isZSSellerieS != value)
                {
                    isZSSellerieS = value;
                    RaisePropertyChanged("IsZSSellerieS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSenfZ
        {
            get { return this.isZSSenfZ; }
            set
            {
                if (this.isZSSenfZ != value)
                {
                    isZSSenfZ = value;
                    RaisePropertyChanged("IsZSSenfZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSenfS
        {
            get { return this.isZSSenfS; }
            set
            {
                if (this.isZSSenfS != value)
                {
                    isZSSenfS = value;
                    RaisePropertyChanged("IsZSSenfS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSErdnuesseZ
        {
            get { return this.isZSErdnuesseZ; }
            set
            {
                if (this.isZSErdnuesseZ != value)
                {
                    isZSErdnuesseZ = value;
                    RaisePropertyChanged("IsZSErdnuesseZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSErdnuesseS
        {
            get { return this.isZSErdnuesseS; }
            set
            {
                if (this.isZSErdnuesseS != value)
                {
                    isZSErdnuesseS = value;
                    RaisePropertyChanged("IsZSErdnuesseS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSesamsamenZ
        {
            get { return this.isZSSesamsamenZ; }
            set
            {
                if (this.isZSSesamsamenZ != value)
                {
                    isZSSesamsamenZ = value;
                    RaisePropertyChanged("IsZSSesamsamenZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSesamsamenS
        {
            get { return this.isZSSesamsamenS; }
            set
            {
                if (this.isZSSesamsamenS != value)
                {
                    isZSSesamsamenS = value;
                    RaisePropertyChanged("IsZSSesamsamenS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteZ
        {
            get { return this.isZSSchalenfruechteZ; }
            set
            {
                if (this.isZSSchalenfruechteZ != value)
                {
                    isZSSchalenfruechteZ = value;
                    // Same rule as the cereal group. The nuts are cleared only when this change
                    // leaves both IsZSSchalenfruechteZ and IsZSSchalenfruechteS false, and the
                    // clearing happens before this flag's notification.
                    if (!value && !IsZSSchalenfruechteS)
                    {
                        ResetSchalenfruechte();
                    }
                    
                    RaisePropertyChanged("IsZSSchalenfruechteZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteS
        {
            get { return this.isZSSchalenfruechteS; }
            set
            {
                if (this.isZSSchalenfruechteS != value)
                {
                    isZSSchalenfruechteS = value;
                    // Mirror of the check in IsZSSchalenfruechteZ. Turning S off while Z is still
                    // on keeps every per-nut flag.
                    if (!value && !IsZSSchalenfruechteZ)
                    {
                        ResetSchalenfruechte();
                    }

                    RaisePropertyChanged("IsZSSchalenfruechteS");
                }
            }
        }

        /// <summary>
        /// Per-nut flags only store and notify. They do not turn on the group flags and are cleared
        /// only through ResetSchalenfruechte.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteMandelnZ
        {
            get { return this.isZSSchalenfruechteMandelnZ; }
            set
            {
                if (this.isZSSchalenfruechteMandelnZ != value)
                {
                    isZSSchalenfruechteMandelnZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechteMandelnZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteMandelnS
        {
            get { return this.isZSSchalenfruechteMandelnS; }
            set
            {
                if (this.isZSSchalenfruechteMandelnS != value)
                {
                    isZSSchalenfruechteMandelnS = value;
                    RaisePropertyChanged("IsZSSchalenfruechteMandelnS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteHaselnuesseZ
        {
            get { return this.isZSSchalenfruechteHaselnuesseZ; }
            set
            {
                if (this.isZSSchalenfruechteHaselnuesseZ != value)
                {
                    isZSSchalenfruechteHaselnuesseZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechteHaselnuesseZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteHaselnuesseS
        {
            get { return this.isZSSchalenfruechteHaselnuesseS; }
            set
            {
                if (this.isZSSchalenfruechteHaselnuesseS != value)
                {
                    isZSSchalenfruechteHaselnuesseS = value;
                    RaisePropertyChanged("IsZSSchalenfruechteHaselnuesseS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteWalnuesseZ
        {
            get { return this.isZSSchalenfruechteWalnuesseZ; }
            set
            {
                if (this.isZSSchalenfruechteWalnuesseZ != value)
                {
                    isZSSchalenfruechteWalnuesseZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechteWalnuesseZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteWalnuesseS
        {
            get { return this.isZSSchalenfruechteWalnuesseS; }
            set
            {
                if (this.isZSSchalenfruechteWalnuesseS != value)
                {
                    isZSSchalenfruechteWalnuesseS = value;
                    RaisePropertyChanged("IsZSSchalenfruechteWalnuesseS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteKaschunuesseZ
        {
            get { return this.isZSSchalenfruechteKaschunuesseZ; }
            set
            {
                if (this.isZSSchalenfruechteKaschunuesseZ != value)
                {
                    isZSSchalenfruechteKaschunuesseZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechteKaschunuesseZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteKaschunuesseS
        {
            get { return this.isZSSchalenfruechteKaschunuesseS; }
            set
            {
                if (this.isZSSchalenfruechteKaschunuesseS != value)
                {
                    isZSSchalenfruechteKaschunuesseS = value;
                    RaisePropertyChanged("IsZSSchalenfruechteKaschunuesseS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechtePecannuesseZ
        {
            get { return this.isZSSchalenfruechtePecannuesseZ; }
            set
            {
                if (this.isZSSchalenfruechtePecannuesseZ != value)
                {
                    isZSSchalenfruechtePecannuesseZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechtePecannuesseZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechtePecannuesseS
        {
            get { return this.isZSSchalenfruechtePecannuesseS; }
            set
            {
                if (this.isZSSchalenfruechtePecannuesseS != value)
                {
                    isZSSchalenfruechtePecannuesseS = value;
                    RaisePropertyChanged("IsZSSchalenfruechtePecannuesseS");
                }
            }
        } 

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteParanuesseZ
        {
            get { return this.isZSSchalenfruechteParanuesseZ; }
            set
            {
                if (this.isZSSchalenfruechteParanuesseZ != value)
                {
                    isZSSchalenfruechteParanuesseZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechteParanuesseZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteParanuesseS
        {
            get { return this.isZSSchalenfruechteParanuesseS; }
            set
            {
                if (this.isZSSchalenfruechteParanuesseS != value)
                {
                    isZSSchalenfruechteParanuesseS = value;
                    RaisePropertyChanged("IsZSSchalenfruechteParanuesseS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechtePistazienZ
        {
            get { return this.isZSSchalenfruechtePistazienZ; }
            set
            {
                if (this.isZSSchalenfruechtePistazienZ != value)
                {
                    isZSSchalenfruechtePistazienZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechtePistazienZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechtePistazienS
        {
            get { return this.isZSSchalenfruechtePistazienS; }
            set
            {
                if (this.isZSSchalenfruechtePistazienS != value)
                {
                    isZSSchalenfruechtePistazienS = value;
                    RaisePropertyChanged("IsZSSchalenfruechtePistazienS");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteMacadamiaZ
        {
            get { return this.isZSSchalenfruechteMacadamiaZ; }
            set
            {
                if (this.isZSSchalenfruechteMacadamiaZ != value)
                {
                    isZSSchalenfruechteMacadamiaZ = value;
                    RaisePropertyChanged("IsZSSchalenfruechteMacadamiaZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSSchalenfruechteMacadamiaS
        {
            get { return this.isZSSchalenfruechteMacadamiaS; }
            set
            {
                if (this.isZSSchalenfruechteMacadamiaS != value)
                {
                    isZSSchalenfruechteMacadamiaS = value;
                    RaisePropertyChanged("IsZSSchalenfruechteMacadamiaS");
                }
            }
        }

        /// <summary>
        /// Stores only the flag. ZSAndereAngabenFreitext keeps its text whichever way this changes.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZSAndereAngaben
        {
            get { return this.isZSAndereAngaben; }
            set
            {
                if (this.isZSAndereAngaben != value)
                {
                    isZSAndereAngaben = value;
                    RaisePropertyChanged("IsZSAndereAngaben");
                }
            }
        }

        /// <summary>
        /// Reads and writes the field zZSAndereAngabenFreitext. Its notification uses the property
        /// name with a single z, which is what bindings must use.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ZSAndereAngabenFreitext
        {
            get { return this.zZSAndereAngabenFreitext; }
            set
            {
                if (zZSAndereAngabenFreitext != value)
                {
                    zZSAndereAngabenFreitext = value;
                    RaisePropertyChanged("ZSAndereAngabenFreitext");
                }
            }
        }

        /// <summary>
        /// Same string rule as ZSMilchFreitext: equal contents raise nothing, while a switch
        /// between null and empty does raise.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string BemerkungFreitext
        {
            get { return this.bemerkungFreitext; }
            set
            {
                if (bemerkungFreitext != value)
                {
                    bemerkungFreitext = value;
                    RaisePropertyChanged("BemerkungFreitext");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime? EntnahmeDatum
        {
            get { return entnahmeDatum; }
            set
            {
                // Uses the lifted comparison on DateTime?. Null to a date, or a date to null,
                // counts as a change; two equal dates do not, so applying the same timestamp again
                // raises nothing.
                if (entnahmeDatum != value)
                {
                    entnahmeDatum = value;
                    RaisePropertyChanged("EntnahmeDatum");
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs the base binding first and then copies the document's account into CurrentAccount.
        /// CurrentAccount therefore ends up holding lmprobenahme.Account even if the base call
        /// assigned it something else.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmprobenahme)
        {
            base.BindToViewModel(lmprobenahme);
            this.CurrentAccount = lmprobenahme.Account;
        }

        /// <summary>
        /// Mirror of BindToViewModel in reverse order. The account is written onto the document
        /// before the base binding runs, so the base call already finds this form's account on
        /// lmprobenahme.
        /// </summary>
        public override void BindToModel(LmProbenahme lmprobenahme)
        {
            lmprobenahme.Account = this.CurrentAccount;
            base.BindToModel(lmprobenahme);
        }

        /// <summary>
        /// Sets the sampling date to DateTime.Now, the device's local time, through the property so
        /// the view is notified. No checkbox or text value is touched here, and base.InitialValues
        /// is not called.
        /// </summary>
        public override void InitialValues()
        {
            EntnahmeDatum = DateTime.Now;
        }

        public override void PrepareCopyValues()
        {
            
        }

        /// <summary>
        /// Stores the changed Betrieb on DomainModel as given, null included. It then raises a
        /// notification named EntnahmeBetrieb rather than Betrieb, so bindings on that name read
        /// the value again.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            DomainModel.Betrieb = modifiedBetrieb;
            RaisePropertyChanged("EntnahmeBetrieb");
        }

        /// <summary>
        /// Static NLog logger, created once per type by GetCurrentClassLogger and shared by all
        /// instances of this view model.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
