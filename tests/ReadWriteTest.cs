using System;
using System.Linq;
using NUnit.Framework;
using System.IO;
using CSharpUtilities;

namespace WeatherData
{
	/// <summary>
	/// Tests reading and writing a weather data file.
	/// </summary>
	// The TestFixtureAttribute tells frameworks like NUnit that this class contains test methods.
	[TestFixture]
	public class ReadWriteTest
	{
		/// <summary>
		/// Reads each of a set of input files.
		/// The resulting data set is written as well and, if the output differs from the
		/// input, the test fails.
		/// </summary>
		[Test]
		public void TestReadWrite()
		{
			// Find all files matching the given pattern.
			foreach (string weatherFile in new TestFileCollection(TestFileSearchPattern))
			{
				// Parse each one.
				WeatherDataSet weatherData = null;
				using (EnergyPlusWeatherFileReader reader = new EnergyPlusWeatherFileReader(weatherFile))
				{
					// Turns a parse exception into a test failure naming the file, so one bad file
					// is identified rather than surfacing as a bare error.
					try
					{
						// Read the file as a whole.
						weatherData = reader.ReadWeatherDataSet();
					}
					catch (Exception exc)
					{
						// We're here because something went wrong during parsing.
						Assert.Fail("Exception thrown reading {0}\n{1}\n{2}", weatherFile, exc.ToString(), exc.StackTrace);
					}
				}

				// And write the output again to a temp file.
				using (EnergyPlusWeatherFileWriter writer = new EnergyPlusWeatherFileWriter(TempFile))
				{
					// Written before comparing; the using block closes the writer so the temp file
					// is flushed before CompareFiles reads it.
					writer.WriteWeatherDataSet(weatherData);
				}
				// If the result doesn't match the input, that's a problem.
				try
				{
					CompareFiles(weatherFile, TempFile);
				}
				finally
				{
					// Clean up, even when a comparison fails.
					File.Delete(TempFile);
				}
			}
		}

		/// <summary>
		/// Read each file in parallel, line-by-line, fields separated by commas,
		/// comparing every field as a string or as a number.
		/// Fail if the fields don't match.
		/// </summary>
		private void CompareFiles(string originalFile, string producedFile)
		{
			// Compare the output file line-by-line.
			using (StreamReader original = new StreamReader(originalFile))
			{
				using (StreamReader produced = new StreamReader(producedFile))
				{
					int lineNumber = 0;
					// Stops at the shorter file; the check after the loop fails on lines left in
					// either file.
					while (!original.EndOfStream && !produced.EndOfStream)
					{
						++lineNumber;
						// And compare field-by-field.
						string[] originalFields = ParsingUtilities.SplitFields(original.ReadLine());
						string[] producedFields = ParsingUtilities.SplitFields(produced.ReadLine());
						// Compare all the strings
						for (int j = Math.Max(originalFields.Length, producedFields.Length), i = 0; i < j; ++i)
						{
							// If one line has fewer fields than another, use the empty string as a substitute.
							string o = string.Empty;
							// A missing field counts as the empty string, so a trailing empty
							// field written or dropped on one side still compares equal.
							if (i < originalFields.Length)
							{
								o = originalFields[i];
							}
							string p = string.Empty;
							if (i < producedFields.Length)
							{
								p = producedFields[i];
							}

							// If the string representations don't match...
							Assert.IsTrue(FieldsMatch(o, p),
								"Mismatched field at file {0} line {1} field {2}, expected {3} got {4}",
								originalFile, lineNumber, i + 1, o, p);
						}
					}
					Assert.IsTrue(original.EndOfStream && produced.EndOfStream,
						"Line count differs at file {0} after line {1}", originalFile, lineNumber);
				}
			}
		}

		/// <summary>
		/// Passes if any rule accepts the pair, so a field that fails the exact string test can
		/// still match as a number, a day of year or a flag list.
		/// </summary>
		private bool FieldsMatch(string expected, string actual)
		{
			// Strings should match exactly.
			return MatchString(expected, actual)
				// Ints should match exactly.
				|| MatchInt(expected, actual)
				// Floats should have the same value.
				|| MatchFloat(expected, actual)
				// Day of year requires some special handling.
				|| MatchDayOfYear(expected, actual)
				// Finally, data source and uncertainty flags will be a special case as well.
				|| MatchDataSourceAndUncertaintyFlagList(expected, actual);
		}

		private bool MatchString(string expected, string actual)
		{
			return expected.Equals(actual);
		}

		private bool MatchInt(string expected, string actual)
		{
			int expectedInt = 0;
			bool expectedWasInt = int.TryParse(expected, out expectedInt);
			int actualInt = 0;
			bool actualWasInt = int.TryParse(actual, out actualInt);
			// Both strings must parse; an empty field on one side never matches an int here and
			// falls through to the other rules.
			return expectedWasInt && actualWasInt && (expectedInt == actualInt);
		}

		private bool MatchFloat(string expected, string actual)
		{
			float expectedFloat = 0.0f;
			bool expectedWasFloat = float.TryParse(expected, out expectedFloat);
			float actualFloat = 0.0f;
			bool actualWasFloat = float.TryParse(actual, out actualFloat);
			// Exact float equality is used, so "1.0" and "1" count as equal while values that
			// differ only past float precision also pass.
			return expectedWasFloat && actualWasFloat && (expectedFloat == actualFloat);
		}

		private bool MatchDayOfYear(string expected, string actual)
		{
			// The reader drops spaces inside the day-of-year field, so only the expected side has
			// its spaces removed before comparing.
			return expected.Replace(" ", string.Empty).Equals(actual);
		}

		private bool MatchDataSourceAndUncertaintyFlagList(string expected, string actual)
		{
			// Only the produced side has '+' characters stripped, so an original flag list lacking
			// them still matches what the writer emits.
			string trimmedActual = actual.Replace("+", string.Empty);
			return expected.Equals(trimmedActual);
		}

		/// <summary>
		/// Reads a file with a known error.
		/// Checks that the header, entries, and correct data sources and uncertainties
		/// are positioned correctly.
		/// </summary>
		[Test]
		public void TestInvalidData()
		{
			// Parse the file...
			WeatherDataSet weatherData = null;
			// Uses only the first file matched by the invalid-data pattern.
			string invalidWeatherFile = (new TestFileCollection(InvalidTestFileSearchPattern))[0];
			using (EnergyPlusWeatherFileReader reader = new EnergyPlusWeatherFileReader(invalidWeatherFile))
			{
				// Read the file as a whole.
				weatherData = reader.ReadWeatherDataSet();
			}

			// Validate that the anticipated header value was missing.
			Assert.AreEqual(
				0,
				weatherData.Header.Location.WMO);

			// Read the source file and compare line-by-line with our in-memory dataset.
			using (StreamReader reader = new StreamReader(invalidWeatherFile))
			{
				// Read the header lines.
				int lineNumber = 1;
				// Skips the eight header lines so the reader sits on the first hourly entry, in
				// step with weatherData.Entries.
				for (; lineNumber < 9; ++lineNumber)
				{
					reader.ReadLine();
				}

				// Compare the entries.
				foreach (WeatherEntry producedEntry in weatherData.Entries)
				{
					// And compare field-by-field.
					string[] originalFields = ParsingUtilities.SplitFields(reader.ReadLine());
					string[] producedFields = ParsingUtilities.SplitFields(producedEntry.ToString());

					// Compare the first 5 fields -- year through minute.
					// Cross-reference status is expected to vary.
					for (int i = 0; i < (int)WeatherEntry.Fields.DataSourceAndUncertaintyFlags; ++i)
					{
						Assert.IsTrue(MatchInt(originalFields[i], producedFields[i]),
							"Mismatched field at file {0} line {1} field {2}, expected {3} got {4}",
							invalidWeatherFile, lineNumber, i + 1, originalFields[i], producedFields[i]);
					}

					// Indexed by FlagIndex values, so a flag string shorter than the largest index
					// makes the lookups below throw.
					char[] dataSourceFlags = producedFields[(int)WeatherEntry.Fields.DataSourceAndUncertaintyFlags].ToCharArray();

					// The remaining fields vary.
					for (int i = (int)WeatherEntry.Fields.DryBulbTemperature; i < Enum.GetValues(typeof(WeatherEntry.Fields)).Length; ++i)
					{
						// An empty source field must come back as "0", with the data source '?'
						// and the uncertainty '0'.
						if (string.IsNullOrEmpty(originalFields[i]))
						{
							// Entry is anticipated to be empty, but is parsed as defaulting to zero
							Assert.AreEqual(
								"0",
								producedFields[i],
								"Mismatched field at file {0} line {1} field {2}, expected {3} got {4}",
								invalidWeatherFile, lineNumber, i + 1, originalFields[i], producedFields[i]);

							// And the data source flag should be missing and the uncertainty flag should be zero
							Assert.IsTrue(
								DataSourceFlagsMatch(
									'?',
									dataSourceFlags,
									i),
								"Invalid data source flag at file {0} line {1} for field {2}, flags = {3}",
								invalidWeatherFile, lineNumber, i + 1, new string(dataSourceFlags));
							Assert.IsTrue(
								UncertaintyFlagsMatch(
									'0',
									dataSourceFlags,
									i),
								"Invalid uncertainty flag at file {0} line {1} for field {2}, flags = {3}",
								invalidWeatherFile, lineNumber, i + 1, new string(dataSourceFlags));
						}
						else
						{
							// A present field must round-trip and carry '+' for both its data
							// source and its uncertainty.
							Assert.IsTrue(
								FieldsMatch(originalFields[i], producedFields[i]),
								"Mismatched field at file {0} line {1} field {2}, expected {3} got {4}",
								invalidWeatherFile, lineNumber, i + 1, originalFields[i], producedFields[i]);

							// And both the data source flag and the uncertainty flag should be '+'
							Assert.IsTrue(
								DataSourceFlagsMatch(
									'+',
									dataSourceFlags,
									i),
								"Invalid data source flag at file {0} line {1} for field {2}, flags = {3}",
								invalidWeatherFile, lineNumber, i + 1, new string(dataSourceFlags));
							Assert.IsTrue(
								UncertaintyFlagsMatch(
									'+',
									dataSourceFlags,
									i),
								"Invalid uncertainty flag at file {0} line {1} for field {2}, flags = {3}",
								invalidWeatherFile, lineNumber, i + 1, new string(dataSourceFlags));
						}
					}
					// Kept in step with the reader so failure messages report the source file
					// line.
					++lineNumber;
				}
			}
		}

		private bool DataSourceFlagsMatch(char expected, char[] flags, int fieldIndex)
		{
			DataSourceAndUncertaintyFlagList.FlagIndex? flagIndex = GetDataSourceFlagForField(fieldIndex);
			// Fields with no mapped flag pass unconditionally.
			return (flagIndex == null) || ((expected == flags[(int)flagIndex]));
		}

		private bool UncertaintyFlagsMatch(char expected, char[] flags, int fieldIndex)
		{
			DataSourceAndUncertaintyFlagList.FlagIndex? flagIndex = GetUncertaintyFlagForField(fieldIndex);
			return (flagIndex == null) || ((expected == flags[(int)flagIndex]));
		}

		/// <summary>
		/// Maps an entry field to its data source flag position; fields without a data source flag
		/// give null.
		/// </summary>
		private DataSourceAndUncertaintyFlagList.FlagIndex? GetDataSourceFlagForField(int fieldIndex)
		{
			switch ((WeatherEntry.Fields)fieldIndex)
			{
				case WeatherEntry.Fields.DryBulbTemperature:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataSource;
				case WeatherEntry.Fields.DewPointTemperature:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataSource;
				case WeatherEntry.Fields.RelativeHumidity:
					return DataSourceAndUncertaintyFlagList.FlagIndex.RelativeHumidityDataSource;
				case WeatherEntry.Fields.AtmosphericStationPressure:
					return DataSourceAndUncertaintyFlagList.FlagIndex.AtmosphericStationPressureDataSource;
				case WeatherEntry.Fields.HorizontalInfraredRadiationFromSky:
					return DataSourceAndUncertaintyFlagList.FlagIndex.HorizontalInfraredRadiationDataSource;
				case WeatherEntry.Fields.GlobalHorizontalRadiation:
					return DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalRadiationDataSource;
				case WeatherEntry.Fields.DirectNormalRadiation:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalRadiationDataSource;
				case WeatherEntry.Fields.DiffuseHorizontalRadiation:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalRadiationDataSource;
				case WeatherEntry.Fields.GlobalHorizontalIlluminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalIlluminanceDataSource;
				case WeatherEntry.Fields.DirectNormalIlluminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalIlluminanceDataSource;
				case WeatherEntry.Fields.DiffuseHorizontalIlluminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalIlluminanceDataSource;
				case WeatherEntry.Fields.ZenithLuminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.ZenithLuminanceDataSource;
				case WeatherEntry.Fields.WindDirection:
					return DataSourceAndUncertaintyFlagList.FlagIndex.WindDirectionDataSource;
				case WeatherEntry.Fields.WindSpeed:
					return DataSourceAndUncertaintyFlagList.FlagIndex.WindSpeedDataSource;
				case WeatherEntry.Fields.TotalSkyCover:
					return DataSourceAndUncertaintyFlagList.FlagIndex.TotalSkyCoverDataSource;
				case WeatherEntry.Fields.OpaqueSkyCover:
					return DataSourceAndUncertaintyFlagList.FlagIndex.OpaqueSkyCoverDataSource;
				case WeatherEntry.Fields.Visibility:
					return DataSourceAndUncertaintyFlagList.FlagIndex.VisibilityDataSource;
				case WeatherEntry.Fields.CeilingHeight:
					return DataSourceAndUncertaintyFlagList.FlagIndex.CeilingHeightDataSource;
				case WeatherEntry.Fields.PrecipitableWater:
					return DataSourceAndUncertaintyFlagList.FlagIndex.PrecipitableWaterDataSource;
				case WeatherEntry.Fields.AerosolOpticalDepth:
					return DataSourceAndUncertaintyFlagList.FlagIndex.BroadbandAerosolOpticalDepthDataSource;
				case WeatherEntry.Fields.SnowDepth:
					return DataSourceAndUncertaintyFlagList.FlagIndex.SnowDepthDataSource;
				case WeatherEntry.Fields.DaysSinceLastSnowfall:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DaysSinceLastSnowfallDataSource;
				default:
					return null;
			}
		}

		/// <summary>
		/// Maps an entry field to its uncertainty flag position. SnowDepth pairs with
		/// SnowCoverDataUncertainty here, not a SnowDepth-named flag.
		/// </summary>
		private DataSourceAndUncertaintyFlagList.FlagIndex? GetUncertaintyFlagForField(int fieldIndex)
		{
			switch ((WeatherEntry.Fields)fieldIndex)
			{
				case WeatherEntry.Fields.DryBulbTemperature:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DryBulbTemperatureDataUncertainty;
				case WeatherEntry.Fields.DewPointTemperature:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DewPointTemperatureDataUncertainty;
				case WeatherEntry.Fields.RelativeHumidity:
					return DataSourceAndUncertaintyFlagList.FlagIndex.RelativeHumidityDataUncertainty;
				case WeatherEntry.Fields.AtmosphericStationPressure:
					return DataSourceAndUncertaintyFlagList.FlagIndex.AtmosphericStationPressureDataUncertainty;
				case WeatherEntry.Fields.HorizontalInfraredRadiationFromSky:
					return DataSourceAndUncertaintyFlagList.FlagIndex.HorizontalInfraredRadiationDataUncertainty;
				case WeatherEntry.Fields.GlobalHorizontalRadiation:
					return DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalRadiationDataUncertainty;
				case WeatherEntry.Fields.DirectNormalRadiation:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalRadiationDataUncertainty;
				case WeatherEntry.Fields.DiffuseHorizontalRadiation:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalRadiationDataUncertainty;
				case WeatherEntry.Fields.GlobalHorizontalIlluminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.GlobalHorizontalIlluminanceDataUncertainty;
				case WeatherEntry.Fields.DirectNormalIlluminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DirectNormalIlluminanceDataUncertainty;
				case WeatherEntry.Fields.DiffuseHorizontalIlluminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DiffuseHorizontalIlluminanceDataUncertainty;
				case WeatherEntry.Fields.ZenithLuminance:
					return DataSourceAndUncertaintyFlagList.FlagIndex.ZenithLuminanceDataUncertainty;
				case WeatherEntry.Fields.WindDirection:
					return DataSourceAndUncertaintyFlagList.FlagIndex.WindDirectionDataUncertainty;
				case WeatherEntry.Fields.WindSpeed:
					return DataSourceAndUncertaintyFlagList.FlagIndex.WindSpeedDataUncertainty;
				case WeatherEntry.Fields.TotalSkyCover:
					return DataSourceAndUncertaintyFlagList.FlagIndex.TotalSkyCoverDataUncertainty;
				case WeatherEntry.Fields.OpaqueSkyCover:
					return DataSourceAndUncertaintyFlagList.FlagIndex.OpaqueSkyCoverDataUncertainty;
				case WeatherEntry.Fields.Visibility:
					return DataSourceAndUncertaintyFlagList.FlagIndex.VisibilityDataUncertainty;
				case WeatherEntry.Fields.CeilingHeight:
					return DataSourceAndUncertaintyFlagList.FlagIndex.CeilingHeightDataUncertainty;
				case WeatherEntry.Fields.PrecipitableWater:
					return DataSourceAndUncertaintyFlagList.FlagIndex.PrecipitableWaterDataUncertainty;
				case WeatherEntry.Fields.AerosolOpticalDepth:
					return DataSourceAndUncertaintyFlagList.FlagIndex.BroadbandAerosolOpticalDepthDataUncertainty;
				case WeatherEntry.Fields.SnowDepth:
					return DataSourceAndUncertaintyFlagList.FlagIndex.SnowCoverDataUncertainty;
				case WeatherEntry.Fields.DaysSinceLastSnowfall:
					return DataSourceAndUncertaintyFlagList.FlagIndex.DaysSinceLastSnowfallDataUncertainty;
				default:
					return null;
			}
		}

		// A file for output results at runtime.
		private readonly string TempFile = Path.GetTempFileName();

		// Relative location of the test files for this class.
		const string TestFileSearchPattern = @"dll\WeatherData\TestData\*.epw";
		const string InvalidTestFileSearchPattern = @"dll\WeatherData\TestData\Invalid\many_missing_fields.epw";
	}
}
