#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.ComponentModel.DataAnnotations;
    using Kendo.Mvc.UI;
    using System.Web.UI.WebControls;
    using MiroLin.Tools;
    using NHibernate.Envers;
    using NHibernate.Envers.Tools;
    using NHibernate;
    using NHibernate.Criterion;
    using NHibernate.Proxy;
    using MiroLin.Web;
    using MiroLin.Web.Extenders;
    using MiroLin.Tech.BL.Localization;
    using Newtonsoft.Json;
    using NHibernate.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/CurrencyAmount.cshtml")]
    public class _Views_Shared_DisplayTemplates_CurrencyAmount_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_DisplayTemplates_CurrencyAmount_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Shared\DisplayTemplates\CurrencyAmount.cshtml"
  
    Layout = null;

    Html.RenderPartial("_CurrencyAmount", Html.ViewData);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
