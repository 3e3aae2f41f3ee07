using System.Collections;
using System.Text;

namespace CSharpUtilities
{
    /// <summary>
    /// Provides a library of utility functions for composing strings.
    /// </summary>
    abstract class StringUtilities
    {
        /// <summary>
        /// Joins the ToString() form of each element of a list, separated by
        /// the delimiter.
        /// </summary>
        /// <param name="delimiter"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string Join(string delimiter, IList list)
        {
            StringBuilder buffer = new StringBuilder();
            for (int index = 0; index < list.Count; index++)
            {
                if (0 < index)
                {
                    buffer.Append(delimiter);
                }
                buffer.Append(list[index].ToString());
            }

            return buffer.ToString();
        }
    }
}
