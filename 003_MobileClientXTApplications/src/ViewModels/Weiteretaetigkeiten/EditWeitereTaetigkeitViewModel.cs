/*
 * Edits one WeitereTaetigkeit: BindToViewModel copies the model into editable properties, the view
 * binds to those, and BindToModel writes them back onto a target model. Collections are copied in
 * both directions, so changes to the selections reach the model's lists only when BindToModel
 * runs. Person and Betriebsart selections are resolved by Id against the lists of the model's
 * Betrieb and are read and written only when a Betrieb is present. Start and end times are kept as
 * text plus a separate Datum and converted through CommonUtils. AssignChangedPersonalList lets a
 * caller replace the Betrieb's staff list while existing instances, and with them the current
 * selections, stay in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications;
using AutoMapper;
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten
{
    public class EditWeitereTaetigkeitViewModel : ViewModelBase<WeitereTaetigkeit, IEditWeitereTaetigkeitView>
    {
        private List<MerkblaetterCatalogEntry> merkblaetterCatalog;
        private List<BehoerdenPersonalCatalogEntry> behoerdenPersonalCatalog;
        private ObservableCollection<MerkblaetterCatalogEntry> selectedMerkblaetter;
        private ObservableCollection<BehoerdenPersonalCatalogEntry> selectedBehoerdenPersonal;
        private ObservableCollection<BetriebsPersonal> selectedBetriebsPersonal;
        private Betriebsart selectedBetriebsart;
        private DateTime datum;
        private String uhrzeit;
        private string uhrzeitEnde;
        private BetriebsPersonal selectedVerantwortlicher;
        private BetriebsPersonal selectedAnwesender;
        private IList<BetriebsPersonal> betriebsPersonalList;

        public VmCatalogMapper<WeitereTaetigkeitsArtenCatalogEntry, WeitereTaetigkeit> WeitereTaetigkeitsArtenMapper { get; private set; }

        public List<MerkblaetterCatalogEntry> MerkblaetterCatalog
        {
            get { return merkblaetterCatalog; }
            set
            {
                if (merkblaetterCatalog != value)
                {
                    merkblaetterCatalog = value;
                    RaisePropertyChanged("MerkblaetterCatalog");
                }
            }
        }

        public List<BehoerdenPersonalCatalogEntry> BehoerdenPersonalCatalog
        {
            get { return behoerdenPersonalCatalog; }
            set
            {
                if (behoerdenPersonalCatalog != value)
                {
                    behoerdenPersonalCatalog = value;
                    RaisePropertyChanged("BehoerdenPersonalCatalog");
                }
            }
        }

        public ObservableCollection<MerkblaetterCatalogEntry> SelectedMerkblaetter
        {
            get { return selectedMerkblaetter; }
            set
            {
                if (selectedMerkblaetter != value)
                {
                    selectedMerkblaetter = value;
                    RaisePropertyChanged("SelectedMerkblaetter");
                }
            }
        }

        public ObservableCollection<BehoerdenPersonalCatalogEntry> SelectedBehoerdenPersonal
        {
            get { return selectedBehoerdenPersonal; }
            set
            {
                if (selectedBehoerdenPersonal != value)
                {
                    selectedBehoerdenPersonal = value;
                    RaisePropertyChanged("SelectedBehoerdenPersonal");
                }
            }
        }

        public ObservableCollection<BetriebsPersonal> SelectedBetriebsPersonal
        {
            get { return selectedBetriebsPersonal; }
            set
            {
                if (selectedBetriebsPersonal != value)
                {
                    selectedBetriebsPersonal = value;
                    RaisePropertyChanged("SelectedBetriebsPersonal");
                }
            }
        }

        public Betriebsart SelectedBetriebsart
        {
            get { return selectedBetriebsart; }
            set
            {
                if (selectedBetriebsart != value)
                {
                    selectedBetriebsart = value;
                    RaisePropertyChanged("SelectedBetriebsart");
                }
            }
        }


        public DateTime Datum
        {
            get { return datum; }
            set
            {
                if (datum != value)
                {
                    datum = value;
                    RaisePropertyChanged("Datum");
                }
            }
        }

        public String Uhrzeit
        {
            get { return uhrzeit; }
            set
            {
                if (uhrzeit != value)
                {
                    // The equality check above compares the raw input, but what is stored is the
                    // result of EnsureStartTimeBeforeEndTime given the current end time and Datum,
                    // so the stored text can differ from the assigned text.
                    uhrzeit = CommonUtils.EnsureStartTimeBeforeEndTime(value, uhrzeitEnde, Datum);
                    RaisePropertyChanged("Uhrzeit");
                }
            }
        }

        public String UhrzeitEnde
        {
            get { return uhrzeitEnde; }
            set
            {
                if (uhrzeitEnde != value)
                {
                    // Adjusted against the current start time and Datum in the same way; the
                    // stored value is the helper's result, not necessarily the assigned text.
                    uhrzeitEnde = CommonUtils.EnsureEndTimeAfterStartTime(value, uhrzeit, Datum);
                    RaisePropertyChanged("UhrzeitEnde");
                }
            }
        }

        public BetriebsPersonal SelectedVerantwortlicher
        {
            get { return selectedVerantwortlicher; }
            set
            {
                if (selectedVerantwortlicher != value)
                {
                    selectedVerantwortlicher = value;
                    RaisePropertyChanged("SelectedVerantwortlicher");
                }
            }
        }
        public BetriebsPersonal SelectedAnwesender
        {
            get { return selectedAnwesender; }
            set
            {
                if (selectedAnwesender != value)
                {
                    selectedAnwesender = value;
                    RaisePropertyChanged("SelectedAnwesender");
                }
            }
        }


        public IList<BetriebsPersonal> BetriebsPersonalList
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


        public EditWeitereTaetigkeitViewModel(IEditWeitereTaetigkeitView view, ICatalogEntryRepository catalogEntryRepository) : base(view, catalogEntryRepository)
        {
            // Self-map used by UpdateExistingBetriebsPersonalItem to copy a changed person onto an
            // existing instance; Betrieb and Anrede2 are ignored, so the existing object keeps its
            // own values for those two members.
            Mapper.CreateMap<BetriebsPersonal, BetriebsPersonal>()
              .ForMember(dest => dest.Betrieb, opt => opt.Ignore())
              .ForMember(dest => dest.Anrede2, opt => opt.Ignore());

            // Catalog mapper for the activity type: it reads WeitereTaetigkeitArt from the model,
            // orders the catalog entries by Name, and is handed to the base class through
            // RegisterCatalogMapper.
            WeitereTaetigkeitsArtenMapper = new VmCatalogMapper<WeitereTaetigkeitsArtenCatalogEntry, WeitereTaetigkeit>(catalogEntryRepository,
                wt => wt.WeitereTaetigkeitArt, listPostProcessAction: l => l.OrderBy(wt => wt.Name).ToList())
                {
                    SelectFromList = true
                };
            RegisterCatalogMapper(WeitereTaetigkeitsArtenMapper);

            // Both catalogs are read once per instance; unlike the activity-type catalog they are
            // not reloaded in BindToViewModel.
            MerkblaetterCatalog = new List<MerkblaetterCatalogEntry>(catalogEntryRepository.ListAll<MerkblaetterCatalogEntry>());

            BehoerdenPersonalCatalog = new List<BehoerdenPersonalCatalogEntry>(catalogEntryRepository.ListAll<BehoerdenPersonalCatalogEntry>());
        }

        public override void BindToViewModel(WeitereTaetigkeit sourceModel)
        {
            // Reloads the activity-type catalog on every bind, before the base class binds the
            // model.
            WeitereTaetigkeitsArtenMapper.ReloadCatalog();

            base.BindToViewModel(sourceModel);
            // An empty property name tells bound views that all properties have changed.
            RaisePropertyChanged(string.Empty);

            if (sourceModel.Betrieb != null)
            {
                BetriebsPersonalList = sourceModel.Betrieb.BetriebsPersonalList;
                // Looked up by Id in the Betrieb's own list so the selected object is one of the
                // items in BetriebsPersonalList; when the Id is missing or not found, the
                // selection becomes null.
                SelectedVerantwortlicher = BetriebsPersonalList != null && sourceModel.Verantwortlicher != null && sourceModel.Verantwortlicher.Id != null
                    ? BetriebsPersonalList.FirstOrDefault(bp => bp.Id == sourceModel.Verantwortlicher.Id)
                    : null;
                SelectedAnwesender = BetriebsPersonalList != null && sourceModel.Anwesender != null && sourceModel.Anwesender.Id != null
                    ? BetriebsPersonalList.FirstOrDefault(bp => bp.Id == sourceModel.Anwesender.Id)
                    : null;

                // Copied into a new collection so adding or removing selections leaves the model's
                // list untouched until BindToModel.
                SelectedBetriebsPersonal = sourceModel.BetriebsPersonalList != null
                    ? new ObservableCollection<BetriebsPersonal>(sourceModel.BetriebsPersonalList)
                    : new ObservableCollection<BetriebsPersonal>();

                // Resolved the same way against BetriebsartList; when the model has no Betrieb,
                // none of the properties in this block is assigned and each keeps the value from
                // the previous bind.
                SelectedBetriebsart = sourceModel.Betrieb.BetriebsartList != null && sourceModel.Betriebsart != null && sourceModel.Betriebsart.Id != null
                    ? sourceModel.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Id == sourceModel.Betriebsart.Id)
                    : null;
            }

            SelectedMerkblaetter = sourceModel.Merkblaetter != null
                ? new ObservableCollection<MerkblaetterCatalogEntry>(sourceModel.Merkblaetter)
                : new ObservableCollection<MerkblaetterCatalogEntry>();
            SelectedBehoerdenPersonal = sourceModel.BehoerdenPersonalList != null
                ? new ObservableCollection<BehoerdenPersonalCatalogEntry>(sourceModel.BehoerdenPersonalList)
                : new ObservableCollection<BehoerdenPersonalCatalogEntry>();

            // Datum is set first because both time setters pass it to the CommonUtils helpers.
            Datum = sourceModel.StartTime;
            // Clearing the end time first means the new start time is checked against no end time
            // instead of the one left from the previously bound item, e.g. an old end of 09:00
            // against a new start of 10:00; the real end is then set and checked against the new
            // start.
            UhrzeitEnde = null;
            Uhrzeit = sourceModel.StartTime.ToString("HH:mm");
            UhrzeitEnde = sourceModel.EndTime.HasValue ? sourceModel.EndTime.Value.ToString("HH:mm") : null;
        }

        public override void BindToModel(WeitereTaetigkeit targetModel)
        {
            base.BindToModel(targetModel);

            // Fresh lists are created so the model does not hold the observable collections the
            // view edits.
            targetModel.Merkblaetter = new List<MerkblaetterCatalogEntry>(SelectedMerkblaetter);
            targetModel.BehoerdenPersonalList = new List<BehoerdenPersonalCatalogEntry>(SelectedBehoerdenPersonal);

            // Betrieb-dependent values are written back only when the target has a Betrieb,
            // mirroring BindToViewModel.
            if (targetModel.Betrieb != null)
            {
                targetModel.BetriebsPersonalList = new List<BetriebsPersonal>(SelectedBetriebsPersonal);
                targetModel.Betriebsart = SelectedBetriebsart;
                targetModel.Anwesender = SelectedAnwesender;
                targetModel.Verantwortlicher = SelectedVerantwortlicher;
            }

            // A null parse result leaves StartTime unchanged, because StartTime is a plain
            // DateTime; EndTime instead takes the parse result, so a null result clears it.
            DateTime? cDateTimeStart = CommonUtils.ParseTimeComponent(Uhrzeit, Datum);
            if (cDateTimeStart != null)
            {
                targetModel.StartTime = cDateTimeStart.Value;
            }
            DateTime? cDateTimeEnd = CommonUtils.ParseTimeComponent(UhrzeitEnde, Datum);
            if (cDateTimeEnd != null)
            {
                targetModel.EndTime = cDateTimeEnd;
            }
            else
            {
                targetModel.EndTime = null;
            }
        }


        /// <summary>
        /// Defaults for a new item: the current date and time and, when the Betrieb names a main
        /// Betriebsart, the entry from its BetriebsartList with the same Id.
        /// </summary>
        public void InitialValues(WeitereTaetigkeit sourceModel)
        {

            Datum = DateTime.Now;

            if (sourceModel.Betrieb != null && sourceModel.Betrieb.HauptBetriebsArt != null)
            {
                SelectedBetriebsart = sourceModel.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Id == sourceModel.Betrieb.HauptBetriebsArt.Id);
            }
        }

        public void AssignChangedPersonalList(IList<BetriebsPersonal> changedPersonals)
        {
            // Nothing happens when no staff list was bound, as is the case when the bound model
            // had no Betrieb.
            if (betriebsPersonalList == null)
            {
                return;
            }

            // The new list follows changedPersonals in order and content: a person whose Id
            // already exists has the new values copied onto the existing instance, any other is
            // taken as given, and old persons missing from changedPersonals are dropped; e.g. old
            // [A, B] and changed [B', C] give [B updated from B', C].
            BetriebsPersonalList =
                changedPersonals.Select(
                    betriebsPersonal =>
                        new {betriebsPersonal, old = betriebsPersonalList.FirstOrDefault(oldBp => string.Equals(oldBp.Id, betriebsPersonal.Id))})
                    .Select(a => a.old != null ? UpdateExistingBetriebsPersonalItem(a.old, a.betriebsPersonal) : a.betriebsPersonal).ToList();

            if (selectedBetriebsPersonal != null && changedPersonals != null)
            {
                // Keeps only the selected persons whose Id appears in changedPersonals and keeps
                // the selected instances themselves; the join yields one entry per match, so a
                // duplicate Id in changedPersonals repeats that selection.
                SelectedBetriebsPersonal =
                    new ObservableCollection<BetriebsPersonal>(
                        selectedBetriebsPersonal.Join(changedPersonals, sbp => sbp.Id, bp => bp.Id, (sbp, bp) => sbp));
            }


            // These instances were updated in place rather than replaced, so their displayed full
            // names are refreshed explicitly.
            if (SelectedAnwesender != null)
            {
                SelectedAnwesender.RaiseKompletterNameChanged();
            }

            if (SelectedVerantwortlicher != null)
            {
                SelectedVerantwortlicher.RaiseKompletterNameChanged();
            }
        }

        /// <summary>
        /// Returns the existing instance after AutoMapper has overwritten its members, except those
        /// the constructor's map ignores.
        /// </summary>
        private BetriebsPersonal UpdateExistingBetriebsPersonalItem(BetriebsPersonal exisiting, BetriebsPersonal updatedBetriebsPersonal)
        {
            Mapper.Map(updatedBetriebsPersonal, exisiting);

            return exisiting;
        }
    }

}
