#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Linq;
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
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Tech.BL.Localization;
    using Newtonsoft.Json;
    using NHibernate.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/CardWoTabbs.cshtml")]
    public class _Views_Shared_DisplayTemplates_CardWoTabbs_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_DisplayTemplates_CardWoTabbs_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

  
    // All Card derivatives should use special extension methods rather than this 'generic' template

    var htmlFieldPrefix = Html.ViewData["HtmlFieldPrefix"] as string;

    if (Html.ViewData.Keys.Contains("hidePrefix") && (bool)Html.ViewData["hidePrefix"])
    {
        Html.ViewData.TemplateInfo.HtmlFieldPrefix = string.Empty;

    }

	

WriteLiteral("\r\n");


 Write(Html.EntityTableCardFor(false, htmlFieldPrefix));

            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\Shared\DisplayTemplates\CardWoTabbs.cshtml"
                      

            
            #line default
            #line hidden
WriteLiteral(" \r\n\r\n");


        }
    }
}
#pragma warning restore 1591
