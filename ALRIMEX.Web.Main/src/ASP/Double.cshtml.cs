namespace ASP
{
    using System;
    using System.ComponentModel.DataAnnotations;

    #line 1 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI.Fluent;
    using MiroLin.Tech.BL.Localization;

    #line 3 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    using MiroLin.Tools;
    
    #line default
    #line hidden
    using MiroLin.Web;
    using ALRIMEX.Web.Main;
    
    #line 4 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    
    #line default
    #line hidden
    using ALRIMEX.Web.Main.Controllers;
    
    #line 7 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/Double.cshtml")]
    public class _Views_Shared_DisplayTemplates_Double_cshtml_ : System.Web.Mvc.WebViewPage<double>
    {
        public _Views_Shared_DisplayTemplates_Double_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            this.WriteLiteral("\r\n");
            
            #line 19 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Double.cshtml"
Write(Html.Kendo().NumericTextBox()
    .Name(ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty))
    .HtmlAttributes(new
    {
        style = "width:100%"
    })
    .Value(Model)
    .Events(x => x.Change("utils.markChanged"))
    .Enable(false));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
        }
    }
}
