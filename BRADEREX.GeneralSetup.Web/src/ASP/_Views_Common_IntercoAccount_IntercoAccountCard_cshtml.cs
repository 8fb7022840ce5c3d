#pragma warning disable 1591

namespace ASP
{
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

#line 4 "..\..\Views\Common\IntercoAccount\IntercoAccountCard.cshtml"

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/IntercoAccount/IntercoAccountCard.cshtml")]
    public class _Views_Common_IntercoAccount_IntercoAccountCard_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Common_IntercoAccount_IntercoAccountCard_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Common\IntercoAccount\IntercoAccountCard.cshtml"

bool viewMode = (ViewData["ViewMode"] == null); 

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 6 "..\..\Views\Common\IntercoAccount\IntercoAccountCard.cshtml"
Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, viewMode));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 8 "..\..\Views\Common\IntercoAccount\IntercoAccountCard.cshtml"
JavascriptHelper.RegisterCardScripts(ViewData, JavascriptHelper.Create(this));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
