#pragma warning disable 1591

namespace ASP
{
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/EntityUnboundStructureColumns.cshtml")]
    public class _Views_Shared_EditorTemplates_EntityUnboundStructureColumns_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_EntityUnboundStructureColumns_cshtml_()
        {
        }
        
        public override void Execute()
        {
            
#line 2 "..\..\Views\Shared\EditorTemplates\EntityUnboundStructureColumns.cshtml"
Html.RenderPartial("_EntityUnboundStructureColumns", Html.ViewData);

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
