using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CSharpUtilities;

namespace WeatherData
{
    /// <summary>
    /// An immutable collection of information about the holidays and daylight
    /// savings that are designated for simulation by the HOLIDAYS/DAYLIGHT
    /// SAVINGS header record in an EnergyPlus Weather file.
    /// </summary>
    public class HolidaysAndDaylightSavingsDescriptor
    {
        /// <summary>
        /// Keyword identifier for records of this type.
        /// </summary>
        internal const string KeywordTag = "HOLIDAYS/DAYLIGHT SAVINGS";

        /// <summary>
        /// Field indexes for records of this type.
        /// </summary>
        enum Fields : int
        {
            /// <summary>
            /// Records keyword identifier.
            /// </summary>
            Keyword = 0,
            
            /// <summary>
            /// Records whether or not a leap year is observed.
            /// </summary>
            LeapYearObserved = 1,

            /// <summary>
            /// Records the first element in the daylight savings start/end
            /// record.
            /// </summary>
            DaylightSavingsDataStart = 2,

            /// <summary>
            /// Records the number of holidays included in the list.
            /// </summary>
            HolidayCount = 4,

            /// <summary>
            /// Records the first element of the first holiday in the list.
            /// </summary>
            HolidayDataStart = 5,
        }

        /// <summary>
        /// Legal (true, false) choices for certain entries.
        /// </summary>
        enum BooleanChoice: int
        {
            /// <summary>
            /// Indicates false.
            /// </summary>
            No = 0,

            /// <summary>
            /// Indicates true.
            /// </summary>
            Yes = 1,
        }


        /// <summary>
        /// True if a leap year observed.
        /// </summary>
        readonly bool mLeapYearObserved;

        /// <summary>
        /// Describes the start and end of daylight savings time.
        /// </summary>
        readonly DaylightSavings mDaylightSavings;

        /// <summary>
        /// Read-only collection describing days set in this object.
        /// </summary>
        readonly ReadOnlyCollection<Holiday> mHolidays;


        /// <summary>
        /// Initializes a new <see cref="WeatherData.HolidaysAndDaylightSavingsDescriptor"/>
        /// instance with the specified elements.
        /// </summary>
        /// <param name="leapYearObserved">Whether or not leap year is observed.</param>
        /// <param name="daylightSavings">Start and stop for daylight savings</param>
        /// <param name="holidays">List of holidays.</param>
        public HolidaysAndDaylightSavingsDescriptor(bool leapYearObserved, DaylightSavings daylightSavings, IList<Holiday> holidays)
        {
            mLeapYearObserved = leapYearObserved;
            mDaylightSavings = daylightSavings;
            mHolidays = new ReadOnlyCollection<Holiday>(holidays);
        }

        
        /// <summary>
        /// True if leap years are observed, False if not.
        /// </summary>
        public bool LeapYearObserved
        {
            get { return mLeapYearObserved; }
        }

        /// <summary>
        /// Gets information on when daylight savings are set to start and end.
        /// </summary>
        public DaylightSavings DaylightSavings
        {
            get { return mDaylightSavings; }
        }

        /// <summary>
        /// List of holidays set in this object.
        /// </summary>
        public ReadOnlyCollection<Holiday> Holidays
        {
            get { return mHolidays; }
        }


        /// <summary>
        /// Converts the instance to its canonical string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append(KeywordTag);
            builder.Append(ParsingUtilities.FieldDelimiter);

            // The enum is appended by name, so output is "Yes" or "No"; Parse accepts these names
            // through Enum.Parse.
            builder.Append(BoolToBooleanChoice(this.LeapYearObserved));
            builder.Append(ParsingUtilities.FieldDelimiter);

            // DaylightSavings is assumed to serialize to exactly two fields, matching the fixed
            // two-field slice in Parse; otherwise HolidayCount no longer sits at index 4.
            builder.Append(this.DaylightSavings.ToString());
            builder.Append(ParsingUtilities.FieldDelimiter);

            // A null keyword gives the holiday count followed by the holidays, placing the count
            // at field 4 as Fields.HolidayCount expects.
            builder.Append(ParsingUtilities.ListToString(null, this.Holidays));

            return builder.ToString();
        }

        /// <summary>
        /// Parses an entry for daylight holidays and savings from a EnergyPlus
        /// Weather file or EPW format.
        /// </summary>
        /// <param name="source">Input string to parse.</param>
        /// <returns>Reference to a new data list populated with the input
        /// record.</returns>
        public static HolidaysAndDaylightSavingsDescriptor Parse(string source)
        {
            string[] fields = ParsingUtilities.SplitFields(source);

            if (!KeywordTag.Equals(fields[(int) Fields.Keyword]))
            {
                throw new FormatException("String not recognized as a valid HolidaysAndDaylightSavingsDescriptor");
            }

            // Enum.Parse accepts either a name such as "Yes" or a numeric string such as "1"; a
            // numeric value outside the enum parses without error and maps to false here because
            // it is not Yes.
            bool leapYearObserved = BooleanChoiceToBool(
                (BooleanChoice) Enum.Parse(typeof(BooleanChoice), fields[(int) Fields.LeapYearObserved]));

            DaylightSavings daylightSavings = DaylightSavings.ParseFromFields(
                ArrayProducer.Slice(fields, (int) Fields.DaylightSavingsDataStart, DaylightSavings.FieldCount));

            int holidayCount = ParsingUtilities.ParseInt(
                fields[(int) Fields.HolidayCount]);
            Holiday[] holidays = new Holiday[holidayCount];
            for (int indexHoliday = 0; indexHoliday < holidayCount; indexHoliday++)
            {
                // Holidays start at field 5; for example, with a FieldCount of 2, the second
                // holiday occupies fields 7 and 8.
                int indexHolidayStart =
                    ((int) Fields.HolidayDataStart) +
                    indexHoliday * Holiday.FieldCount;
                holidays[indexHoliday] = Holiday.ParseFromFields(
                    ArrayProducer.Slice(fields, indexHolidayStart, Holiday.FieldCount));
            }

            return new HolidaysAndDaylightSavingsDescriptor(leapYearObserved, daylightSavings, holidays);
        }

        /// <summary>
        /// Converts a <see cref="BooleanChoice"/> to <see cref="bool"/> for
        /// legibility in the code.
        /// </summary>
        /// <param name="choice">The selected flag.</param>
        /// <returns>The associated value.</returns>
        static bool BooleanChoiceToBool(BooleanChoice choice)
        {
            // Any value other than Yes, including undefined numeric values, is treated as false.
            return choice == BooleanChoice.Yes;
        }

        /// <summary>
        /// Converts a <see cref="bool"/> to <see cref="BooleanChoice"/> for
        /// legibility in the code.
        /// </summary>
        /// <param name="value">The value in boolean logic.</param>
        /// <returns>The associated value in the appropriate legacy flag.</returns>
        static BooleanChoice BoolToBooleanChoice(bool value)
        {
            return (value) ? BooleanChoice.Yes : BooleanChoice.No;
        }
    }
}
