using System.Collections.Generic;

namespace Sdk
{
    /// <summary>
    /// Array helpers for any element type.
    /// </summary>
    public class ext<T>
    {
        /// <summary>
        /// A new array with item appended; a null array makes a one-element array.
        /// </summary>
        public static T[] AddOrMake(T[] arr, T item)
        {
            return Tools.AddToArr(arr, item);
        }

        /// <summary>
        /// A new array without the element at index.
        /// </summary>
        public static T[] RemoveFromArrByIndex(T[] arr, int index)
        {
            return Tools.RemoveFromArr(arr, index);
        }

        /// <summary>
        /// Makes list hold exactly arr's elements (a new list when it is null).
        /// </summary>
        public static void ArrToList(T[] arr, ref List<T> list)
        {
            if (list == null)
            {
                list = new List<T>();
            }
            list.Clear();
            if (arr != null)
            {
                list.AddRange(arr);
            }
        }
    }
}
