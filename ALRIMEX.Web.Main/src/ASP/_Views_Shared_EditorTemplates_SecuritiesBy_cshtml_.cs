#pragma warning disable 1591

namespace ASP
{
    #line 2 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
    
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
    
    #line 1 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using Kendo.Mvc;
    
    #line 2 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
    using MiroLin.Web.ViewModelConfiguration;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/SecuritiesBy.cshtml")]
    public class _Views_Shared_EditorTemplates_SecuritiesBy_cshtml_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            
            #line 6 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
Html.RenderPartial("_SecuritiesBy", Html.ViewData);

            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Shared\EditorTemplates\SecuritiesBy.cshtml"
                                   
        }
    }
}

#pragma warning restore 1591
