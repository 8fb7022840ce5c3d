namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>The link a grid column's cells open and the data attributes it carries.</summary>
    public class ColumnLink
    {
        public static readonly ColumnLink EmptyLink = new ColumnLink(string.Empty, string.Empty);

        public ColumnLink(string linkToEntity, string linkDataAttr)
        {
            LinkToEntity = linkToEntity;
            LinkDataAttr = linkDataAttr;
        }

        public string LinkToEntity { get; }

        public string LinkDataAttr { get; }
    }
}
