/*
 * Represents a weather station location line. The line begins with the LOCATION keyword, followed
 * by city, region, country, data source, WMO number, latitude, longitude, time zone and elevation.
 * ToString writes the keyword and the nine values in that order. Parse splits the line with
 * ParsingUtilities, reads each column by its position in the private Fields enum, and skips the
 * keyword column. The floats are written with invariant formatting, so the decimal separator is
 * always a period.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace WeatherData {
    public class Location {

        /// <summary>
        /// ToString writes this as the first column; Parse does not compare the first column
        /// against it and only skips index 0.
        /// </summary>
        internal const string KeywordTag = "LOCATION";

        private readonly string mCity;
        private readonly string mRegion;
        private readonly string mCountry;
        private readonly string mSource;
        private readonly int mWMO;
        private readonly float mLatitude;
        private readonly float mLongitude;
        private readonly float mTimeZone;
        private readonly float mElevationMeters;

        public Location(
            string city,
            string region,
            string country,
            string source,
            int wmo,
            float latitude,
            float longitude,
            float timeZone,
            float elevationMeters) {
            this.mCity = city;
            this.mRegion = region;
            this.mCountry = country;
            this.mSource = source;
            this.mWMO = wmo;
            this.mLatitude = latitude;
            this.mLongitude = longitude;
            this.mTimeZone = timeZone;
            this.mElevationMeters = elevationMeters;
        }

        public string City { get { return mCity; } }
        public string Region { get { return mRegion; } }
        public string Country { get { return mCountry; } }
        public string Source { get { return mSource; } }
        public int WMO { get { return mWMO; } }
        public float Latitude { get { return mLatitude; } }
        public float Longitude { get { return mLongitude; } }
        public float TimeZone { get { return mTimeZone; } }
        public float ElevationMeters { get { return mElevationMeters; } }

        public override string ToString() {
            StringBuilder b = new StringBuilder();
            b.Append(KeywordTag);
            b.Append(",");
            b.Append(City);
            b.Append(",");
            b.Append(Region);
            b.Append(",");
            b.Append(Country);
            b.Append(",");
            b.Append(Source);
            b.Append(",");
            b.Append(WMO);
            b.Append(",");
            // InvariantInfo keeps the decimal separator a period, so a value such as -2.5 is never
            // written as "-2,5", which would split it across two columns.
            b.Append(Latitude.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(Longitude.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(TimeZone.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(ElevationMeters.ToString(NumberFormatInfo.InvariantInfo));
            return b.ToString();
        }

        public static Location Parse(string source) {
            string[] fields = ParsingUtilities.SplitFields(source);
            // Columns are read by enum position, so index 0 holds the keyword and index 9 the
            // elevation. WMO is the only column given a fallback, 0, through ParseIntWithDefault.
            // The four float columns use ParseFloat without one, and the text columns are taken
            // verbatim. An array shorter than ten entries throws IndexOutOfRangeException.
            return new Location(fields[(int) Fields.City],
                                fields[(int) Fields.Region],
                                fields[(int) Fields.Country],
                                fields[(int) Fields.Source],
                                ParsingUtilities.ParseIntWithDefault(fields[(int) Fields.WMO], 0),
                                ParsingUtilities.ParseFloat(fields[(int) Fields.Latitude]),
                                ParsingUtilities.ParseFloat(fields[(int) Fields.Longitude]),
                                ParsingUtilities.ParseFloat(fields[(int) Fields.TimeZone]),
                                ParsingUtilities.ParseFloat(fields[(int) Fields.Elevation]));
        }

        /// <summary>
        /// Evaluates to 10, with the keyword column counted.
        /// </summary>
        private static readonly int FieldCount = Enum.GetValues(typeof(Fields)).Length;

        /// <summary>
        /// The column order read by Parse, with the keyword at position zero.
        /// </summary>
        private enum Fields {
            Keyword,
            City,
            Region,
            Country,
            Source,
            WMO,
            Latitude,
            Longitude,
            TimeZone,
            Elevation,
        }
    }
}
