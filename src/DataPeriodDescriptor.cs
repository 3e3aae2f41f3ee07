/*
 * Holds one data-period description made of five values: records per hour, a name, an optional
 * starting weekday, and start and end days of the year. ToString writes the values comma-joined in
 * the order of the Fields enum. Parse and ParseFromFields read them back by the same enum
 * positions, so that enum order is the field layout in both directions.
 */
using System;
using System.Linq;
using System.Text;

namespace WeatherData
{
    public class DataPeriodDescriptor
    {
        /// <summary>
        /// Counts the members of Fields (five), so adding or removing an enum member changes this
        /// count with no other edit.
        /// </summary>
        internal static readonly int FieldCount = Enum.GetValues(typeof(Fields)).Length;

        /// <summary>
        /// Member order is the column order: casting a member to int gives its index in the split
        /// field array, e.g. Fields.StartDayOfWeek is 2 and Fields.EndDate is 4.
        /// </summary>
        private enum Fields
        {
            // ReSharper disable UnusedMember.Local
            RecordsPerHour,
            Name,
            StartDayOfWeek,
            StartDate,
            EndDate
            // ReSharper restore UnusedMember.Local
        }

        private readonly int mRecordPerHourCount;
        private readonly string mName;
        /// <summary>
        /// Null when the weekday field was empty on parse.
        /// </summary>
        private readonly DayOfWeek? mStartDayOfWeek;
        private readonly DayOfYear mPeriodStartDate;
        private readonly DayOfYear mPeriodEndDate;

        public DataPeriodDescriptor(
            int recordPerHourCount, 
            string name, 
            DayOfWeek? startDayOfWeek, 
            DayOfYear periodStartDate, 
            DayOfYear periodEndDate)
        {
            mRecordPerHourCount = recordPerHourCount;
            mName = name;
            mStartDayOfWeek = startDayOfWeek;
            mPeriodStartDate = periodStartDate;
            mPeriodEndDate = periodEndDate;
        }

        public int RecordPerHourCount
        {
            get { return mRecordPerHourCount; }
        }

        public string Name
        {
            get { return mName; }
        }

        public DayOfWeek? StartDayOfWeek
        {
            get { return mStartDayOfWeek; }
        }

        public DayOfYear PeriodStartDate
        {
            get { return mPeriodStartDate; }
        }

        public DayOfYear PeriodEndDate
        {
            get { return mPeriodEndDate; }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(RecordPerHourCount);
            builder.Append(",");

            builder.Append(Name);
            builder.Append(",");

            // A null weekday boxes to null and StringBuilder appends nothing, leaving an empty
            // field that ParseFromFields reads back as null; a set weekday is written as its enum
            // name, e.g. "Sunday".
            builder.Append(StartDayOfWeek);
            builder.Append(",");

            builder.Append(PeriodStartDate.ToString());
            builder.Append(",");

            builder.Append(PeriodEndDate.ToString());

            return builder.ToString();
        }

        public static DataPeriodDescriptor Parse(string source)
        {
            return ParseFromFields(ParsingUtilities.SplitFields(source));
        }

        /// <summary>
        /// Fields are taken by enum position, so the array needs at least FieldCount entries or
        /// indexing throws; extra entries are ignored. Enum.Parse is case-sensitive and throws
        /// ArgumentException for a name it does not know; numeric strings such as "0" are also
        /// accepted and give the matching weekday.
        /// </summary>
        internal static DataPeriodDescriptor ParseFromFields(string[] fields)
        {
            DayOfWeek? startDayOfWeek = null;
            if (!String.IsNullOrEmpty(fields[(int)Fields.StartDayOfWeek]))
            {
                startDayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), fields[(int)Fields.StartDayOfWeek]);
            }

            return new DataPeriodDescriptor(
                ParsingUtilities.ParseInt(fields[(int)Fields.RecordsPerHour]),
                fields[(int)Fields.Name],
                startDayOfWeek,
                DayOfYear.Parse(fields[(int)Fields.StartDate]),
                DayOfYear.Parse(fields[(int)Fields.EndDate]));
        }
    }
}
