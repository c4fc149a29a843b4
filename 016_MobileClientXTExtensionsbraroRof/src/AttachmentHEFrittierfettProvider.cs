using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.Extensions.braroRo.frittierfett
{
    /// <summary>
    /// Implementierung der Formular-Bereitstellung des Extensionpoints IExtensionFormProvider
    /// </summary>
    public class AttachmentHEFrittierfettProvider : IExtensionFormProvider<LmProbenahme>
    {
        /// <summary>
        /// Null until CreateExtensionFormProvider runs; the members below check for this before
        /// use.
        /// </summary>
        private AttachmentFormHEFrittierfettViewModel viewModel;
        private LmProbenahme lmProbenahme;

        /// <summary>
        /// Diese Methode liefert den Einstiegspunkt für die Formular ViewModel-resp. View-Instumentierung.
        /// </summary>
        /// <returns>
        /// Gibt die View-Instanz zur Anzeige des Formulars zurück.
        /// </returns>
        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            // This instance, not the argument passed to GetResult, is the one written back later.
            this.lmProbenahme = domainObject;
            var view = new AttachmentFormHEFrittierfettView(controlStylingService);
            this.viewModel = new AttachmentFormHEFrittierfettViewModel(view, catalogEntryRepository);

            // Daten von Model in das ViewModel übertragen
            this.viewModel.BindToViewModel(domainObject);

            // Order matters: stored values are read first, then New or Copy mode may overwrite
            // them; Edit keeps them unchanged.
            if (formMode == ExtensionFormMode.efrmNew)
                this.viewModel.InitialValues();
            else if (formMode == ExtensionFormMode.efrmCopy)
                this.viewModel.PrepareCopyValues();

            return this.viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            // Print styling is applied before the view unloads so the visual printed afterwards
            // has it.
            this.viewModel.SetPrintStyle();
        }

        /// <summary>
        /// Intentionally empty; values are taken only at creation time.
        /// </summary>
        public void SetValues(LmProbenahme domainObject)
        {
        }

        /// <summary>
        /// Diese Methode liefert den Ergebnis-Datenstand zurück.
        /// </summary>
        /// <param name="domainObject">
        /// Instanz der eingelesenen Referenzdaten
        /// oder null wenn es nur die Formularerweiterung ohne Referenzdaten gibt.
        /// </param>
        /// <returns>
        /// Gibt eine Domain-Objekt (Doku) zurück in das die Formulardaten eingetragen wurden.
        /// </returns>
        public LmProbenahme GetResult(LmProbenahme domainObject = null)
        {
            // Daten vom ViewModel in das Model (Doku) übertragen.
            this.viewModel.BindToModel(lmProbenahme);

            // The domainObject parameter is ignored; the sample captured at creation is filled and
            // returned.
            return this.lmProbenahme;
        }

        /// <summary>
        /// Gibt eine WPF Visual-Instanz (DruckView) für den Druckprozess zurück.
        /// </summary>
        /// <returns></returns>
        public Visual CreatePrintableVisual()
        {
            // Null if no form was created yet.
            return this.viewModel != null ? this.viewModel.GetPrintableVisual() : null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            // Attachments are built by the container for all providers together, not per provider.
            throw new System.NotSupportedException();
        }

        public void SetAccount(Account value)
        {
            if (this.viewModel != null) this.viewModel.CurrentAccount = value;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Subscriptions made before the view model exists are dropped silently, not queued.
            add { if (viewModel != null) this.viewModel.PropertyChanged += value; }
            remove { if (viewModel != null) this.viewModel.PropertyChanged -= value; }
        }

        public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
        {
            add { if (viewModel != null) this.viewModel.ViewModelValidityChanged += value; }
            remove { if (viewModel != null) this.viewModel.ViewModelValidityChanged -= value; }
        }

        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            ;
        }
        
    }
}
