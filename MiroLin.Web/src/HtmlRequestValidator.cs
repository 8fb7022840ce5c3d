/*
 * Scans a string for the markup starts listed above and reports the index of the "<" or "&" that
 * opens the first one, or leaves the index 0 when none is found.
 */
namespace MiroLin.Web
{
    /// <summary>The check ASP.NET request validation makes: markup starts with "&lt;" before a letter, "!", "/" or "?", or with "&amp;#".</summary>
    public static class HtmlRequestValidator
    {
        public static bool IsSafeHtml(string value, out int invalidValueIndex)
        {
            invalidValueIndex = 0;
            if (string.IsNullOrEmpty(value)) return true;
            // A start character in the last position is skipped because it has no following
            // character, so "a<" passes while "x<b" fails with index 1.
            for (int i = value.IndexOfAny(StartChars); i >= 0 && i < value.Length - 1; i = value.IndexOfAny(StartChars, i + 1))
            {
                char next = value[i + 1];
                if (value[i] == '<' ? char.IsLetter(next) || next == '!' || next == '/' || next == '?' : next == '#')
                {
                    invalidValueIndex = i;
                    return false;
                }
            }
            return true;
        }

        private static readonly char[] StartChars = { '<', '&' };
    }
}
