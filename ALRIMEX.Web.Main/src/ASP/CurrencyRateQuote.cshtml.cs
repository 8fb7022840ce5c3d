#pragma warning disable 1591

namespace ASP
{
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CurrencyRateQuote.cshtml")]
    public class _Views_Shared_EditorTemplates_CurrencyRateQuote_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_CurrencyRateQuote_cshtml_()
        {
        }
        
        public override void Execute()
        {
            
#line 2 "..\..\Views\Shared\EditorTemplates\CurrencyRateQuote.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden

            
#line 5 "..\..\Views\Shared\EditorTemplates\CurrencyRateQuote.cshtml"
Html.RenderPartial("_CurrencyRateQuote", Html.ViewData);

            
            #line default
            #line hidden

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
