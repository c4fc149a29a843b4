/*
 * Exported through MEF as the IGtinProvider, this class runs GTIN lookups in the background when
 * both the license and the user settings allow internet GTIN services. ProvideGtinEanInformation
 * starts a BackgroundWorker. Its DoWork handler performs the lookup, and its completion handler
 * raises GtinProvided with the resulting GtinBase, so callers learn the outcome only through that
 * event.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using MobileClientXT.Persistence.Services;
using MobileClientXT.ExtensionInterface.Shared;

namespace MobileClientXT.Applications.Services.GtinEan
{
    [Export(typeof(IGtinProvider))]
    public class GtinProvider : IGtinProvider
    {
        private readonly IConfigurationService configurationService;

        private readonly Domain.GtinBase gtinProvidingInstance;

        [ImportingConstructor]
        public GtinProvider(IConfigurationService configurationService)
        {
            this.configurationService = configurationService;
            // This instance serves GetServiceAddress; each lookup uses its own GtinBgs instance,
            // so overlapping lookups do not share a product list.
            gtinProvidingInstance = new GtinBgs();

        }

        public bool ProvideGtinEanInformation(string gtinEanNumber)
        {
            // When lookups are disabled, nothing is started and no event follows. A return of true
            // only means a lookup was started, not that it found anything.
            if (!IsGtinEnabled)
                return false;


            // Each call gets a new worker, so lookups can run side by side. The completion handler
            // runs on the synchronization context captured by RunWorkerAsync, which is the UI
            // thread when the call comes from it.
            BackgroundWorker worker = new BackgroundWorker();
            worker.RunWorkerCompleted += GtinProvidingCompleted;
            worker.DoWork += ProvideGtin;
            worker.RunWorkerAsync(gtinEanNumber);
            return true;

        }
        public bool IsGtinEnabled
        {
            get
            {
                return configurationService.GetLicenseInfo().InternetServicesEnabled && configurationService.GetUserSettings().GtinServices;
            }
        }

        public string GetServiceAddress(string placeholder = "#EAN_GTIN#"
        )
        {
            return gtinProvidingInstance.GetServiceAddress(placeholder);
        }
        public event EventHandler<GtinProviderEventArgs> GtinProvided;

        protected virtual void RaiseProvidingCompleted(GtinProviderEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from causing a null reference.
            var handler = GtinProvided;
            if (handler != null) handler(this, e);
        }

        private void ProvideGtin(object sender, DoWorkEventArgs e)
        {

            var gtinEanNumber = e.Argument as string;
            Domain.GtinBase lookupInstance = new GtinBgs();
            e.Result = lookupInstance.SetProdukte(gtinEanNumber);
        }

        /// <summary>
        /// If the lookup threw, the event is raised without a result.
        /// </summary>
        private void GtinProvidingCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = e.Error == null ? e.Result as Domain.GtinBase : null;

            RaiseProvidingCompleted(new GtinProviderEventArgs(result));

        }
    }
}
