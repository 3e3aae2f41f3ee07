using System;
using System.Collections;

namespace CSharpUtilities
{
    /// <summary>
    /// Provides a library of utility functions that produce new arrays from
    /// existing arrays and collections.
    /// </summary>
    abstract class ArrayProducer
    {
        /// <summary>
        /// Copies the elements of an array from the specified start to its
        /// end into a new array.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public static T[] Slice<T>(T[] source, int start)
        {
            return Slice(source, start, source.Length - start);
        }

        /// <summary>
        /// Copies count elements of an array, beginning at the specified
        /// start, into a new array. Array.Copy throws ArgumentException when
        /// the source holds fewer than start + count elements.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static T[] Slice<T>(T[] source, int start, int count)
        {
            T[] result = new T[count];
            Array.Copy(source, start, result, 0, count);
            return result;
        }

        /// <summary>
        /// Copies the elements of a collection into a new array, so that
        /// writing into the result leaves the collection unchanged.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T[] ToArray<T>(ICollection source)
        {
            T[] result = new T[source.Count];
            source.CopyTo(result, 0);
            return result;
        }
    }
}
