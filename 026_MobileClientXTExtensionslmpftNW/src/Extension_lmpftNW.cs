/*
 * Implements a food sampling form extension. A partial view model handles catalog selections,
 * sorting and filters. An entry class builds the view and view model, binds them to a LmProbenahme
 * object, and turns the filled form into attached XPS documents. CreateExtensionFormProvider
 * stores the domain object, XPS service and view model. GetResult, printing, document creation and
 * the event accessors all use that stored state, so it must run first. Event subscriptions made
 * before it are not kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence.Repositories;
using NLog;

namespace MobileClientXT.Extensions.lmpftNW
{
  /// <summary>
  /// ViewModel for the Lm Probenahme document form
  /// </summary>
  public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
  {
    private static Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// When a manufacturer entry is chosen, copies its name and address into the form unless
    /// keepHerstellerDataManuell is set. Any non-null selection then clears the flag, so manual
    /// data survives one selection only. A null entry changes nothing, not even the flag.
    /// </summary>
    private void HerstellerChanged(HerstellerCatalogEntry entry)
    {
      if (null != entry)
      {
        if (!keepHerstellerDataManuell)
        {
          HerstellerBezeichnung = entry.Name;
          HerstellerZusatzbezeichnung = entry.Zusatzbezeichnung;
          HerstellerStrasse = entry.Strasse;
          HerstellerHausnummer = entry.Hausnummer;
          // Looks for the postal entry whose code equals the entry's Plz, whose name starts with
          // its Ort ignoring case, and which has a Gkz8. For example, Plz 12345 with Ort "Ab"
          // matches a row coded 12345 named "Abc". Without a match, PLZ and Ort are written as
          // plain text and null is returned.
          PlzCatMapper1.SafeSetValue(cat => 
          {
            var pCat = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Gkz8 != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
            if (pCat==null)
            {
              HerstellerPLZ = entry.Plz;
              HerstellerOrt = entry.Ort;              
            }
            return pCat;
          });
        }
        keepHerstellerDataManuell = false;
      }
    }

    /// <summary>
    /// Returns a new list ordered by Name; the input list is not reordered.
    /// </summary>
    private static List<HerstellerCatalogEntry> SortHerstellerCatalog(List<HerstellerCatalogEntry> l)
    {
      return l.OrderBy(h => h.Name).ToList();
    }

    private void LieferantChanged(LieferantCatalogEntry entry)
    {
      if (null != entry)
      {
        if (!keepLieferantDataManuell)
        {
          LieferantBezeichnung = entry.Name;
          LieferantZusatzbezeichnung = entry.Zusatzbezeichnung;
          LieferantStrasse = entry.Strasse;
          LieferantHausnummer = entry.Hausnummer;
          // Same matching as for the manufacturer, but a missing Gkz8 does not exclude a postal
          // entry here.
          PlzCatMapper2.SafeSetValue(cat => 
          {
            var pCat = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name != null && entry.Ort != null && p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
            if (pCat == null)
            {
              LieferantPLZ = entry.Plz;
              LieferantOrt = entry.Ort;
            }
            return pCat;
          });
        }
        keepLieferantDataManuell = false;
      }
    }

    private static List<LieferantCatalogEntry> SortLieferantCatalog(List<LieferantCatalogEntry> l)
    {
      return l.OrderBy(h => h.Name).ToList();
    }

    /// <summary>
    /// A chosen postal entry overwrites PLZ and Ort and sets BezugsquelleGKZ from its Gkz8.
    /// Clearing the selection clears only BezugsquelleGKZ and leaves PLZ and Ort as typed.
    /// </summary>
    private void HerstellerPLZChanged(PostleitzahlenCatalogEntry entry)
    {
      if (null != entry)
      {
        HerstellerPLZ = entry.Code;
        HerstellerOrt = entry.Name;
        BezugsquelleGKZ = entry.Gkz8;
      }
      else
      {
        BezugsquelleGKZ = null;
      }
    }

    /// <summary>
    /// Gives the empty string for every entry, null included.
    /// </summary>
    private static string FormatHerstellerPLZ(PostleitzahlenCatalogEntry entry)
    {
      return "";
    }

    /// <summary>
    /// Unlike the manufacturer handler, no GKZ is set, and a null entry leaves every field
    /// unchanged.
    /// </summary>
    private void LieferantPLZChanged(PostleitzahlenCatalogEntry entry)
    {
      if (null != entry)
      {
        LieferantPLZ = entry.Code;
        LieferantOrt = entry.Name;
      }
    }

    private static string FormatLieferantPLZ(PostleitzahlenCatalogEntry entry)
    {
      return "";
    }

    /// <summary>
    /// An error text results only when no lab is chosen while IsUamtCvua is true; the empty string
    /// means valid.
    /// </summary>
    private string ValidateUntersuchungsAmt(UntersuchungsAemterCatalogEntry labor)
    {
      return labor != null ? string.Empty : IsUamtCvua ? "Eine Untersuchungsamt muss ausgewählt werden." : string.Empty;
    }

    /// <summary>
    /// Changes the value of the agreement to a storage temperature whether a storage temperature-related cooling
    /// is selected.
    /// </summary>
    private void LmLagernKuehlungNWChanged(KuehlungenCatalogEntry entry)
    {
      if (null != entry)
      {
        // Only cooling codes "02" and "03" switch IsLagerTemperatur on. Other codes or a null
        // entry never set it back to false.
        if (entry.Code == "02" || entry.Code == "03")
        {
          IsLagerTemperatur = true;
        }
      }
    }

    private bool FilterGemeinde(GemeindenCatalogEntry cat)
    {
      // Keeps municipality entries whose code begins with the sampled business's Gkz8; entries
      // with a null code are dropped.
      return cat.Code != null && cat.Code.StartsWith(EntnahmeBetrieb.Gkz8);
    }

    private static bool FilterBetriebsart10(Betriebsart ba)
    {
      // Each FilterBetriebsart method keeps business types whose code starts with its two-digit
      // group. Code "1034" passes this one, and null codes pass none.
      return ba.Code != null && ba.Code.StartsWith("10");
    }

    private static bool FilterBetriebsart20(Betriebsart ba)
    {
      return ba.Code != null && ba.Code.StartsWith("20");
    }
    
    private static bool FilterBetriebsart30(Betriebsart ba)
    {
      return ba.Code != null && ba.Code.StartsWith("30");
    }
    
    private static bool FilterBetriebsart40(Betriebsart ba)
    {
      return ba.Code != null && ba.Code.StartsWith("40");
    }
    
    private static bool FilterBetriebsart50(Betriebsart ba)
    {
      return ba.Code != null && ba.Code.StartsWith("50");
    }
    
    private static bool FilterBetriebsart60(Betriebsart ba)
    {
      return ba.Code != null && ba.Code.StartsWith("60");
    }
  }

  /// <summary>
  /// Main entry point for the extension. 
  /// </summary>
  public class ExtensionImplNW : IExtensionFormProvider<LmProbenahme>, IExtensionInfoProvider
  {
    /// <summary>
    /// Reported by ProvideInfo and stamped as SourceExtension on every attached document created
    /// here.
    /// </summary>
    private const string EXTENSION_IDENTIFIER = "lmpftNW";
    private LmProbenahme lmProbenahme;
    private IXpsHelperService xpsHelperService;
    private DocumentLmProbenahmeNWViewModel viewModel;

    private string resultInfo;

    public ExtensionInfo ProvideInfo()
    {
      var info = new ExtensionInfo();
      info.Identifier = ExtensionImplNW.EXTENSION_IDENTIFIER;
      info.Title = "Formular Probenahme Lebensmittel - Nordrhein Westfalen";
      info.Description = "Diese Erweiterung enthält das Formular für Probenahme Lebensmittel (Nordrhein Westfalen)";
      // The version is read from the executing assembly at call time.
      info.Version = Assembly.GetExecutingAssembly().GetName().Version;

      return info;
    }

    public object CreateExtensionFormProvider(CompositionContainer container, ICatalogEntryRepository catalogEntryRepository, IXpsHelperService xpsHelperService, IControlStylingService controlStylingService, LmProbenahme lmProbenahme, ExtensionFormMode formMode)
    {
      // These fields are kept for later calls, which rely on this method having run.
      this.xpsHelperService = xpsHelperService;
      this.lmProbenahme = lmProbenahme;
      var view = new DocumentLmProbenahmeNWView(controlStylingService, container.GetExportedValue<ISignatureDeviceManager>());
      viewModel = new DocumentLmProbenahmeNWViewModel(view, catalogEntryRepository, container.GetExportedValue<INumberValidationService>(),container.GetExportedValue<INumberProvider>());
      // Binding happens before the mode step, so InitialValues or PrepareCopyValues act on top of
      // the bound data. Other modes keep the bound values unchanged.
      viewModel.BindToViewModel(lmProbenahme);

      switch (formMode)
      {
        // Initialize values for new instances from the initial values
        case ExtensionFormMode.efrmNew:
          viewModel.InitialValues();
          break;

        case ExtensionFormMode.efrmCopy:
          viewModel.PrepareCopyValues();
          break;

        default:
          break;
      }
      
      return viewModel.View;
    }

    public void InvokeActionsBeforeViewUnloads()
    {
      viewModel.SetPrintStyle();
    }

    public void SetValues(LmProbenahme domainObject)
    {
    }

    public LmProbenahme GetResult(LmProbenahme domainObject = null)
    {
      // The parameter is not used. Form values are written into the object given to
      // CreateExtensionFormProvider, and its Nummer is remembered in resultInfo.
      viewModel.BindToModel(lmProbenahme);
      resultInfo = lmProbenahme.Nummer;
      return lmProbenahme;
    }

    public Visual CreatePrintableVisual()
    {
      // Gives null until the view model exists.
      if (viewModel != null)
      {
        return viewModel.GetPrintableVisual();
      }

      return null;
    }

    /// <summary>
    ///  Creates a new AttachedDocument instance with meta information applied to it.
    /// </summary>
    /// <returns>AttachedDocument with meta information</returns>
    private AttachedDocument CreateAttachedDocumentWithMetaInfo()
    {
      // With ProbeNummer "P1" and BetriebNr "7" the name becomes "Probe_P1_7".
      return new AttachedDocument()
      {
        Name = string.Format("Probe_{0}_{1}", viewModel.ProbeNummer, (lmProbenahme.Betrieb).BetriebNr),
        Remark = "Lebensmittel - Probenahmebeleg Nordrhein-Westfalen",
        Class = AttachedDocumentClass.adcProbenahmeForm,
        SourceExtension = ExtensionImplNW.EXTENSION_IDENTIFIER
      };
    }

    public List<AttachedDocument> CreateAttachedDocuments()
    {
      var result = new List<AttachedDocument>();

      var visual = CreatePrintableVisual();

      // The form visual is rendered into one XPS binary with a Code39 barcode of the sample number
      // on page 1, at the given position and size.
      var xpsBinary = xpsHelperService.CreateXpsBinaryFromVisuals((new Visual[] { visual }).ToList(), new VectorBarcodePlacements()
      {
        Placements = new VectorBarcodePlacement[]
        {
          new VectorBarcodePlacement()
          {
            BarcodeData = viewModel.ProbeNummer,
            Top = 35,
            Left = 120,
            Height = 22,
            Width = 160,
            PageNumber = 1,
            VectorBarcodeType = VectorBarcodeType.vbtCode39
          }
        }
      });

      // If no XPS binary is produced, an empty list is returned.
      if (xpsBinary != null)
      {
        var lmProbenahmeAttachedDocument = CreateAttachedDocumentWithMetaInfo();
        lmProbenahmeAttachedDocument.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);
        result.Add(lmProbenahmeAttachedDocument);

        // A second document with the same XPS bytes, but its own name and class, is added only
        // when the manufacturer was informed.
        if (lmProbenahme.IsHerstellerInformiert)
        {
          var lmProbenahmeAttachedDocumentHIA = new AttachedDocument();
          lmProbenahmeAttachedDocumentHIA.Name = string.Format("Herstellerinfo_{0}", viewModel.ProbeNummer);
          lmProbenahmeAttachedDocumentHIA.Remark = lmProbenahmeAttachedDocumentHIA.Name;
          lmProbenahmeAttachedDocumentHIA.Class = AttachedDocumentClass.adcHerstellerAnschreiben;
          lmProbenahmeAttachedDocumentHIA.SourceExtension = ExtensionImplNW.EXTENSION_IDENTIFIER;
          lmProbenahmeAttachedDocumentHIA.AddDocumentInstance(xpsBinary, AttachedDocumentFormat.adfXPS);

          result.Add(lmProbenahmeAttachedDocumentHIA);
        }
      }

      return result;
    }

    public void SetAccount(Account value)
    {
      // Calls made before the view model exists are ignored.
      if (viewModel != null)
      {
        viewModel.CurrentAccount = value;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged
    {
      // Handlers are attached straight to the view model, so its property changes reach
      // subscribers without relaying.
      add
      {
        if (viewModel != null)
        {
          viewModel.PropertyChanged += value;
        }
      }
      remove
      {
        if (viewModel != null)
        {
          viewModel.PropertyChanged -= value;
        }
      }
    }

    public event ViewModelValidityChangedEventHandler ViewModelValidityChanged
    {
      // Same forwarding as PropertyChanged, for validity changes of the view model.
      add
      {
        if (viewModel != null)
        {
          viewModel.ViewModelValidityChanged += value;
        }
      }
      remove
      {
        if (viewModel != null)
        {
          viewModel.ViewModelValidityChanged -= value;
        }
      }
    }

    public void HandleBetriebModified(Domain.Betrieb modifiedBetrieb)
    {
      // Passes the changed business on so the view model can update its own data.
      viewModel.HandleBetriebModified(modifiedBetrieb);
    }
  }
}
