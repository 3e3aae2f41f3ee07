/*
 * Holds and round-trips the eight-line EPW header: location, design conditions, typical and
 * extreme periods, ground temperatures, holidays and daylight savings, two comment lines, and data
 * periods. Read takes exactly eight lines from a TextReader and dispatches each by the text before
 * its first comma. The reader is left positioned at the first data row. Write emits the same eight
 * lines in a fixed order, with the comment lines rebuilt from their keywords.
 */
using System;
using System.IO;
using System.Linq;
using CSharpUtilities;

namespace WeatherData
{
    public class WeatherHeader
    {
        /// <summary>
        /// In a comment line the keyword is field 0 and the comment text starts at field 1.
        /// </summary>
        enum CommentsFields
        {
            Keyword = 0,
            CommentStart = 1
        }

        /// <summary>
        /// Equals the number of keyword cases in Read; changing one requires changing the other.
        /// </summary>
        private const int HeaderLineCount = 8;
        /// <summary>
        /// Matched exactly, case and space included, against the text before the first comma.
        /// </summary>
        private const string Comments1Keyword = "COMMENTS 1";
        private const string Comments2Keyword = "COMMENTS 2";

        private Location mLocation;
        private DesignConditions mDesignConditions;
        private TypicalAndExtremePeriodList mTypicalAndExtremePeriods;
        private GroundTemperatureList mGroundTemperatures;
        private HolidaysAndDaylightSavingsDescriptor mHolidaysAndDaylightSavings;
        private string mComments1;
        private string mComments2;
        private DataPeriodList mDataPeriods;

        public WeatherHeader(
            Location location,
            DesignConditions designConditions,
            TypicalAndExtremePeriodList typicalAndExtremePeriods,
            GroundTemperatureList groundTemperatures,
            HolidaysAndDaylightSavingsDescriptor holidaysAndDaylightSavings,
            string comments1,
            string comments2, 
            DataPeriodList dataPeriods)
        {
            mLocation = location;
            mDesignConditions = designConditions;
            mTypicalAndExtremePeriods = typicalAndExtremePeriods;
            mGroundTemperatures = groundTemperatures;
            mHolidaysAndDaylightSavings = holidaysAndDaylightSavings;
            mComments1 = comments1;
            mComments2 = comments2;
            mDataPeriods = dataPeriods;
        }

        public Location Location
        {
            get { return mLocation; }
        }

        public DesignConditions DesignConditions
        {
            get { return mDesignConditions; }
        }

        public TypicalAndExtremePeriodList TypicalAndExtremePeriods
        {
            get { return mTypicalAndExtremePeriods; }
        }

        public GroundTemperatureList GroundTemperatures
        {
            get { return mGroundTemperatures; }
        }

        public HolidaysAndDaylightSavingsDescriptor HolidaysAndDaylightSavings
        {
            get { return mHolidaysAndDaylightSavings; }
        }

        public string Comments1
        {
            get { return mComments1; }
        }

        public string Comments2
        {
            get { return mComments2; }
        }

        public DataPeriodList DataPeriods
        {
            get { return mDataPeriods; }
        }

        /// <summary>
        /// Reuses Write, so the string holds all eight lines, each ending with a newline.
        /// </summary>
        public override string ToString()
        {
            var writer = new StringWriter();
            Write(writer);
            return writer.ToString();
        }

        /// <summary>
        /// Always writes in this order, whatever order Read met the lines in, and calls ToString on
        /// each part; a part left null by Read throws here.
        /// </summary>
        public void Write(TextWriter writer)
        {
            writer.WriteLine(Location.ToString());
            writer.WriteLine(DesignConditions.ToString());
            writer.WriteLine(TypicalAndExtremePeriods.ToString());
            writer.WriteLine(GroundTemperatures.ToString());
            writer.WriteLine(HolidaysAndDaylightSavings.ToString());
            writer.Write(Comments1Keyword);
            writer.Write(",");
            writer.WriteLine(Comments1);
            writer.Write(Comments2Keyword);
            writer.Write(",");
            writer.WriteLine(Comments2);
            writer.WriteLine(DataPeriods.ToString());
        }

        public static WeatherHeader Parse(string source)
        {
            return Read(new StringReader(source));
        }

        /// <summary>
        /// Lines may arrive in any order. A repeated keyword overwrites the earlier value, and
        /// because only eight lines are read, the keyword it displaced is never read and its field
        /// stays null. An unknown keyword throws InvalidDataException. A null line at end of input,
        /// or a line with no comma, makes GetKeyword throw.
        /// </summary>
        public static WeatherHeader Read(TextReader sourceStream)
        {
            var weatherHeader = new WeatherHeader();

            for (int i = 0; i < HeaderLineCount; i++)
            {
                string line = sourceStream.ReadLine();

                switch (GetKeyword(line))
                {
                    case WeatherData.Location.KeywordTag:
                        weatherHeader.mLocation = WeatherData.Location.Parse(line);
                        break;
                    case WeatherData.DesignConditions.KeywordTag:
                        weatherHeader.mDesignConditions = WeatherData.DesignConditions.Parse(line);
                        break;
                    case TypicalAndExtremePeriodList.KeywordTag:
                        weatherHeader.mTypicalAndExtremePeriods = TypicalAndExtremePeriodList.Parse(line);
                        break;
                    case GroundTemperatureList.KeywordTag:
                        weatherHeader.mGroundTemperatures = GroundTemperatureList.Parse(line);
                        break;
                    case HolidaysAndDaylightSavingsDescriptor.KeywordTag:
                        weatherHeader.mHolidaysAndDaylightSavings = HolidaysAndDaylightSavingsDescriptor.Parse(line);
                        break;
                    case Comments1Keyword:
                        weatherHeader.mComments1 = ParseComments(line);
                        break;
                    case Comments2Keyword:
                        weatherHeader.mComments2 = ParseComments(line);
                        break;
                    case DataPeriodList.KeywordTag:
                        weatherHeader.mDataPeriods = DataPeriodList.Parse(line);
                        break;
                    default:
                        throw new InvalidDataException("Invalid EPW File Header");
                }
            }
            return weatherHeader;
        }

        private WeatherHeader()
        {
        }

        /// <summary>
        /// Takes the text before the first comma, e.g. "COMMENTS 1,hello" gives "COMMENTS 1". With
        /// no comma, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetKeyword(string line)
        {
            return line.Substring(0, line.IndexOf(","));
        }

        /// <summary>
        /// Drops the keyword field and rejoins the rest with commas, so commas inside the comment
        /// survive. If SplitFields splits at each comma, "COMMENTS 1,a,b" becomes ["COMMENTS
        /// 1","a","b"], then ["a","b"] after the slice, then "a,b".
        /// </summary>
        private static string ParseComments(string source)
        {
            string[] fields = ArrayProducer.Slice(ParsingUtilities.SplitFields(source), (int)CommentsFields.CommentStart);

            return String.Join(",", fields);
        }
    }
}
