using System.IO;

namespace WeatherData
{
    /// <summary>
    /// Implements a lightweight serializer that will write
    /// <see cref="WeatherData.WeatherDataSet"/> records to a stream such as a
    /// file or network stream. All output is streamed, so the result can flow
    /// to other applications in real time. There is no need for large buffers
    /// at either side.
    /// </summary>
    /// <example>
    /// The typical use for this class is to write an underlying data set
    /// to an EnergyPlus Weather file.
    /// <code>
    /// using(EnergyPlusWeatherFileWriter writer =
    ///     new EnergyPlusWeatherFileWriter("output.epw"))
    /// {
    ///    writer.WriteWeatherDataSet(set);
    /// }
    /// </code>
    /// </example>
    public class EnergyPlusWeatherStreamWriter : System.IDisposable
    {
        /// <summary>
        /// Underlying character stream to serialize to.
        /// </summary>
        TextWriter mOutStream;


        /// <summary>
        /// Constructs an instance that can write to the specified stream.
        /// </summary>
        /// <param name="outStream">Underlying stream to use for generating the
        /// output.</param>
        public EnergyPlusWeatherStreamWriter(TextWriter outStream)
        {
            mOutStream = outStream;
        }

        /// <summary>
        /// Releases all resources being used by this instance.
        /// </summary>
        public virtual void Dispose()
        {
            // The public Dispose always passes true; the flag is not consulted in Dispose(bool).
            this.Dispose(true);
        }

        /// <summary>
        /// Closes the underlying stream and releases any resources associated
        /// with this instance.
        /// </summary>
        public void Close()
        {
            // Close does not null the reference, so a later Dispose disposes the writer again,
            // which TextWriter tolerates.
            mOutStream.Close();
        }

        /// <summary>
        /// Flushes the underlying stream but does not close it.
        /// </summary>
        public void Flush()
        {
            mOutStream.Flush();
        }

        /// <summary>
        /// Serializes a weather data set from its internal representation into
        /// a stream.
        /// </summary>
        /// <param name="weatherData">The data set to write.</param>
        public void WriteWeatherDataSet(WeatherDataSet weatherData)
        {
            // The header must come first, and the entries follow one line each, matching the order
            // the reader expects.
            WriteWeatherHeader(weatherData.Header);
            foreach (WeatherEntry entry in weatherData.Entries)
            {
                WriteWeatherEntry(entry);
            }
        }

        /// <summary>
        /// Serializes a weather data object from its internal representation
        /// into a stream.
        /// </summary>
        /// <param name="header">The header to write.</param>
        public void WriteWeatherHeader(WeatherHeader header)
        {
            header.Write(mOutStream);
        }

        /// <summary>
        /// Serializes a weather entry object from its internal representation
        /// into a stream.
        /// </summary>
        /// <param name="entry">The entry to write.</param>
        public void WriteWeatherEntry(WeatherEntry entry)
        {
            mOutStream.WriteLine(entry.ToString());
        }

        /// <summary>
        /// Releases the underlying stream if it has not been released yet.
        /// </summary>
        /// <param name="disposing">
        /// True when called from the <see cref="Dispose()"/> method.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Nulling the reference after disposal makes repeated Dispose calls no-ops; any write
            // after disposal throws NullReferenceException.
            if (mOutStream != null)
            {
                mOutStream.Dispose();
                mOutStream = null;
            }
        }
    }
}
