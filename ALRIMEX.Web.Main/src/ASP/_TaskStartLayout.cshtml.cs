namespace ASP
{
    /// <summary>The layout of a task's page (the grids' _FilterGridPanel): the site's layout, with the page's sections.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_TaskStartLayout.cshtml")]
    public class _Views_Shared__TaskStartLayout_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            Layout = "~/Views/Shared/_NextLayout.cshtml";
            DefineSection("Styles", () => Write(RenderSection("Styles", required: false)));
            DefineSection("Scripts", () => Write(RenderSection("Scripts", required: false)));
            Write(RenderBody());
        }
    }
}
