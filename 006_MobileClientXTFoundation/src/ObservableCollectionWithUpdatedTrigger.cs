/*
 * ObservableCollection that also carries an UpdateFinishedAction callback for
 * IListWithUpdateTrigger.
 */
using System;
using System.Collections.ObjectModel;

namespace MobileClientXT.Foundation
{
    public class ObservableCollectionWithUpdatedTrigger<T> : ObservableCollection<T>, IListWithUpdateTrigger
    {
        public Action UpdateFinishedAction { get; set; }
    }
}
