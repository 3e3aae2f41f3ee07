/*
 * Holds a daylight-savings span as a start day and an end day of the year. ToString writes them as
 * two comma-joined fields, and Parse splits a line and reads them back by the positions in Fields.
 */
using System.Text;

namespace WeatherData
{
    public class DaylightSavings
    {
        private enum Fields
        {
            StartDay,
            EndDay
        }

        /// <summary>
        /// Fixed by hand at two, matching the two members of Fields, so both must be changed
        /// together.
        /// </summary>
        internal const int FieldCount = 2;

        private readonly DayOfYear mStartDay;
        private readonly DayOfYear mEndDay;

        public DaylightSavings(DayOfYear startDay, DayOfYear endDay)
        {
            mStartDay = startDay;
            mEndDay = endDay;
        }

        public DayOfYear StartDay
        {
            get { return mStartDay; }
        }

        public DayOfYear EndDay
        {
            get { return mEndDay; }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(StartDay.ToString());
            builder.Append(",");

            builder.Append(EndDay.ToString());

            return builder.ToString();
        }

        public static DaylightSavings Parse(string source)
        {
            return ParseFromFields(ParsingUtilities.SplitFields(source));
        }

        /// <summary>
        /// Index 0 is the start day and index 1 the end day; an array shorter than two throws, and
        /// extra entries are ignored.
        /// </summary>
        internal static DaylightSavings ParseFromFields(string[] fields)
        {
            return new DaylightSavings(DayOfYear.Parse(fields[(int) Fields.StartDay]), DayOfYear.Parse(fields[(int) Fields.EndDay]));
        }
    }
}
