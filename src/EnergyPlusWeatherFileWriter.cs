using System.IO;

namespace WeatherData
{
    /// <summary>
    /// Provides an implementation of the
    /// <see cref="WeatherData.EnergyPlusWeatherStreamWriter"/> instance that
    /// writes to a physical file specified at construction.
    /// </summary>
    public class EnergyPlusWeatherFileWriter : EnergyPlusWeatherStreamWriter
    {
        /// <summary>
        /// Initializes the instance with the fully qualified path to writable
        /// file. If the file already exists at the location it will be
        /// overwritten. EPW files have the convention that they must use
        /// the extension .epw and an ANSI text-file encoding.
        /// </summary>
        /// <param name="filePath">Path to overwrite.</param>
        public EnergyPlusWeatherFileWriter(string filePath)
            : base(new StreamWriter(filePath))
        {
        }
    }
}
