namespace ASP {
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using Kendo.Mvc.UI;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Localization;
    using ALRIMEX.Web.Main.Controllers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Common/Shared/EditorTemplates/DecimalInline.cshtml")]
    public class _Views_Common_Shared_EditorTemplates_DecimalInline_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<decimal>> {
        public _Views_Common_Shared_EditorTemplates_DecimalInline_cshtml_() {
        }
        public override void Execute() {
            #line hidden
            
            #line 3 "..\..\Views\Common\Shared\EditorTemplates\DecimalInline.cshtml"
Write(Html.Kendo().NumericTextBoxFor(m => m)
        .Decimals(6)
        .HtmlAttributes(new { style = "width:100%" })
        .Culture(UserCultureLocalizationHelper.GetDateNumberCulture().ToString()));

#line default
#line hidden
            
        }
    }
}
#pragma warning restore 1591
