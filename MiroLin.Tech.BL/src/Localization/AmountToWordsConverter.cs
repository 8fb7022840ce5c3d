/*
 * Writes an amount in English words: the whole part is split into groups of three digits, each
 * group is named by HundredsToWords and followed by its scale word, and the cents are added as a
 * two-digit fraction.
 */
using System;
using System.Globalization;
using System.Text;

namespace MiroLin.Tech.BL.Localization
{
    /// <summary>An amount written out in (English) words, with its currency and its cents as a fraction: "one hundred twenty-five EUR and 50/100".</summary>
    public static class AmountToWordsConverter
    {
        private static readonly string[] Units = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
        private static readonly string[] Tens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };
        private static readonly string[] Scales = { "", " thousand", " million", " billion", " trillion", " quadrillion" };

        public static string AmountToWords(decimal amount, string currency, CultureInfo cultureInfo)
        {
            var abs = Math.Abs(decimal.Round(amount, 2));
            var whole = decimal.Truncate(abs);
            // Rounding first keeps the cents in 0..99; 1234567.891 gives whole 1234567 and cents
            // 89.
            var cents = (int)((abs - whole) * 100);
            // The sign comes from the unrounded amount, while the words come from its absolute
            // value.
            var words = (amount < 0 ? "minus " : "") + IntegerToWords(whole);
            return string.IsNullOrEmpty(currency)
                ? string.Format(CultureInfo.InvariantCulture, "{0} and {1:00}/100", words, cents)
                : string.Format(CultureInfo.InvariantCulture, "{0} {1} and {2:00}/100", words, currency, cents);
        }

        private static string IntegerToWords(decimal number)
        {
            if (number == 0)
                return Units[0];
            var sb = new StringBuilder();
            // Each pass takes the lowest three digits and then drops them. For 1234567 the groups
            // are 567, 234 and 1, each inserted at the front, so the result reads "one million two
            // hundred thirty-four thousand five hundred sixty-seven".
            for (var scale = 0; number > 0; scale++, number = decimal.Truncate(number / 1000))
            {
                var group = (int)(number % 1000);
                // Zero groups are skipped, so 1000005 reads "one million five".
                if (group != 0)
                    sb.Insert(0, HundredsToWords(group) + Scales[scale] + (sb.Length > 0 ? " " : ""));
            }
            return sb.ToString();
        }

        private static string HundredsToWords(int n)
        {
            var parts = n >= 100 ? Units[n / 100] + " hundred" : "";
            n %= 100;
            if (n == 0)
                return parts;
            // Below twenty the Units word is used, else the tens word with a hyphenated unit: 42
            // gives "forty-two" and 40 gives "forty".
            var rest = n < 20 ? Units[n] : Tens[n / 10] + (n % 10 != 0 ? "-" + Units[n % 10] : "");
            return parts.Length > 0 ? parts + " " + rest : rest;
        }
    }
}
