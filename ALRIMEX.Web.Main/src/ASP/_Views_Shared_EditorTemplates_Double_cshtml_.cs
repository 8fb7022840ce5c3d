namespace ASP {
    using MiroLin.Tools;
    using MiroLin.BL.Localization;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using MiroLin.Web.Extenders;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using Kendo.Mvc.UI.Fluent;
    using Microsoft.Extensions.Options;
    using Castle.Core;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using Kendo.Mvc.UI;
    using Newtonsoft.Json;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/Double.cshtml")]
    public class _Views_Shared_EditorTemplates_Double_cshtml_ : System.Web.Mvc.WebViewPage<double> {
        public _Views_Shared_EditorTemplates_Double_cshtml_() {
        }
        public override void Execute() {
            
  
    Layout = null;

WriteLiteral("\r\n\r\n");


  
    JavascriptHelper.Create(this).Std("kendoNumericTextBox");

    var formattedModelValue = ViewData.TemplateInfo.FormattedModelValue == ViewData.ModelMetadata.Model
                                  ? String.Format(CultureInfo.InvariantCulture, "{0:0.00}", ViewData.ModelMetadata.Model)
                                  : ViewData.TemplateInfo.FormattedModelValue;

WriteLiteral("\r\n");

 Write(Html.Kendo().NumericTextBox()
                .Name(ViewData.TemplateInfo.GetFullHtmlFieldName(String.Empty))
                .HtmlAttributes(new { style = "width:100%" })
                .Value(Model)
                .Events(x => x.Change("utils.markChanged"))
                );

WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
