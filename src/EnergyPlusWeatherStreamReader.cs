/*
 * Reads an EPW weather stream: the header lines first, then one data entry per remaining line,
 * collected into a WeatherDataSet. Any parse failure is rethrown as InvalidDataException with the
 * original as the inner exception. The reader owns the given StreamReader and disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WeatherData
{
    public class EnergyPlusWeatherStreamReader : IDisposable
    {
        private StreamReader mSourceStream;

        public EnergyPlusWeatherStreamReader(StreamReader sourceStream)
        {
            mSourceStream = sourceStream;
        }

        public bool EndOfStream
        {
            get { return mSourceStream.EndOfStream; }
        }

        /// <summary>
        /// The header must be read first because WeatherHeader.Read consumes exactly its own lines;
        /// every line left after it, up to EndOfStream, is passed to WeatherEntry.Parse.
        /// </summary>
        public WeatherDataSet ReadWeatherDataSet()
        {
            WeatherHeader header = ReadWeatherHeader();
            var weatherEntries = new List<WeatherEntry>();
            while (!EndOfStream)
            {
                weatherEntries.Add(ReadWeatherEntry());
            }
            return new WeatherDataSet(header, weatherEntries);
        }

        public WeatherHeader ReadWeatherHeader()
        {
            try
            {
                return WeatherHeader.Read(mSourceStream);
            }
            catch (Exception ex)
            {
                throw new InvalidDataException("Error processing EPW header", ex);
            }
        }

        public WeatherEntry ReadWeatherEntry()
        {
            try
            {
                // At end of stream ReadLine returns null, which is passed to Parse as is.
                return WeatherEntry.Parse(mSourceStream.ReadLine());
            }
            catch (Exception ex)
            {
                throw new InvalidDataException("Error processing EPW data entry", ex);
            }
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Setting the field to null makes a second Dispose do nothing; EndOfStream and the Read
        /// methods throw after disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (mSourceStream != null)
            {
                mSourceStream.Dispose();
                mSourceStream = null;
            }
        }
    }
}
