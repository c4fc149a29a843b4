/*
 * Edit view model for a BetriebsBesuch. It loads the visit's start and end times and its assigned
 * TaetigkeitBase items into editable properties and writes them back in BindToModel. Start and end
 * are kept as DateTime values plus HH:mm texts. SetStart and SetEnde call each other to keep the
 * end from falling before the start and, unless IsAllowMehrtaegig is set, to keep both on the same
 * day. Date input and time text take different paths: a non-manual value at exactly midnight keeps
 * the earlier time of day, while a parsed time text is applied as given.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using MobileClientXT.Domain;
using MobileClientXT.Applications.Views.Betriebsbesuch;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Foundation;
using MobileClientXT.ExtensionInterface.Shared;

namespace MobileClientXT.Applications.ViewModels.Betriebsbesuch
{
    public class EditBetriebsBesuchViewModel : ViewModelBase<BetriebsBesuch, IEditBetriebsBesuchView>
    {
        private ICommand abortProcessCommand;
        private ICommand backCommand;
        private ICommand storeCommand;
        private ICommand removeTaetigkeitCommand;
        private ICommand attachTaetigkeitCommand;

        private bool isAllowMehrtaegig;
        private DateTime? enddatum;
        private DateTime startdatum;
        private string uhrzeit;
        private string uhrzeitEnde;

        private TaetigkeitBase detachedTaetigkeit;
        private ObservableCollection<BetriebsBesuch> betriebsBesuchList;
        private ObservableCollection<TaetigkeitBase> selectedTaetigkeiten;

        public EditBetriebsBesuchViewModel(IEditBetriebsBesuchView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            // Registers a rule under the member name SelectedTaetigkeiten. BindToViewModel raises
            // that name on each change to the collection.
            DataErrorSupport.AddValidationRule("SelectedTaetigkeiten", ValidateSelectedTaetigkeiten);
        }

        private string ValidateSelectedTaetigkeiten(object instance, string membername)
        {
            return "";
        }

        public ICommand AbortProcessCommand
        {
            get
            {
                return abortProcessCommand;
            }
            set
            {
                if (abortProcessCommand != value)
                {
                    abortProcessCommand = value;
                    RaisePropertyChanged("AbortProcessCommand");
                };
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return backCommand;
            }
            set
            {
                if (backCommand != value)
                {
                    backCommand = value;
                    RaisePropertyChanged("BackCommand");
                };
            }
        }

        public ICommand StoreCommand
        {
            get
            {
                return storeCommand;
            }
            set
            {
                if (storeCommand != value)
                {
                    storeCommand = value;
                    RaisePropertyChanged("StoreCommand");
                };
            }
        }

        public ICommand RemoveTaetigkeitCommand
        {
            get
            {
                return removeTaetigkeitCommand;
            }
            set
            {
                if (removeTaetigkeitCommand != value)
                {
                    removeTaetigkeitCommand = value;
                    RaisePropertyChanged("RemoveTaetigkeitCommand");
                };
            }
        }

        public ICommand AttachTaetigkeitCommand
        {
            get
            {
                return attachTaetigkeitCommand;
            }
            set
            {
                if (attachTaetigkeitCommand != value)
                {
                    attachTaetigkeitCommand = value;
                    RaisePropertyChanged("AttachTaetigkeitCommand");
                };
            }
        }

        /// <summary>
        /// Read only inside SetStart and SetEnde. Changing it does not re-align dates that are
        /// already set.
        /// </summary>
        public bool IsAllowMehrtaegig
        {
            get
            {
                return isAllowMehrtaegig;
            }
            set
            {
                if (isAllowMehrtaegig != value)
                {
                    isAllowMehrtaegig = value;
                    RaisePropertyChanged("IsAllowMehrtaegig");
                };
            }
        }

        /// <summary>
        /// Writes go through SetEnde as non-manual input, so a picked date at midnight keeps the
        /// current end time.
        /// </summary>
        public DateTime? EndDatum
        {
            get
            {
                return enddatum;
            }
            set
            {
                SetEnde(value);
            }
        }

        /// <summary>
        /// Keeps the end at or after the start and, for single-day visits, on the same date, by
        /// moving the start. Clearing the end also clears its time text and raises no change
        /// notification.
        /// </summary>
        private void SetEnde(DateTime? ende, bool manual = false)
        {
            if (!ende.HasValue)
            {
                enddatum = null;
                uhrzeitEnde = null;
                return;
            }
            // With no previous end, the incoming value itself supplies the held time.
            if (!enddatum.HasValue)
            {
                enddatum = ende;
            }

            // Example: the end is 14:30 and a date at 00:00 arrives from the date input. hold is
            // true, so the new date gets 14:30. With manual set, 00:00 is used as given.
            bool hold = (ende.Value.Hour == 0 && ende.Value.Minute == 0 && ende.Value.Second == 0 && !manual);
            enddatum = new DateTime(ende.Value.Year, ende.Value.Month, ende.Value.Day,
                hold ? enddatum.Value.Hour : ende.Value.Hour,
                hold ? enddatum.Value.Minute : ende.Value.Minute,
                hold ? enddatum.Value.Second : ende.Value.Second);

            uhrzeitEnde = enddatum.Value.ToString("HH:mm");
            // Moving the start onto the end runs SetStart's own checks, which may call back into
            // SetEnde.
            if (enddatum.Value < startdatum)
            {
                SetStart(new DateTime?(enddatum.Value), false);
            }
            if (!isAllowMehrtaegig)
            {
                // Single-day rule: the start moves to the end's moment, or only to its date when
                // the end is at midnight and the start's time is held.
                if (!object.Equals(startdatum.Date, enddatum.Value.Date))
                {
                    SetStart(enddatum, false);
                }
            }
            RaisePropertyChanged("EndDatum");
            RaisePropertyChanged("UhrzeitEnde");
        }

        public DateTime StartDatum
        {
            get
            {
                return startdatum;
            }
            set
            {
                SetStart(new DateTime?(value), false);
            }
        }

        /// <summary>
        /// Mirror of SetEnde that moves the end instead. A null start is ignored, and the end
        /// checks run only when an end exists.
        /// </summary>
        private void SetStart(DateTime? start, bool manual = false)
        {
            if (!start.HasValue)
            {
                return;
            }

            bool hold = (start.Value.Hour == 0 && start.Value.Minute == 0 && start.Value.Second == 0 && !manual);
            startdatum = new DateTime(start.Value.Year, start.Value.Month, start.Value.Day,
                hold ? startdatum.Hour : start.Value.Hour,
                hold ? startdatum.Minute : start.Value.Minute,
                hold ? startdatum.Second : start.Value.Second);

            uhrzeit = startdatum.ToString("HH:mm");
            // Example: the end is 10:00 and a new start of 11:00 arrives on the same day, so the
            // end becomes 11:00.
            if (enddatum.HasValue &&
                enddatum < startdatum)
            {
                SetEnde(new DateTime?(startdatum), false);
            }

            if (!isAllowMehrtaegig && enddatum.HasValue)
            {
                if (!object.Equals(startdatum.Date, enddatum.Value.Date))
                {
                    SetEnde(new DateTime?(startdatum), false);
                }
            }
            RaisePropertyChanged("StartDatum");
            RaisePropertyChanged("UhrzeitStart");
        }

        public string UhrzeitStart
        {
            get
            {
                return uhrzeit;
            }
            set
            {
                if (uhrzeit != value)
                {
                    // Parsed against the current start date. manual is true, so a typed 00:00 is
                    // kept instead of being treated as a bare date.
                    SetStart(CommonUtils.ParseTimeComponent(value, StartDatum), true);
                };
            }
        }

        public string UhrzeitEnde
        {
            get
            {
                return uhrzeitEnde;
            }
            set
            {
                if (uhrzeitEnde != value)
                {
                    // With no end yet, the time is parsed onto the start's date.
                    SetEnde(CommonUtils.ParseTimeComponent(value, EndDatum.HasValue ? EndDatum.GetValueOrDefault() : StartDatum), true);
                };
            }
        }

        public TaetigkeitBase DetachedTaetigkeit
        {
            get
            {
                return detachedTaetigkeit;
            }
            set
            {
                if (detachedTaetigkeit != value)
                {
                    detachedTaetigkeit = value;
                    RaisePropertyChanged("DetachedTaetigkeit");
                };
            }
        }

        public ObservableCollection<BetriebsBesuch> BetriebsBesuchList
        {
            get
            {
                return betriebsBesuchList;
            }
            set
            {
                if (betriebsBesuchList != value)
                {
                    betriebsBesuchList = value;
                    RaisePropertyChanged("BetriebsBesuchList");
                };
            }
        }

        public ObservableCollection<TaetigkeitBase> SelectedTaetigkeiten
        {
            get
            {
                return selectedTaetigkeiten;
            }
            set
            {
                if (selectedTaetigkeiten != value)
                {
                    selectedTaetigkeiten = value;
                    RaisePropertyChanged("SelectedTaetigkeiten");
                };
            }
        }

        public void ShowBetriebsBesuchZuordnung()
        {
            ViewCore.ShowBetriebsBesuchZuordnung();
        }

        public override void BindToViewModel(BetriebsBesuch instance)
        {
            base.BindToViewModel(instance);
            // Associations without a TaetigkeitBase are left out of the editable list.
            SelectedTaetigkeiten = new ObservableCollection<TaetigkeitBase>(instance.TaetigkeitList
                .Where(t => t.TaetigkeitBase != null)
                .Select(i => i.TaetigkeitBase));

            // Re-raises the property on adds and removes. The setter alone raises it only when the
            // whole collection is replaced.
            SelectedTaetigkeiten.CollectionChanged += (sender, args) => RaisePropertyChanged("SelectedTaetigkeiten");
            // Start is set before end, so the end checks compare against the loaded start. A null
            // end time clears the end.
            SetStart(instance.StartTime, false);
            SetEnde(instance.EndTime, false);
            // A null name notifies every property, refreshing all bindings after the loads above.
            RaisePropertyChanged((string)null);
        }

        public override void BindToModel(BetriebsBesuch instance)
        {
            // Drops associations whose TaetigkeitBase was deselected, then adds or updates one for
            // each selected item, so the model's list ends up matching the selection.
            instance.TaetigkeitList = instance.TaetigkeitList.Where(ass => SelectedTaetigkeiten.Any(st => st.Equals(ass.TaetigkeitBase))).ToList();
            SelectedTaetigkeiten.ToList().ForEach(st => instance.AddOrUpdateTaetigkeit(st, true));
            instance.StartTime = StartDatum;
            instance.EndTime = EndDatum;
            // Base binding runs last, after the visit's own fields are written.
            base.BindToModel(instance);
        }
    }
}
