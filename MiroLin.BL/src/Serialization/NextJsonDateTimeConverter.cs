using Newtonsoft.Json.Converters;

namespace MiroLin.BL.Serialization
{
    /// <summary>Writes and reads dates in the given format (e.g. the user's short date format).</summary>
    public class NextJsonDateTimeConverter : IsoDateTimeConverter
    {
        public NextJsonDateTimeConverter(string dateTimeFormat) => DateTimeFormat = dateTimeFormat;
    }
}
