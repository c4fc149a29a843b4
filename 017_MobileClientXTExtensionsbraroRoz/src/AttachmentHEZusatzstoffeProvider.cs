/*
 * Hosts the Hessen Zusatzstoffe form for one LmProbenahme. CreateExtensionFormProvider builds the
 * view and its view model, copies the sample into the view model and returns the view. GetResult
 * later copies the edited values back into that same sample object. The other members forward to
 * the view model stored at creation, so they do nothing, or return null, until
 * CreateExtensionFormProvider has run. No documents are produced here: CreateAttachedDocuments
 * stays empty, and ExtensionImplHEZusatzstoffe prints CreatePrintableVisual into the attachment.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Media;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Domain;

namespace MobileClientXT.Extensions.braroRo.zusatzstoffe
{
    /// <summary>
    /// Implementierung der Formular-Bereitstellung des Extensionpoints IExtensionFormProvider
    /// </summary>
    public class AttachmentHEZusatzstoffeProvider : IExtensionFormProvider<LmProbenahme>
    {
        /// <summary>
        /// Set only by CreateExtensionFormProvider and null before that, which is what the null
        /// checks below test for.
        /// </summary>
        private AttachmentFormHEZusatzstoffeViewModel viewModel;
        private LmProbenahme lmProbenahme;

        /// <summary>
        /// Diese Methode liefert den Einstiegspunkt für die Formular ViewModel-resp. View-Instumentierung.
        /// </summary>
        public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme domainObject, ExtensionFormMode formMode)
        {
            this.lmProbenahme = domainObject;
            var view = new AttachmentFormHEZusatzstoffeView(controlStylingService);
            this.viewModel = new AttachmentFormHEZusatzstoffeViewModel(view, catalogEntryRepository);

            // Daten von Model in das ViewModel übertragen
            this.viewModel.BindToViewModel(domainObject);

            // Runs after BindToViewModel: a new form gets InitialValues, a copy gets
            // PrepareCopyValues, and any other mode keeps the values just bound from the sample.
            if (formMode == ExtensionFormMode.efrmNew)
                this.viewModel.InitialValues();
            else if (formMode == ExtensionFormMode.efrmCopy)
                this.viewModel.PrepareCopyValues();

            return this.viewModel.View;
        }

        public void InvokeActionsBeforeViewUnloads()
        {
            // viewModel is used here without a null check, so CreateExtensionFormProvider must
            // have run before the view unloads.
            this.viewModel.SetPrintStyle();
        }

        public void SetValues(LmProbenahme domainObject)
        {
        }

        /// <summary>
        /// Diese Methode liefert den Ergebnis-Datenstand zurück.
        /// </summary>
        public LmProbenahme GetResult(LmProbenahme domainObject = null)
        {
            // Daten vom ViewModel in das Model (Doku) übertragen.
            this.viewModel.BindToModel(lmProbenahme);
            // The parameter is never read: the values are written into, and returned as, the
            // object received in CreateExtensionFormProvider.
            return this.lmProbenahme;
        }

        /// <summary>
        /// Gibt eine WPF Visual-Instanz (DruckView) für den Druckprozess zurück.
        /// </summary>
        public Visual CreatePrintableVisual()
        {
            return this.viewModel != null ? this.viewModel.GetPrintableVisual() : null;
        }

        public List<AttachedDocument> CreateAttachedDocuments()
        {
            return new List<AttachedDocument>();
        }

        public void SetAccount(Account value)
        {
            if (this.viewModel != null) this.viewModel.CurrentAccount = value;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // A handler added before CreateExtensionFormProvider is dropped, not queued, so
            // subscribe only after the form has been created.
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
        }
    }
}
