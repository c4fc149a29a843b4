/*
 * Hosts the WPF form for one sample record and connects it to its view model through DataContext.
 * Input and print styling are applied by the injected styling service to the canvas returned by
 * LayoutRoot. Binding validation errors are collected into a set, which decides the view model's
 * IsValid flag. Signature work is handed to SignatureHelper, and a button copies producer data
 * from the sample's source entries into the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.UI.Shared.Services;
using MobileClientXT.UI.Shared.UIElements;
using ViewModelBase = MobileClientXT.ExtensionInterface.Shared.ViewModelBase<MobileClientXT.Domain.LmProbenahme, MobileClientXT.ExtensionInterface.Shared.IDocumentFormBaseView>;

namespace MobileClientXT.Extensions.lmpftNWObstGemuese
{
  /// <summary>
  /// Interaktionslogik für AttachmentFormNWObstGemueseView.xaml
  /// </summary>
  public partial class DocumentLmProbenahmeNWObstGemueseView : UserControl, ILmProbenahmeView, IDocumentFormBaseView, IView, IPrintableView
  {
    private readonly IControlStylingService controlStylingService;

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentLmProbenahmeNWObstGemueseView"/> class.
    /// </summary>
    public DocumentLmProbenahmeNWObstGemueseView( IControlStylingService controlStylingService)
    {
      InitializeComponent();
      this.controlStylingService = controlStylingService;

      // Catches validation errors raised by bindings inside this control, so that the errors set
      // reflects the whole form.
      Validation.AddErrorHandler(this, ErrorChangedHandler);
    }

    /// <summary>
    ///   Ruft das View-Model ab
    /// </summary>
    private DocumentLmProbenahmeBase ViewModel
    {
      // Reads the same DataContext as ViewModel2; a DataContext that is not of this type makes the
      // property null.
      get { return DataContext as DocumentLmProbenahmeBase; }
    }

    private AttachmentFormNWObstGemueseViewModel ViewModel2
    {
      get { return DataContext as AttachmentFormNWObstGemueseViewModel; }
    }

    public FrameworkElement LayoutRoot
    {
      get { return formCanvas; }
    }

    public void FocusFirstControl()
    {

      Keyboard.Focus(txtErzBezeichnung);
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      SetInputStyle();
      FocusFirstControl();
    }

    public void SetPrintStyle()
    {
      controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetPrintStyle);
    }

    public void SetInputStyle()
    {
      controlStylingService.SetStyles(LayoutRoot, controlStylingService.SetInputStyle);
    }

    object IView.DataContext
    {
      get { return DataContext; }
      set { DataContext = value; }
    }


    /// <summary>
    /// A set, so an error already recorded is not counted twice; Removed events take it out again.
    /// </summary>
    private readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();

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
      // The form counts as valid only when no recorded error is left.
      ViewModel.IsValid = !errors.Any();
    }

    public Visual GetPrintableVisual()
    {
      // Invoking an empty delegate synchronously at Render priority lets queued work of that
      // priority or higher run first, so the returned visual has its pending rendering done.
      LayoutRoot.Dispatcher.Invoke(EmptyDelegate, DispatcherPriority.Render);
      return LayoutRoot;
    }

    private static Action EmptyDelegate = delegate () { };

    public void SetSignatures()
    {
      SignatureHelper.SetSignatures(LayoutRoot, ViewModel.Unterschriften);
    }

    public void RemoveSignatures()
    {
      FocusFirstControl();
      SignatureHelper.RemoveSignatures(LayoutRoot, ViewModel.Unterschriften, ViewModel.SetWriteProtection);
    }

    public void CreateSignature(object sender, EventArgs e)
    {
      SignatureHelper.CreateSignature(sender as ManualSignature, ViewModel.Unterschriften);
    }

    private void HerstellerAusProbeButton1_OnClick(object sender, RoutedEventArgs e)
    {
      //1.	Es wird überprüft, ob in der Probe ein Bezugsquellen-Eintrag mit der Bezugsquellenart 
      //     (BezQuArt) = „Hersteller“ (6) oder „selbst“ (7) vorhanden ist.


      BezugsQuelle hersteller = ViewModel2.CurrentLmProbenahme.BezugsQuellen.FirstOrDefault(bq => bq.BezugsQuellenArt.Code.Equals("Hersteller") || bq.BezugsQuellenArt.Code.Equals("selbst"));
      if (hersteller != null)
      {
        //2.	Bei „Hersteller“ oder „selbst“:
        //a. ErzBezeichnung = DF8_Bezeichnung
        ViewModel2.ErzBezeichnung = hersteller.Quelle.Bezeichnung;
        //b.      ErzZusatz = DF8_Zusatzbezeichnung
        ViewModel2.ErzZusatzbezeichnung = hersteller.Quelle.ZusatzBezeichnung;
        //c.      ErzPLZOrt = DF8_Ort
        ViewModel2.ErzPlzOrt = hersteller.Quelle.PlzOrt;
        //d.      ErzStraßeHausnummer = DF8_StraßeHausnummer



        ViewModel2.ErzStrasseHausnummer = hersteller.Quelle.StrasseHausnummer;
        //e.      unter Nutzung der DF8_PLZ wird die passende GKZ zur Postleitzahl durch 
        //          die App ermittelt und in die Combobox eingetragen.







        if (!string.IsNullOrEmpty(hersteller.Quelle.Postleitzahl))
        {
          PostleitzahlenCatalogEntry plz = ViewModel2.PlzCatMapperAll.Catalog.FirstOrDefault(p => p.Code.Equals(hersteller.Quelle.Postleitzahl));
          if (plz != null)
          {
            ViewModel2.PlzCatMapper.SafeSetValue(cat => cat.FirstOrDefault(p => p.Gkz8.Equals(plz.Gkz8)));
          
          }


        }

      }
    }
  }
}
