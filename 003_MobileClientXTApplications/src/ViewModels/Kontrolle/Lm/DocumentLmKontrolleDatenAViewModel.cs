/*
 * Edits the food-control variant (LmKontrolle) of the DatenA document on top of
 * DocumentKontrolleBaseDatenAViewModel. It adds two groups of change-notifying text fields, one
 * for the responsible person and one for the trader, plus an unchanged flag for each group.
 * SetVerantwortlicherInfo fills the responsible-person fields from SelectedVerantwortlicher after
 * the base version has run. BindToViewModel and BindToModel call the base first and then copy all
 * fourteen added values between the view model and the LmKontrolle, one to one.
 */
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Services;
using System.Linq;

namespace MobileClientXT.Applications.ViewModels.Kontrolle.Lm
{
  /// <summary>
  /// This is the ViewModel for the document 'LMKontrolleDatenA'.
  /// </summary>
  public class DocumentLmKontrolleDatenAViewModel
      : DocumentKontrolleBaseDatenAViewModel
  {
    #region Fields

    private string verantwortlicherFunktion;
    private string verantwortlicherGeburtsdatum;
    private string verantwortlicherGeburtsort;
    private string verantwortlicherWohnanschrift;
    private string verantwortlicherTelefon;
    private bool isVerantwortlicherAngabenUnveraendert;

    private string gewerbeBezeichnung;
    private string gewerbetreibenderVorname;
    private string gewerbetreibenderNachname;
    private string gewerbetreibenderGeburtsdatum;
    private string gewerbetreibenderGeburtsort;
    private string gewerbetreibenderWohnanschrift;
    private string gewerbetreibenderTelefon;
    private bool isGewerbetreibenderAngabenUnveraendert;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentLmKontrolleDatenAViewModel"/> class.
    /// </summary>
    /// <param name="view">The view.</param>
    /// <param name="configurationService">The configuration service.</param>
    public DocumentLmKontrolleDatenAViewModel(IDocumentKontrolleBaseDatenAView view, IConfigurationService configurationService)
        : base(view, configurationService)
    {
    }

    #endregion

    #region Private methods

    /// <summary>
    /// The base runs first, so any selection state it sets up is in place before these derived
    /// fields are filled.
    /// </summary>
    protected override void SetVerantwortlicherInfo()
    {
      base.SetVerantwortlicherInfo();

      // With no selection, every derived field becomes null, not an empty string, and
      // IsVerantwortlicherAngabenUnveraendert is left as it was.
      if (SelectedVerantwortlicher == null)
      {
        this.VerantwortlicherFunktion = null;
        this.VerantwortlicherGeburtsdatum = null;
        this.VerantwortlicherGeburtsort = null;
        this.VerantwortlicherWohnanschrift = null;
        this.VerantwortlicherTelefon = null;
        return;
      }

      // Every name gets a leading comma, and Trim removes only commas and spaces at the ends. For
      // example, names "Koch" and "Leiter" give ",Koch,Leiter", which becomes "Koch,Leiter". An
      // empty list gives "".
      this.VerantwortlicherFunktion = SelectedVerantwortlicher.PersonalFunktionen
          .Aggregate("", (current, pf) => current + "," + pf.Name).Trim(',', ' ');

      // A missing birth date becomes "", unlike the null used when there is no selection. For
      // example, 2 March 1980 gives "02.03.1980".
      this.VerantwortlicherGeburtsdatum = SelectedVerantwortlicher.Geburtsdatum == null ? "" :
          SelectedVerantwortlicher.Geburtsdatum.Value.ToString("dd.MM.yyyy");

      this.VerantwortlicherGeburtsort = SelectedVerantwortlicher.Geburtsort;

      // For example, "Hauptstr.", "5", "12345", "Stadt" give "Hauptstr. 5, 12345 Stadt". If
      // postcode and town are empty, the result is "Hauptstr. 5, ", and the trim cuts it to
      // "Hauptstr. 5". Empty parts in the middle still leave their separators.
      this.VerantwortlicherWohnanschrift =
          string.Format("{0} {1}, {2} {3}", SelectedVerantwortlicher.Strasse,
          SelectedVerantwortlicher.Hausnummer, SelectedVerantwortlicher.Plz,
          SelectedVerantwortlicher.Ort).Trim(',', ' ');

      this.VerantwortlicherTelefon = SelectedVerantwortlicher.Telefon;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Like every property below, the setter raises PropertyChanged only when the new value
    /// differs, so assigning the same string again notifies nothing.
    /// </summary>
    public string VerantwortlicherFunktion
    {
      get { return verantwortlicherFunktion; }
      set
      {
        if (verantwortlicherFunktion != value)
        {
          verantwortlicherFunktion = value;
          this.RaisePropertyChanged("VerantwortlicherFunktion");
        }
      }
    }

    public string VerantwortlicherGeburtsdatum
    {
      get { return verantwortlicherGeburtsdatum; }
      set
      {
        if (verantwortlicherGeburtsdatum != value)
        {
          verantwortlicherGeburtsdatum = value;
          this.RaisePropertyChanged("VerantwortlicherGeburtsdatum");
        }
      }
    }

    public string VerantwortlicherGeburtsort
    {
      get { return verantwortlicherGeburtsort; }
      set
      {
        if (verantwortlicherGeburtsort != value)
        {
          verantwortlicherGeburtsort = value;
          this.RaisePropertyChanged("VerantwortlicherGeburtsort");
        }
      }
    }

    public string VerantwortlicherWohnanschrift
    {
      get { return verantwortlicherWohnanschrift; }
      set
      {
        if (verantwortlicherWohnanschrift != value)
        {
          verantwortlicherWohnanschrift = value;
          this.RaisePropertyChanged("VerantwortlicherWohnanschrift");
        }
      }
    }

    public string VerantwortlicherTelefon
    {
      get { return verantwortlicherTelefon; }
      set
      {
        if (verantwortlicherTelefon != value)
        {
          verantwortlicherTelefon = value;
          this.RaisePropertyChanged("VerantwortlicherTelefon");
        }
      }
    }

    /// <summary>
    /// SetVerantwortlicherInfo does not touch this flag. In this class it changes only through
    /// BindToViewModel or a caller of the setter.
    /// </summary>
    public bool IsVerantwortlicherAngabenUnveraendert
    {
      get { return isVerantwortlicherAngabenUnveraendert; }
      set
      {
        if (isVerantwortlicherAngabenUnveraendert != value)
        {
          isVerantwortlicherAngabenUnveraendert = value;
          this.RaisePropertyChanged("IsVerantwortlicherAngabenUnveraendert");
        }
      }
    }

    /// <summary>
    /// The trader group is never derived from a selection. It holds only what BindToViewModel loads
    /// or what callers of the setters write.
    /// </summary>
    public string GewerbeBezeichnung
    {
      get { return gewerbeBezeichnung; }
      set
      {
        if (gewerbeBezeichnung != value)
        {
          gewerbeBezeichnung = value;
          this.RaisePropertyChanged("GewerbeBezeichnung");
        }
      }
    }

    public string GewerbetreibenderVorname
    {
      get { return gewerbetreibenderVorname; }
      set
      {
        if (gewerbetreibenderVorname != value)
        {
          gewerbetreibenderVorname = value;
          this.RaisePropertyChanged("GewerbetreibenderVorname");
        }
      }
    }

    public string GewerbetreibenderNachname
    {
      get { return gewerbetreibenderNachname; }
      set
      {
        if (gewerbetreibenderNachname != value)
        {
          gewerbetreibenderNachname = value;
          this.RaisePropertyChanged("GewerbetreibenderNachname");
        }
      }
    }

    public string GewerbetreibenderGeburtsdatum
    {
      get { return gewerbetreibenderGeburtsdatum; }
      set
      {
        if (gewerbetreibenderGeburtsdatum != value)
        {
          gewerbetreibenderGeburtsdatum = value;
          this.RaisePropertyChanged("GewerbetreibenderGeburtsdatum");
        }
      }
    }

    public string GewerbetreibenderGeburtsort
    {
      get { return gewerbetreibenderGeburtsort; }
      set
      {
        if (gewerbetreibenderGeburtsort != value)
        {
          gewerbetreibenderGeburtsort = value;
          this.RaisePropertyChanged("GewerbetreibenderGeburtsort");
        }
      }
    }

    public string GewerbetreibenderWohnanschrift
    {
      get { return gewerbetreibenderWohnanschrift; }
      set
      {
        if (gewerbetreibenderWohnanschrift != value)
        {
          gewerbetreibenderWohnanschrift = value;
          this.RaisePropertyChanged("GewerbetreibenderWohnanschrift");
        }
      }
    }

    public string GewerbetreibenderTelefon
    {
      get { return gewerbetreibenderTelefon; }
      set
      {
        if (gewerbetreibenderTelefon != value)
        {
          gewerbetreibenderTelefon = value;
          this.RaisePropertyChanged("GewerbetreibenderTelefon");
        }
      }
    }

    public bool IsGewerbetreibenderAngabenUnveraendert
    {
      get { return isGewerbetreibenderAngabenUnveraendert; }
      set
      {
        if (isGewerbetreibenderAngabenUnveraendert != value)
        {
          isGewerbetreibenderAngabenUnveraendert = value;
          this.RaisePropertyChanged("IsGewerbetreibenderAngabenUnveraendert");
        }
      }
    }

    #endregion

    #region IModelBinder Members

    /// <summary>
    /// The base binding runs before the cast, so the shared fields are set first. The instance must
    /// be an LmKontrolle, or the cast throws InvalidCastException.
    /// </summary>
    public override void BindToViewModel(KontrolleBase instance)
    {
      base.BindToViewModel(instance);

      var kontrolle = (LmKontrolle)instance;

      // These assignments come after the base call. So if the base step leads to
      // SetVerantwortlicherInfo running, the values stored in the model replace the derived ones.
      VerantwortlicherFunktion = kontrolle.VerantwortlicherFunktion;
      VerantwortlicherGeburtsdatum = kontrolle.VerantwortlicherGeburtsdatum;
      VerantwortlicherGeburtsort = kontrolle.VerantwortlicherGeburtsort;
      VerantwortlicherWohnanschrift = kontrolle.VerantwortlicherWohnanschrift;
      VerantwortlicherTelefon = kontrolle.VerantwortlicherTelefon;
      IsVerantwortlicherAngabenUnveraendert = kontrolle.IsVerantwortlicherAngabenUnveraendert;

      GewerbeBezeichnung = kontrolle.GewerbeBezeichnung;
      GewerbetreibenderVorname = kontrolle.GewerbetreibenderVorname;
      GewerbetreibenderNachname = kontrolle.GewerbetreibenderNachname;
      GewerbetreibenderGeburtsdatum = kontrolle.GewerbetreibenderGeburtsdatum;
      GewerbetreibenderGeburtsort = kontrolle.GewerbetreibenderGeburtsort;
      GewerbetreibenderWohnanschrift = kontrolle.GewerbetreibenderWohnanschrift;
      GewerbetreibenderTelefon = kontrolle.GewerbetreibenderTelefon;
      IsGewerbetreibenderAngabenUnveraendert = kontrolle.IsGewerbetreibenderAngabenUnveraendert;
    }

    /// <summary>
    /// The object returned by base.BindToModel must be an LmKontrolle for the cast to succeed. That
    /// same object is filled and returned.
    /// </summary>
    public override KontrolleBase BindToModel(KontrolleBase instance)
    {
      var kontrolle = (LmKontrolle)base.BindToModel(instance);

      // Copies the same fourteen values that BindToViewModel loads, so loading and then saving
      // without edits writes them back unchanged.
      kontrolle.VerantwortlicherFunktion = VerantwortlicherFunktion;
      kontrolle.VerantwortlicherGeburtsdatum = VerantwortlicherGeburtsdatum;
      kontrolle.VerantwortlicherGeburtsort = VerantwortlicherGeburtsort;
      kontrolle.VerantwortlicherWohnanschrift = VerantwortlicherWohnanschrift;
      kontrolle.VerantwortlicherTelefon = VerantwortlicherTelefon;
      kontrolle.IsVerantwortlicherAngabenUnveraendert = IsVerantwortlicherAngabenUnveraendert;

      kontrolle.GewerbeBezeichnung = GewerbeBezeichnung;
      kontrolle.GewerbetreibenderVorname = GewerbetreibenderVorname;
      kontrolle.GewerbetreibenderNachname = GewerbetreibenderNachname;
      kontrolle.GewerbetreibenderGeburtsdatum = GewerbetreibenderGeburtsdatum;
      kontrolle.GewerbetreibenderGeburtsort = GewerbetreibenderGeburtsort;
      kontrolle.GewerbetreibenderWohnanschrift = GewerbetreibenderWohnanschrift;
      kontrolle.GewerbetreibenderTelefon = GewerbetreibenderTelefon;
      kontrolle.IsGewerbetreibenderAngabenUnveraendert = IsGewerbetreibenderAngabenUnveraendert;

      return kontrolle;
    }

    #endregion
  }
}
