#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/RcnRuleFunc.cshtml")]
    public class _Views_Shared_DisplayTemplates_RcnRuleFunc_cshtml_ : System.Web.Mvc.WebViewPage<MiroLin.Tech.BL.RecEngine.RcnRuleFunc>
    {
        public _Views_Shared_DisplayTemplates_RcnRuleFunc_cshtml_()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");

            
#line 3 "..\..\Views\Shared\DisplayTemplates\RcnRuleFunc.cshtml"
  
    var javascriptHelper = MiroLin.Web.JavascriptHelper.Create(this); 

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

            
#line 7 "..\..\Views\Shared\DisplayTemplates\RcnRuleFunc.cshtml"
Write(Html.RcnRuleFunction(false));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

            
#line 9 "..\..\Views\Shared\DisplayTemplates\RcnRuleFunc.cshtml"
MiroLin.Web.JavascriptHelper.RegisterCardScripts(ViewData, javascriptHelper);

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
