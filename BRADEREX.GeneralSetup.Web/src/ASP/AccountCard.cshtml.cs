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
    
    #line 5 "..\..\Views\Common\Account\AccountCard.cshtml"
    using AutoMapper;
    
    #line default
    #line hidden
    using BRADEREX.GeneralSetup.BL;
    
    #line 6 "..\..\Views\Common\Account\AccountCard.cshtml"
    using BRADEREX.GeneralSetup.Web.Scripts;
    
    #line default
    #line hidden
    using MiroLin.Tech.BL;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Account/AccountCard.cshtml")]
    public class _Views_Common_Account_AccountCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.EntityWithExtenders<BRADEREX.GeneralSetup.BL.Account, long>>
    {
        public override void Execute() {
            
            #line 3 "..\..\Views\Common\Account\AccountCard.cshtml"
                        
    bool isViewMode = (bool)(ViewData["ViewMode"] as bool? == true);
    JavascriptHelper js = JavascriptHelper.Create(this);

    js.Std("core");
    js.Std("companyAccountCard");
    JavascriptHelperExtender.AddIBANcontrolScripts(ViewData, Model.Entity.Format != null ? MiroLin.BL.Serialization.JSON.ToJson(new AccountFormatModel(Model.Entity.Format)) : "null");

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 14 "..\..\Views\Common\Account\AccountCard.cshtml"
Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, !isViewMode));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 15 "..\..\Views\Common\Account\AccountCard.cshtml"
JavascriptHelper.RegisterCardScripts(ViewData, js);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
