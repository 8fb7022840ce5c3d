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
    
    #line 9 "..\..\Views\Common\Shared\CommonAccountCard.cshtml"
    using AutoMapper;
    
    #line default
    #line hidden
    using BRADEREX.GeneralSetup.BL;
    
    #line 10 "..\..\Views\Common\Shared\CommonAccountCard.cshtml"
    using BRADEREX.GeneralSetup.Web.Scripts;
    
    #line default
    #line hidden
    using MiroLin.Tech.BL;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Shared/CommonAccountCard.cshtml")]
    public class _Views_Common_Shared_CommonAccountCard_cshtml : System.Web.Mvc.WebViewPage<MiroLin.BL.IEntityWithExtenders>
    {
        public override void Execute() {
            
            #line 1 "..\..\Views\Common\Shared\CommonAccountCard.cshtml"
                                                          
    //Are we in edit mode
    bool isCreate = ViewData["ViewMode"] == null;
    JavascriptHelper js = JavascriptHelper.Create(this);

    IRealAccount account = Model.MasterEntity as IRealAccount;

    js.Std("core");
    js.Std("companyAccountCard");
    JavascriptHelperExtender.AddIBANcontrolScripts(ViewData, account.Format != null ? MiroLin.BL.Serialization.JSON.ToJson(new AccountFormatModel(account.Format)) : "null");

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 18 "..\..\Views\Common\Shared\CommonAccountCard.cshtml"
Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, isCreate));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");

            
            #line 19 "..\..\Views\Common\Shared\CommonAccountCard.cshtml"
JavascriptHelper.RegisterCardScripts(ViewData, js);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
