/*
 * Edit view that keeps the bound view model's IsValid flag in step with WPF validation errors and
 * animates an assignment panel open and closed. Validation errors raised by bindings inside the
 * view are collected in a set, and the flag is recomputed after each change. On load the close
 * animation runs at once, so the panel starts shrunk and faded. Aborting the assignment clears the
 * view model's DetachedTaetigkeit before running the same close animation.
 */
namespace MobileClientXT.Presentation.Views.Betriebsbesuch
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
    using MobileClientXT.Applications.Views.Betriebsbesuch;
    using MobileClientXT.Domain;
    using MobileClientXT.ExtensionInterface.Shared;
    using MobileClientXT.Foundation;

    /// <summary>
    /// Interaktionslogik für EditBetriebsBesuch.xaml
    /// </summary>
    public partial class EditBetriebsBesuchView : IEditBetriebsBesuchView
    {
        /// <summary>
        /// Holds the validation errors currently raised inside this view; IsValid is true only
        /// while the set is empty.
        /// </summary>
        private readonly HashSet<ValidationError> _errors = new HashSet<ValidationError>();
        private readonly IMessageWindowService _messageWindowService;
        
        public EditBetriebsBesuchView( IMessageWindowService messageWindowService  )
        {
            this.InitializeComponent();
            _messageWindowService = messageWindowService;
            // Subscribes to the attached Validation.Error event, which is raised only for bindings
            // that have NotifyOnValidationError enabled.
            Validation.AddErrorHandler(this, this.ErrorChangedHandler);
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                this._errors.Add(e.Error);
            }
            else
            {
                this._errors.Remove(e.Error);
            }

            // Example: two errors added, then one removed, leaves IsValid false; removing the
            // second sets it true.
            this.ViewModel.IsValid = !this._errors.Any();
        }

        /// <summary>
        /// Yields null when DataContext is not an EditBetriebsBesuchViewModel.
        /// </summary>
        private EditBetriebsBesuchViewModel ViewModel => this.DataContext as EditBetriebsBesuchViewModel;
           
        private void MultiChoiceTaetigkeiten_OnDeleted(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource;

        }

        private void EditBetriebsBesuchView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), this.DataContext);
            // Runs the close animation on load so the assignment panel starts collapsed and
            // transparent.
            CloseAttachToBetriebsbesuch(null,null);

        }

        public void ShowBetriebsBesuchZuordnung()
        {
            // Requires the panel's RenderTransform to be a ScaleTransform; otherwise scaler is
            // null and the next line throws.
            var scaler = gZuordnungBetriebsbesuch.RenderTransform as System.Windows.Media.ScaleTransform;

            scaler.ScaleX = 1;
            // Collapses ScaleY to 0 first, so the eased growth back to 1 always starts from a
            // closed panel.
            scaler.ScaleY = 0;

            Artefact.Animation.ArtefactAnimator.AddEase(scaler, new[] { "scalex", "scaley" }, new object[] { 1, 1 }, 1.3, Artefact.Animation.AnimationTransitions.BounceEaseOut);
            Artefact.Animation.ArtefactAnimator.AddEase(gZuordnungBetriebsbesuch, "alpha", 1, 0.5, Artefact.Animation.AnimationTransitions.ExpoEaseOut);
        }

        private void CloseAttachToBetriebsbesuch(object sender, RoutedEventArgs e)
        {
            var scaler = gZuordnungBetriebsbesuch.RenderTransform as System.Windows.Media.ScaleTransform;

            scaler.ScaleX = 1;
            // Resets the scale to full size so the closing ease always starts from an open panel.
            scaler.ScaleY = 1;

            Artefact.Animation.ArtefactAnimator.AddEase(scaler, new[] { "scalex", "scaley" }, new object[] { 1, 0 }, 1.3, Artefact.Animation.AnimationTransitions.BounceEaseOut);
            Artefact.Animation.ArtefactAnimator.AddEase(gZuordnungBetriebsbesuch, "alpha", 0, 1.5, Artefact.Animation.AnimationTransitions.ExpoEaseOut);
        }

        private void AbortAttachToBetriebsbesuch(object sender, RoutedEventArgs e)
        {
            // Discards the pending detached activity so that aborting does not keep it.
            this.ViewModel.DetachedTaetigkeit = null;

            this.CloseAttachToBetriebsbesuch(null, null);
        }
    }
}
