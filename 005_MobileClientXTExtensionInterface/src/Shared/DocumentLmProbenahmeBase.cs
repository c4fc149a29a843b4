/*
 * Document-form base for LmProbenahme domain objects, holding the sample record being edited and a
 * set of lookup catalogs for binding. Each catalog property loads lazily: the first read fetches
 * all entries of its type from the catalog repository inherited from ViewModelBase and caches them
 * in a field, and later reads return that cached value. A setter replaces the cache and notifies
 * bindings only when a different reference is assigned. Assigning null clears the cache, so the
 * next read loads from the repository again.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence;
using System.Waf.Applications;
using System.Collections.Generic;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public abstract class DocumentLmProbenahmeBase : DocumentFormBase<LmProbenahme>
    {
        public DocumentLmProbenahmeBase(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            this.currentLmProbenahme = null;
        }

        #region Properties

        protected LmProbenahme currentLmProbenahme;
        public LmProbenahme CurrentLmProbenahme
        {
            get { return this.currentLmProbenahme; }
            set 
            {
                // Assigning the same record again is ignored, so bindings only hear about a real
                // change.
                if(this.currentLmProbenahme != value)
                {
                    this.currentLmProbenahme = value;
                    this.RaisePropertyChanged("CurrentLmProbenahme");
                }
            }
        }

        private IEnumerable<ProbenartenCatalogEntry> probenartenCatalog;
        public IEnumerable<ProbenartenCatalogEntry> ProbenartenCatalog
        {
            // The ??= pattern caches the repository result, so ListAll runs once per instance
            // unless the field is reset to null; if ListAll itself returns null, every read calls
            // it again.
            get { return probenartenCatalog ?? (probenartenCatalog = this.catalogEntryRepository.ListAll<ProbenartenCatalogEntry>()); }
            set
            {
                // Reading never notifies, not even on the first load; only the setter raises
                // PropertyChanged.
                if (this.probenartenCatalog != value)
                {
                    this.probenartenCatalog = value;
                    this.RaisePropertyChanged("ProbenartenCatalog");
                }
            }
        }

        private IEnumerable<LaenderCatalogEntry> laenderCatalog;
        public IEnumerable<LaenderCatalogEntry> LaenderCatalog
        {
            // Because the list is cached, later changes in the repository stay invisible to this
            // form until the property is set to a new value or null.
            get { return this.laenderCatalog ?? (this.laenderCatalog = this.catalogEntryRepository.ListAll<LaenderCatalogEntry>()); }
            set
            {
                // != compares references for IEnumerable, so a new list holding the same entries
                // still notifies.
                if (this.laenderCatalog != value)
                {
                    this.laenderCatalog = value;
                    this.RaisePropertyChanged("LaenderCatalog");
                }
            }
        }

        private IEnumerable<GemeindenCatalogEntry> gemeindenCatalog;
        public IEnumerable<GemeindenCatalogEntry> GemeindenCatalog
        {
            // If a list is assigned before the first read, the repository is never queried for
            // this catalog.
            get { return this.gemeindenCatalog ?? (this.gemeindenCatalog = this.catalogEntryRepository.ListAll<GemeindenCatalogEntry>()); }
            set
            {
                if (this.gemeindenCatalog != value)
                {
                    this.gemeindenCatalog = value;
                    this.RaisePropertyChanged("GemeindenCatalog");
                }
            }
        }

        private IEnumerable<AuszeichnungenCatalogEntry> auszeichnungenCatalog;
        public IEnumerable<AuszeichnungenCatalogEntry> AuszeichnungenCatalog
        {
            // The literal passed to RaisePropertyChanged must match the property name, or bound
            // controls will not refresh.
            get { return this.auszeichnungenCatalog ?? (this.auszeichnungenCatalog = this.catalogEntryRepository.ListAll<AuszeichnungenCatalogEntry>()); }
            set
            {
                if (this.auszeichnungenCatalog != value)
                {
                    this.auszeichnungenCatalog = value;
                    this.RaisePropertyChanged("AuszeichnungenCatalog");
                }
            }
        }
        
        private IEnumerable<ZusatzMatrixCodeAngabenCatalogEntry> zusatzMatrixCodeAngabenCatalog;
        public IEnumerable<ZusatzMatrixCodeAngabenCatalogEntry> ZusatzMatrixCodeAngabenCatalog
        {
            // The cache belongs to this view model instance, so each form loads its own copy on
            // first access.
            get { return this.zusatzMatrixCodeAngabenCatalog ?? (this.zusatzMatrixCodeAngabenCatalog = this.catalogEntryRepository.ListAll<ZusatzMatrixCodeAngabenCatalogEntry>()); }
            set
            {
                if (this.zusatzMatrixCodeAngabenCatalog != value)
                {
                    this.zusatzMatrixCodeAngabenCatalog = value;
                    this.RaisePropertyChanged("ZusatzMatrixCodeAngabenCatalog");
                }
            }
        }

        private IEnumerable<VerarbeitungenCatalogEntry> verarbeitungenCatalog;
        public IEnumerable<VerarbeitungenCatalogEntry> VerarbeitungenCatalog
        {
            // Example: setting null while a list is cached notifies bindings and empties the
            // field, so their next read triggers a fresh ListAll call.
            get { return this.verarbeitungenCatalog ?? (this.verarbeitungenCatalog = this.catalogEntryRepository.ListAll<VerarbeitungenCatalogEntry>()); }
            set
            {
                if (this.verarbeitungenCatalog != value)
                {
                    this.verarbeitungenCatalog = value;
                    this.RaisePropertyChanged("VerarbeitungenCatalog");
                }
            }
        }
        
        private IEnumerable<VerpackungenCatalogEntry> verpackungenCatalog;
        public IEnumerable<VerpackungenCatalogEntry> VerpackungenCatalog
        {
            // The repository call happens on whichever thread first reads the property, typically
            // during binding.
            get { return this.verpackungenCatalog ?? (this.verpackungenCatalog = this.catalogEntryRepository.ListAll<VerpackungenCatalogEntry>()); }
            set
            {
                if (this.verpackungenCatalog != value)
                {
                    this.verpackungenCatalog = value;
                    this.RaisePropertyChanged("VerpackungenCatalog");
                }
            }
        }
        
        private IEnumerable<HerkunftAngabenCatalogEntry> herkunftAngabenCatalog;
        public IEnumerable<HerkunftAngabenCatalogEntry> HerkunftAngabenCatalog
        {
            get { return this.herkunftAngabenCatalog ?? (this.herkunftAngabenCatalog = this.catalogEntryRepository.ListAll<HerkunftAngabenCatalogEntry>()); }
            set
            {
                if (this.herkunftAngabenCatalog != value)
                {
                    this.herkunftAngabenCatalog = value;
                    this.RaisePropertyChanged("HerkunftAngabenCatalog");
                }
            }
        }

        private IEnumerable<UntersuchungsZieleCatalogEntry> untersuchungsZieleCatalog;
        public IEnumerable<UntersuchungsZieleCatalogEntry> UntersuchungsZieleCatalog
        {
            get { return this.untersuchungsZieleCatalog ?? (this.untersuchungsZieleCatalog = this.catalogEntryRepository.ListAll<UntersuchungsZieleCatalogEntry>()); }
            set
            {
                if (this.untersuchungsZieleCatalog != value)
                {
                    this.untersuchungsZieleCatalog = value;
                    this.RaisePropertyChanged("UntersuchungsZieleCatalog");
                }
            }
        }

        #endregion
    }
}
