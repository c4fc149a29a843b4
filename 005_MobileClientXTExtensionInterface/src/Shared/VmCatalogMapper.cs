/*
 * Binds one catalog-entry property of a domain object to a WPF view model. The catalog is loaded
 * from the repository on a worker task, filtered and exposed as Catalog, while SelectedEntry holds
 * the current choice. Radio buttons address single codes through the string indexer, which removes
 * those codes from Catalog and selects or clears the matching entry. Values set before loading
 * finishes (indexer, SafeSetValue, ForceValidation) are parked in fields and replayed in the load
 * continuation on the UI context. ReadProperty and WriteProperty copy the selection from and to
 * the domain object through the bind expression, and IDataErrorInfo validates SelectedEntry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using NLog;

namespace MobileClientXT.ExtensionInterface.Shared
{
	public partial class VmCatalogMapper<TCatType, TDomainType> : INotifyPropertyChanged, IDataErrorInfo, IPropertyBinder where TCatType : CommonCatalogEntry
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Called with the new value after every SelectedEntry assignment, including null and
        /// assignments replayed after loading.
        /// </summary>
        private readonly Action<TCatType> afterSelectedAction;
        /// <summary>
        /// What the view sees: baseCatalog after filterExpression, minus every code in
        /// alreadyFilteredKeys; null until the first load completes.
        /// </summary>
        private List<TCatType> filteredCatEntries;
        /// <summary>
        /// Full catalog from the repository, ordered by name, after listPostProcessAction if one
        /// was given.
        /// </summary>
        private List<TCatType> baseCatalog;
        /// <summary>
        /// Must select a property directly, because WriteProperty casts its body to
        /// MemberExpression and its member to PropertyInfo.
        /// </summary>
        private readonly Expression<Func<TDomainType, object>> bindExpression;
        private readonly Func<TCatType, string> customValidation;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private Func<TCatType, bool> filterExpression;
        private readonly Func<List<TCatType>, List<TCatType>> listPostProcessAction;
        /// <summary>
        /// Pending setter from SafeSetValue, run against baseCatalog once loaded and then cleared.
        /// </summary>
        private Func<IEnumerable<TCatType>, TCatType> safeSetterFunc = null;
        /// <summary>
        /// Codes requested through the indexer; each one is excluded from Catalog so it is not
        /// listed a second time.
        /// </summary>
        private readonly HashSet<string> alreadyFilteredKeys = new HashSet<string>();
        private TCatType externalEntry = null;
        /// <summary>
        /// Set by ForceValidation while loading, so the continuation re-raises SelectedEntry
        /// afterwards.
        /// </summary>
        private bool validateAfterLoad = false;
        private TCatType selectedEntry;
        private bool selectFromList;
        /// <summary>
        /// Starts true, so a missing selection is not an error until the view reports non-empty
        /// text.
        /// </summary>
        private bool isAcTextEmpty;
        /// <summary>
        /// Key set to true through the indexer while loading; the continuation replays it.
        /// </summary>
        private string safeRadioValue = null;
        /// <summary>
        /// Set once a queried key matches the selection; from then on non-matching keys no longer
        /// switch to list mode. It is not reset in this class.
        /// </summary>
        private bool otherChecked = false;
        private bool isLoaded;
        /// <summary>
        /// Stores the delegates and starts loading at once; ReloadCatalog takes the current
        /// synchronization context, so construct on the UI thread.
        /// </summary>
        public VmCatalogMapper(
            ICatalogEntryRepository catalogEntryRepository,
            Expression<Func<TDomainType, object>> bindExpression,
            Func<TCatType, bool> filterExpression = null,
            Action<TCatType> afterSelectedAction = null,
            Func<TCatType, string> customValidation = null,
            Func<List<TCatType>, List<TCatType>> listPostProcessAction = null)
        {
            ForceSelectionInListMode = false;
            this.afterSelectedAction = afterSelectedAction;
            this.bindExpression = bindExpression;
            this.customValidation = customValidation;
            this.catalogEntryRepository = catalogEntryRepository;
            this.filterExpression = filterExpression;
            this.listPostProcessAction = listPostProcessAction;
            DefaultValidationMessageText =
                String.Format(
                    "Es konnte kein Katalogeintrag gefunden werden der zur aktuellen Texteingabe passt. [Katalogtyp: {0}]", typeof(TCatType).Name);

            ReloadCatalog();

            isAcTextEmpty = true;
            // Registers ValidateSelectedEntry for SelectedEntry, so every SelectedEntry
            // notification raised in this class also acts as a revalidation trigger.
            this.dataErrorSupport = new DataErrorSupport(this).AddValidationRule("SelectedEntry", ValidateSelectedEntry);
        }

        public string DefaultValidationMessageText { get; set; }

        /// <summary>
        /// Marks the mapper as loading, fetches all entries on a worker task and finishes on the
        /// caller's synchronization context; calling it again refreshes the catalog.
        /// </summary>
        public void ReloadCatalog()
        {
            IsLoaded = false;
            // Throws if the calling thread has no current synchronization context.
            var uiContext = TaskScheduler.FromCurrentSynchronizationContext();
            Task<IEnumerable<TCatType>> task = new Task<IEnumerable<TCatType>>(() =>
            {
                // Optional artificial delay in milliseconds, applied only when the configured
                // value is positive.
                if (CommonUtils.CommandLineVmCatalogMapperAsyncDelay > 0)
                {
                    Thread.Sleep(CommonUtils.CommandLineVmCatalogMapperAsyncDelay);
                }
                return catalogEntryRepository.ListAll<TCatType>(CatalogOrder.coName);
            });
            task.ContinueWith(res =>
            {
                // Only a successful load updates state; on a fault IsLoaded stays false and parked
                // values stay parked.
                if (res.Status == TaskStatus.RanToCompletion)
                {
                    baseCatalog = new List<TCatType>(res.Result);
                    // Must come before InternalUpdateFilter, which does nothing while isLoaded is
                    // false; the filter runs without notifying so Catalog is raised once, after
                    // post-processing.
                    IsLoaded = true;

                    // update can be executed without a raise - after that all RaisePropertyChanged() commands will be given out
                    InternalUpdateFilter(false);
                    // Both lists are post-processed; because baseCatalog keeps the processed
                    // result, later refilters start from it.
                    if (listPostProcessAction != null)
                    {
                        filteredCatEntries = listPostProcessAction(filteredCatEntries);
                        baseCatalog = listPostProcessAction(baseCatalog);
                    }
                    RaisePropertyChanged("Catalog");

					// Falls eine Validierung angefordert wurde, ausführen lassen
                    if (validateAfterLoad)
                    {
                        // Re-raised so bindings re-read the validation result now that the catalog
                        // exists.
                        RaisePropertyChanged("SelectedEntry");
                        validateAfterLoad = false;
                    }

					// Falls während des Ladens vom Katalog ein Setter kam, den Wert jetzt setzen
                    if (externalEntry != null)
                    {
                        SelectedEntry = externalEntry;
                        externalEntry = default(TCatType);
                    }
                    // Pending values are applied in this order, each overwriting the previous
                    // selection, so a parked indexer key wins over a parked setter function.
                    if (safeSetterFunc != null)
                    {
                        SelectedEntry = safeSetterFunc(baseCatalog);
                        safeSetterFunc = null;
                    }
                    if (safeRadioValue != null)
                    {
                        // Goes through the now-loaded indexer setter, selecting the entry whose
                        // code equals the key.
                        this[safeRadioValue] = true;
                        safeRadioValue = null;
                    }

                    // Raise, falls entweder die Übersetzungen oder der Catalog vorher geloren gingen
                    RaisePropertyChanged("Item[]");
                }
                // A faulted task carries its exception here; it is logged, not rethrown.
                if (res.Exception != null)
                {
                    logger.Error(res.Exception);
                }
            }, uiContext);
            task.Start();

            // Test switch: blocks the caller until the repository load task finishes.
            if (VmCatalogLoaderTestHelper.IsLoadingSynchron)
            {
                task.Wait();
            }
        }

        /// <summary>
        /// Replaces the filter (null keeps everything except indexer codes) and refilters; before
        /// loading only the stored filter changes, and the load continuation uses it.
        /// </summary>
        public void UpdateFilter(Func<TCatType, bool> filterExpression)
        {
            this.filterExpression = filterExpression;
            InternalUpdateFilter();
        }

        /// <summary>
        /// Rebuilds Catalog from baseCatalog. Example: codes A, B, C, a filter keeping A and B, and
        /// A already requested through the indexer give Catalog [B]. The code comparison is ordinal
        /// and case-sensitive.
        /// </summary>
        private void InternalUpdateFilter(bool raiseCatalogChanged = true)
        {
            if (isLoaded)
            {
                IEnumerable<TCatType> catFiltered = filterExpression != null
                    ? baseCatalog.Where(filterExpression)
                    : baseCatalog;

                filteredCatEntries = new List<TCatType>(alreadyFilteredKeys.Any() 
                    ? catFiltered.Where(ent => !alreadyFilteredKeys.Any(code => string.Equals(code, ent.Code))) 
                    : catFiltered);

                if (raiseCatalogChanged)
                {
                    RaisePropertyChanged("Catalog");
                }
            }
        }

        /// <summary>
        /// Returns an error text, or an empty string when valid. A customValidation replaces the
        /// built-in rule entirely; otherwise a missing selection is an error when list selection is
        /// both active and forced, or when text was entered.
        /// </summary>
        private string ValidateSelectedEntry(Object objectInstance, string memberName)
        {
			// Falls die Validierung außerhalb anders passieren soll
            if (customValidation != null)
            {
                return customValidation(selectedEntry);
            }

            // Fehlermeldung, falls vom Katalog kommen muss aber nicht gewählt wurde, oder falls Text eingegeben aber nicht gefunden wurde
            if ((selectedEntry == null && SelectFromList && ForceSelectionInListMode) ||
                (selectedEntry == null && !isAcTextEmpty))
            {
                return DefaultValidationMessageText;
            }

            // no error
            return "";
        }

        public void ForceValidation()
        {
            if (!isLoaded)
            {
                validateAfterLoad = true;
            }
            else
            {
                RaisePropertyChanged("SelectedEntry");
            }
        }

        /// <summary>
        /// The setter always notifies and calls afterSelectedAction, even when the value is
        /// unchanged.
        /// </summary>
        public TCatType SelectedEntry
        {
            get { return selectedEntry; }
            set
            {
                selectedEntry = value;
                RaisePropertyChanged("SelectedEntry");
                if (afterSelectedAction != null)
                {
                    afterSelectedAction(value);
                }
            }
        }
        public bool SelectFromList
        {
            get { return selectFromList; }
            set
            {
                // only raise if the value has changed - the SelectedEntry-Change will update autocomplete
                // otherwise it would get into a endless-loop
                if (selectFromList != value)
                {
                    selectFromList = value;
                    RaisePropertyChanged("SelectFromList");
                    RaisePropertyChanged("SelectedEntry");
                }
            }
        }

        /// <summary>
        /// Every set revalidates, since the validation rule depends on whether the text is empty.
        /// </summary>
        public bool IsAcTextEmpty
        {
            get { return isAcTextEmpty; }
            set
            {
                isAcTextEmpty = value;
                RaisePropertyChanged("SelectedEntry");
            }
        }

        /// <summary>
        /// When true, list mode without a selection is a validation error.
        /// </summary>
        public bool ForceSelectionInListMode
        {
            get;
            set;
        }

		/// <summary>
		/// getter: überschreibt den Indexer so, dass jede Abfrage gegen einen bestimmten key geprüft wird
		/// 		und der dementsprechend der selected entry gesetzt wird
		/// 
		/// setter: überschreibt den Indexer so, dass jeweils der richtige Katalogeintrag gesetzt wird
		/// 		(radioGroups greifen über diesen Weg auf den VM zu)
		/// </summary>
		public bool this[string key]
        {
            // Each query first excludes its key from Catalog, then reports whether the key is the
            // selection. Example with selection B: querying A switches to list mode; querying B
            // leaves list mode and sets otherChecked, after which A no longer switches.
            get
            {
                FilterCurrentCatalog(key);
                var result = selectedEntry != null && selectedEntry.Code == key;
                if (result)
                {
                    SelectFromList = false;
                    otherChecked = true;
                }
                else if (selectedEntry != null && !otherChecked)
                {
                    SelectFromList = true;
                }
                return result;
            }
            set
            {
                // Before loading only a true value is remembered; false is dropped.
                if (!isLoaded)
                {
                    if (value)
                    {
                        safeRadioValue = key;
                    }
                    return;
                }

                if (value)
                {
                    // An unknown key selects null.
                    SelectedEntry = baseCatalog.FirstOrDefault(ce => string.Equals(ce.Code, key));
                }

                if (!value)
                {
                    // Unchecking clears the selection only in list mode or when the selection is
                    // this key's entry, so unchecking another button keeps it.
                    if (SelectFromList || selectedEntry == baseCatalog.FirstOrDefault(ce => string.Equals(ce.Code, key)))
                    {
                        SelectedEntry = default(TCatType);
                    }
                }
            }
        }

        private void FilterCurrentCatalog(string filterCode)
        {
            // Only the first query of a key triggers a refilter.
            if (alreadyFilteredKeys.Contains(filterCode)) return;
            alreadyFilteredKeys.Add(filterCode);
            InternalUpdateFilter();
            return;
        }

        public List<TCatType> Catalog
        {
            get { return filteredCatEntries; }
        }
        public bool IsLoading
        {
            get { return !isLoaded; }
        }
        /// <summary>
        /// Notifies IsLoaded and IsLoading together, and only when the value changes.
        /// </summary>
        public bool IsLoaded
        {
            get { return isLoaded; }
            set
            {
                if (isLoaded != value)
                {
                    isLoaded = value;
                    RaisePropertyChanged("IsLoaded");
                    RaisePropertyChanged("IsLoading");
                }
            }
        }

        #region INotifyPropertyChanged-Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps an unsubscribe between the null check and the call from causing
            // a null invocation.
            PropertyChangedEventHandler raisePropertyChangedHandler = PropertyChanged;
            if (raisePropertyChangedHandler != null)
            {
                raisePropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region DataErrorSupport-Members

        private readonly DataErrorSupport dataErrorSupport;

        string IDataErrorInfo.Error { get { return dataErrorSupport.Error; } }
        string IDataErrorInfo.this[string memberName] { get { return dataErrorSupport[memberName]; } }

        protected DataErrorSupport DataErrorSupport
        {
            get { return dataErrorSupport; }
        }

        #endregion
        #region IPropertyBinder-Members

        /// <summary>
        /// Writes selectedEntry, possibly null, into the bound property when target is TDomainType
        /// or a subclass; other types are ignored, and failures, including a null target, are only
        /// logged.
        /// </summary>
        public void WriteProperty(Object target)
        {
            if (bindExpression == null) return;
            try
            {
                if (target.GetType() == typeof(TDomainType) || target.GetType().IsSubclassOf(typeof(TDomainType)))
                {
                    MemberExpression body = (MemberExpression)bindExpression.Body;
                    PropertyInfo prop = (PropertyInfo)body.Member;
                    prop.SetValue(target, selectedEntry, null);
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex);
                logger.Warn(bindExpression);
            }
        }
        public void ReadProperty(Object source)
        {
            if (bindExpression == null) return;
            try
            {
                if (source.GetType() == typeof(TDomainType) || source.GetType().IsSubclassOf(typeof(TDomainType)))
                {
                    // The expression is compiled on every call; a value that is not a TCatType
                    // fails the cast and is logged.
                    Object val = bindExpression.Compile()((TDomainType)source);
                    // A null property value leaves the current selection unchanged.
                    if (val != null)
                    {
                        SelectedEntry = (TCatType)val;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex);
                logger.Warn(bindExpression);
            }
        }

		/// <summary>
		/// Lets the caller pick an entry from the full catalog; before loading, the function is
		/// parked for the load continuation, and a later call replaces an earlier pending one.
		/// </summary>
		public void SafeSetValue(Func<IEnumerable<TCatType>, TCatType> setterFunc)
        {
            safeSetterFunc = setterFunc;
            if (isLoaded && safeSetterFunc != null)
            {
                SelectedEntry = safeSetterFunc(baseCatalog);
                safeSetterFunc = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Global flag read by every ReloadCatalog; when true, loading blocks the caller.
    /// </summary>
    public static class VmCatalogLoaderTestHelper
    {
        public static bool IsLoadingSynchron { get; set; }
    }
}
