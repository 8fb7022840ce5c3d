using System;

namespace MiroLin.BL.DB
{
    /// <summary>
    /// Converts a column function's value to and from its localized text.
    /// </summary>
    public class ColumnFunctionValueParser
    {
        public Func<string, string> LocalizedStringToValue { get; set; }
        public Func<object, string> ValueToLocalizedString { get; set; }
    }
}
