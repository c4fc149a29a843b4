using System.ComponentModel.Composition;
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmpattSN.allergene
{
    /// <summary>
    /// Allergen checklist form bound to a food sample (LmProbenahme); the answers are stored as
    /// serialized properties rather than on the domain model.
    /// </summary>
    public class DocumentSNAllergeneViewModel : DocumentFormBase<LmProbenahme>
    {
        public DocumentSNAllergeneViewModel(IDocumentFormBaseView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
        }

        #region Serialized Properties

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>

        [SerializeModelProperty(IsExportProperty = false)]
        public string ProduktartName { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngabeAllergene1 { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngabeAllergene2 { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngabeAllergene3 { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngabeAllergene4 { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngabeAllergene5 { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEndnoteJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEndnoteNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezeichnungJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezeichnungNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAushangJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAushangNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsMitteilungJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsMitteilungNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAufzeichnungJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAufzeichnungNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEndverbraucherJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEndverbraucherNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsNachfrageJa { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsNachfrageNein { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Allergene { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Serialize Header only Properties for Provider
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string DatumZusatz { get; set; }

        #endregion // Serialized Properties

        /// <summary>
        /// The base binding runs first; the account, date and product type are then taken from the
        /// sample and override whatever the base set.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmprobenahme)
        {
            base.BindToViewModel(lmprobenahme);
            CurrentAccount = lmprobenahme.Account;

            // "d" is the short date pattern of the current culture, so the stored text follows the
            // machine's regional settings and is only text, not a date.
            DatumZusatz = lmprobenahme.StartTime.ToString("d");

            // Throws if the sample has no Produktart.
            ProduktartName = lmprobenahme.Produktart.Name;
        }

        public override void BindToModel(LmProbenahme lmprobenahme)
        {
            // The account is written before the base binding, so anything the base binding writes
            // to Account takes precedence.
            lmprobenahme.Account = this.CurrentAccount;

            base.BindToModel(lmprobenahme);
        }

        /// <summary>
        /// Called only when the form is created new; the copy path goes through PrepareCopyValues,
        /// which currently does the same.
        /// </summary>
        public override void InitialValues()
        {
            NeueNummer();
        }

        public override void PrepareCopyValues()
        {
            NeueNummer();
        }

        /// <summary>
        /// Shared by the create and copy paths, so a number assigned here applies to both.
        /// </summary>
        private void NeueNummer()
        {
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            // The notification names EntnahmeBetrieb so bindings to that property on the view
            // model refresh after the domain object changes.
            this.DomainModel.EntnahmeBetrieb = modifiedBetrieb;
            RaisePropertyChanged("EntnahmeBetrieb");
        }
    }
}
