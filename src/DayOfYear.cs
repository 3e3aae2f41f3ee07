/*
 * Holds a month and day pair and converts it to and from text: Parse accepts a slash or a space
 * between the two numbers, and ToString writes them back with a slash. The text "0" stands for no
 * date and maps to one shared instance of the nested subclass. That instance's IsNull returns true
 * and its ToString returns "0" again, so both forms round-trip.
 */
using System;
using System.Linq;
using System.Text;

namespace WeatherData {
    public class DayOfYear {

        private static readonly char[] kDelimiters = new char[] { '/', ' ' };
        private static readonly char kOutputDelimiter = kDelimiters[0];
        private readonly int mMonth;
        private readonly int mDay;

        public DayOfYear(int month, int day) {
            mMonth = month;
            mDay = day;
        }

        public int Month { get { return mMonth; } }
        public int Day { get { return mDay; } }

        public virtual bool IsNull() {
            return false;
        }

        public override string ToString() {
            StringBuilder b = new StringBuilder();
            b.Append(Month);
            b.Append(kOutputDelimiter);
            b.Append(Day);
            return b.ToString();
        }

        public static DayOfYear Parse(string value) {
            if ("0".Equals(value))
                return NullValue;

            // RemoveEmptyEntries drops the blanks left by adjacent delimiters, so "3 / 15" gives
            // ["3","15"]; only parts[0] and parts[1] are read, as month and day.
            string[] parts = value.Split(kDelimiters, StringSplitOptions.RemoveEmptyEntries);
            return new DayOfYear(
                ParsingUtilities.ParseInt(parts[0]),
                ParsingUtilities.ParseInt(parts[1]));
        }

        public static DayOfYear NullValue { get { return sNullValue; } }
        static private readonly DayOfYear sNullValue = new NullDayOfYear();

        class NullDayOfYear : DayOfYear {
            internal const string StringRepresentation = "0";

            public NullDayOfYear()
                : base(0, 0) { }

            public override bool IsNull() {
                return true;
            }

            public override string ToString() {
                return StringRepresentation;
            }
        }
    }
}
