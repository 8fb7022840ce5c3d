#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/AccAuth/AccAuthCard.cshtml")]
    public class _Views_BRADEREX_AccAuth_AccAuthCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.AccAuthorization.Web.Models.AccountAuthorization.AccAuthTemplate, long>>
    {
        public _Views_BRADEREX_AccAuth_AccAuthCard_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 1 "..\..\Views\BRADEREX\AccAuth\AccAuthCard.cshtml"
  
            if ((string)ViewData["Title"]=="") ViewData["Title"] = BRADEREX.AccAuthorization.BL.SR.AccAuth;
            bool isInEditMode = ViewData["ViewMode"] == null;
var jsBuilder = MiroLin.Web.JavascriptHelper.Create(this);

#line default
#line hidden
WriteLiteral("\r\n");


           Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, isInEditMode));

WriteLiteral("\r\n");


           MiroLin.Web.JavascriptHelper.RegisterCardScripts(ViewData, jsBuilder);

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
