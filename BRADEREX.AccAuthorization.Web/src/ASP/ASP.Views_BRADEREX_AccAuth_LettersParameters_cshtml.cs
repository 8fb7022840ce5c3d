#pragma warning disable 1591

namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/AccAuth/LettersParameters.cshtml")]
    public class _Views_BRADEREX_AccAuth_LettersParameters_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.AccAuthorization.Web.Models.Letters.LetterParametersViewModel>
    {
        public _Views_BRADEREX_AccAuth_LettersParameters_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\BRADEREX\AccAuth\LettersParameters.cshtml"
 
    var ctName = Context.Request.RequestContext.RouteData.Values["controller"] as string;
    

#line default
#line hidden
            
            #line 3 "..\..\Views\BRADEREX\AccAuth\LettersParameters.cshtml"
     using (Html.BeginForm("CreateLettersToBank", ctName, FormMethod.Post, new { id = "lettersParamsForm" }))
     {
        bool isInViewMode = ViewData["ViewMode"] != null;
        var prop = Html.GetTabbedPropertiesLayoutBuilderTelerik(!isInViewMode);
        
        
            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\BRADEREX\AccAuth\LettersParameters.cshtml"
   Write(Html.EntityTableCardFor(prop, !isInViewMode));

            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\BRADEREX\AccAuth\LettersParameters.cshtml"
     }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
