/*
 * Code-behind for a settings dialog that keeps its view model in step with things bindings don't
 * cover: the proxy password, a validity flag fed by WPF validation errors, and placeholder text
 * typed into template boxes. The view model is looked up again on each access, so most handlers
 * need DataContext to be set. Placeholders go into one of three text boxes chosen by the
 * templateBox field, which the popup handlers set. Email template handlers work in pairs: a
 * mouse-down handler records which box had focus in activeBox, then an Add click inserts a
 * placeholder at that box's caret.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using MahApps.Metro.Controls;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Adorners;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.UI.Shared.UIElements;
using Microsoft.Maps.MapControl.WPF.Design;
using MobileClientXT.Persistence.Services;
using MobileClientXT.ExtensionInterface.Shared;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;

namespace MobileClientXT.Presentation.Views
{
    public partial class ConfigurationWindow : MetroWindow, IConfigurationView, IView
    {
        /// <summary>
        /// Localization dictionary for the replace-template question shown by GetEmailTemplate.
        /// </summary>
        private const string DICTIONARY = "MobileClientXT.Applications:Loc.ConfigurationControllerRes";
        /// <summary>
        /// Current binding errors in the window; ErrorChangedHandler derives ViewModel.IsValid from
        /// whether this set is empty.
        /// </summary>
        private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly IConfigurationService configurationService;
        private readonly IMessageWindowService messageWindowService;
        /// <summary>
        /// Unscaled window size in pixels; ScaleUIByFactor multiplies these and caps them at the
        /// screen work area.
        /// </summary>
        private int orgHeight = 730;
        private int orgWidth = 717;
        /// <summary>
        /// Subject or body box that AddSenderClick and AddAttachmentClick write into; null until a
        /// PreviewBtn handler has run, and those Add handlers do nothing while it is null.
        /// </summary>
        private TextBox activeBox;
        /// <summary>
        /// Picks the target of SetTemplateContent: 0 is tbAktenzeichenMask, 1 is
        /// tbImageNameTemplate, 2 is tbFileNameTemplate.
        /// </summary>
        private int templateBox;

        public ConfigurationWindow(IConfigurationService configurationService, IMessageWindowService messageWindowService)
        {
            InitializeComponent();
            this.configurationService = configurationService;
            this.messageWindowService = messageWindowService;
            // Error events from any bound control in the window reach ErrorChangedHandler through
            // this one registration.
            Validation.AddErrorHandler(this, ErrorChangedHandler);
        }

        /// <summary>
        /// Runs CommonUtils.CanContinueLoading on this view type and DataContext, then applies
        /// VisibleForFbBehavior to every element of the window.
        /// </summary>
        private void SetVisibility(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
            VisibleForFbBehavior.SetVisibilityForAllElements(this);
        }

        /// <summary>
        /// Resolved again through ViewHelper each time it is read rather than cached, so handlers
        /// see whatever DataContext is current.
        /// </summary>
        private ConfigurationViewModel ViewModel
        {
            get
            {
                return ViewHelper.GetMobilViewModel<ConfigurationViewModel>(this);
            }
        }

        /// <summary>
        /// An owner that is not a Window leaves Owner null. Scaling runs before the modal
        /// ShowDialog call, using the UI scale factor from the stored user settings.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ScaleUIByFactor(configurationService.GetUserSettings().UIScaleFactor);
            ShowDialog();
        }

        /// <summary>
        /// Added errors go into the set and any other action removes them; because it is a set, an
        /// error reported twice counts once.
        /// </summary>
        void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                errors.Add(e.Error);
            }
            else
            {
                errors.Remove(e.Error);
            }

            // IsValid is true only when no validation error is left in the window.
            ViewModel.IsValid = !errors.Any();
        }

        /// <summary>
        /// With factor 1.5 the height becomes 730 × 1.5 = 1095 and the width 717 × 1.5 = 1075.5,
        /// each cut to the work area if that is smaller; the content itself is scaled by the same
        /// factor on both axes.
        /// </summary>
        public void ScaleUIByFactor(float factor)
        {
            Height = Math.Min(orgHeight * factor, SystemParameters.WorkArea.Height);
            Width = Math.Min(orgWidth * factor, SystemParameters.WorkArea.Width);
            uiScaler.ScaleX = factor;
            uiScaler.ScaleY = factor;
        }

        /// <summary>
        /// Marks the event handled and opens the link's URI with Process.Start, which passes it to
        /// the shell.
        /// </summary>
        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            e.Handled = true;
            var hyperlink = sender as Hyperlink;
            // Only the hyperlink named lkAppLog first writes the file listings; every other link
            // opens at once.
            if (hyperlink != null && string.Equals(hyperlink.Name, "lkAppLog"))
            {
                LoadingWait2.Visibility = Visibility.Visible;
                // The listings run on a worker thread while LoadingWait2 is shown, so the window
                // stays responsive.
                var bw = new BackgroundWorker();
                bw.DoWork += (o, args) =>
                {
                    CommonUtils.PrintProgramFiles(CommonUtils.GetApplicationDirectory());
                    CommonUtils.PrintProgramFiles(CommonUtils.GetUserSettingsDirectory(), 0, new[] { "TileCache" });
                    // Hands the URI passed to RunWorkerAsync on to the completed handler
                    // unchanged.
                    args.Result = args.Argument;
                };
                bw.RunWorkerCompleted += (o, args) =>
                {
                    // RunWorkerCompleted runs back on the UI thread, so the URI opens only after
                    // both listings finish and the wait indicator can be hidden here.
                    Process.Start(new ProcessStartInfo(args.Result as string));
                    LoadingWait2.Visibility = Visibility.Collapsed;
                };
                bw.RunWorkerAsync(e.Uri.AbsoluteUri);
            }
            else
            {
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            }       
        }

        private void ButtonMouseEnter(object sender, MouseEventArgs e)
        {
            ViewModel.RemoveCrestVisible = Visibility.Visible;
        }

        private void ButtonMouseLeave(object sender, MouseEventArgs e)
        {
            ViewModel.RemoveCrestVisible = Visibility.Hidden;
        }


        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound, so each edit is
        /// copied into the view model by hand.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.ProxyPassword = pwdProxy.Password;
        }

        /// <summary>
        /// Reverse direction of the password copy: when a view model arrives, its stored password
        /// is put into the box. Setting Password also raises PasswordChanged, which writes the same
        /// value back.
        /// </summary>
        private void Window_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
            {
                pwdProxy.Password = ViewModel.ProxyPassword;
            }
        }
    
        private void GtinPlatzhalterChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
        }

        // EmailTemplates
        #region
        private void SetPresetTemplateBetriebsBesuchClick(object sender, RoutedEventArgs e)
        {
            // If the user declines the replace question both tuple items are null and the ?? keeps
            // the current subject and body; the same pattern repeats in the handlers below.
            var emailTemplate = GetEmailTemplate("BetriebsBesuch");
            ViewModel.EmailSubjectBetriebsBesuch = emailTemplate.Item1 ?? ViewModel.EmailSubjectBetriebsBesuch;
            ViewModel.EmailBodyBetriebsBesuch = emailTemplate.Item2 ?? ViewModel.EmailBodyBetriebsBesuch;
            FocusEmailTextBox(tbSubjectBetriebsBesuch, tbBodyBetriebsBesuch);
        }

        private void SetPresetTemplateKontrolleClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("Kontrolle");
            ViewModel.EmailSubjectKontrolle = emailTemplate.Item1 ?? ViewModel.EmailSubjectKontrolle;
            ViewModel.EmailBodyKontrolle = emailTemplate.Item2 ?? ViewModel.EmailBodyKontrolle;
            FocusEmailTextBox(tbSubjectKontrolle, tbBodyKontrolle);
        }

        private void SetPresetTemplateWeitereTaetigkeitClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("WeitereTaetigkeit");
            ViewModel.EmailSubjectWeitereTaetigkeit = emailTemplate.Item1 ?? ViewModel.EmailSubjectWeitereTaetigkeit;
            ViewModel.EmailBodyWeitereTaetigkeit = emailTemplate.Item2 ?? ViewModel.EmailBodyWeitereTaetigkeit;
            FocusEmailTextBox(tbSubjectWT, tbBodyWT);
        }

        private void SetPresetTemplateProbenahmeClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("Probenahme");
            ViewModel.EmailSubjectProbenahme = emailTemplate.Item1 ?? ViewModel.EmailSubjectProbenahme;
            ViewModel.EmailBodyProbenahme = emailTemplate.Item2 ?? ViewModel.EmailBodyProbenahme;
            FocusEmailTextBox(tbSubjectProbenahme, tbBodyProbenahme);
        }

        private void SetPresetTemplateHygProbenahmeClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("HygProbenahme");
            ViewModel.EmailSubjectHygProbenahme = emailTemplate.Item1 ?? ViewModel.EmailSubjectHygProbenahme;
            ViewModel.EmailBodyHygProbenahme = emailTemplate.Item2 ?? ViewModel.EmailBodyHygProbenahme;
            FocusEmailTextBox(tbSubjectHygProbenahme, tbBodyHygProbenahme);
        }

        private void SetPresetTemplateNrkpProbenahmeClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("NrkpProbenahme");
            ViewModel.EmailSubjectNrkpProbenahme = emailTemplate.Item1 ?? ViewModel.EmailSubjectNrkpProbenahme;
            ViewModel.EmailBodyNrkpProbenahme = emailTemplate.Item2 ?? ViewModel.EmailBodyNrkpProbenahme;
            FocusEmailTextBox(tbSubjectNrkpProbenahme, tbBodyNrkpProbenahme);
        }

        private void SetPresetTemplateHerstellerClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("Hersteller");
            ViewModel.EmailSubjectHersteller = emailTemplate.Item1 ?? ViewModel.EmailSubjectHersteller;
            ViewModel.EmailBodyHersteller = emailTemplate.Item2 ?? ViewModel.EmailBodyHersteller;
            FocusEmailTextBox(tbSubjectHersteller, tbBodyHersteller);
        }

        private void SetPresetTemplateRisikobeurteilungClick(object sender, RoutedEventArgs e)
        {
            var emailTemplate = GetEmailTemplate("Riskassessment");
            ViewModel.EmailSubjectRisikobeurteilung = emailTemplate.Item1 ?? ViewModel.EmailSubjectRisikobeurteilung;
            ViewModel.EmailBodyRisikobeurteilung = emailTemplate.Item2 ?? ViewModel.EmailBodyRisikobeurteilung;
            FocusEmailTextBox(tbSubjectRisikobeurteilung, tbBodyRisikobeurteilung);
        }

        /// <summary>
        /// Leaves keyboard focus in the body box with the caret after its last character.
        /// </summary>
        private void FocusEmailTextBox(TextBox subject, TextBox body)
        {
            Keyboard.Focus(subject);
            Keyboard.Focus(body);
            body.CaretIndex = body.Text.Length;
            Keyboard.Focus(body);
        }

        /// <summary>
        /// Asks before overwriting; on yes, looks up the localized subject and body under
        /// SendMail_Subject_ and SendMail_Body_ plus the given key.
        /// </summary>
        private Tuple<string, string> GetEmailTemplate(string templateKeyName)
        {
            if (messageWindowService.ShowQuestionYesNo(new LocTextExtension(DICTIONARY, "TemplateErsetzen_Title").ResolveValue(), new LocTextExtension(DICTIONARY, "TemplateErsetzen").ResolveValue()))
            {
                var subject = new LocTextExtension("MobileClientXT.Applications:Loc.DocumentOutputServiceRes", "SendMail_Subject_" + templateKeyName);
                // FormatSegment1 is set to a newline on the body only, so the localized body text
                // gets a line break as its first format argument.
                var body = new LocTextExtension("MobileClientXT.Applications:Loc.DocumentOutputServiceRes", "SendMail_Body_" + templateKeyName) { FormatSegment1 = "\n" };

                return new Tuple<string, string>(subject.ResolveValue(), body.ResolveValue());
            }
            // Null pair signals that the user kept the existing text.
            return new Tuple<string, string>(null, null);
        }

        /// <summary>
        /// Mouse-down handler: sets activeBox to the subject box if it has focus, otherwise to the
        /// body, so the body is chosen even when neither has focus.
        /// </summary>
        private void PreviewBtnBetriebsBesuchClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectBetriebsBesuch.IsFocused ? tbSubjectBetriebsBesuch : tbBodyBetriebsBesuch;
        }

        private void PreviewBtnKontrolleClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectKontrolle.IsFocused ? tbSubjectKontrolle : tbBodyKontrolle;
        }

        private void PreviewBtnWeitereTaetigkeitClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectWT.IsFocused ? tbSubjectWT : tbBodyWT;
        }

        private void PreviewBtnProbenahmeClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectProbenahme.IsFocused ? tbSubjectProbenahme : tbBodyProbenahme;
        }

        private void PreviewBtnHygProbenahmeClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectHygProbenahme.IsFocused ? tbSubjectHygProbenahme : tbBodyHygProbenahme;
        }

        private void PreviewBtnNrkpProbenahmeClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectNrkpProbenahme.IsFocused ? tbSubjectNrkpProbenahme : tbBodyNrkpProbenahme;
        }

        private void PreviewBtnHerstellerClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectHersteller.IsFocused ? tbSubjectHersteller : tbBodyHersteller;
        }

        private void PreviewBtnRisikobeurteilungClick(object sender, MouseButtonEventArgs e)
        {
            activeBox = tbSubjectRisikobeurteilung.IsFocused ? tbSubjectRisikobeurteilung : tbBodyRisikobeurteilung;
        }

        /// <summary>
        /// Inserts at the caret of the box recorded by the last PreviewBtn handler.
        /// </summary>
        private void AddSenderClick(object sender, RoutedEventArgs e)
        {
            if (activeBox == null)
            {
                return;
            }

            var caretPos = activeBox.CaretIndex;
            activeBox.Text = activeBox.Text.Insert(caretPos, "[Sender]");
            Keyboard.Focus(activeBox);
            // "[Sender]" is 8 characters, so the caret lands just after it: caret 5 in "Hello
            // World" gives "Hello[Sender] World" with the caret at 13.
            activeBox.CaretIndex = Math.Min(activeBox.Text.Length, caretPos + 8);
        }

        private void AddAttachmentClick(object sender, RoutedEventArgs e)
        {
            if (activeBox == null)
            {
                return;
            }

            var caretPos = activeBox.CaretIndex;
            activeBox.Text = activeBox.Text.Insert(caretPos, "[Attachments]");
            Keyboard.Focus(activeBox);
            // "[Attachments]" is 13 characters; the caret moves past the inserted text the same
            // way as for the sender placeholder.
            activeBox.CaretIndex = Math.Min(activeBox.Text.Length, caretPos + 13);
        }
        #endregion

        /// <summary>
        /// Scrolls the Border that encloses a just-checked preset checkbox into view; unchecking
        /// does nothing.
        /// </summary>
        private void PresetChecked(object sender, RoutedEventArgs e)
        {
            var presetCB = sender as CheckBox;
            if (presetCB != null)
            {
                // The Border lookup is skipped when the box is unchecked or its IsChecked is null.
                var parent = presetCB.IsChecked == true ? presetCB.FindParent<Border>() : null;
                if (parent != null)
                {
                    parent.BringIntoView();
                }
            }
        }

        /// <summary>
        /// Clearing the path in the view model is the whole removal; nothing else is touched here.
        /// </summary>
        private void DeletePictureApp(object sender, RoutedEventArgs e)
        {
            ViewModel.PictureAppPath = null;
        }

        private void DeleteOSKApp(object sender, RoutedEventArgs e)
        {
            ViewModel.OnScreenKeyboardPath = null;
        }

        /// <summary>
        /// Opening the mask description leaves templateBox unchanged.
        /// </summary>
        private void HandleMaskDescriptionOpen(object sender, RoutedEventArgs e)
        {
            maskDescriptionPopup.IsOpen = true;
        }

        /// <summary>
        /// While the template popup is already open this returns early, so templateBox keeps the
        /// value set when it was opened.
        /// </summary>
        private void HandleImageNameTemplateOpen(object sender, RoutedEventArgs e)
        {
            if (templateDescriptionPopup.IsOpen)
            {
                return;
            }
            templateDescriptionPopup.IsOpen = true;
            templateBox = 1;
        }

        private void HandleFileNameTemplateOpen(object sender, RoutedEventArgs e)
        {
            if (templateDescriptionPopup.IsOpen)
            {
                return;
            }
            templateDescriptionPopup.IsOpen = true;
            templateBox = 2;
        }

        /// <summary>
        /// Does nothing when no personal number is set; otherwise inserts it after
        /// CommonUtils.ConvertMaskCharacters.
        /// </summary>
        private void AddPNrClick(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(ViewModel.PersonalNummer))
            {
                return;
            }

            var replacement = CommonUtils.ConvertMaskCharacters(ViewModel.PersonalNummer);
            // Reset to 0 so the text goes into the Aktenzeichen mask box whatever popup was used
            // before.
            templateBox = 0;
            SetTemplateContent(replacement);
        }

        private void AddLKClick(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(ViewModel.BehoerdeKreisKennung))
            {
                return;
            }

            var replacement = CommonUtils.ConvertMaskCharacters(ViewModel.BehoerdeKreisKennung);
            templateBox = 0;
            SetTemplateContent(replacement);
        }

        /// <summary>
        /// Builds the BetriebNr placeholder from the default engine's opener and closer and also
        /// targets the mask box.
        /// </summary>
        private void AddBNClick(object sender, RoutedEventArgs e)
        {
            const string name = "BetriebNr";
            var templateEngine = new SimpleTemplateEngine("tmp");
            var placeholderName = templateEngine.Opener + name + templateEngine.Closer;
            templateBox = 0;
            SetTemplateContent(placeholderName);
        }

        /// <summary>
        /// Builds a FileName-type date placeholder, Opener + "Datum:yyyy-MM-dd" + Closer.
        /// templateBox is not reset here or in the two handlers below, so the text goes to the box
        /// chosen when the template popup was last opened, or the mask box if none was.
        /// </summary>
        private void AddDateClick(object sender, RoutedEventArgs e)
        {
            const string format = "yyyy-MM-dd";
            var templateEngine = new SimpleTemplateEngine("tmp", PlaceholderType.FileName);
            var placeholderValue = templateEngine.Opener + "Datum:" + format + templateEngine.Closer;
            SetTemplateContent(placeholderValue);
        }

        private void AddDateTimeClick(object sender, RoutedEventArgs e)
        {
            const string format = "yyyy-MM-dd_HH:mm:ss";
            var templateEngine = new SimpleTemplateEngine("tmp", PlaceholderType.FileName);
            var placeholderValue = templateEngine.Opener + "Datum:" + format + templateEngine.Closer;
            SetTemplateContent(placeholderValue);
        }

        private void AddFileNameClick(object sender, RoutedEventArgs e)
        {
            var templateEngine = new SimpleTemplateEngine("tmp", PlaceholderType.FileName);
            var placeholderValue = templateEngine.Opener + "Dateiname" + templateEngine.Closer;
            SetTemplateContent(placeholderValue);
        }

        /// <summary>
        /// Inserts at the caret of the chosen box, then refocuses it and puts the caret right after
        /// the inserted text.
        /// </summary>
        private void SetTemplateContent(string insertText)
        {
            var textBoxToUse = tbAktenzeichenMask;
            if (templateBox > 0)
            {
                textBoxToUse = templateBox == 1 ? tbImageNameTemplate : tbFileNameTemplate;
            }
            Console.WriteLine("templatebox " + templateBox);
            var selectionStart = textBoxToUse.CaretIndex;
            textBoxToUse.Text = textBoxToUse.Text.Insert(selectionStart, insertText);
            Keyboard.Focus(textBoxToUse);
            // Math.Min keeps the caret inside the new text length.
            textBoxToUse.CaretIndex = Math.Min(textBoxToUse.Text.Length, selectionStart + insertText.Length);
        }

        /// <summary>
        /// Marks the link handled so nothing navigates, then runs the view model's optimize command
        /// with no parameter if one is set.
        /// </summary>
        private void NavigateOptimizeDatabaseSize(object sender, RequestNavigateEventArgs e)
        {
            e.Handled = true;
            if (ViewModel.OptimizeDatabaseCommand != null)
            {
                ViewModel.OptimizeDatabaseCommand.Execute(null);
            }
        }

        /// <summary>
        /// Fills only the personal fields that are still empty from the selected catalog entry, so
        /// values typed earlier are kept.
        /// </summary>
        private void PersonalChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel.SelectedbehoerdenPersonalKatalogEntry != null)
            {
                if (ViewModel.SelectedbehoerdenPersonalKatalogEntry == null)
                {
                    return;
                }
                // The last name is taken from the entry's ShortName.
                if (string.IsNullOrEmpty(ViewModel.PersonalNachname))
                {
                    ViewModel.PersonalNachname = ViewModel.SelectedbehoerdenPersonalKatalogEntry.ShortName;
                }
                if (string.IsNullOrEmpty(ViewModel.PersonalVorname))
                {
                    // The first name is everything before the last space of Name: "First Middle
                    // Last" gives "First Middle"; a name without a space is used whole.
                    var lastSpace = ViewModel.SelectedbehoerdenPersonalKatalogEntry.Name.LastIndexOf(" ", StringComparison.Ordinal);
                    ViewModel.PersonalVorname = lastSpace >= 0 ? ViewModel.SelectedbehoerdenPersonalKatalogEntry.Name.Substring(0, lastSpace) : ViewModel.SelectedbehoerdenPersonalKatalogEntry.Name;
                }
                if (string.IsNullOrEmpty(ViewModel.PersonalNummer))
                {
                    // Upper-cased first character of Name followed by that of ShortName;
                    // Substring(0,1) needs both strings to be non-empty.
                    ViewModel.PersonalNummer = ViewModel.SelectedbehoerdenPersonalKatalogEntry.Name.Substring(0,1).ToUpper() + ViewModel.SelectedbehoerdenPersonalKatalogEntry.ShortName.Substring(0,1).ToUpper();
                }
            }
        }
    }
}
