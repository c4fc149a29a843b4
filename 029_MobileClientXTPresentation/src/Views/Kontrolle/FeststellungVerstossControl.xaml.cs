namespace MobileClientXT.Presentation.Views.Kontrolle
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using MobileClientXT.Applications.ViewTypes;
    using MobileClientXT.Applications.Controllers.Rechtsnormen;
    using MobileClientXT.ExtensionInterface.EventArguments;
    using MobileClientXT.ExtensionInterface.Shared;
    using MobileClientXT.Persistence.Services;
    using MobileClientXT.UI.Shared.UIElements;
    using WPFLocalizeExtension.Extensions;
    using MobileClientXT.Foundation;

    /// <summary>
    /// Control für die Eingabe des Textes von Feststellung/Verstoss.
    /// </summary>
    public partial class FeststellungVerstossControl : UserControl
    {
        #region Constants and Fields

        /// <summary>
        /// Das Ressourcendictionary
        /// </summary>
        private const string DICTIONARY = "Client:Presentation.Views.Kontrolle.FeststellungVerstossControlRes";
        
        /// <summary>
        /// Services für die Konfiguration
        /// </summary>
        private IConfigurationService configurationService;

        /// <summary>
        /// Merkt sich alle aufgetauchten Fehler.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FeststellungVerstossControl"/> class.
        /// </summary>
        public FeststellungVerstossControl()
        {
            this.InitializeComponent();
            //Registrierung auf die Validierungsfehler
            Validation.AddErrorHandler(this, ErrorChangedHandler);

            // When a text block is chosen in txtVerstoss, its AdditionalText goes into
            // txtBehebung. With null args the Behebung text stays as it is.
            this.txtVerstoss.SetContinueAfterTextblockAction(args =>
                {
                    if (args != null)
                    {
                        this.txtBehebung.Text = args.AdditionalText;
                    }
                }, this.txtBehebung);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the message window service.
        /// </summary>
        public IMessageWindowService MessageWindowService { get; set; }

        /// <summary>
        /// Gets or sets the controller for displaying rechtsnormen.
        /// </summary>
        public RechtsnormenController RechtsnormenController { get; set; }
        /// <summary>
        /// Gets or sets the configuration service.
        /// </summary>
        public IConfigurationService ConfigurationService
        {
            get
            {
                return this.configurationService;
            }

            set
            {
                this.configurationService = value;

                if (this.configurationService != null)
                {
                    // Visibility is decided only when the service is assigned; later changes to
                    // the license or user settings are not picked up here.
                    this.borderGesetz.Visibility = configurationService.GetLicenseInfo().GetFachbereichSettings().IsGesetzVisible ? Visibility.Visible : Visibility.Collapsed;

                    // The spell-check setting is read once for each box.
                    this.txtVerstoss.SpellCheck.IsEnabled = configurationService.GetUserSettings().SpellCheck;
                    this.txtBehebung.SpellCheck.IsEnabled = configurationService.GetUserSettings().SpellCheck;
                    this.ButtonShowRechtsnormen.Visibility = configurationService.GetLicenseInfo().RechtsnormenEnabled
                                                                          ? Visibility.Visible
                                                                          : Visibility.Collapsed;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Event-Methode für evtl. auftauchende Validation-Fehler in der GUI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            //wenn Fehler hinzugefuegt wird, hinzufuegen.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                // Errors arrive from both text boxes, whose bindings raise
                // NotifyOnValidationError.
                this.errors.Add(e.Error);
            }
            else
            {
                //ansonsten entfernen.
                this.errors.Remove(e.Error);
            }
            //gueltigkeitsstatus muss noch gesetzt werden.
            (DataContext as KontrollPunktBaseViewType).IsValid = !this.errors.Any();
        }

        /// <summary>
        /// Eventhandler der auf die Click-Aktion für die Bearbeitung des Feststellungs-Textes reagiert.
        /// 
        ///                 (öffnet den DatenEintragsDialog für den Featstellungsttext)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditFeststellungsTextClick(object sender, RoutedEventArgs e)
        {
            // The dialog result replaces Text as a whole.
            if (DataContext != null)
            {
                // Anzeige-Dialog zum Text-Ändern für den DokuPunkt
                (DataContext as KontrollPunktBaseViewType).Text = this.MessageWindowService.ShowTextEdit(
                    new LocTextExtension(DICTIONARY, "BearbeitungFeststellungsVerstosstext").ResolveValue(), 
                                    (DataContext as KontrollPunktBaseViewType).Text);
            }
        }

        /// <summary>
        /// Eventhandler der auf die Click-Aktion für die Bearbeitung des Beseitigungs-Textes reagiert.
        /// 
        ///                 (öffnet den DatenEintragsDialog für den Beseitigungs-Text)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditBehebungsTextClick(object sender, RoutedEventArgs e)
        {
            // The dialog result replaces Behebungstext as a whole.
            if (DataContext != null)
            {
                // Anzeige-Dialog zum Text-Ändern für den DokuPunkt
                (DataContext as KontrollPunktBaseViewType).Behebungstext = this.MessageWindowService.ShowTextEdit(
                    new LocTextExtension(DICTIONARY, "BearbeitungBehebungstext").ResolveValue(),
                                    (DataContext as KontrollPunktBaseViewType).Behebungstext);
            }
        }

        /// <summary>
        /// Eventhandler wenn die RadioButtons für Feststellung/Verstoss gesetzt/gelöscht werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonChecked(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            // Verstoß UND Beseitigung
            gridVerstoss.SetValue(Grid.RowSpanProperty, radioButton.IsChecked == true ? 1 : 2);
            // The Behebung row gets a fixed pixel height taken from the current height of
            // gridDokuText, for example 560 / 2.8 = 200 px.
            this.rowBehebung.Height = radioButton.IsChecked == true
                                          ? this.CalcBehebungOptimalHeight(this.gridDokuText.ActualHeight)
                                          : new GridLength(0, GridUnitType.Star);

            // MinHeight is set to 80 on every change, in both radio states.
            this.rowBehebung.MinHeight = 80;

            // Validierung von außen anstossen
            if (this.ValidateRadioAction != null)
            {
                // The outside validation runs after the layout is updated, so it sees the new
                // radio state.
                this.ValidateRadioAction();
            }
        }

        /// <summary>
        /// Liefert/setzt die Action, welche bei Aenderung des Radiobuttons ausgeloest wird
        /// </summary>
        /// <value>
        /// The validate radio action.
        /// </value>
        public Action ValidateRadioAction { get; set; }

        /// <summary>
        /// Berechnet die Optimale Höhe für die Beseitigungsgrid. (Gesamthoehe / 2.8)
        /// </summary>
        /// <param name="baseHeigth"></param>
        /// <returns></returns>
        private GridLength CalcBehebungOptimalHeight(double baseHeigth)
        {
            // Gives the Behebung row about 36 % of the total height, for example 280 / 2.8 = 100
            // px.
            return new GridLength(baseHeigth / 2.8, GridUnitType.Pixel);
        }

        /// <summary>
        /// Eventhandler falls die Groeße des Documentationsgrid sich aendern soll.
        /// 
        /// muss die Beseitigungsgrid mit geandert werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridDokuTextSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The row is resized only while Verstoss is checked. Otherwise it keeps its 0* height.
            if (this.rbVerstoss.IsChecked == true)
            {
                // NewSize is used because ActualHeight may still hold the old value during
                // SizeChanged.
                this.rowBehebung.Height = this.CalcBehebungOptimalHeight(e.NewSize.Height);
            }
        }


        /// <summary>
        /// Der Benutzer hat eine neue Feststellung ausgewaehlt.
        /// Bei Verstossen: Feststellung == VerstossText.
        /// Bei Feststellung: VerstossText wird ignoriert!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LstKontrollPunkteCat_OnItemSelectedEvent(object sender, Foundation.EventArgs<object> e)
        {
            if (this.DataContext == null)
            {
                return;
            }

            var viewType = this.DataContext as KontrollPunktBaseViewType;
            if (viewType != null && viewType.DetailKontrollPunkt != null)
            {
                // Ggf. zeilenumbrueche und Whitespaces entfernen vor Vergleichen
                if (viewType.Text != null)
                {
                    // Trailing line breaks are cut first, so a text holding only "\r\n" becomes
                    // empty and counts as unedited.
                    viewType.Text = viewType.Text.TrimEnd(new[] { '\r', '\n' } ); 
                }
                if (viewType.Behebungstext != null)
                {
                    viewType.Behebungstext = viewType.Behebungstext.TrimEnd(new[] { '\r', '\n' } );
                }

              // Catalogue texts replace the current texts only while the user has not edited them.
              // A text counts as unedited when it is empty or equals the last inserted text,
              // ignoring whitespace. For a Verstoss both texts must be unedited together: both
              // empty or both unchanged. For a Feststellung only Text is checked, yet
              // Behebungstext is still overwritten.
              if ((viewType.IsVerstoss && (
                    (string.IsNullOrEmpty(viewType.Text) && string.IsNullOrEmpty(viewType.Behebungstext)) || 
                          ( String.Equals(viewType.OldText.RemoveWhitespace(), viewType.Text.RemoveWhitespace()) && 
                            String.Equals(viewType.OldBText.RemoveWhitespace(), viewType.Behebungstext.RemoveWhitespace()) )))
              || (!viewType.IsVerstoss && (
                         (string.IsNullOrEmpty(viewType.Text)) || 
                         ( String.Equals(viewType.OldText.RemoveWhitespace(), viewType.Text.RemoveWhitespace()) )))) 
                {
                    // Which standard text is used depends on IsVerstoss at the moment of
                    // selection; switching the radio button later does not swap the text.
                    viewType.Text = viewType.IsVerstoss
                                          ? viewType.DetailKontrollPunkt.VerstossText
                                          : viewType.DetailKontrollPunkt.FeststellungsText;
                    viewType.Behebungstext = viewType.DetailKontrollPunkt.BehebungsText;

                    // The inserted texts become the new baseline, so picking another entry without
                    // editing replaces them again.
                    viewType.OldText = viewType.Text;
                    viewType.OldBText = viewType.Behebungstext;
                }
            }
        }

        /// <summary>
        /// Anzeigen der Rechtsnormen
        /// </summary>
        /// <param name="sender"> Auslöser </param>
        /// <param name="e"> - </param>
        private void ButtonShowRechtsnormen_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }

            var viewType = this.DataContext as KontrollPunktBaseViewType;
            if (viewType != null && viewType.DetailKontrollPunkt != null)
            {
                // Nothing is shown while no catalogue entry is selected.
                this.RechtsnormenController.ShowRechtsnormen(viewType.DetailKontrollPunkt);
            }
        }
#endregion
    }
}
