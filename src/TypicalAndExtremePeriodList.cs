/*
 * Turns one comma-separated line that begins with the "TYPICAL/EXTREME PERIODS" tag into a
 * read-only list of periods, and ToString writes the list back under the same tag. Parse checks
 * the tag in field 0 and reads the period count from field 1. It then hands each period its own
 * fixed-width block of fields to parse.
 */
using System;
using System.Collections.Generic;
using CSharpUtilities;

namespace WeatherData
{
	public class TypicalAndExtremePeriodList : System.Collections.ObjectModel.ReadOnlyCollection<TypicalOrExtremePeriod>
	{
		internal const string KeywordTag = "TYPICAL/EXTREME PERIODS";

		public TypicalAndExtremePeriodList(IList<TypicalOrExtremePeriod> list)
			: base(list)
		{
		}

		public override string ToString()
		{
			return ParsingUtilities.ListToString(KeywordTag, this);
		}

		public static TypicalAndExtremePeriodList Parse(string source)
		{
			string[] fields = ParsingUtilities.SplitFields(source);
			// A line with any other leading tag is rejected with a FormatException before the
			// count is read.
			if (!KeywordTag.Equals(fields[(int)Fields.Keyword]))
			{
				throw new FormatException("String not recognized as a valid TypicalAndExtremePeriodList");
			}

			int periodCount = ParsingUtilities.ParseInt(fields[(int)Fields.PeriodCount]);
			TypicalOrExtremePeriod[] periods = new TypicalOrExtremePeriod[periodCount];
			for (int i = 0; i < periodCount; ++i)
			{
				// Period i starts at field 2 + i × FieldCount, so period 1 starts FieldCount
				// fields after period 0.
				int fieldStart = (int)Fields.PeriodDataStart + (i * TypicalOrExtremePeriod.FieldCount);
				periods[i] = TypicalOrExtremePeriod.ParseFromFields(ArrayProducer.Slice(fields, fieldStart, TypicalOrExtremePeriod.FieldCount));
			}
			return new TypicalAndExtremePeriodList(periods);
		}

		enum Fields
		{
			Keyword,
			PeriodCount,
			PeriodDataStart
		}
	}
}
