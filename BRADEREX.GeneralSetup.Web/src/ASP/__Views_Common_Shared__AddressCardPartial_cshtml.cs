namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Validation;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using ALRIMEX.Web.Main.Controllers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Shared/_AddressCardPartial.cshtml")]
    public class _Views_Common_Shared__AddressCardPartial_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Views_Common_Shared__AddressCardPartial_cshtml() {
        }
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 7 "..\..\Views\Common\Shared\_AddressCardPartial.cshtml"
  
    ViewData["Title"] = BRADEREX.GeneralSetup.BL.SR.Address;
    var addNew = ViewData["ViewMode"] == null;

    
#line default
#line hidden
WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\Common\Shared\_AddressCardPartial.cshtml"
Write(Html.EntityWithExtendersCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, addNew));

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
