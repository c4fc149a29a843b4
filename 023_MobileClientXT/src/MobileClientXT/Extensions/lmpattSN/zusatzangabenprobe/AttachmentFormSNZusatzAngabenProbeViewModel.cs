/*
 * View model for the form, built on DocumentFormBase<LmProbenahme>, which moves the account and
 * the sample number between the domain object and bindable properties. Binding is asymmetric:
 * loading runs the base first and then overwrites with this class's values, while saving writes
 * this class's values first and then lets the base finish. New and copy modes both go through
 * NeueNummer, so number generation lives in one place. Changes to the sampling business are
 * written straight into the domain model and announced to the view.
 */
using MobileClientXT.Persistence.Repositories;
using System.Windows;
using System.Waf.Applications;
using System.Windows.Controls;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.UI.Shared.UIElements;


namespace MobileClientXT.Extensions.lmpattSN.zusatzangabenprobe
{
    public class AttachmentFormSNZusatzAngabenProbeViewModel : DocumentFormBase<LmProbenahme>
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private INumberValidationService numberValidationService;

        public AttachmentFormSNZusatzAngabenProbeViewModel(IDocumentFormBaseView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
        }

        /// <summary>
        /// Change notification is raised only when the value actually differs, so re-assigning the
        /// same number triggers no binding refresh.
        /// </summary>
        public string ProbeNummer
        {
            get
            {
                return probeNummer;
            }

            set
            {
                if (probeNummer != value)
                {
                    probeNummer = value;
                    this.RaisePropertyChanged("ProbeNummer");
                }
            }
        }

        /// <summary>
        /// Marked with IsExportProperty = false for the property serialization attribute.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ZusatzAngaben { get; set; }

        #region overrides


        public override void BindToViewModel(LmProbenahme lmprobenahme)
        {
            // Base binding runs first so the values set below are not overwritten by it.
            base.BindToViewModel(lmprobenahme);
            this.CurrentAccount = lmprobenahme.Account;
            this.ProbeNummer = lmprobenahme.Nummer;
        }

        public override void BindToModel(LmProbenahme lmprobenahme)
        {
            // Account and number are written before the base call, so the base sees the domain
            // object already updated.
            lmprobenahme.Account = this.CurrentAccount;
            lmprobenahme.Nummer = this.ProbeNummer;
            base.BindToModel(lmprobenahme);
        }

        public override void InitialValues()
        {
            this.NeueNummer();
        }

        public override void PrepareCopyValues()
        {
            // The base copy preparation runs before a new number is assigned.
            base.PrepareCopyValues();
            this.NeueNummer();
        }
        #endregion

        private void NeueNummer()
        {
        }

        private string probeNummer;

        #region handle modifications

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // Writes into DomainModel directly and raises "EntnahmeBetrieb" so bindings on that
            // path re-read the new business.
            this.DomainModel.EntnahmeBetrieb = modifiedBetrieb;
            this.RaisePropertyChanged("EntnahmeBetrieb");
        }
        #endregion
    }
}
