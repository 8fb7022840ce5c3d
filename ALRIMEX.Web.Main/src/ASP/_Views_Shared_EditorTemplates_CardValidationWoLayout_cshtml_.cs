namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MiroLin;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    
    
    #line 2 "..\..\Views\Shared\EditorTemplates\CardValidationWoLayout.cshtml"
    using ALRIMEX.Web.Main.Extensions;
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CardValidationWoLayout.cshtml")]
    public class _Views_Shared_EditorTemplates_CardValidationWoLayout_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_CardValidationWoLayout_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Shared\EditorTemplates\CardValidationWoLayout.cshtml"
            
            #line default
            #line hidden
            
            #line 3 "..\..\Views\Shared\EditorTemplates\CardValidationWoLayout.cshtml"
            if ((ViewData["CardWithoutLayout"] as bool?) == true)
        {
            var viewMode = ViewData["ViewMode"] != null;

            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Shared\EditorTemplates\CardValidationWoLayout.cshtml"
       Write(Html.NextValidationSummary(viewMode));
            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Shared\EditorTemplates\CardValidationWoLayout.cshtml"
                                        ;
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
