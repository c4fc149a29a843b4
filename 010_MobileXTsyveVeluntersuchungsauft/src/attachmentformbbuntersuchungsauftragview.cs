/*
 * Attachment form view whose constructor starts tracking validation errors, and whose OnLoaded
 * applies input styling, focuses the profile chooser and sets its filter. Errors reported by child
 * bindings are gathered in a set that drives the view model's IsValid flag. Each added row can be
 * deleted, which swaps it for a fresh empty row, or filled from a modal catalog tree whose entries
 * are loaded once and cached. Printing forces pending rendering before returning the layout root.
 */
using MobileClientXT.Domain;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Waf.Applications;
using MobileClientXT.ExtensionInterface.Shared.UntersuchungsProfile;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.UI.Shared.CatalogEntryTree;
using MobileClientXT.UI.Shared.FilterEvaluators;

namespace MobileXT.syveVel.untersuchungsauftrag
{
    public partial class AttachmentFormBBUntersuchungsauftragView : UserControl, IDocumentFormBaseView
    {
        private readonly IControlStylingService controlStylingService;

        private readonly ICatalogEntryRepository catalogEntryRepository;

        private readonly IConfigurationService configurationService;

        /// <summary>
        /// A hash set ignores a repeated Added error, and a Removed error that is absent is a
        /// no-op.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        /// <summary>
        /// Stays null until the first tree-button click, then is reused for the view's lifetime
        /// without reloading.
        /// </summary>
        private IList<HierarchicalCatalogEntry> uaCatalogEntries;

        public AttachmentFormBBUntersuchungsauftragView(IControlStylingService controlStylingService,
            ICatalogEntryRepository catalogEntryRepository, IConfigurationService configurationService)
        {
            InitializeComponent();
            this.controlStylingService = controlStylingService;
            this.catalogEntryRepository = catalogEntryRepository;
            this.configurationService = configurationService;
            // Receives Validation.Error events that bubble up from child bindings which raise
            // them.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        private AttachmentFormBBUntersuchungsauftragViewModel ViewModel
        {
            get { return DataContext as AttachmentFormBBUntersuchungsauftragViewModel; }
        }

        public FrameworkElement LayoutRoot
        {
            get { return formCanvas; }
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(ChoiceControlUProfile);
        }

        public void SetPrintStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetPrintStyle);
        }

        public void SetInputStyle()
        {
            controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetInputStyle);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // When this check fails, the method stops, so no styling, focus or filter is applied.
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
                return;

            SetInputStyle();
            FocusFirstControl();

            // Matches the chooser's typed text against the profiles' Name property only.
            var filterEvaluator = new MultipleFieldFilterEvaluator<UntersuchungsAuftragsProfil>();

            filterEvaluator.SetCustomProperties(nameof(UntersuchungsAuftragsProfil.Name));
            ChoiceControlUProfile.FilterEvaluator = filterEvaluator;
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                errors.Add(e.Error);
            else
                errors.Remove(e.Error);
            // IsValid is true only while the set is empty, e.g. two errors added and one removed
            // still leaves it false.
            ViewModel.IsValid = !errors.Any();
        }

        private static Action EmptyDelegate = delegate { };

        public Visual GetPrintableVisual()
        {
            // A synchronous, empty call at Render priority first lets queued work of higher
            // priority, such as layout, run, so the returned visual is current.
            LayoutRoot.Dispatcher.Invoke(EmptyDelegate, System.Windows.Threading.DispatcherPriority.Render);
            return LayoutRoot;
        }

        /// <summary>
        /// Hidden keeps each button's layout space, so rows do not shift when the buttons are
        /// toggled.
        /// </summary>
        private void SetVisibilityDeleteButtons(bool visible)
        {
            foreach (var item in ItemUauftrag.ItemContainerGenerator.Items)
            {
                var presenter = ItemUauftrag.ItemContainerGenerator.ContainerFromItem(item) as ContentPresenter;

                var buttons = presenter.FindVisualChildren<Button>();

                buttons.ForEach(button => button.Visibility = visible ? Visibility.Visible : Visibility.Hidden);
            }
        }

        public void SetSignatures()
        {
        }

        public void RemoveSignatures()
        {
        }

        public void CreateSignature(object sender, EventArgs e)
        {

        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if(button != null)
            {
                var uAuftragZusatz = button.DataContext as UAuftragZusatz;
                // Removing one row and then adding one empty row keeps the count fixed, e.g. 5
                // rows become 4 and then 5 again.
                ViewModel.UAuftragZusatzList.Remove(uAuftragZusatz);
                ViewModel.UAuftragZusatzList.AddEmptyUAuftragZusatzItems(1, catalogEntryRepository);
                // Last() is the row just added, so only its filter is updated.
                ViewModel.UAuftragZusatzList.Last().UAuftragMapper.UpdateFilter(u => u.Auswahl);
            }
        }

        private void ButtonTreeSelect_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            var uAuftragZusatz = button.DataContext as UAuftragZusatz;
            if (uAuftragZusatz == null)
                return;

            if (uaCatalogEntries == null)
            {
                // OfType keeps only the hierarchical entries that the tree window can show.
                uaCatalogEntries = catalogEntryRepository.ListAll<UntersuchungsAuftragCatalogEntry>().OfType<HierarchicalCatalogEntry>().ToList();
            }

            // The window gets a copy of the cache, and the row's current entry, when set, is
            // passed as the one preselected.
            var treeWindow = new CatalogEntryTreeWindow(configurationService, uaCatalogEntries.ToList(),
                new CodeNameCatalogFilterEvaluator(), null,
                uAuftragZusatz.UAuf != null
                    ? new List<HierarchicalCatalogEntry> { uAuftragZusatz.UAuf }
                    : null,
                false, true, true);
            var result = treeWindow.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true assigns a value, and a
            // cancelled or closed dialog leaves the row unchanged.
            if (result.HasValue && result.Value)
            {
                // The `as` cast yields null if the selected entry is of another type.
                uAuftragZusatz.UAuftragMapper.SelectedEntry = treeWindow.SelectedEntry as UntersuchungsAuftragCatalogEntry;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the control's own DataContext.
        /// </summary>
        object IView.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
