/*
 * Pairs a holiday name with a DayOfYear and converts both to and from a two-column comma record,
 * with the name first.
 */
using System;
using System.Linq;
using System.Text;

namespace WeatherData {
    public class Holiday {

        enum Fields {
            Name,
            Date,
        }

        internal static readonly int FieldCount = Enum.GetValues(typeof(Fields)).Length;

        private readonly string mName;
        private readonly DayOfYear mDate;

        public Holiday(string name, DayOfYear date) {
            this.mName = name;
            this.mDate = date;
        }

        public string Name { get { return mName; } }
        public DayOfYear Date { get { return mDate; } }

        public override string ToString() {
            StringBuilder b = new StringBuilder();
            b.Append(Name);
            b.Append(",");
            // Date prints through DayOfYear.ToString, so a DayOfYear.NullValue date writes "0",
            // which Parse reads back as the same null value.
            b.Append(Date.ToString());
            return b.ToString();
        }

        public static Holiday Parse(string source) {
            return ParseFromFields(ParsingUtilities.SplitFields(source));
        }

        internal static Holiday ParseFromFields(string[] fields) {
            // The name is used verbatim; only indexes 0 and 1 are read, so a shorter array throws
            // IndexOutOfRangeException.
            return new Holiday(
                 fields[(int)Fields.Name],
                 DayOfYear.Parse(fields[(int)Fields.Date]));
        }
    }
}
