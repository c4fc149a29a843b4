/*
 * Converts between a Kontrolle's Massnahmen and an editable collection of MassnahmeViewType rows,
 * and back. BindToViewModel resolves each Massnahme's catalog entry, person, status and linked
 * Verstoesse against lists that callers must assign beforehand. BindToModel discards the
 * Kontrolle's Massnahmen and rebuilds them from the rows. The commands are supplied from outside
 * through their setters. AssignChangedPersonalList merges a new personnel list into the existing
 * objects and re-points each row's selected person, so bindings to the old instances keep working.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Services;
using System.Collections.ObjectModel;
using MobileClientXT.Applications.Views.Kontrolle;
using System.Waf.Applications;
using System.Windows.Input;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    public class DocumentMassnahmenViewModel : ViewModel<IDocumentMassnahmenView>, IModelBinder<KontrolleBase>
    {
        #region Attributes

        /// <summary>
        /// Lookup source for BindToViewModel, which matches entries by Id so rows hold the
        /// catalog's own instances.
        /// </summary>
        private IEnumerable<MassnahmenCatalogEntry> massnahmeCatalog;
        private IEnumerable<BetriebsPersonal> betriebsPersonalList;
        private IEnumerable<MassnahmeStatusCatalogEntry> massnahmeStatusList;
        private ObservableCollection<MassnahmeViewType> massnahmeList;
        private MassnahmeViewType selectedMassnahme;
        /// <summary>
        /// Verstoss entries carrying their OriginalKontrollPunkt; BindToViewModel uses them to turn
        /// a Massnahme's KontrollPunkte into Zuordnung rows.
        /// </summary>
        private List<VerstossForMassnahmeViewType> availableVerstossList;
        private MassnahmeZuordnungViewType selectedMassnahmeZuordnung;
        private bool isLm;

        /// <summary>
        /// No command is created in this class; whoever sets these also supplies their behavior,
        /// and the setters notify the view of the new command.
        /// </summary>
        private ICommand addMassnahmeCommand;
        private ICommand addMassnahmeZuordnungCommand;
        private ICommand deleteMassnahmeCommand;
        private ICommand deleteMassnahmeZuordnungCommand;
        private ICommand deletePersonalZuordnungCommand;
        private ICommand deleteStatusZuordnungCommand;

        #endregion


        /// <summary>
        /// Leaves every list null, so the catalogs, personnel, status and Verstoss lists must be
        /// set before BindToViewModel reads them for any Massnahme.
        /// </summary>
        public DocumentMassnahmenViewModel(IDocumentMassnahmenView view) : base(view) { }


        #region Properties

        public IEnumerable<MassnahmenCatalogEntry> MassnahmeCatalog
        {
            get { return massnahmeCatalog; }
            set
            {
                if (massnahmeCatalog != value)
                {
                    massnahmeCatalog = value;
                    RaisePropertyChanged("MassnahmeCatalog");
                }
            }
        }

        public IEnumerable<BetriebsPersonal> BetriebsPersonalList
        {
            get { return betriebsPersonalList; }
            set
            {
                if (betriebsPersonalList != value)
                {
                    betriebsPersonalList = value;
                    RaisePropertyChanged("BetriebsPersonalList");
                }
            }
        }

        public IEnumerable<MassnahmeStatusCatalogEntry> MassnahmeStatusList
        {
            get { return massnahmeStatusList; }
            set
            {
                if (massnahmeStatusList != value)
                {
                    massnahmeStatusList = value;
                    RaisePropertyChanged("MassnahmeStatusList");
                }
            }
        }

        /// <summary>
        /// BindToViewModel replaces this collection as a whole; BindToModel enumerates it, so it
        /// must be set before saving.
        /// </summary>
        public ObservableCollection<MassnahmeViewType> MassnahmeList
        {
            get { return massnahmeList; }
            set
            {
                if (massnahmeList != value)
                {
                    massnahmeList = value;
                    RaisePropertyChanged("MassnahmeList");
                }
            }
        }

        public MassnahmeViewType SelectedMassnahme
        {
            get { return selectedMassnahme; }
            set
            {
                if (selectedMassnahme != value)
                {
                    selectedMassnahme = value;
                    RaisePropertyChanged("SelectedMassnahme");
                }
            }
        }

        public List<VerstossForMassnahmeViewType> AvailableVerstossList
        {
            get { return availableVerstossList; }
            set
            {
                if (availableVerstossList != value)
                {
                    availableVerstossList = value;
                    RaisePropertyChanged("AvailableVerstossList");
                }
            }
        }

        public MassnahmeZuordnungViewType SelectedMassnahmeZuordnung
        {
            get { return selectedMassnahmeZuordnung; }
            set
            {
                if (selectedMassnahmeZuordnung != value)
                {
                    selectedMassnahmeZuordnung = value;
                    RaisePropertyChanged("SelectedMassnahmeZuordnung");
                }
            }
        }

        // Proprety used for displaying special UI when KontrollArt is LM Kontrolle
        public bool IsLm
        {
            get { return isLm; }
            set
            {
                if (isLm != value)
                {
                    isLm = value;
                    RaisePropertyChanged("IsLm");
                }
            }
        }


        #endregion


        #region Commands

        public ICommand AddMassnahmeCommand
        {
            get { return addMassnahmeCommand; }
            set
            {
                if (addMassnahmeCommand != value)
                {
                    addMassnahmeCommand = value;
                    RaisePropertyChanged("AddMassnahmeCommand");
                }
            }
        }

        public ICommand AddMassnahmeZuordnungCommand
        {
            get { return addMassnahmeZuordnungCommand; }
            set
            {
                if (addMassnahmeZuordnungCommand != value)
                {
                    addMassnahmeZuordnungCommand = value;
                    RaisePropertyChanged("AddMassnahmeZuordnungCommand");
                }
            }
        }

        public ICommand DeleteMassnahmeCommand
        {
            get { return deleteMassnahmeCommand; }
            set
            {
                if (deleteMassnahmeCommand != value)
                {
                    deleteMassnahmeCommand = value;
                    RaisePropertyChanged("DeleteMassnahmeCommand");
                }
            }
        }

        public ICommand DeleteMassnahmeZuordnungCommand
        {
            get { return deleteMassnahmeZuordnungCommand; }
            set
            {
                if (deleteMassnahmeZuordnungCommand != value)
                {
                    deleteMassnahmeZuordnungCommand = value;
                    RaisePropertyChanged("DeleteMassnahmeZuordnungCommand");
                }
            }
        }
        public ICommand DeletePersonalZuordnungCommand
        {
            get { return deletePersonalZuordnungCommand; }
            set
            {
                if (deletePersonalZuordnungCommand != value)
                {
                    deletePersonalZuordnungCommand = value;
                    RaisePropertyChanged("DeletePersonalZuordnungCommand");
                }
            }
        }

        public ICommand DeleteStatusZuordnungCommand
        {
            get { return deleteStatusZuordnungCommand; }
            set
            {
                if (deleteStatusZuordnungCommand != value)
                {
                    deleteStatusZuordnungCommand = value;
                    RaisePropertyChanged("DeleteStatusZuordnungCommand");
                }
            }
        }
        #endregion

        #region IModelBinder

        public void BindToViewModel(KontrolleBase instance)
        {
            // When the Kontrolle has no Massnahmen list, MassnahmeList keeps whatever it held
            // before; an empty list yields an empty collection.
            if (instance.Massnahmen != null)
            {
                List<MassnahmeViewType> massnahmen = new List<MassnahmeViewType>();

                foreach (Massnahme massnahme in instance.Massnahmen)
                {
                    // Catalog entries are matched by Id string, while person and status are
                    // matched with Equals; anything not found becomes null on the row.
                    MassnahmeViewType mVt = new MassnahmeViewType
                    {
                        IsDropdownOpen = false,
                        MassnahmenCatalogEntry = MassnahmeCatalog.FirstOrDefault(val => string.Equals(val.Id, massnahme.MassnahmenCatalogEntry != null ? massnahme.MassnahmenCatalogEntry.Id : "")),
                        IsVerwarnGeldBezahlt = massnahme.IsVerwarnGeldBezahlt,
                        VerwarnGeld = massnahme.VerwarnGeld,
                        BelegNummer = massnahme.BelegNummer,
                        OwiKennzeichen = massnahme.OwiKennzeichen,
                        IsAnzeigeReport = massnahme.IsAnzeigeReport,
                        Bemerkung = massnahme.Bemerkung,
                        SelectedBetriebsPersonal = BetriebsPersonalList.FirstOrDefault(val => massnahme.Personal != null && massnahme.Personal.Equals(val)),
                        SelectedMassnahmeStatus = MassnahmeStatusList.FirstOrDefault(val => massnahme.StatusMassnahme != null && massnahme.StatusMassnahme.Equals(val))
                    };

                    // Only KontrollPunkte with a matching entry in AvailableVerstossList become
                    // rows; others are left out of the view and so are dropped by a later
                    // BindToModel.
                    ObservableCollection<MassnahmeZuordnungViewType> zuordnungCollection = new ObservableCollection<MassnahmeZuordnungViewType>();
                    foreach (KontrollPunktBase kp in massnahme.KontrollPunkte)
                    {
                        if (AvailableVerstossList.FirstOrDefault(val => val.OriginalKontrollPunkt != null && val.OriginalKontrollPunkt.Equals(kp)) != null)
                        {
                            MassnahmeZuordnungViewType mzVt = new MassnahmeZuordnungViewType();
                            // Each Zuordnung's own list starts with just its current Verstoss.
                            var verstoss = AvailableVerstossList.FirstOrDefault(val => val.OriginalKontrollPunkt != null && val.OriginalKontrollPunkt.Equals(kp));
                            mzVt.VerstossForMassnahme = verstoss;
                            mzVt.AvailableVerstossList.Add(verstoss);
                            zuordnungCollection.Add(mzVt);

                        }
                    }
                    mVt.MassnahmeZuordnungList = zuordnungCollection;

                    massnahmen.Add(mVt);
                }
                // Wraps the built list in a new collection, so the view gets a single
                // MassnahmeList change instead of one per item.
                MassnahmeList = new ObservableCollection<MassnahmeViewType>(massnahmen);
            }

        }

        /// <summary>
        /// Replaces instance.Massnahmen with a new list, so earlier Massnahme objects are no longer
        /// referenced by it. Kontrolle data fills Taetigkeit, Betrieb, Datum and TaetigkeitVom, the
        /// latter two both from StartTime. A row without a catalog entry gets Bezeichnung
        /// "Maßnahme" and IsFormell false; without a KontrollArt TaetigkeitBez is "Kontrolle";
        /// Status is always "Eingeleitet".
        /// </summary>
        public KontrolleBase BindToModel(KontrolleBase instance)
        {
            instance.Massnahmen = new List<Massnahme>();

            foreach  (MassnahmeViewType mVt in MassnahmeList) 
            {
                Massnahme m = new Massnahme
                {
                    Taetigkeit = instance,
			        Betrieb = instance.Betrieb,
			        Datum = instance.StartTime,
			        TaetigkeitVom = instance.StartTime,
                    TaetigkeitBez = (instance.KontrollArt != null) ? instance.KontrollArt.Name : "Kontrolle",
			        MassnahmenCatalogEntry = mVt.MassnahmenCatalogEntry,
			        Bezeichnung = (mVt.MassnahmenCatalogEntry != null) ? mVt.MassnahmenCatalogEntry.Name : "Maßnahme",
			        
			        VerwarnGeld = mVt.VerwarnGeld,
			        IsVerwarnGeldBezahlt = mVt.IsVerwarnGeldBezahlt,
			        BelegNummer = mVt.BelegNummer,
			        OwiKennzeichen = mVt.OwiKennzeichen,
			        Bemerkung = mVt.Bemerkung,
			        IsAnzeigeReport = mVt.IsAnzeigeReport,
			        Personal = mVt.SelectedBetriebsPersonal,
			        IsFormell = mVt.MassnahmenCatalogEntry != null ? mVt.MassnahmenCatalogEntry.IsFormell : false,
			        Status = "Eingeleitet",
			        StatusMassnahme = mVt.SelectedMassnahmeStatus
                 };

                // Zuordnungen with no Verstoss chosen are skipped; the others add their original
                // KontrollPunkt to the list the new Massnahme supplies.
                foreach (MassnahmeZuordnungViewType mz in mVt.MassnahmeZuordnungList) 
                {
                    if (mz.VerstossForMassnahme != null) 
                    {
                        m.KontrollPunkte.Add(mz.VerstossForMassnahme.OriginalKontrollPunkt);
                    }
                }

                instance.Massnahmen.Add(m);

                
            }

            // Returns the same instance it was given, now changed.
            return instance;
        }

        #endregion


        #region Logic

        /// <summary>
        /// For each changed person an equal entry is looked up in the current list; if found, the
        /// new values are copied into that old object and it is kept, else the new object is used.
        /// The result replaces BetriebsPersonalList, so people absent from changedPersonals drop
        /// out. Example: current [A, B] and changed [A', C] give [A with A' values, C], and B is
        /// gone.
        /// </summary>
        public void AssignChangedPersonalList(IList<BetriebsPersonal> changedPersonals)
        {
            var updatedBetriebsPersonalList = changedPersonals
                .Select(betriebsPersonal => new { betriebsPersonal, old = betriebsPersonalList.FirstOrDefault(oldBp => oldBp.Equals(betriebsPersonal)) })
                .Select(a => (a.old != null) ? UpdateExistingBetriebsPersonalItem(a.old, a.betriebsPersonal) : a.betriebsPersonal)
                .ToList();

            BetriebsPersonalList = updatedBetriebsPersonalList;

            //Massnahmen assigned are not updated, so fix the selected Bertiebspersonal here
            if (this.MassnahmeList == null)
                return;
            // Rows whose person has no Id are left alone; the others are re-pointed by Id into the
            // new list.
            foreach (var massnahme in this.MassnahmeList.Where(massnahme => massnahme.SelectedBetriebsPersonal != null && !String.IsNullOrEmpty(massnahme.SelectedBetriebsPersonal.Id)))
            {
                // When the person no longer appears in the new list the row's selection becomes
                // null.
                massnahme.SelectedBetriebsPersonal = updatedBetriebsPersonalList.FirstOrDefault(p => p.Id == massnahme.SelectedBetriebsPersonal.Id);

                //Also call KompletterNameChanged on person to trigger update there
                if (massnahme.SelectedBetriebsPersonal != null)
                    massnahme.SelectedBetriebsPersonal.RaiseKompletterNameChanged();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// AutoMapper copies the updated values onto the existing object in place, so references
        /// held by rows and views stay valid.
        /// </summary>
        private BetriebsPersonal UpdateExistingBetriebsPersonalItem(BetriebsPersonal exisiting, BetriebsPersonal updatedBetriebsPersonal)
        {
            AutoMapper.Mapper.Map(updatedBetriebsPersonal, exisiting);
            return exisiting;
        }

        #endregion
    }
}
