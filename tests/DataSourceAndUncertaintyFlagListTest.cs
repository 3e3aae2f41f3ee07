/*
 * Parses one 44-character flag string and reads back every FlagIndex position with GetFlag,
 * comparing each result's character code against the character at the same position in the input.
 * Because the string length equals the enum member count, the constructor takes its direct-copy
 * branch and no '+' padding from kAllUnknown appears. The test therefore checks that enum order
 * maps one-to-one onto string positions, not any meaning of the flag values.
 */
using System;
using NUnit.Framework;

namespace WeatherData
{
    /// <summary>
    /// Unit tests for <see cref="WeatherData.DataSourceAndUncertaintyFlagList"/>.
    /// </summary>
    [TestFixture]
    public class DataSourceAndUncertaintyFlagListTest
    {
        /// <summary>
        /// Tests parsing and the GetFlag method.
        /// </summary>
        [Test]
        public void TestFlags()
        {
            // The text is a 20-character block "A1B2C3D4E5F6G7H8I9?0" written twice, followed by
            // "A1B2", for 40 + 4 = 44 characters. Its '?' and '0' are the same characters as
            // InvalidSourceFlag and InvalidUncertaintyFlag, but they are only stored here.
            string flagText = "A1B2C3D4E5F6G7H8I9?0A1B2C3D4E5F6G7H8I9?0A1B2";
            char[] flagTextChar = flagText.ToCharArray();
            DataSourceAndUncertaintyFlagList list = DataSourceAndUncertaintyFlagList.Parse(flagText);

            // This length check runs before the per-index checks. If a FlagIndex member is added
            // or removed, it fails first, instead of the later assertions failing one by one
            // because positions have shifted.
            Assert.AreEqual(flagTextChar.Length, Enum.GetValues(typeof(DataSourceAndUncertaintyFlagList.FlagIndex)).Length);

            // GetFlag returns a char, so each result is cast to int and compared with a character
            // code. For example, 65 and 49 are 'A' and '1', the input's characters at indexes 0
            // and 1.
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataSource), 65);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataUncertainty), 49);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataSource), 66);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataUncertainty), 50);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.RelativeHumidityDataSource), 67);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.RelativeHumidityDataUncertainty), 51);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.AtmosphericStationPressureDataSource), 68);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.AtmosphericStationPressureDataUncertainty), 52);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.HorizontalInfraredRadiationDataSource), 69);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.HorizontalInfraredRadiationDataUncertainty), 53);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalRadiationDataSource), 70);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalRadiationDataUncertainty), 54);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalRadiationDataSource), 71);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalRadiationDataUncertainty), 55);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalRadiationDataSource), 72);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalRadiationDataUncertainty), 56);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalIlluminanceDataSource), 73);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalIlluminanceDataUncertainty), 57);

            // Indexes 18 and 19 hold '?' and '0', whose codes are 63 and 48. The parser returns
            // them unchanged, like any other character.
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalIlluminanceDataSource), 63);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalIlluminanceDataUncertainty), 48);

            // The input repeats every 20 characters, so index 20 reads 'A' (65) again, just as
            // index 0 did.
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalIlluminanceDataSource), 65);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalIlluminanceDataUncertainty), 49);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.ZenithLuminanceDataSource), 66);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.ZenithLuminanceDataUncertainty), 50);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.WindDirectionDataSource), 67);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.WindDirectionDataUncertainty), 51);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.WindSpeedDataSource), 68);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.WindSpeedDataUncertainty), 52);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.TotalSkyCoverDataSource), 69);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.TotalSkyCoverDataUncertainty), 53);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.OpaqueSkyCoverDataSource), 70);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.OpaqueSkyCoverDataUncertainty), 54);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.VisibilityDataSource), 71);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.VisibilityDataUncertainty), 55);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.CeilingHeightDataSource), 72);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.CeilingHeightDataUncertainty), 56);

            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.PrecipitableWaterDataSource), 73);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.PrecipitableWaterDataUncertainty), 57);

            // Indexes 38 and 39 are the second '?0' pair, ending the second 20-character block.
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.BroadbandAerosolOpticalDepthDataSource), 63);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.BroadbandAerosolOpticalDepthDataUncertainty), 48);
            
            // The trailing "A1B2" fills indexes 40 to 43. SnowCoverDataUncertainty sits at index
            // 41 because of its position in the enum, whatever its name suggests.
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.SnowDepthDataSource), 65);
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.SnowCoverDataUncertainty), 49);
            
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DaysSinceLastSnowfallDataSource), 66);
            // Index 43 is the last slot. The flag array here is exactly as long as the input
            // string, so it holds no positions beyond the enum.
            Assert.AreEqual((int)list.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DaysSinceLastSnowfallDataUncertainty), 50);
        }
 
    }
}
