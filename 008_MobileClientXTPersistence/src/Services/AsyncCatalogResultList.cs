/*
 * Presents a catalog list that fills itself in the background. The constructor starts the supplied
 * loader as a task, and a continuation on the creating thread's synchronization context appends
 * the results, sets IsLoaded and calls the after-load callback. Until then the list is empty, so
 * consumers should wait for the IsLoaded change notification before reading entries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks; // für TaskScheduler
using System.ComponentModel; // für INotifyPropertyChanged
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.Services
{
    public class AsyncCatalogResultList<TCatalogType> : List<TCatalogType>, INotifyPropertyChanged where TCatalogType : CommonCatalogEntry
    {
        private bool isLoaded;
        public bool IsLoaded
        {
            get { return isLoaded; }
            set
            {
                if (this.isLoaded != value)
                {
                    this.isLoaded = value;
                    RaisePropertyChanged("IsLoaded");
                }
            }
        }

        /// <summary>
        /// Ctor. Task im UI-Kontext starten: http://msdn.microsoft.com/en-us/library/ff963557.aspx
        /// </summary>
        /// <param name="loadCatalogEntriesFunc"></param>
        /// <param name="afterLoadAction"> actionDelegate(IEnumerable<TCatalogType> loadedEntries)</param>
        public AsyncCatalogResultList(Func<IEnumerable<TCatalogType>> loadCatalogEntriesFunc, Action<IEnumerable<TCatalogType>> afterLoadAction)
        {
            // Requires a current synchronization context, such as the UI thread's; without one,
            // FromCurrentSynchronizationContext throws InvalidOperationException.
            TaskScheduler uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // The loader travels as the task state and is cast back inside. A null loader makes
            // func() throw, so the task faults.
            Task<IEnumerable<TCatalogType>> t = new Task<IEnumerable<TCatalogType>>((param) =>
            {
                Func<IEnumerable<TCatalogType>> func = param as Func<IEnumerable<TCatalogType>>;
                return func();    // aufrufen!
            },
            (Object)loadCatalogEntriesFunc);


            t.ContinueWith((task) =>
            {
                // A faulted task or a null result leaves the list empty, but IsLoaded is still set
                // and the callback still runs. Reading task.Exception marks the fault as observed.
                if (task.IsCompleted)
                {
                    // Ergebnisse in den Buffer laden ...
                    if (task.Status == TaskStatus.RanToCompletion && task.Result != null) this.AddRange(task.Result);
                    else if (task.IsFaulted) { AggregateException observed = task.Exception; }
                    this.IsLoaded = true;

                    // externe Repraesentation updaten
                    if (afterLoadAction != null)
                    {
                        // The callback receives this list itself, already filled, not a separate
                        // copy.
                        afterLoadAction(this);
                    }
                }
            }, uiTaskScheduler);

            t.Start();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
