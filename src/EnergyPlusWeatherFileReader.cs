using System.IO;

namespace WeatherData
{
    /// <summary>
    /// Provides an implementation of the
    /// <see cref="WeatherData.EnergyPlusWeatherStreamReader"/> instance that
    /// reads from a physical file specified at construction.
    /// </summary>
    public class EnergyPlusWeatherFileReader : EnergyPlusWeatherStreamReader
    {
        /// <summary>
        /// Initializes the instance with the fully qualified path to an
        /// existing EPW file.
        /// </summary>
        /// <param name="filePath">Path to read from.</param>
        public EnergyPlusWeatherFileReader(string filePath)
            : base(new StreamReader(filePath))
        {
        }
    }
}
