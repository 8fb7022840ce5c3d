namespace ASP
{
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MiroLin.Web;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/Shared/DisplayTemplates/CashFlowsEditor.cshtml")]
    public class _Views_Cash_Shared_DisplayTemplates_CashFlowsEditor_cshtml_ : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_Cash_Shared_DisplayTemplates_CashFlowsEditor_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Cash\Shared\DisplayTemplates\CashFlowsEditor.cshtml"
  
    Html.RenderPartial("_CashFlowsEditor", Html.ViewData);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
