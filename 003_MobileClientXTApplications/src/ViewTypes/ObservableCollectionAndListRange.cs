using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MobileClientXT.Applications.ViewTypes
{
    /// <summary>
    /// Observable collection filled from a list in one step.
    /// </summary>
    public class ObservableCollectionAndListRange<T> : ObservableCollection<T>
    {
        public ObservableCollectionAndListRange(List<T> list) : base(list)
        {
        }

    }
}
