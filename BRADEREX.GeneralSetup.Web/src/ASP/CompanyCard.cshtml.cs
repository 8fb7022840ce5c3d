namespace ASP
{
    #line hidden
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
    
    #line 5 "..\..\Views\Common\Company\CompanyCard.cshtml"
    using AutoMapper;
    
    #line default
    #line hidden
    using BRADEREX.GeneralSetup.BL;
    
    #line 6 "..\..\Views\Common\Company\CompanyCard.cshtml"
    using BRADEREX.GeneralSetup.Web.Scripts;
    
    #line default
    #line hidden
    using MiroLin.Tech.BL;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Company/CompanyCard.cshtml")]
    public class _Views_Common_Company_CompanyCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.GeneralSetup.BL.Company, int>>
    {
        public override void Execute() {
            
            #line 3 "..\..\Views\Common\Company\CompanyCard.cshtml"
          
     if ((string)ViewData["Title"] == "") ViewData["Title"] = BRADEREX.GeneralSetup.BL.SR.Company; 

    //Are we in view mode
    bool isView = (ViewData["ViewMode"] != null);


    JavascriptHelper js = JavascriptHelper.Create(this);
    js.Std("lookupmulti");
    js.Std("extenders");

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 14 "..\..\Views\Common\Company\CompanyCard.cshtml"
Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, !isView));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 15 "..\..\Views\Common\Company\CompanyCard.cshtml"
JavascriptHelper.RegisterCardScripts(ViewData, js);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n ");

        }
    }
}
#pragma warning restore 1591
