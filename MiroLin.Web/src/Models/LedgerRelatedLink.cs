/*
 * Holds a link's display text and target URL, both set by the constructor and still writable
 * afterwards.
 */
namespace MiroLin.Web.Models
{
    public class LedgerRelatedLink
    {
        public LedgerRelatedLink(string text, string url)
        {
            Text = text;
            Url = url;
        }

        public string Url { get; set; }

        public string Text { get; set; }
    }
}
