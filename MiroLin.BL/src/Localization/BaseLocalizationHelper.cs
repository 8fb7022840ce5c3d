/*
 * Holds fixed date and time format strings with static properties that return them.
 * CSharpDateFormatZeroes returns the month-first MM'/'dd'/'yyyy constant, not a day-first one.
 */
namespace MiroLin.BL.Localization
{
    public class BaseLocalizationHelper
    {
        public const string CSHARP_DATETIME_FORMAT = "d'/'M'/'yyyy H:m:s";
        public const string CSHARP_DATETIME_FORMAT_ZEROES = "dd'/'MM'/'yyyy HH:mm:ss";
        public const string CSHARP_DATE_FORMAT = "d'/'M'/'yyyy";
        public const string DATE_FORMAT_FOR_BALANCESHEETNOTES = "MM'/'dd'/'yyyy";
        public static string CSharpDateTimeFormat { get { return CSHARP_DATETIME_FORMAT; } }
        public static string CSharpDateTimeFormatZeroes { get { return CSHARP_DATETIME_FORMAT_ZEROES; } }
        public static string CSharpDateFormat { get { return CSHARP_DATE_FORMAT; } }
        public static string CSharpDateFormatZeroes { get { return DATE_FORMAT_FOR_BALANCESHEETNOTES; } }
        public static string CSharpDateFormatForJs
        {
            get
            {
                // Removing the quotes that escape the slashes turns d'/'M'/'yyyy into d/M/yyyy.
                return CSHARP_DATE_FORMAT.Replace("'", "");
            }
        }
    }
}
