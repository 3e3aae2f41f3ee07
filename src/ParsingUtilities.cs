using System;
using System.Collections;
using System.Text;

namespace WeatherData
{
    /// <summary>
    /// Provides a library of utility functions for parsing and composing
    /// working with the EnergyPlus WeatherFile and EPW string formats.
    /// </summary>
    abstract class ParsingUtilities
    {
        /// <summary>
        /// Holds the delimiter for separating fields in a EnergyPlus weather
        /// data format.
        /// </summary>
        public const string FieldDelimiter = ",";

        /// <summary>
        /// Holds the character of the field delimiter as a local array.
        /// Used to split CSV fields more efficiently.
        /// </summary>
        static readonly char[] FieldDelimiterArray = ParsingUtilities.FieldDelimiter.ToCharArray();

        /// <summary>
        /// Splits the fields of a record in the EnergyPlus Weather file or EPW
        /// formats. This function also sets all the entries trimmed to ensure
        /// that whitespace padding that may occur when editing the file by hand
        /// does not prevent the values from parsing.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string[] SplitFields(string source)
        {
            // Split keeps empty entries, so "a,,b" gives three fields and a trailing delimiter
            // gives a final empty field; field positions therefore stay stable for index-based
            // parsing.
            string[] splitFields = source.Split(FieldDelimiterArray);

            string[] result = new string[splitFields.Length];
            for (int index = 0; index < splitFields.Length; index++)
            {
                // Trimming every field lets hand-padded values such as " 12 " still match keywords
                // and parse as numbers.
                result[index] = splitFields[index].Trim();
            }

            return result;
        }

        /// <summary>
        /// Parses an integer from an entry in a CSV-style format. An
        /// appropriate error message will be included in the exception if a
        /// parsing failure occurs.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static int ParseInt(string source)
        {
            try
            {
                // int.Parse uses the current culture and also throws ArgumentNullException on null
                // and OverflowException on out-of-range text; only FormatException is rewrapped
                // here.
                return int.Parse(source);
            }
            catch (FormatException parseException)
            {
                throw new FormatException("Input string " + source + " is not a valid integer", parseException);
            }
        }

        /// <summary>
        /// Parses an integer from an entry in a CSV-style format, returning
        /// null if the entry is empty or does not parse correctly.
        ///
        /// Since we would like to parse the integer with C# value types, we
        /// must return null to represent a value that might have failed to
        /// parse.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static int? ParseOptionalInt(string source)
        {
            // Empty input returns null without throwing, so blank optional fields cost no
            // exception.
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            try
            {
                return ParseInt(source);
            }
            catch (FormatException)
            {
                // Only FormatException becomes null; an OverflowException from ParseInt still
                // propagates to the caller.
                return null;
            }
        }

        /// <summary>
        /// Parses an integer from an entry in a CSV-style format, returning a
        /// default value if the entry is empty or does not parse correctly.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int ParseIntWithDefault(string source, int defaultValue)
        {
            int? result = ParseOptionalInt(source);
            if (result == null)
            {
                return defaultValue;
            }

            return (int) result;
        }

        /// <summary>
        /// Parses a float from an entry in a CSV-style format. An
        /// appropriate error message will be included in the exception if a
        /// parsing failure occurs.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static float ParseFloat(string source)
        {
            try
            {
                // InvariantInfo fixes '.' as the decimal separator, so "1.5" parses the same under
                // any machine culture and a comma never conflicts with the field delimiter.
                return float.Parse(source, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            catch (FormatException parseException)
            {
                throw new FormatException("Input string " + source + " is not a valid float", parseException);
            }
        }

        /// <summary>
        /// Parses a float from an entry in a CSV-style format, returning
        /// null if the entry is empty or does not parse correctly.
        ///
        /// Since we would like to parse the float with C# value types, we
        /// must return null to represent a value that might have failed to
        /// parse.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static float? ParseOptionalFloat(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            try
            {
                return ParseFloat(source);
            }
            catch (FormatException)
            {
                // As with integers, a malformed float yields null, while overflow or other
                // exceptions propagate.
                return null;
            }
        }

        /// <summary>
        /// Parses a float from an entry in a CSV-style format, returning a
        /// default value if the entry is empty or does not parse correctly.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static float ParseFloatWithDefault(string source, float defaultValue)
        {
            float? result = ParseOptionalFloat(source);
            if (result == null)
            {
                return defaultValue;
            }

            return (float) result;
        }

        /// <summary>
        /// Converts a list to a string, using "," as the delimiter and
        /// assuming that each element of the list can be converted appropriately
        /// using the ToString() method on the underlying type.
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string ListToString(string keyword, IList list)
        {
            StringBuilder buffer = new StringBuilder();

            // A null keyword omits the leading tag, letting a list be embedded inside a larger
            // record, as the holiday list is.
            if (keyword != null)
            {
                buffer.Append(keyword);
                buffer.Append(FieldDelimiter);
            }

            // The count is always written, so an empty list serializes as "0" with no trailing
            // delimiter; Parse relies on this count to know how many elements follow.
            buffer.Append(list.Count);
            if (0 < list.Count)
            {
                buffer.Append(FieldDelimiter);
                buffer.Append(CSharpUtilities.StringUtilities.Join(FieldDelimiter, list));
            }

            return buffer.ToString();
        }
    }
}
