/*
 * User control with a central area, a TransitioningContentControl, that switches between the
 * search, detail, edit and special views supplied by the view model. Each switch also checks the
 * matching toggle button, so the buttons show which content is visible. The view model is looked
 * up through ViewHelper on every access, and the modal presenter is taken from it. BeforeShow and
 * Close bracket the modal display: BeforeShow sets the EditBetrieb process of MobilProcessService
 * and Close resets it.
 */
namespace MobileClientXT.Presentation.Views.Betriebe;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Applications.ViewModels;

/// <summary>
/// Interaktionslogik für BetriebCentralView.xaml
/// </summary>
public partial class BetriebCentralView : UserControl, IBetriebCentralView
{
    /// <summary>
    /// Set on the first accepted Loaded event, so later Loaded events, for example when the control
    /// is put back into the visual tree, do not reset the chosen view.
    /// </summary>
    private bool defaultViewInitialized;

    /// <summary>Initialisiert eine neue Instanz der <see cref="BetriebCentralView"/>-Klasse</summary>
    public BetriebCentralView()
    {
        this.InitializeComponent();
    }

    /// <summary>Liefert den ViewModel</summary>
    private MobileClientXT.Applications.ViewModels.Betriebe.BetriebCentralViewModel ViewModel
    {
        get
        {
            return ViewHelper.GetMobilViewModel<BetriebCentralViewModel>(this);
        }
    }

    /// <summary>
    /// Chooses the initial view once: edit when a current Betrieb is set, otherwise search. If
    /// CommonUtils.CanContinueLoading rejects the type and data context, the method returns before
    /// the flag is set, so a later Loaded can still do the initialization.
    /// </summary>
    private void BetriebCentralView_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
        {
            return;
        }

        if (defaultViewInitialized)
        {
            return;
        }

        defaultViewInitialized = true;
        if (ViewModel.IsCurrentBetriebSet)
        {
            this.TransitioningContentControl.Content = this.ViewModel.BetriebEditView;
            this.btnEditBetrieb.IsChecked = true;
        }
        else
        {

            this.TransitioningContentControl.Content = this.ViewModel.BetriebSearchView;
            this.btnSearchBetrieb.IsChecked = true;
        }
    }

    /// <summary>Liefert den modalen Content-Presenter</summary>
    private UI.Shared.UIElements.ModalContentPresenter modalPresenter
    {
        get
        {
            return ViewModel.ModalContentPresenter as UI.Shared.UIElements.ModalContentPresenter;
        }
    }

    #region IModalContentView Members

    /// <summary>Wird vom Framework aufgerufen, wenn der View modal angezeigt wird.</summary>
    /// <remarks>Kann nicht über den BetriebCentralViewModel der Methode ModalContentPresenter.BeforeShow.Invoke
    /// genutzt werden, da es den UserControl aller Wahrscheinlichkeit nach noch nicht gibt.
    /// Anwendung dieser Methode in den Detailansichten.</remarks>
    public void BeforeShow()
    {
        // The modal content is expected to be a Grid. A NaN width with stretch alignment lets it
        // fill the presenter instead of staying at a fixed width.
        var CenteringGrid = (Grid)modalPresenter.ModalContent;
        if (CenteringGrid != null)
        {
            CenteringGrid.Width = double.NaN;
            CenteringGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            CenteringGrid.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        }

        // The marker arrow is found by name inside the modal content. If it is present, it gets a
        // WhiteSmoke background.
        var borderMarkerArrow = (Border)UIUtils.FindChild((DependencyObject)modalPresenter.ModalContent, "borderMarkerArrow", typeof(Border));

        if (borderMarkerArrow != null)
        {
            borderMarkerArrow.Background = System.Windows.Media.Brushes.WhiteSmoke;
        }

        // Clearing the content and then restoring the same object makes the control apply it again
        // instead of treating it as unchanged.
        var content = TransitioningContentControl.Content;
        TransitioningContentControl.Content = null;

        TransitioningContentControl.Content = content;

        //Launch MobilProcess
        ExtensionInterface.Shared.MobilProcessService.SetProcess(ExtensionInterface.Shared.MobilProcessService.MobilProcess.EditBetrieb, false);
    }

    /// <summary>Wird vom Framework aufgerufen, wenn der View geschlossen wird.</summary>
    public void Close()
    {
        // Ends the modal display on the presenter before the process is reset. This is the
        // counterpart of BeforeShow.
        modalPresenter.IsModal = false;

        //Reset MobilProcess
        ExtensionInterface.Shared.MobilProcessService.ResetProcess();
    }

    #endregion

    /// <summary>Wird vom ViewModel aufgerufen, längeren Ansicht einzublenden</summary>
    public void ShowDetails()
    {
        this.btnShowBetrieb.IsChecked = true;
        this.TransitioningContentControl.Content = this.ViewModel.BetriebDetailView;
    }

    /// <summary>Wird vom ViewModel aufgerufen, Änderungsansicht einzublenden</summary>
    public void ShowEdit()
    {
        this.btnEditBetrieb.IsChecked = true;
        this.TransitioningContentControl.Content = this.ViewModel.BetriebEditView;
    }

    /// <summary>Wird vom ViewModel aufgerufen, Suchansicht einzublenden</summary>
    public void ShowSearch()
    {
        this.btnSearchBetrieb.IsChecked = true;
        this.TransitioningContentControl.Content = this.ViewModel.BetriebSearchView;
    }

    /// <summary>
    /// Shows any view passed in and puts the heading text on the special-view button.
    /// </summary>
    public void ShowSpecialView(object targetView, string processHeading)
    {
        this.btnSpecialView.IsChecked = true;
        this.btnSpecialViewText.Text = processHeading;
        this.TransitioningContentControl.Content = targetView;
    }

    private void Speichern_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // ShowInfoBoard is a delegate that the view model may leave null. It runs on
        // PreviewMouseDown, before the button itself handles the press.
        if (this.ViewModel.ShowInfoBoard != null)
        {
            this.ViewModel.ShowInfoBoard();
        } 
    }
}
