/*
 * Holds the state shared by view models that edit a list of labelling-check positions for a
 * KontrolleBase: a control-points catalog, the position list, the selected position, a validity
 * flag and the command slots the view binds to. Most property setters raise a change notification
 * only when the value really changes. Derived classes assign the commands, fill the list and
 * implement the model binding. The public BindToViewModel and BindToModel only forward to the
 * abstract Internal methods. A derived class can react to selection changes through a protected
 * callback that receives the position being left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using WPFLocalizeExtension.Engine;
using MobileClientXT.Domain;
using System.Linq.Expressions;
using System.Collections.ObjectModel;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
	/// <summary>
	/// Stellt die gemeinsame Logik für die ViewModels DocumentKennzeichnungsKontrolleLVViewModel und der DocumentKennzeichnungsKontrolleZVViewModel dar
	/// </summary>
	public abstract class DocumentKennzeichnungsKontrolleBaseViewModel : ViewModel<IDocumentKennzeichnungsKontrolleView>, IModelBinder<KontrolleBase>
	{
        /// <summary>
        /// Derived classes can write this field directly, which skips both the change notification
        /// and the ViewModelValidityChanged call that the IsValid setter performs.
        /// </summary>
        protected bool isValid;
        /// <summary>
        /// This is a public delegate field, not an event, so assigning it with = replaces any
        /// handler set before.
        /// </summary>
        public ViewModelValidityChangedEventHandler ViewModelValidityChanged;

        private I18N i18N = new I18N("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");
        private IList<KontrollPunkteCatalogEntry> kontrollPunkteCatalog;
        private ObservableCollection<KennzeichnungsKontrollPositionBaseViewType> kennzeichnungsKontrollPositionList;
        private ICommand addKennzeichnungsKontrollPositionCommand;
        private ICommand addFromProbenahmenCommand;
        private ICommand addFromSortimentCommand;
        private ICommand setKkpKontrolliertCommand;
        private ICommand deleteKennzeichnungsKontrollPositionCommand;
        private ICommand copyPasteCommand;
        private KennzeichnungsKontrollPositionBaseViewType selectedKennzeichnungsKontrollPosition;

        /// <summary>
        /// A new view model counts as valid until something sets IsValid; the list, the catalog and
        /// all commands stay null until assigned.
        /// </summary>
        public DocumentKennzeichnungsKontrolleBaseViewModel(IDocumentKennzeichnungsKontrolleView view)
			: base(view)
		{
            isValid = true;
        }

        public bool IsValid
        {
            get { return isValid; }
            // The notification fires only on a real change, but the validity handler runs on every
            // assignment. For example, setting false twice raises PropertyChanged once and calls
            // the handler twice, each time with false and the localized message.
            set
            {
                if (isValid != value)
                {
                    isValid = value;
                    RaisePropertyChanged("IsValid");
                }
                if (ViewModelValidityChanged != null)
                {
                    ViewModelValidityChanged(this, isValid, i18N.Loc("FalscheEingabenKennzKontrolle"));
                }
            }
        }

        public IList<KontrollPunkteCatalogEntry> KontrollPunkteCatalog
        {
            get { return kontrollPunkteCatalog; }
            set
            {
                if (kontrollPunkteCatalog != value)
                {
                    kontrollPunkteCatalog = value;
                    RaisePropertyChanged("KontrollPunkteCatalog");
                }
            }
        }

        /// <summary>
        /// Replacing the whole collection raises this notification; adding or removing items is
        /// reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<KennzeichnungsKontrollPositionBaseViewType> KennzeichnungsKontrollPositionList
        {
            get { return kennzeichnungsKontrollPositionList; }
            set
            {
                if (kennzeichnungsKontrollPositionList != value)
                {
                    kennzeichnungsKontrollPositionList = value;
                    RaisePropertyChanged("KennzeichnungsKontrollPositionList");
                }
            }
        }

        /// <summary>
        /// This and the command properties below are only slots; they stay null until a derived
        /// class assigns them.
        /// </summary>
        public ICommand AddKennzeichnungsKontrollPositionCommand
        {
            get { return addKennzeichnungsKontrollPositionCommand; }
            set
            {
                if (addKennzeichnungsKontrollPositionCommand != value)
                {
                    addKennzeichnungsKontrollPositionCommand = value;
                    RaisePropertyChanged("AddKennzeichnungsKontrollPositionCommand");
                }
            }
        }

        public ICommand AddFromProbenahmenCommand
        {
            get { return addFromProbenahmenCommand; }
            set
            {
                if (addFromProbenahmenCommand != value)
                {
                    addFromProbenahmenCommand = value;
                    RaisePropertyChanged("AddFromProbenahmenCommand");
                }
            }
        }

        public ICommand AddFromSortimentCommand
        {
            get { return addFromSortimentCommand; }
            set
            {
                if (addFromSortimentCommand != value)
                {
                    addFromSortimentCommand = value;
                    RaisePropertyChanged("AddFromSortimentCommand");
                }
            }
        }

        public ICommand SetKkpKontrolliertCommand
        {
            get { return setKkpKontrolliertCommand; }
            set
            {
                if (setKkpKontrolliertCommand != value)
                {
                    setKkpKontrolliertCommand = value;
                    RaisePropertyChanged("SetKkpKontrolliertCommand");
                }
            }
        }

        public ICommand DeleteKennzeichnungsKontrollPositionCommand
        {
            get { return deleteKennzeichnungsKontrollPositionCommand; }
            set
            {
                if (deleteKennzeichnungsKontrollPositionCommand != value)
                {
                    deleteKennzeichnungsKontrollPositionCommand = value;
                    RaisePropertyChanged("DeleteKennzeichnungsKontrollPositionCommand");
                }
            }
        }

        public ICommand CopyPasteCommand
        {
            get { return copyPasteCommand; }
            set
            {
                if (copyPasteCommand != value)
                {
                    copyPasteCommand = value;
                    RaisePropertyChanged("CopyPasteCommand");
                }
            }
        }

        public KennzeichnungsKontrollPositionBaseViewType SelectedKennzeichnungsKontrollPosition
        {
            get { return selectedKennzeichnungsKontrollPosition; }
            set
            {
                if (selectedKennzeichnungsKontrollPosition != value)
                {
                    // The callback gets the previously selected position before the field is
                    // overwritten, so a derived class can process the position being left. The
                    // first selection from null calls nothing, while changing to null still
                    // reports the old position.
                    if (selectedKennzeichnungsKontrollPosition != null &&
                            HandleSelectedKennzeichnungsKontrollPositionChanged != null)
                    {
                        HandleSelectedKennzeichnungsKontrollPositionChanged(selectedKennzeichnungsKontrollPosition);
                    }
                    selectedKennzeichnungsKontrollPosition = value;
                    RaisePropertyChanged("SelectedKennzeichnungsKontrollPosition");
                }
            }
        }

        /// <summary>
        /// A derived class sets this to handle the position being left; leaving it null disables
        /// that step.
        /// </summary>
        protected Action<KennzeichnungsKontrollPositionBaseViewType> HandleSelectedKennzeichnungsKontrollPositionChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Matches entries by Code and returns the first local entry with the same code, or null
        /// when none matches.
        /// </summary>
        protected TCatEntry FindCatEntryInLocalCat<TCatEntry>(IEnumerable<TCatEntry> localCat, TCatEntry dbCat)
                where TCatEntry : CommonCatalogEntry
        {
            return localCat.FirstOrDefault(l => l.Code == dbCat.Code);
        }

        /// <summary>
        /// Re-raises the notification without changing the reference, so the view re-reads the
        /// selected position after its contents have changed in place; the selection callback is
        /// not invoked.
        /// </summary>
        public void UpdateSelectedKennzeichnungsKontrollPosition()
        {
            RaisePropertyChanged("SelectedKennzeichnungsKontrollPosition");
        }

        #region IModelBinder

        /// <summary>
        /// Forwards to the derived implementation, which fills the view model from the given
        /// instance.
        /// </summary>
        public void BindToViewModel(KontrolleBase instance)
        {
            InternalBindToViewModel(instance);
        }

        /// <summary>
        /// Returns whatever the derived implementation returns, which may be the passed instance or
        /// another object.
        /// </summary>
        public KontrolleBase BindToModel(KontrolleBase instance)
        {
            return InternalBindToModel(instance);
        }

        /// <summary>
        /// Each derived view model implements both directions of binding for its own KontrolleBase
        /// subtype.
        /// </summary>
        protected abstract void InternalBindToViewModel(KontrolleBase instance);
        protected abstract KontrolleBase InternalBindToModel(KontrolleBase instance);

        #endregion
    }
}
