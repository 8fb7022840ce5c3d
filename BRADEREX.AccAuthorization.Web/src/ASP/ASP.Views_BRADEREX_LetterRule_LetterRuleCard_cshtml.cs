#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/LetterRule/LetterRuleCard.cshtml")]
    public class _Views_BRADEREX_LetterRule_LetterRuleCard_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_BRADEREX_LetterRule_LetterRuleCard_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 1 "..\..\Views\BRADEREX\LetterRule\LetterRuleCard.cshtml"
  
var isInEditMode = ViewData["ViewMode"] == null;
MiroLin.Web.JavascriptHelper.Create(this).Std("enumChoiceLR");
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, isInEditMode));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
