/*
 * Builds SQL text fragments that render a column or expression as text for a culture. English
 * cultures get month-first dates (style 101), a 12-hour time function and a point separator; every
 * other culture gets style 103, 24-hour style 8 times and a comma. The property string is
 * concatenated into the SQL unchanged.
 */
using System;
using System.Globalization;
using MiroLin.Tools;

namespace MiroLin.BL.Localization
{
	public class BaseRegionalSettings
	{
		public char DecimalSeparator { get; }
		private readonly int _dateStyle;
		private readonly bool _use24hFormat;

		public BaseRegionalSettings(CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");

			// Only the two-letter language name is checked, so en-US and en-GB both take this
			// branch.
			if (culture.TwoLetterISOLanguageName == "en")
			{
				_dateStyle = 101;
				DecimalSeparator = '.';
			}
			else
			{
				_dateStyle = 103;
				_use24hFormat = true;
				DecimalSeparator = ',';
			}
		}


		public string GetDateConvert(string property)
			=> "CONVERT(varchar, " + property + ", " + _dateStyle.ToStringInvariant() + ")";

		public string GetDateWithTimeConvert(string property)
			=> "(CONVERT(varchar, " + property + ", " + _dateStyle.ToStringInvariant() + ") + ' ' + " + GetTimeConvert(property) + ")";

		public string GetTimeConvert(string property)
		{
			if (!_use24hFormat)
				return "dbo.gettime12hourformat(" + property + ")";
			return "CONVERT(varchar, " + property + ", 8)";
		}

		public string GetNumberConvert(string property)
		{
			// The cast to text keeps the fractional digits, so the decimal point can be replaced in
			// the second branch.
			if (DecimalSeparator != ',')
				return "cast(" + property + " as string)";
			return "REPLACE(cast(" + property + " as string), '.', ',')";
		}
	}
}
