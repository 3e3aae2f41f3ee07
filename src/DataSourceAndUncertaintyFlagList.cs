using System;
using System.Collections.ObjectModel;
using CSharpUtilities;

namespace WeatherData
{
    /// <summary>
    /// Represents the data source and uncertainty flags provided with the default
    /// weather data from EnergyPlus. This class defines the indexes to
    /// the flags but only provides functionality to parse an entry from the
    /// file format itself, not any interpretation of the flags settings.
    /// </summary>
    public class DataSourceAndUncertaintyFlagList
    {
        /// <summary>
        /// Indexes to the flags that make up this class.
        /// </summary>
        public enum FlagIndex
        {
            /// <summary>
            /// Declaration order sets each member's position in the flag string; reordering or
            /// inserting members shifts every following flag and breaks existing files and the
            /// test.
            /// </summary>
            DryBulbTemperatureDataSource,
            DryBulbTemperatureDataUncertainty,
            DewPointTemperatureDataSource,
            DewPointTemperatureDataUncertainty,
            RelativeHumidityDataSource,
            RelativeHumidityDataUncertainty,
            AtmosphericStationPressureDataSource,
            AtmosphericStationPressureDataUncertainty,
            HorizontalInfraredRadiationDataSource,
            HorizontalInfraredRadiationDataUncertainty,
            GlobalHorizontalRadiationDataSource,
            GlobalHorizontalRadiationDataUncertainty,
            DirectNormalRadiationDataSource,
            DirectNormalRadiationDataUncertainty,
            DiffuseHorizontalRadiationDataSource,
            DiffuseHorizontalRadiationDataUncertainty,
            GlobalHorizontalIlluminanceDataSource,
            GlobalHorizontalIlluminanceDataUncertainty,
            DirectNormalIlluminanceDataSource,
            DirectNormalIlluminanceDataUncertainty,
            DiffuseHorizontalIlluminanceDataSource,
            DiffuseHorizontalIlluminanceDataUncertainty,
            ZenithLuminanceDataSource,
            ZenithLuminanceDataUncertainty,
            WindDirectionDataSource,
            WindDirectionDataUncertainty,
            WindSpeedDataSource,
            WindSpeedDataUncertainty,
            TotalSkyCoverDataSource,
            TotalSkyCoverDataUncertainty,
            OpaqueSkyCoverDataSource,
            OpaqueSkyCoverDataUncertainty,
            VisibilityDataSource,
            VisibilityDataUncertainty,
            CeilingHeightDataSource,
            CeilingHeightDataUncertainty,
            PrecipitableWaterDataSource,
            PrecipitableWaterDataUncertainty,
            BroadbandAerosolOpticalDepthDataSource,
            BroadbandAerosolOpticalDepthDataUncertainty,
            SnowDepthDataSource,
            SnowCoverDataUncertainty,
            DaysSinceLastSnowfallDataSource,
            DaysSinceLastSnowfallDataUncertainty,
        }

        /// <summary>
        /// Character flag denoting an unknown data source.
        /// </summary>
        public const char UnknownFlag = '+';

        /// <summary>
        /// Character flag denoting an invalid data source.
        /// </summary>
        public const char InvalidSourceFlag = '?';

        /// <summary>
        /// Character flag denoting an invalid uncertainty data source.
        /// </summary>
        public const char InvalidUncertaintyFlag = '0';


        /// <summary>
        /// Array of flag data, one for each <see cref="FlagIndex"/> enumeration
        /// constant.
        /// </summary>
        readonly char[] mFlagArray;


        /// <summary>
        /// Initialized a new flag instance with the specified string.
        /// Missing data (eg. a null, empty or smaller string) is treated as
        /// unknown. Additional flags not included in <see cref="FlagIndex"/>
        /// are kept but not addressable.
        /// </summary>
        /// <param name="flags">A string with a sequence of flags.</param>
        DataSourceAndUncertaintyFlagList(string flags)
        {
            // A string at least as long as the enum is kept whole, including extra trailing flags,
            // so ToString writes them back unchanged.
            if (!string.IsNullOrEmpty(flags) &&
                kAllUnknown.Count <= flags.Length)
            {
                mFlagArray = flags.ToCharArray();
            }
            else if (!string.IsNullOrEmpty(flags))
            {
                // A short string is padded: copying it over an all-'+' array leaves the missing
                // trailing flags as UnknownFlag. For example, "A1" gives "A1" followed by 42 '+'
                // characters.
                mFlagArray = ArrayProducer.ToArray<char>(kAllUnknown);
                flags.ToCharArray().CopyTo(mFlagArray, 0);
            }
            else
            {
                // Null or empty input yields all UnknownFlag characters.
                mFlagArray = ArrayProducer.ToArray<char>(kAllUnknown);
            }
        }


        /// <summary>
        /// Retrieves the flag at the specified index.
        /// </summary>
        /// <param name="index">Flag to lookup.</param>
        /// <returns>The flag value.</returns>
        public char GetFlag(FlagIndex index)
        {
            // The index is not range-checked; a cast value outside the enum throws
            // IndexOutOfRangeException.
            return mFlagArray[(int) index];
        }

        /// <summary>
        /// Updates the flag at the specified index.
        /// </summary>
        /// <param name="index">Flag to update.</param>
        /// <param name="value">Value to set.</param>
        internal void SetFlag(FlagIndex index, char value)
        {
            // This writes into the instance's own array, which was copied from the string or the
            // template, so the shared kAllUnknown template is not modified.
            mFlagArray[(int) index] = value;
        }

        /// <summary>
        /// Serializes to the string made out of all <see cref="char"/> flags
        /// in order.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return new String(mFlagArray);
        }

        /// <summary>
        /// Parses a string of source and uncertainty flags.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static DataSourceAndUncertaintyFlagList Parse(string source)
        {
            return new DataSourceAndUncertaintyFlagList(source);
        }


        /// <summary>
        /// Read only array of a string of <see cref="UnknownFlag"/> flags that
        /// is used to construct a default value for the instance.
        /// </summary>
        static readonly ReadOnlyCollection<char> kAllUnknown;

        /// <summary>
        /// Statically initializes <see cref="kAllUnknown"/>.
        /// </summary>
        static DataSourceAndUncertaintyFlagList()
        {
            // The flag count comes from the enum, so the default length follows FlagIndex
            // automatically when constants are added.
            int numberFlags = System.Enum.GetValues(typeof(FlagIndex)).Length;
            string unknowns = new String(UnknownFlag, numberFlags);
            kAllUnknown = Array.AsReadOnly(unknowns.ToCharArray());
        }
    }
}
