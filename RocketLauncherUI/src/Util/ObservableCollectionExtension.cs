using System;
using System.Collections.ObjectModel;
using RocketLauncher.UI.ExtensionMethods;

namespace RocketLauncher.UI.Util
{
    public static class ObservableCollectionExtension
    {
        /// <summary>
        /// Sorts the collection in place, ascending (SortingExtension.SortCollection).
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection) where T : IComparable<T>
        {
            collection.SortCollection();
        }
    }
}
