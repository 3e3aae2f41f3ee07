/*
 * Holds one timestamped weather row of 32 comma-separated values: five date and time parts, a
 * data-source and uncertainty flag list, and 26 readings. Parse splits a line and assigns each
 * field by its Fields position. Most float readings go through ParseFloatDataField, which stores 0
 * for an absent value and marks that reading's source and uncertainty flags invalid if they were
 * still unknown. ToString writes the values back in the same order, with floats in the invariant
 * culture. The flag list must therefore be parsed before any flagged reading.
 */
using System.Linq;
using System.Globalization;
using System.Text;

namespace WeatherData
{
    public class WeatherEntry
    {
        /// <summary>
        /// Positions run from Year at 0 to DaysSinceLastSnowfall at 31, so a parsed line needs at
        /// least 32 fields; inserting a member shifts every later index and the ToString order must
        /// follow.
        /// </summary>
        internal enum Fields
        {
            // ReSharper disable UnusedMember.Local
            Year = 0,
            Month,
            Day,
            Hour,
            Minute,
            DataSourceAndUncertaintyFlags,
            DryBulbTemperature,
            DewPointTemperature,
            RelativeHumidity,
            AtmosphericStationPressure,
            ExtraterrestrialHorizontalRadiation,
            ExtraterrestrialDirectNormalRadiation,
            HorizontalInfraredRadiationFromSky,
            GlobalHorizontalRadiation,
            DirectNormalRadiation,
            DiffuseHorizontalRadiation,
            GlobalHorizontalIlluminance,
            DirectNormalIlluminance,
            DiffuseHorizontalIlluminance,
            ZenithLuminance,
            WindDirection,
            WindSpeed,
            TotalSkyCover,
            OpaqueSkyCover,
            Visibility,
            CeilingHeight,
            PresentWeatherObservation,
            PresentWeatherCodes,
            PrecipitableWater,
            AerosolOpticalDepth,
            SnowDepth,
            DaysSinceLastSnowfall
            // ReSharper restore UnusedMember.Local
        }

        /// <summary>
        /// Stored by ParseIntWithDefault for the two present-weather integers when their field
        /// gives no value; no flags are touched for them.
        /// </summary>
        private const int DefaultIntFieldValue = 0;
        /// <summary>
        /// Value stored when a float reading is absent.
        /// </summary>
        private const float DefaultFloatFieldValue = 0;

        /// <summary>
        /// Not readonly because Parse builds an instance with the private constructor and then
        /// assigns each field directly.
        /// </summary>
        private int mYear;
        private int mMonth;
        private int mDay;
        private int mHour;
        private int mMinute;

        /// <summary>
        /// Parse fills this list first, and ParseFloatDataField then passes it to ApplyInvalidFlags
        /// for each absent reading, so it can be changed while the entry is being built.
        /// </summary>
        private DataSourceAndUncertaintyFlagList mDataSourceAndUncertaintyFlags;

        private float mDryBulbTemperature;
        private float mDewPointTemperature;
        private float mRelativeHumidity;
        private float mAtmosphericStationPressure;
        private float mExtraterrestrialHorizontalRadiation;
        private float mExtraterrestrialDirectNormalRadiation;
        private float mHorizontalInfraredRadiationFromSky;
        private float mGlobalHorizontalRadiation;
        private float mDirectNormalRadiation;
        private float mDiffuseHorizontalRadiation;
        private float mGlobalHorizontalIlluminance;
        private float mDirectNormalIlluminance;
        private float mDiffuseHorizontalIlluminance;
        private float mZenithLuminance;
        private float mWindDirection;
        private float mWindSpeed;
        private float mTotalSkyCover;
        private float mOpaqueSkyCover;
        private float mVisibility;
        private float mCeilingHeight;
        /// <summary>
        /// Whole-number codes, read with ParseIntWithDefault rather than the flagged float path.
        /// </summary>
        private int mPresentWeatherObservation;
        private int mPresentWeatherCodes;
        private float mPrecipitableWater;
        private float mAerosolOpticalDepth;
        private float mSnowDepth;
        private float mDaysSinceLastSnowfall;

        /// <summary>
        /// Stores every argument as given, with no range checks and no flag adjustment for absent
        /// readings.
        /// </summary>
        public WeatherEntry(
            int year,
            int month,
            int day,
            int hour,
            int minute,
            DataSourceAndUncertaintyFlagList dataSourceAndUncertaintyFlags,
            float dryBulbTemperature,
            float dewPointTemperature,
            float relativeHumidity,
            float atmosphericStationPressure,
            float extraterrestrialHorizontalRadiation,
            float extraterrestrialDirectNormalRadiation,
            float horizontalInfraredRadiationFromSky,
            float globalHorizontalRadiation,
            float directNormalRadiation,
            float diffuseHorizontalRadiation,
            float globalHorizontalIlluminance,
            float directNormalIlluminance,
            float diffuseHorizontalIlluminance,
            float zenithLuminance,
            float windDirection,
            float windSpeed,
            float totalSkyCover,
            float opaqueSkyCover,
            float visibility,
            float ceilingHeight,
            int presentWeatherObservation,
            int presentWeatherCodes,
            float precipitableWater,
            float aerosolOpticalDepth,
            float snowDepth,
            float daysSinceLastSnowfall)
        {
            mYear = year;
            mMonth = month;
            mDay = day;
            mHour = hour;
            mMinute = minute;
            mDataSourceAndUncertaintyFlags = dataSourceAndUncertaintyFlags;
            mDryBulbTemperature = dryBulbTemperature;
            mDewPointTemperature = dewPointTemperature;
            mRelativeHumidity = relativeHumidity;
            mAtmosphericStationPressure = atmosphericStationPressure;
            mExtraterrestrialHorizontalRadiation = extraterrestrialHorizontalRadiation;
            mExtraterrestrialDirectNormalRadiation = extraterrestrialDirectNormalRadiation;
            mHorizontalInfraredRadiationFromSky = horizontalInfraredRadiationFromSky;
            mGlobalHorizontalRadiation = globalHorizontalRadiation;
            mDirectNormalRadiation = directNormalRadiation;
            mDiffuseHorizontalRadiation = diffuseHorizontalRadiation;
            mGlobalHorizontalIlluminance = globalHorizontalIlluminance;
            mDirectNormalIlluminance = directNormalIlluminance;
            mDiffuseHorizontalIlluminance = diffuseHorizontalIlluminance;
            mZenithLuminance = zenithLuminance;
            mWindDirection = windDirection;
            mWindSpeed = windSpeed;
            mTotalSkyCover = totalSkyCover;
            mOpaqueSkyCover = opaqueSkyCover;
            mVisibility = visibility;
            mCeilingHeight = ceilingHeight;
            mPresentWeatherObservation = presentWeatherObservation;
            mPresentWeatherCodes = presentWeatherCodes;
            mPrecipitableWater = precipitableWater;
            mAerosolOpticalDepth = aerosolOpticalDepth;
            mSnowDepth = snowDepth;
            mDaysSinceLastSnowfall = daysSinceLastSnowfall;
        }

        /// <summary>
        /// Used only by Parse, which sets every field afterwards.
        /// </summary>
        private WeatherEntry()
        {
        }

        public int Year
        {
            get { return mYear; }
        }

        public int Month
        {
            get { return mMonth; }   
        }

        public int Day
        {
            get { return mDay; }
        }

        public int Hour
        {
            get { return mHour; }
        }

        public int Minute
        {
            get { return mMinute; }
        }

        public DataSourceAndUncertaintyFlagList DataSourceAndUncertaintyFlags
        {
            get { return mDataSourceAndUncertaintyFlags; }
        }

        public float DryBulbTemperature
        {
            get { return mDryBulbTemperature; }
        }

        public float DewPointTemperature
        {
            get { return mDewPointTemperature; }
        }

        public float RelativeHumidity
        {
            get { return mRelativeHumidity; }
        }

        public float AtmosphericStationPressure
        {
            get { return mAtmosphericStationPressure; }
        }

        public float ExtraterrestrialHorizontalRadiation
        {
            get { return mExtraterrestrialHorizontalRadiation; }
        }

        public float ExtraterrestrialDirectNormalRadiation
        {
            get { return mExtraterrestrialDirectNormalRadiation; }
        }

        public float HorizontalInfraredRadiationFromSky
        {
            get { return mHorizontalInfraredRadiationFromSky; }
        }

        public float GlobalHorizontalRadiation
        {
            get { return mGlobalHorizontalRadiation; }
        }

        public float DirectNormalRadiation
        {
            get { return mDirectNormalRadiation; }
        }

        public float DiffuseHorizontalRadiation
        {
            get { return mDiffuseHorizontalRadiation; }
        }

        public float GlobalHorizontalIlluminance
        {
            get { return mGlobalHorizontalIlluminance; }
        }

        public float DirectNormalIlluminance
        {
            get { return mDirectNormalIlluminance; }
        }

        public float DiffuseHorizontalIlluminance
        {
            get { return mDiffuseHorizontalIlluminance; }
        }

        public float ZenithLuminance
        {
            get { return mZenithLuminance; }
        }

        public float WindDirection
        {
            get { return mWindDirection; }
        }

        public float WindSpeed
        {
            get { return mWindSpeed; }
        }

        public float TotalSkyCover
        {
            get { return mTotalSkyCover; }
        }

        public float OpaqueSkyCover
        {
            get { return mOpaqueSkyCover; }
        }

        public float Visibility
        {
            get { return mVisibility; }
        }

        public float CeilingHeight
        {
            get { return mCeilingHeight; }
        }

        public int PresentWeatherObservation
        {
            get { return mPresentWeatherObservation; }
        }

        public int PresentWeatherCodes
        {
            get { return mPresentWeatherCodes; }
        }

        public float PrecipitableWater
        {
            get { return mPrecipitableWater; }
        }

        public float AerosolOpticalDepth
        {
            get { return mAerosolOpticalDepth; }
        }

        public float SnowDepth
        {
            get { return mSnowDepth; }
        }

        public float DaysSinceLastSnowfall
        {
            get { return mDaysSinceLastSnowfall; }
        }

        /// <summary>
        /// Emits the 32 values in Fields order. An absent reading comes out as 0, because Parse
        /// stored the default in its place; only the flags show it was missing.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(Year);
            builder.Append(",");

            builder.Append(Month);
            builder.Append(",");

            builder.Append(Day);
            builder.Append(",");

            builder.Append(Hour);
            builder.Append(",");

            builder.Append(Minute);
            builder.Append(",");

            // The whole flag list becomes a single field through its own ToString.
            builder.Append(DataSourceAndUncertaintyFlags.ToString());
            builder.Append(",");

            // The invariant culture keeps '.' as the decimal separator; e.g. 12.5f becomes "12.5".
            // A culture that uses ',' would instead split the value into two fields on reparse.
            builder.Append(DryBulbTemperature.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(DewPointTemperature.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(RelativeHumidity.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(AtmosphericStationPressure.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(ExtraterrestrialHorizontalRadiation.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(ExtraterrestrialDirectNormalRadiation.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(HorizontalInfraredRadiationFromSky.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(GlobalHorizontalRadiation.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(DirectNormalRadiation.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(DiffuseHorizontalRadiation.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(GlobalHorizontalIlluminance.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(DirectNormalIlluminance.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(DiffuseHorizontalIlluminance.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(ZenithLuminance.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(WindDirection.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(WindSpeed.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(TotalSkyCover.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(OpaqueSkyCover.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(Visibility.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(CeilingHeight.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            // Integers are appended without a format provider.
            builder.Append(PresentWeatherObservation);
            builder.Append(",");

            builder.Append(PresentWeatherCodes);
            builder.Append(",");

            builder.Append(PrecipitableWater.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(AerosolOpticalDepth.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(SnowDepth.ToString(NumberFormatInfo.InvariantInfo));
            builder.Append(",");

            builder.Append(DaysSinceLastSnowfall.ToString(NumberFormatInfo.InvariantInfo));

            return builder.ToString();
        }

        /// <summary>
        /// Steps must run in this order: split, date and time parts, flag list, then readings,
        /// because ParseFloatDataField reads and may change the flag list. A field that
        /// ParsingUtilities.ParseInt rejects throws here, and the stream reader wraps that
        /// exception.
        /// </summary>
        public static WeatherEntry Parse(string source)
        {
            var fields = ParsingUtilities.SplitFields(source);

            var weatherEntry = new WeatherEntry();
            weatherEntry.mYear = ParsingUtilities.ParseInt(fields[(int) Fields.Year]);
            weatherEntry.mMonth = ParsingUtilities.ParseInt(fields[(int)Fields.Month]);
            weatherEntry.mDay = ParsingUtilities.ParseInt(fields[(int)Fields.Day]);
            weatherEntry.mHour = ParsingUtilities.ParseInt(fields[(int)Fields.Hour]);
            weatherEntry.mMinute = ParsingUtilities.ParseInt(fields[(int)Fields.Minute]);

            // Parsed before any reading so that each absent reading can mark its own flags.
            weatherEntry.mDataSourceAndUncertaintyFlags = DataSourceAndUncertaintyFlagList.Parse(
                fields[(int)Fields.DataSourceAndUncertaintyFlags]);

            // Each flagged reading passes the flag indices for its own source and uncertainty;
            // e.g. an absent dew point touches only the dew-point flags, not those of dry bulb.
            weatherEntry.mDryBulbTemperature = ParseFloatDataField(
                fields[(int)Fields.DryBulbTemperature],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataUncertainty);

            weatherEntry.mDewPointTemperature = ParseFloatDataField(
                fields[(int)Fields.DewPointTemperature],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataUncertainty);

            weatherEntry.mRelativeHumidity = ParseFloatDataField(
                fields[(int)Fields.RelativeHumidity],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.RelativeHumidityDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.RelativeHumidityDataUncertainty);

            weatherEntry.mAtmosphericStationPressure = ParseFloatDataField(
                fields[(int)Fields.AtmosphericStationPressure],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.AtmosphericStationPressureDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.AtmosphericStationPressureDataUncertainty);

            // The two extraterrestrial radiation columns have no flag pair here, so an absent
            // value becomes 0 and no flag is changed.
            weatherEntry.mExtraterrestrialHorizontalRadiation = ParsingUtilities.ParseFloatWithDefault(
                fields[(int)Fields.ExtraterrestrialHorizontalRadiation], 
                DefaultFloatFieldValue);

            weatherEntry.mExtraterrestrialDirectNormalRadiation = ParsingUtilities.ParseFloatWithDefault(
                fields[(int) Fields.ExtraterrestrialDirectNormalRadiation],
                DefaultFloatFieldValue);

            weatherEntry.mHorizontalInfraredRadiationFromSky = ParseFloatDataField(
                fields[(int)Fields.HorizontalInfraredRadiationFromSky],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.HorizontalInfraredRadiationDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.HorizontalInfraredRadiationDataUncertainty);

            weatherEntry.mGlobalHorizontalRadiation = ParseFloatDataField(
                fields[(int)Fields.GlobalHorizontalRadiation],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalRadiationDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalRadiationDataUncertainty);

            weatherEntry.mDirectNormalRadiation = ParseFloatDataField(
                fields[(int)Fields.DirectNormalRadiation],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalRadiationDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalRadiationDataUncertainty);

            weatherEntry.mDiffuseHorizontalRadiation = ParseFloatDataField(
                fields[(int)Fields.DiffuseHorizontalRadiation],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalRadiationDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalRadiationDataUncertainty);

            weatherEntry.mGlobalHorizontalIlluminance = ParseFloatDataField(
                fields[(int)Fields.GlobalHorizontalIlluminance],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalIlluminanceDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalIlluminanceDataUncertainty);

            weatherEntry.mDirectNormalIlluminance = ParseFloatDataField(
                fields[(int)Fields.DirectNormalIlluminance],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalIlluminanceDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalIlluminanceDataUncertainty);

            weatherEntry.mDiffuseHorizontalIlluminance = ParseFloatDataField(
                fields[(int)Fields.DiffuseHorizontalIlluminance],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalIlluminanceDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalIlluminanceDataUncertainty);

            weatherEntry.mZenithLuminance = ParseFloatDataField(
                fields[(int)Fields.ZenithLuminance],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.ZenithLuminanceDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.ZenithLuminanceDataUncertainty);

            weatherEntry.mWindDirection = ParseFloatDataField(
                fields[(int)Fields.WindDirection],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.WindDirectionDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.WindDirectionDataUncertainty);

            weatherEntry.mWindSpeed = ParseFloatDataField(
                fields[(int)Fields.WindSpeed],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.WindSpeedDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.WindSpeedDataUncertainty);

            weatherEntry.mTotalSkyCover = ParseFloatDataField(
                fields[(int)Fields.TotalSkyCover],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.TotalSkyCoverDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.TotalSkyCoverDataUncertainty);

            weatherEntry.mOpaqueSkyCover = ParseFloatDataField(
                fields[(int)Fields.OpaqueSkyCover],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.OpaqueSkyCoverDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.OpaqueSkyCoverDataUncertainty);

            weatherEntry.mVisibility = ParseFloatDataField(
                fields[(int)Fields.Visibility],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.VisibilityDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.VisibilityDataUncertainty);

            weatherEntry.mCeilingHeight = ParseFloatDataField(
                fields[(int)Fields.CeilingHeight], 
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.CeilingHeightDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.CeilingHeightDataUncertainty);

            // Present-weather values default to 0 when absent, without any flag update.
            weatherEntry.mPresentWeatherObservation = ParsingUtilities.ParseIntWithDefault(
                fields[(int)Fields.PresentWeatherObservation],
                DefaultIntFieldValue);

            weatherEntry.mPresentWeatherCodes = ParsingUtilities.ParseIntWithDefault(
                fields[(int) Fields.PresentWeatherCodes],
                DefaultIntFieldValue);

            weatherEntry.mPrecipitableWater = ParseFloatDataField(
                fields[(int) Fields.PrecipitableWater],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.PrecipitableWaterDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.PrecipitableWaterDataUncertainty);

            weatherEntry.mAerosolOpticalDepth = ParseFloatDataField(
                fields[(int) Fields.AerosolOpticalDepth],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.BroadbandAerosolOpticalDepthDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.BroadbandAerosolOpticalDepthDataUncertainty);

            weatherEntry.mSnowDepth = ParseFloatDataField(
                fields[(int) Fields.SnowDepth],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.SnowDepthDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.SnowCoverDataUncertainty);

            weatherEntry.mDaysSinceLastSnowfall = ParseFloatDataField(
                fields[(int) Fields.DaysSinceLastSnowfall],
                weatherEntry.mDataSourceAndUncertaintyFlags,
                DataSourceAndUncertaintyFlagList.FlagIndex.DaysSinceLastSnowfallDataSource,
                DataSourceAndUncertaintyFlagList.FlagIndex.DaysSinceLastSnowfallDataUncertainty);

            return weatherEntry;
        }

        /// <summary>
        /// ParseOptionalFloat returning a value, including 0, returns it and leaves the flags
        /// alone. Returning null makes the method mark the pair of flags and return
        /// DefaultFloatFieldValue. For example, an absent wind speed yields 0 with the wind-speed
        /// flags set invalid, provided they were unknown before.
        /// </summary>
        private static float ParseFloatDataField(
            string source,
            DataSourceAndUncertaintyFlagList flagList,
            DataSourceAndUncertaintyFlagList.FlagIndex sourceFlagIndex,
            DataSourceAndUncertaintyFlagList.FlagIndex uncertaintyFlagIndex)
        {
            float? optionalFloat = ParsingUtilities.ParseOptionalFloat(source);
            if (optionalFloat != null)
            {
                return optionalFloat.Value;
            }

            ApplyInvalidFlags(flagList, sourceFlagIndex, uncertaintyFlagIndex);
            return DefaultFloatFieldValue;
        }

        /// <summary>
        /// Each flag is checked on its own and overwritten only when it equals UnknownFlag. A
        /// source or uncertainty flag already given in the row keeps its value even though the
        /// reading itself is absent.
        /// </summary>
        private static void ApplyInvalidFlags(
            DataSourceAndUncertaintyFlagList flagList, 
            DataSourceAndUncertaintyFlagList.FlagIndex sourceFlag,
            DataSourceAndUncertaintyFlagList.FlagIndex uncertaintyFlag)
        {
            if (DataSourceAndUncertaintyFlagList.UnknownFlag == flagList.GetFlag(sourceFlag))
            {
                flagList.SetFlag(sourceFlag, DataSourceAndUncertaintyFlagList.InvalidSourceFlag);
            }

            if (DataSourceAndUncertaintyFlagList.UnknownFlag == flagList.GetFlag(uncertaintyFlag))
            {
                flagList.SetFlag(uncertaintyFlag, DataSourceAndUncertaintyFlagList.InvalidUncertaintyFlag);
            }
        }
    }
}
