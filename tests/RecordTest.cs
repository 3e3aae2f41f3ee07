using System.IO;
using System.Text;
using NUnit.Framework;

namespace WeatherData
{
    /// <summary>
    /// Tests reading and writing record by record, parsing single records
    /// and refusing malformed input.
    /// </summary>
    [TestFixture]
    public class RecordTest
    {
        /// <summary>
        /// The eight header lines, in the fixed order they are written.
        /// </summary>
        const string HeaderText =
            "LOCATION,Testville,TS,Nowhere,Invented,999001,51.25,-0.5,0,45\n" +
            "DESIGN CONDITIONS,1,Invented Data,,Heating,1,-20.5\n" +
            "TYPICAL/EXTREME PERIODS,1,Hottest Week,Extreme,7/6,7/12\n" +
            "GROUND TEMPERATURES,1,0.5,,,,1,2,3,4,5,6,7,8,9,10,11,12\n" +
            "HOLIDAYS/DAYLIGHT SAVINGS,Yes,3/31,10/27,1,New Year,1/1\n" +
            "COMMENTS 1,Invented,with commas\n" +
            "COMMENTS 2,\n" +
            "DATA PERIODS,1,1,Data,Sunday,1/1,12/31\n";

        /// <summary>
        /// One hourly record with a full 44-character flag column.
        /// </summary>
        const string EntryText =
            "1999,1,1,1,60,A7A7E8E8?9?9?9?9B8B8B8B8B8B8A7A7A7A7A7A7A7A7E8E8," +
            "-3.3,-5.8,79,101210,0,1415,281,12,30,8,1300,2900,900,150,190,2.4,1,1,16.1,77777,9,999999999,11,0.118,0,88";

        static EnergyPlusWeatherStreamReader OpenReader(string text)
        {
            return new EnergyPlusWeatherStreamReader(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text))));
        }

        /// <summary>
        /// Reads a header and an entry from a StreamReader and writes them
        /// again to a TextWriter, one record at a time; numbers keep their
        /// '.' under a culture whose decimal separator is a comma.
        /// </summary>
        [Test, SetCulture("de-DE")]
        public void TestStreamRecordByRecord()
        {
            var output = new StringWriter();
            output.NewLine = "\n";
            using (EnergyPlusWeatherStreamReader reader = OpenReader(HeaderText + EntryText + "\n"))
            using (var writer = new EnergyPlusWeatherStreamWriter(output))
            {
                writer.WriteWeatherHeader(reader.ReadWeatherHeader());
                Assert.IsFalse(reader.EndOfStream);
                writer.WriteWeatherEntry(reader.ReadWeatherEntry());
                Assert.IsTrue(reader.EndOfStream);
                writer.Flush();
                Assert.AreEqual(HeaderText + EntryText + "\n", output.ToString());
                writer.Close();
            }
        }

        /// <summary>
        /// Header lines are dispatched by keyword, so any order reads, and
        /// ToString writes them back in the fixed order.
        /// </summary>
        [Test]
        public void TestHeaderInAnyOrder()
        {
            string[] lines = HeaderText.TrimEnd('\n').Split('\n');
            System.Array.Reverse(lines);

            WeatherHeader header = WeatherHeader.Parse(string.Join("\n", lines));

            Assert.AreEqual(HeaderText, header.ToString().Replace("\r\n", "\n"));
        }

        /// <summary>
        /// A missing reading whose flags are not '+' keeps them; a reading
        /// that is not a number counts as missing.
        /// </summary>
        [Test]
        public void TestMissingReadingFlags()
        {
            WeatherEntry entry = WeatherEntry.Parse(EntryText.Replace("E8E8,-3.3,-5.8,", "E8E8,,abc,"));

            Assert.AreEqual(0, entry.DryBulbTemperature);
            Assert.AreEqual('A', entry.DataSourceAndUncertaintyFlags.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataSource));
            Assert.AreEqual('7', entry.DataSourceAndUncertaintyFlags.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataUncertainty));

            entry = WeatherEntry.Parse(EntryText.Replace("A7A7E8E8?9?9?9?9B8B8B8B8B8B8A7A7A7A7A7A7A7A7E8E8,-3.3,-5.8,", ",-3.3,abc,"));

            Assert.AreEqual(0, entry.DewPointTemperature);
            Assert.AreEqual('?', entry.DataSourceAndUncertaintyFlags.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataSource));
            Assert.AreEqual('0', entry.DataSourceAndUncertaintyFlags.GetFlag(DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataUncertainty));
        }

        /// <summary>
        /// An unknown header keyword, a list count beyond the fields present
        /// and a year that is not a number are refused with
        /// InvalidDataException holding the cause.
        /// </summary>
        [Test]
        public void TestMalformedInput()
        {
            using (EnergyPlusWeatherStreamReader reader = OpenReader(HeaderText.Replace("COMMENTS 2", "COMMENTS 3")))
            {
                var exception = Assert.Throws<InvalidDataException>(() => reader.ReadWeatherHeader());
                Assert.AreEqual("Invalid EPW File Header", exception.InnerException.Message);
            }

            using (EnergyPlusWeatherStreamReader reader = OpenReader(HeaderText.Replace("GROUND TEMPERATURES,1,", "GROUND TEMPERATURES,2,")))
            {
                var exception = Assert.Throws<InvalidDataException>(() => reader.ReadWeatherHeader());
                Assert.IsNotNull(exception.InnerException);
            }

            using (EnergyPlusWeatherStreamReader reader = OpenReader(EntryText.Replace("1999,", "199x,")))
            {
                var exception = Assert.Throws<InvalidDataException>(() => reader.ReadWeatherEntry());
                Assert.IsInstanceOf<System.FormatException>(exception.InnerException);
            }
        }
    }
}
