/*
 * Code-behind for an edit form that collects the WPF validation errors raised inside it and
 * mirrors whether any remain into the view model's IsValid flag. The view model is read from the
 * DataContext on every access, so each handler acts on whatever model is currently bound. Two
 * clear handlers set SelectedVerantwortlicher and SelectedAnwesender to null. Child controls
 * receive the injected message window service or a fixed text context when they load, and the
 * view's load handler sizes the staff row by whether the bound model has a Betrieb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten;
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Weiteretaetigkeiten
{
    /// <summary>
    /// Interaction logic for EditWeitereTaetigkeitView.xaml
    /// </summary>
    public partial class EditWeitereTaetigkeitView : UserControl, IEditWeitereTaetigkeitView
    {
        /// <summary>
        /// Holds the currently active validation errors; as a set it stores a repeated Added error
        /// only once, so a single Removed event clears it.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly IMessageWindowService messageWindowService;

        public EditWeitereTaetigkeitView(IMessageWindowService messageWindowService)
        {
            InitializeComponent();

            // Validation.Error is a bubbling routed event, so registering on the view catches
            // errors from descendant bindings that have NotifyOnValidationError set.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
            this.messageWindowService = messageWindowService;
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                errors.Add(e.Error);
            }
            else
            {
                errors.Remove(e.Error);
            }

            // Recomputed after every change: with two errors added and one removed, one remains
            // and IsValid stays false until the last is removed.
            ViewModel.IsValid = !errors.Any();
        }

        private EditWeitereTaetigkeitViewModel ViewModel
        {
            get { return DataContext as EditWeitereTaetigkeitViewModel; }
        }

        private void MultiChoiceControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as MultiChoiceControl).MessageWindowService = messageWindowService;
        }

        private void RemoveHVA(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedVerantwortlicher = null;
        }

        private void RemoveAnwesender(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectedAnwesender = null;
        }

        private void SetTextblockContext(object sender, RoutedEventArgs e)
        {
            // Only a PredefinedTextBox sender gets the context; any other sender is ignored.
            var predefinedTextbox = sender as PredefinedTextBox;
            if (predefinedTextbox != null)
                predefinedTextbox.TextblockContext = "Bemerkung";
        }

        private void EditWeitereTaetigkeitView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loading stops here when this check fails.
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
                return;

            if (ViewModel.BoundModel.Betrieb != null)
            {
                // With a Betrieb the row takes a 1.5 star share of the free space and at least 60
                // device-independent units.
                RowBetriebsPersonal.Height = new GridLength(1.5, GridUnitType.Star);
                RowBetriebsPersonal.MinHeight = 60;
            }
            else
            {
                // Without a Betrieb the row shrinks to its content size with no minimum.
                RowBetriebsPersonal.Height = new GridLength(1, GridUnitType.Auto);
                RowBetriebsPersonal.MinHeight = 0;
            }
        }
    }
}
