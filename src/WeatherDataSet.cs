/*
 * Pairs one weather header with its entries and exposes both as read-only properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WeatherData
{
	public class WeatherDataSet
	{
		public WeatherDataSet(WeatherHeader header, IList<WeatherEntry> entries)
		{
			this.mHeader = header;
			// This wraps the caller's list without copying it, so later changes to that list show
			// through Entries.
			this.mEntries = new ReadOnlyCollection<WeatherEntry>(entries);
		}

		public WeatherHeader Header { get { return this.mHeader; } }
		public ReadOnlyCollection<WeatherEntry> Entries { get { return this.mEntries; } }

		private readonly WeatherHeader mHeader;
		private readonly ReadOnlyCollection<WeatherEntry> mEntries;
	}
}
