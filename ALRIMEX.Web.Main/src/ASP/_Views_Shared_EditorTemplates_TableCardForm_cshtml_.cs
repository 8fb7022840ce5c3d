#pragma warning disable 1591

namespace ASP
{
    #line 2 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
    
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
    using Kendo.Mvc;
    
    #line 1 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
    using Kendo.Mvc.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
    using MiroLin.Web.ViewModelConfiguration;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/TableCardForm.cshtml")]
    public class _Views_Shared_EditorTemplates_TableCardForm_cshtml_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 16 "..\..\Views\Shared\EditorTemplates\TableCardForm.cshtml"
Write(Html.EntityTableCardFor(true, null, 1));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

        }
    }
}

#pragma warning restore 1591
