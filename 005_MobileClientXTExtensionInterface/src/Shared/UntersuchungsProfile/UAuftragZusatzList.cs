/*
 * Keeps an observable list of order rows of one row type and wires their catalog mappers to a
 * repository. New rows are appended with mappers ready. Refresh rebuilds each existing row's
 * mappers with prefilling off, passes the row's stored entries back through them, and uses a
 * private counter per row to switch prefilling on again once every passed entry has been handed
 * over. The list can also report which profile ids its rows use.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.ExtensionInterface.Shared.UntersuchungsProfile
{
    public class UAuftragZusatzList<TUAuftragZusatzType> : ObservableCollection<TUAuftragZusatzType> where TUAuftragZusatzType : UAuftragZusatz, new()
    {
        /// <summary>
        /// Counters from the latest Refresh; each call replaces the list.
        /// </summary>
        private List<ReadyCount> countList;

        /// <summary>
        /// A count of zero or less adds nothing; each Add raises its own collection change.
        /// </summary>
        public void AddEmptyUAuftragZusatzItems(int count, ICatalogEntryRepository catalogEntryRepository)
        {
            for (int i = 0; i < count; i++)
            {
                var uAufZusatz = new TUAuftragZusatzType();
                uAufZusatz.InitializeMappers(catalogEntryRepository);
                Add(uAufZusatz);
            }
        }

        public void Refresh(ICatalogEntryRepository catalogEntryRepository)
        {
            countList = new List<ReadyCount>();
            foreach (var item in this)
            {
                var countEntry = new ReadyCount();
                countEntry.UAuftragZusatz = item;
                countList.Add(countEntry);
                var tmpItem = item;
                // Prefill goes off before the mappers are rebuilt, so re-setting UAuf cannot
                // overwrite the row's stored units with the order entry's defaults.
                tmpItem.CanPrefill = false;
                tmpItem.InitializeMappers(catalogEntryRepository);
                if (tmpItem.UAuf != null)
                {
                    tmpItem = item;
                    // The lambda counts each time the mapper invokes it, while TargetCount counts
                    // entries handed over. A row with UAuf and Einheit set gets TargetCount 2, and
                    // CanPrefill returns to true once both lambdas have run.
                    tmpItem.UAuftragMapper.SafeSetValue(cat => { countEntry.CurrentCount++; var t = item; return t.UAuf; });
                    countEntry.TargetCount++;
                }
                if (tmpItem.Einheit != null)
                {
                    tmpItem = item;
                    tmpItem.EinheitMapper.SafeSetValue(cat => { countEntry.CurrentCount++; var t = item; return t.Einheit; });
                    countEntry.TargetCount++;
                }
                if (tmpItem.BezugsEinheit != null)
                {
                    tmpItem = item;
                    tmpItem.BezugsMasseinheitMapper.SafeSetValue(cat => { countEntry.CurrentCount++; var t = item; return t.BezugsEinheit; });
                    countEntry.TargetCount++;
                }
                // A row with no entries has TargetCount 0 and gets CanPrefill back right here.
                countEntry.Enable();
            }
        }

        public List<string> GetUsedProfiles()
        {
            // One entry per distinct ProfileId; rows without an id add a single null entry.
            return new List<string>(this.Select(itm => itm.ProfileId).Distinct());
        }

        private class ReadyCount
        {
            private bool enabled;

            public void Enable()
            {
                enabled = true;
                // Reassigning reruns the check in the setter, catching counts already reached
                // while the counter was disabled.
                CurrentCount = CurrentCount;
            }

            private int currentCount;
            public int CurrentCount
            {
                get { return currentCount; }
                set
                {
                    currentCount = value;
                    // Only ever switches CanPrefill on; matching counts before Enable are ignored.
                    if (currentCount == TargetCount && UAuftragZusatz != null && enabled)
                    {
                        UAuftragZusatz.CanPrefill = true;
                    }
                }
            }
            public int TargetCount { get; set; }
            public UAuftragZusatz UAuftragZusatz { get; set; }
        }

        private static bool UAuftragZusatzListSaveCondition(TUAuftragZusatzType uAuftragZusatz)
        {
            // True only for rows without a profile id that still hold some data.
            return string.IsNullOrEmpty(uAuftragZusatz.ProfileId) && !uAuftragZusatz.IsEmpty;
        }
    }
}
