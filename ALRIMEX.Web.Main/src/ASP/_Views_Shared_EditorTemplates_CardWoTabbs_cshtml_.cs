namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using NHibernate;
    using NHibernate.Criterion;
    using MiroLin;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web.Models;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    
    
    #line 2 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/CardWoTabbs.cshtml")]
    public class _Views_Shared_EditorTemplates_CardWoTabbs_cshtml_ : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Shared_EditorTemplates_CardWoTabbs_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 4 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
  

    var viewDataDict = Html.ViewData;
    var htmlFieldPrefix = viewDataDict["HtmlFieldPrefix"] as string;
    var hidePrefix = viewDataDict.ContainsKey("hidePrefix") ?
                     (bool)viewDataDict["hidePrefix"] : false;
#pragma warning disable 618
    var hasBatchLayout = viewDataDict["PropertiesLayoutBuilder"] is BatchPropertiesLayoutBuilder;
#pragma warning restore 618

    if (hidePrefix)
    {
        viewDataDict.TemplateInfo.HtmlFieldPrefix = string.Empty;
    }

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");


            
            #line 27 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
 if (hasBatchLayout)
{

            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
Write(Html.EntityTableCardFor(true, htmlFieldPrefix, 1));

            
            #line default
            #line hidden
            
            #line 29 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
                                                                                          ;
}
else
{

            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
Write(Html.EntityTableCardFor(true, htmlFieldPrefix, 1));

            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\Shared\EditorTemplates\CardWoTabbs.cshtml"
                                            ;
}

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
