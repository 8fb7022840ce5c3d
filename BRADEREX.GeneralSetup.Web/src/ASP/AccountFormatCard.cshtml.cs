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
    
    #line 5 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
    using AutoMapper;
    
    #line default
    #line hidden
    using BRADEREX.GeneralSetup.BL;
    
    #line 6 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
    using BRADEREX.GeneralSetup.Web.Scripts;
    
    #line default
    #line hidden
    using MiroLin.Tech.BL;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/AccountFormat/AccountFormatCard.cshtml")]
    public class _Views_Common_AccountFormat_AccountFormatCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.GeneralSetup.BL.AccountFormat, short>>
    {
        public override void Execute() {
  
    
            
            #line 4 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
  
    #line default
    #line hidden
            WriteLiteral("\r\n");

            
            #line 1 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
 

    bool isView = (bool)(ViewData["ViewMode"] ?? false);


            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

            
            #line 9 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, !isView));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");

            
            #line 11 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
  
    JavascriptHelper js = JavascriptHelper.Create(this);
    
    js.Std("bafCard");


            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
JavascriptHelper.RegisterCardScripts(ViewData, js);

            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\Common\AccountFormat\AccountFormatCard.cshtml"
     

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
