/*
 * Sorts an ObservableCollection in place through Move calls, so observers get move notifications
 * rather than a reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace RocketLauncher.UI.ExtensionMethods
{
    public static class SortingExtension
    {
        public static void SortCollection<T>(this ObservableCollection<T> collection, bool desc = false) where T : IComparable<T>
        {
            List<T> sorted = collection.OrderBy(x => x).ToList();
            if (desc) sorted.Reverse();
            for (int i = 0; i < sorted.Count(); i++)
            {
                // Earlier slots already hold sorted items, so searching from i finds sorted[i].
                int j = i;
                while (!EqualityComparer<T>.Default.Equals(collection[j], sorted[i])) j++;
                collection.Move(j, i);
            }
        }

    }
}
