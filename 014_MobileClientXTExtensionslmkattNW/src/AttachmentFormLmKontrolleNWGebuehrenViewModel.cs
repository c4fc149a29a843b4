/*
 * Calculates inspection fees for two personnel groups, LK and SV. Each group has four minute
 * entries, and their sum is rounded up to the next quarter hour and priced with an hourly rate, a
 * percentage surcharge and a travel flat fee. A combined total depends on whether both groups
 * travelled together. All totals are read-only getters calculated on read, so each input setter
 * announces its own change and then calls its group's helper, which re-announces every derived
 * value. Validation requires a positive rate once a group has any rounded time. BindToModel writes
 * the combined fee and time sums back into the LmKontrolle.
 */
using System;
using System.Linq;
using System.Waf.Foundation;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.UI.Shared.UIElements;
using NLog;
using MobileClientXT.Foundation;

namespace MobileClientXT.Extensions.lmkattNW.gebuehren
{
    public class AttachmentFormLmKontrolleNWGebuehrenViewModel : DocumentFormBase<LmKontrolle>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public AttachmentFormLmKontrolleNWGebuehrenViewModel(IDocumentFormBaseView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            // The same validator is registered under both the rate and the rounded time, so its
            // message is attached to whichever of the two members is checked.
            this.DataErrorSupport.AddValidationRule("LKStundensatz", ValidateStundensatzLK)
                .AddValidationRule("LKSummeAmtszeit15", ValidateStundensatzLK)
                .AddValidationRule("SVStundensatz", ValidateStundensatzSV)
                .AddValidationRule("SVSummeAmtszeit15", ValidateStundensatzSV);
        }

        /// <summary>
        /// A returned empty string means valid. Example: 10 minutes rounds to 15, which is above 0,
        /// so a rate of 0 gives the message. With no minutes the rounded time is 0 and any rate
        /// passes. Both parameters are unused.
        /// </summary>
        private string ValidateStundensatzLK(object objectInstance, string memberName)
        {
            if (this.LKSummeAmtszeit15 > 0 && this.LKStundensatz <= 0)
            {
                return "Ein Stundensatz für Kontrollpersonal1 muss angegeben werden!";
            }
            return ""; ;
        }

        private string ValidateStundensatzSV(object objectInstance, string memberName)
        {
            if (this.SVSummeAmtszeit15 > 0 && this.SVStundensatz <= 0)
            {
                return "Ein Stundensatz für Kontrollpersonal2 muss angegeben werden!";
            }
            return "";
        }

        /// <summary>
        /// Called by every LK input setter. It also derives the travel flat fee from the rounded
        /// time. Assigning that fee goes through its setter, which calls this helper again, but the
        /// second pass computes the same fee and the setter's equality check ends the recursion.
        /// </summary>
        private void RaisePropertyChangedLK()
        {
            this.RaisePropertyChanged("LKSummeAmtszeit");
            this.RaisePropertyChanged("LKSummeAmtszeit15");

            // Each LK input change replaces any fee set earlier: 20 when the rounded time is
            // positive, 0 otherwise.
            this.LKGebuehrWegPauschale = this.LKSummeAmtszeit15 > 0 ? 20 : 0;

            this.RaisePropertyChanged("LKGebuehr");
            this.RaisePropertyChanged("LKGebuehrAufschlag");
            this.RaisePropertyChanged("LKGebuehrZwischensumme");
            this.RaisePropertyChanged("LKGebuehrSumme");

            // The combined values read both groups, so both helpers announce them.
            this.RaisePropertyChanged("LmkSvGebuehr");
            this.RaisePropertyChanged("LmkSvGebuehrAufschlag");
            this.RaisePropertyChanged("LmkSvGebuehrZwischensumme");
            this.RaisePropertyChanged("LmkSvGebuehrSumme");
            this.RaisePropertyChanged("LmkSvGebuehrWegPauschale");
        }

        private int lKVorbereitung;
        [SerializeModelProperty(IsExportProperty = false)]
        public int LKVorbereitung
        {
            get
            {
                return this.lKVorbereitung;
            }
            set
            {
                if (this.lKVorbereitung != value)
                {
                    this.lKVorbereitung = value;
                    this.RaisePropertyChanged("LKVorbereitung");
                    RaisePropertyChangedLK();
                }
            }
        }

        private int lKFahrzeit;
        [SerializeModelProperty(IsExportProperty = false)]
        public int LKFahrzeit
        {
            get
            {
                return this.lKFahrzeit;
            }
            set
            {
                if (this.lKFahrzeit != value)
                {
                    this.lKFahrzeit = value;
                    this.RaisePropertyChanged("LKFahrzeit");
                    RaisePropertyChangedLK();
                }
            }
        }

        private int lKKontrolle;
        [SerializeModelProperty(IsExportProperty = false)]
        public int LKKontrolle
        {
            get
            {
                return this.lKKontrolle;
            }
            set
            {
                if (this.lKKontrolle != value)
                {
                    this.lKKontrolle = value;
                    this.RaisePropertyChanged("LKKontrolle");
                    RaisePropertyChangedLK();
                }
            }
        }

        private int lKNachbereitung;
        [SerializeModelProperty(IsExportProperty = false)]
        public int LKNachbereitung
        {
            get
            {
                return this.lKNachbereitung;
            }
            set
            {
                if (this.lKNachbereitung != value)
                {
                    this.lKNachbereitung = value;
                    this.RaisePropertyChanged("LKNachbereitung");
                    RaisePropertyChangedLK();
                }
            }
        }

        private int lKAufschlag;
        [SerializeModelProperty(IsExportProperty = false)]
        public int LKAufschlag
        {
            get
            {
                return this.lKAufschlag;
            }
            set
            {
                if (this.lKAufschlag != value)
                {
                    this.lKAufschlag = value;
                    this.RaisePropertyChanged("LKAufschlag");
                    RaisePropertyChangedLK();
                }
            }
        }

        /// <summary>
        /// Plain sum of the four LK minute inputs.
        /// </summary>
        public int LKSummeAmtszeit
        {
            get
            {
                return this.LKVorbereitung + this.LKFahrzeit + this.LKKontrolle + this.LKNachbereitung;
            }
        }

        /// <summary>
        /// Rounds up to a multiple of 15. For example, 31 / 15.0 = 2.07, ceiling 3, result 45; 30
        /// stays 30; 0 stays 0.
        /// </summary>
        public int LKSummeAmtszeit15
        {
            get
            {
                return Convert.ToInt32((Math.Ceiling((this.LKSummeAmtszeit) / 15.0) * 15));
            }
        }

        private double lKStundensatz;
        [SerializeModelProperty(IsExportProperty = false)]
        public double LKStundensatz
        {
            get
            {
                return this.lKStundensatz;
            }
            set
            {
                if (this.lKStundensatz != value)
                {
                    this.lKStundensatz = value;
                    this.RaisePropertyChanged("LKStundensatz");
                    RaisePropertyChangedLK();
                }
            }
        }

        /// <summary>
        /// Serialized like the inputs, but overwritten by RaisePropertyChangedLK on the next LK
        /// input change.
        /// </summary>
        private double lKGebuehrWegPauschale;
        [SerializeModelProperty(IsExportProperty = false)]
        public double LKGebuehrWegPauschale
        {
            get
            {
                return this.lKGebuehrWegPauschale;
            }
            set
            {
                if (this.lKGebuehrWegPauschale != value)
                {
                    this.lKGebuehrWegPauschale = value;
                    this.RaisePropertyChanged("LKGebuehrWegPauschale");
                    RaisePropertyChangedLK();
                }
            }
        }

        /// <summary>
        /// Converts the hourly rate to a per-minute rate and multiplies by the rounded minutes:
        /// rate 60 with 45 minutes gives 60 / 60 * 45 = 45.
        /// </summary>
        public double LKGebuehr
        {
            get
            {
                return this.LKStundensatz / 60 * this.LKSummeAmtszeit15;
            }
        }

        /// <summary>
        /// LKAufschlag is a whole percentage. Since LKGebuehr is a double, no integer division
        /// occurs: 45 * 10 / 100 = 4.5.
        /// </summary>
        public double LKGebuehrAufschlag
        {
            get
            {
                return this.LKGebuehr * this.LKAufschlag / 100;
            }
        }

        /// <summary>
        /// Continuing the example: 45 + 4.5 + 20 = 69.5.
        /// </summary>
        public double LKGebuehrZwischensumme
        {
            get
            {
                return this.LKGebuehr + this.LKGebuehrAufschlag + this.LKGebuehrWegPauschale;
            }
        }

        public double LKGebuehrSumme
        {
            get
            {
                return this.LKGebuehrZwischensumme;
            }
        }

        /// <summary>
        /// SV counterpart of RaisePropertyChangedLK. The recursion through the
        /// SVGebuehrWegPauschale setter ends the same way.
        /// </summary>
        private void RaisePropertyChangedSV()
        {
            this.RaisePropertyChanged("SVSummeAmtszeit");
            this.RaisePropertyChanged("SVSummeAmtszeit15");

            // Replaces any SV flat fee set earlier: 20 with positive rounded time, else 0.
            this.SVGebuehrWegPauschale = this.SVSummeAmtszeit15 > 0 ? 20 : 0;

            this.RaisePropertyChanged("SVGebuehr");
            this.RaisePropertyChanged("SVGebuehrAufschlag");
            this.RaisePropertyChanged("SVGebuehrZwischensumme");
            this.RaisePropertyChanged("SVGebuehrSumme");

            this.RaisePropertyChanged("LmkSvGebuehr");
            this.RaisePropertyChanged("LmkSvGebuehrAufschlag");
            this.RaisePropertyChanged("LmkSvGebuehrZwischensumme");
            this.RaisePropertyChanged("LmkSvGebuehrSumme");
            this.RaisePropertyChanged("LmkSvGebuehrWegPauschale");
        }

        private int sVVorbereitung;
        [SerializeModelProperty(IsExportProperty = false)]
        public int SVVorbereitung
        {
            get
            {
                return this.sVVorbereitung;
            }
            set
            {
                if (this.sVVorbereitung != value)
                {
                    this.sVVorbereitung = value;
                    this.RaisePropertyChanged("SVVorbereitung");
                    this.RaisePropertyChangedSV();

                }
            }
        }

        private int sVFahrzeit;
        [SerializeModelProperty(IsExportProperty = false)]
        public int SVFahrzeit
        {
            get
            {
                return this.sVFahrzeit;
            }
            set
            {
                if (this.sVFahrzeit != value)
                {
                    this.sVFahrzeit = value;
                    this.RaisePropertyChanged("SVFahrzeit");
                    this.RaisePropertyChangedSV();
                }
            }
        }

        private int sVKontrolle;
        [SerializeModelProperty(IsExportProperty = false)]
        public int SVKontrolle
        {
            get
            {
                return this.sVKontrolle;
            }
            set
            {
                if (this.sVKontrolle != value)
                {
                    this.sVKontrolle = value;
                    this.RaisePropertyChanged("SVKontrolle");
                    this.RaisePropertyChangedSV();
                }
            }
        }

        private int sVNachbereitung;
        [SerializeModelProperty(IsExportProperty = false)]
        public int SVNachbereitung
        {
            get
            {
                return this.sVNachbereitung;
            }
            set
            {
                if (this.sVNachbereitung != value)
                {
                    this.sVNachbereitung = value;
                    this.RaisePropertyChanged("SVNachbereitung");
                    this.RaisePropertyChangedSV();
                }
            }
        }

        private int sVAufschlag;
        [SerializeModelProperty(IsExportProperty = false)]
        public int SVAufschlag
        {
            get
            {
                return this.sVAufschlag;
            }
            set
            {
                if (this.sVAufschlag != value)
                {
                    this.sVAufschlag = value;
                    this.RaisePropertyChanged("SVAufschlag");
                    this.RaisePropertyChangedSV();
                }
            }
        }

        public int SVSummeAmtszeit
        {
            get
            {
                return this.SVVorbereitung + this.SVFahrzeit + this.SVKontrolle + this.SVNachbereitung;
            }
        }

        /// <summary>
        /// Same quarter-hour rounding as LKSummeAmtszeit15.
        /// </summary>
        public int SVSummeAmtszeit15
        {
            get
            {
                return Convert.ToInt32((Math.Ceiling((this.SVSummeAmtszeit) / 15.0) * 15));
            }
        }

        private double sVStundensatz;
        [SerializeModelProperty(IsExportProperty = false)]
        public double SVStundensatz
        {
            get
            {
                return this.sVStundensatz;
            }
            set
            {
                if (this.sVStundensatz != value)
                {
                    this.sVStundensatz = value;
                    this.RaisePropertyChanged("SVStundensatz");
                    this.RaisePropertyChangedSV();
                }
            }
        }

        private double sVGebuehrWegPauschale;
        [SerializeModelProperty(IsExportProperty = false)]
        public double SVGebuehrWegPauschale
        {
            get
            {
                return this.sVGebuehrWegPauschale;
            }
            set
            {
                if (this.sVGebuehrWegPauschale != value)
                {
                    this.sVGebuehrWegPauschale = value;
                    this.RaisePropertyChanged("SVGebuehrWegPauschale");
                    this.RaisePropertyChangedSV();
                }
            }
        }

        public double SVGebuehr
        {
            get
            {
                return this.SVStundensatz / 60 * this.SVSummeAmtszeit15;
            }
        }

        public double SVGebuehrAufschlag
        {
            get
            {
                return this.SVGebuehr * this.SVAufschlag / 100;
            }
        }

        public double SVGebuehrZwischensumme
        {
            get
            {
                return this.SVGebuehr + this.SVGebuehrAufschlag + this.SVGebuehrWegPauschale;
            }
        }

        public double SVGebuehrSumme
        {
            get
            {
                return this.SVGebuehrZwischensumme;
            }
        }

        /// <summary>
        /// Combined base fee, without surcharges or flat fees.
        /// </summary>
        public double LmkSvGebuehr
        {
            get
            {
                return this.SVGebuehr + this.LKGebuehr;
            }
        }

        public double LmkSvGebuehrAufschlag
        {
            get
            {
                return this.LKGebuehrAufschlag + this.SVGebuehrAufschlag;
            }
        }

        /// <summary>
        /// With a shared journey only the larger flat fee counts: 20 and 20 gives 20, against 40
        /// when they are summed. If one group has no time (20 and 0), both branches give 20.
        /// </summary>
        public double LmkSvGebuehrWegPauschale
        {
            get
            {
                return IsLmkSvGemeinsameAnfahrt ? Math.Max(this.LKGebuehrWegPauschale, this.SVGebuehrWegPauschale) : this.LKGebuehrWegPauschale + this.SVGebuehrWegPauschale;
            }
        }

        public double LmkSvGebuehrZwischensumme
        {
            get
            {
                return this.LmkSvGebuehrWegPauschale + this.LmkSvGebuehr + this.LmkSvGebuehrAufschlag;
            }
        }

        /// <summary>
        /// Without a shared journey the two group sums add up to the same figure as
        /// LmkSvGebuehrZwischensumme, so the flag affects the total only through the flat fee. Two
        /// groups at 69.5 each give 139 separately and 119.5 with a shared journey.
        /// </summary>
        public double LmkSvGebuehrSumme
        {
            get
            {
                return IsLmkSvGemeinsameAnfahrt ? this.LmkSvGebuehrZwischensumme : this.LKGebuehrSumme + this.SVGebuehrSumme;
            }
        }

        private bool isLmkSvGemeinsameAnfahrt;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLmkSvGemeinsameAnfahrt
        {
            get
            {
                return this.isLmkSvGemeinsameAnfahrt;
            }
            set
            {
                if (this.isLmkSvGemeinsameAnfahrt != value)
                {
                    this.isLmkSvGemeinsameAnfahrt = value;
                    // No per-group value reads the flag, so only the combined values that depend
                    // on it are re-announced.
                    this.RaisePropertyChanged("IsLmkSvGemeinsameAnfahrt");
                    this.RaisePropertyChanged("LmkSvGebuehrWegPauschale");
                    this.RaisePropertyChanged("LmkSvGebuehrZwischensumme");
                    this.RaisePropertyChanged("LmkSvGebuehrSumme");
                }
            }
        }

        private string gebuehrenBemerkung;
        [SerializeModelProperty(IsExportProperty = false)]
        public string GebuehrenBemerkung
        {
            get
            {
                return this.gebuehrenBemerkung;
            }
            set
            {
                if (this.gebuehrenBemerkung != value)
                {
                    this.gebuehrenBemerkung = value;
                    this.RaisePropertyChanged("GebuehrenBemerkung");
                }
            }
        }

        public override void BindToViewModel(LmKontrolle lmkontrolle)
        {
            base.BindToViewModel(lmkontrolle);
            // The account comes from the bound domain object; the provider's SetAccount can
            // replace it later.
            base.CurrentAccount = lmkontrolle.Account;
        }

        public override void BindToModel(LmKontrolle lmkontrolle)
        {
            // The combined total becomes the stored fee, and the object counts as fee-relevant
            // only when that total is above 0. The stored times add the travel and control minutes
            // of both groups; preparation and follow-up minutes are left out.
            lmkontrolle.Account = base.CurrentAccount;
            lmkontrolle.IsGebuehrenRelevant = this.LmkSvGebuehrSumme > 0;
            lmkontrolle.Gebuehr = this.LmkSvGebuehrSumme;
            lmkontrolle.ZeitaufwandWegstreckeMinuten = this.LKFahrzeit + this.SVFahrzeit;
            lmkontrolle.ZeitaufwandMinuten = this.LKKontrolle + this.SVKontrolle;
            base.BindToModel(lmkontrolle);
        }

        /// <summary>
        /// The provider calls this only for a new form, after BindToViewModel. Each assignment goes
        /// through its setter and so also runs the group helper.
        /// </summary>
        public override void InitialValues()
        {
            this.LKGebuehrWegPauschale = 20;
            this.SVGebuehrWegPauschale = 20;
        }

        public override void PrepareCopyValues()
        {
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            this.DomainModel.Betrieb = modifiedBetrieb;
            // Announces the name EntnahmeBetrieb so bindings to it refresh after the Betrieb is
            // replaced.
            this.RaisePropertyChanged("EntnahmeBetrieb");
        }
    }
}
