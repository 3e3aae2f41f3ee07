/*
 * Describes a named period of the year, marked Typical or Extreme, with start and end dates. It
 * converts the period to and from a four-column comma record in the order name, type, start, end.
 * The type is written by its enum name and the dates through DayOfYear, so each piece of ToString
 * output matches what ParseFromFields expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WeatherData {
    public class TypicalOrExtremePeriod {

        public enum PeriodTypes {
            Typical,
            Extreme,
        }

        enum Fields {
            Name,
            PeriodType,
            StartDate,
            EndDate,
        }

        internal static readonly int FieldCount = Enum.GetValues(typeof(Fields)).Length;

        private readonly string mName;
        private readonly PeriodTypes mPeriodType;
        private readonly DayOfYear mStartDate;
        private readonly DayOfYear mEndDate;

        public TypicalOrExtremePeriod(string name, PeriodTypes periodType, DayOfYear startDate, DayOfYear endDate) {
            this.mName = name;
            this.mPeriodType = periodType;
            this.mStartDate = startDate;
            this.mEndDate = endDate;
        }

        public string Name { get { return mName; } }
        public PeriodTypes PeriodType { get { return mPeriodType; } }
        public DayOfYear StartDate { get { return mStartDate; } }
        public DayOfYear EndDate { get { return mEndDate; } }

        public override string ToString() {
            StringBuilder b = new StringBuilder();
            b.Append(Name);
            b.Append(",");
            b.Append(PeriodType.ToString());
            b.Append(",");
            b.Append(StartDate.ToString());
            b.Append(",");
            b.Append(EndDate.ToString());
            return b.ToString();
        }

        public static TypicalOrExtremePeriod Parse(string source) {
            return ParseFromFields(ParsingUtilities.SplitFields(source));
        }

        /// <summary>
        /// Accepts any IList&lt;string&gt;, including the string array from SplitFields; only
        /// indexes 0 to 3 are read.
        /// </summary>
        internal static TypicalOrExtremePeriod ParseFromFields(IList<string> fields) {
            return new TypicalOrExtremePeriod(
                fields[(int)Fields.Name],
                (PeriodTypes)Enum.Parse(typeof(PeriodTypes), fields[(int)Fields.PeriodType]),
                DayOfYear.Parse(fields[(int)Fields.StartDate]),
                DayOfYear.Parse(fields[(int)Fields.EndDate]));
        }
    }
}
