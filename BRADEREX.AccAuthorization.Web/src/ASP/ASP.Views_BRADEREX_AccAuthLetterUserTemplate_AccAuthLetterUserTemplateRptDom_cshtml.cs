#pragma warning disable 1591

namespace ASP
{
    using BRADEREX.AccAuthorization.Web.Extensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/AccAuthLetterUserTemplate/AccAuthLetterUserTemplateRptDom.cshtml")]
    public class _Views_BRADEREX_AccAuthLetterUserTemplate_AccAuthLetterUserTemplateRptDom_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.AccAuthorization.BL.Letters.AccAuthLetterUserTemplate>
    {
        public _Views_BRADEREX_AccAuthLetterUserTemplate_AccAuthLetterUserTemplateRptDom_cshtml()
        {
        }
        public override void Execute()
        {

Write(Html.RptDOM2A4Design(Model, ViewData["catId"].ToString()));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
