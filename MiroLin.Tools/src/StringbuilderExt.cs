/*
 * Adds string-style searching and trailing trimming to StringBuilder, working on its characters in
 * place without building an intermediate string.
 */
using System;
using System.Globalization;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace MiroLin.Tools
{
	public static class StringbuilderExt
	{
		public static int IndexOf(this StringBuilder sb, String value, int startIndex = 0, bool ignoreCase = false)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}

			if (value == null)
			{
				return -1;
			}

			int valLength = value.Length;
			if (valLength == 0)
			{
				return startIndex;
			}
			// stopIndex is the first start position at which value no longer fits. For a builder
			// of length 10 and a 3-character value it is 8, so the last comparison reads indices 7
			// to 9.
			int stopIndex = sb.Length - valLength + 1;

			if (ignoreCase)
			{
				for (int ii = startIndex; ii < stopIndex; ++ii)
				{
					if (Char.ToUpperInvariant(sb[ii]) == Char.ToUpperInvariant(value[0]))
					{
						int jj;
						for (jj = 1; jj < valLength &&
							Char.ToUpperInvariant(sb[ii + jj]) == Char.ToUpperInvariant(value[jj]); ++jj) { }

						if (jj == valLength)
							return ii;
					}
				}

				return -1;
			}

			for (int ii = startIndex; ii < stopIndex; ++ii)
			{
				if (sb[ii] == value[0])
				{
					int jj;
					for (jj = 1; jj < valLength && sb[ii + jj] == value[jj]; ++jj) { }

					if (jj == valLength)
						return ii;
				}
			}

			return -1;
		}

	    public static int LastIndexOf(this StringBuilder sb, char find, bool ignoreCase = false, int startIndex = -1, CultureInfo culture = null)
	    {
		    if (sb == null) throw new ArgumentNullException("sb");
		    // The default -1 means the last character. On an empty builder it stays -1, and the
		    // range check throws ArgumentException.
		    if (startIndex == -1) startIndex = sb.Length - 1;
		    if (startIndex < 0 || startIndex >= sb.Length) throw new ArgumentException("startIndex must be between 0 and sb.Lengh-1", "sb");
		    if (culture == null) culture = CultureInfo.InvariantCulture;

		    int result = -1;
		    // With ignoreCase, both the target and every scanned character are upper-cased in
		    // culture, which defaults to the invariant culture.
		    if (ignoreCase)
			    find = Char.ToUpper(find, culture);

			for (int i = startIndex; i >= 0; i--)
			{
				char c = ignoreCase ? Char.ToUpper(sb[i], culture) : sb[i];
				if (find == c)
				{
					result = i;
					break;
				}
			}

			return result;
		}

		public static StringBuilder TrimEnd(this StringBuilder sb, char trimChar = ' ')
		{
			if (sb == null || sb.Length == 0) return sb;

			var i = sb.Length - 1;
			for (; i >= 0; i--)
				if (!trimChar.Equals(sb[i]))
					break;

			// i ends on the last character to keep, or on -1 when every character is trimChar. So
			// "ab  " is cut to length 2 and "   " to length 0.
			if (i < sb.Length - 1)
				sb.Length = i + 1;

			return sb;
		}
	}
}
