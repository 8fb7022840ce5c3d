namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.Expressions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MvcSiteMapProvider.Text.Resource;
    using MvcSiteMapProvider.Web;
    using MvcSiteMapProvider.Web.Html;
    using MvcSiteMapProvider.Web.Html.Models;
    using MvcSiteMapProvider.Web.Mvc;
    using MvcSiteMapProvider.Web.UrlResolver.RelativeActionAppender;
    using MiroLin;
    using MiroLin.Site.Mvc;
    using MiroLin.Web.ActionModel;
    using MiroLin.Web.HtmlExtensions;
    using MiroLin.Web.ModalDialogs;
    using MiroLin.Web.XsdPreprocessor;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.HtmlExtensions;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Mvc;
    using Web.Main.Extensions;
    using Web.Main.HtmlHelpers;
    using Web.Main.HtmlHelpers.Fluent;
    using Web.Main.Models;
    using Web.Main.Mvc;
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CurrencyAmount.cshtml")]
    public class _Views_Shared_EditorTemplates_CurrencyAmount_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_CurrencyAmount_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Shared\EditorTemplates\CurrencyAmount.cshtml"
            
            #line default
            #line hidden
            
            #line 3 "..\..\Views\Shared\EditorTemplates\CurrencyAmount.cshtml"
            Layout = null;
            
            #line default
            #line hidden


            
            #line 4 "..\..\Views\Shared\EditorTemplates\CurrencyAmount.cshtml"
Html.RenderPartial("_CurrencyAmount", Html.ViewData);

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
