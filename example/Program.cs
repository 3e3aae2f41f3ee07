/*
 * Reads the weather file named by the first argument into a WeatherDataSet, prints its location,
 * hourly record count and first record, then writes the whole data set to the path in the second
 * argument. The exit code is 1 for a wrong argument count and 0 after a successful write.
 */
using System;
using WeatherData;

namespace Example
{
    /// <summary>
    /// Reads an EPW file, prints its location and first record, and writes
    /// the data set to a second file.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Exactly two paths are needed, for input and output.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: Example <input.epw> <output.epw>");
                return 1;
            }

            WeatherDataSet weatherData;
            // The using block disposes the reader before output begins.
            using (var reader = new EnergyPlusWeatherFileReader(args[0]))
            {
                weatherData = reader.ReadWeatherDataSet();
            }

            Location location = weatherData.Header.Location;
            Console.WriteLine("Location: {0}, {1}, {2} (WMO {3}) at {4}, {5}",
                location.City, location.Region, location.Country, location.WMO, location.Latitude, location.Longitude);
            Console.WriteLine("Hourly records: {0}", weatherData.Entries.Count);
            WeatherEntry first = weatherData.Entries[0];
            Console.WriteLine("First record: {0}/{1}/{2} hour {3}, dry bulb {4}",
                first.Year, first.Month, first.Day, first.Hour, first.DryBulbTemperature);

            using (var writer = new EnergyPlusWeatherFileWriter(args[1]))
            {
                writer.WriteWeatherDataSet(weatherData);
            }
            return 0;
        }
    }
}
