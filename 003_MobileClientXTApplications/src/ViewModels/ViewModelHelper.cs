/*
 * Maps domain objects onto the matching instances of a base list by comparing their Id strings, so
 * a selection refers to the very objects the list holds; a force flag keeps items that have no
 * match.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MobileClientXT.Domain;

namespace MobileClientXT.Applications.ViewModels
{
    public class ViewModelHelper
    {
        public static ObservableCollection<TDomain> InitalizeObservableCollection<TDomain>(IEnumerable<TDomain> selectedItems, IEnumerable<TDomain> baseList, bool force = false) where TDomain : DomainType
        {
            ObservableCollection<TDomain> result = new ObservableCollection<TDomain>();

            if (selectedItems != null && selectedItems.Count() > 0)
            {
                TDomain searchResult;

                foreach (TDomain selectedItem in selectedItems)
                {
                    // The first base item with an equal Id wins; for example, selected Ids A and X
                    // against a base list of A and B give [A], or with force [A, X], where X is
                    // the passed object.
                    if ((searchResult = baseList.FirstOrDefault(val => string.Equals(val.Id, selectedItem.Id))) != null)
                    {
                        result.Add(searchResult);
                    }
                    else if (force)
                    {
                        result.Add(selectedItem);
                    }
                }
            }
            return result;
        }

        public static TDomain InitializeSelectedItemSelection<TDomain>(TDomain selectedItem, IEnumerable<TDomain> baseList, bool force = false) where TDomain : DomainType
        {
            if (selectedItem == null || baseList == null)
            {
                return null;
            }

            TDomain searchResult = baseList.FirstOrDefault(val => string.Equals(val.Id, selectedItem.Id));

            // Without a match, force returns the passed item instead of null.
            return (force && searchResult == null) ? selectedItem : searchResult;
        }
    }
}
