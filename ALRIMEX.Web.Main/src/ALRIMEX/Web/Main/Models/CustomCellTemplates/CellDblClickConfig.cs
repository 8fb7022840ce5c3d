/*
 * Carries the target link and the HTTP method choice for a cell's double-click. Of its properties,
 * GetDblClick serializes only Link and UsePost.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class CellDblClickConfig
    {
        public CellDblClickConfig(string link, bool usePost)
        {
            Link = link;
            UsePost = usePost;
        }

        public string Link { get; set; }

        public bool UsePost { get;  set; }


        public string FilterRootEntity { get; set; }

        public string FilterValue { get; set;}

        public string FilterOperator { get; set; }

        public string FilterPropertyPath { get; set; }
    }
}
