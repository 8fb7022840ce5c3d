#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\Shared\IxnedorChart.cshtml"
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/IxnedorChart.cshtml")]
    public class _Views_Shared_IxnedorChart_cshtml : System.Web.Mvc.WebViewPage<System.Web.Helpers.WebImage>
    {
        public _Views_Shared_IxnedorChart_cshtml()
        {
        }
        public override void Execute()
        {
Model.Write();

        }
    }
}

#pragma warning restore 1591
