#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/YearInput.cshtml")]
    public class _Views_Shared_EditorTemplates_YearInput_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
        public _Views_Shared_EditorTemplates_YearInput_cshtml_()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");

            
#line 2 "..\..\Views\Shared\EditorTemplates\YearInput.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden

            
#line 15 "..\..\Views\Shared\EditorTemplates\YearInput.cshtml"
  
    MiroLin.Web.JavascriptHelper.Create(this);

            
            #line default
            #line hidden

            
#line 16 "..\..\Views\Shared\EditorTemplates\YearInput.cshtml"
  
    var htmlAttributes = MiroLin.Web.Extenders.ViewHelper.GetHtmlAttributes(Html) as Dictionary<string, object>;

    var name = MiroLin.Web.Extenders.ViewHelper.GetAttributeFromHtmlAttributes(Html, "name", htmlAttributes) ?? ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty);
    var clazz = MiroLin.Web.Extenders.ViewHelper.GetAttributeFromHtmlAttributes(Html, "class", htmlAttributes);
    var culture = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDateNumberCulture();
    var format = "yyyy";
    var cssClass = ViewData.ModelMetadata.AdditionalValues.ContainsKey("cssClass") ? ViewData.ModelMetadata.AdditionalValues["cssClass"] : string.Empty;
    var orderNum = ViewData.ModelMetadata.AdditionalValues.ContainsKey("OrderNum")
    ? ViewData.ModelMetadata.AdditionalValues["OrderNum"]
    : MiroLin.BL.Localization.DateTimeHelper.Now.Millisecond.ToString().PadLeft(3, '0');

    var newCssClass = string.Format("{0} {1}", "yearinput", cssClass);
    string dateValue = Model == null || Model == default(DateTime) ? "" : Model.Value.ToString(format, culture);
    var attributes = htmlAttributes == null ? new Dictionary<string, object>() : new Dictionary<string, object>(htmlAttributes);

    attributes["id"] = ViewData.TemplateInfo.GetFullHtmlFieldId(string.Empty) + "_" + orderNum;

    if (attributes.ContainsKey("class"))
    {
        attributes["class"] = string.Concat(newCssClass, " ", attributes["class"]?.ToString());
    }
    else
    {
        attributes.Add("class", string.Concat(newCssClass, " ", clazz ?? string.Empty));
    }
    attributes.Add("format", format);
    attributes.Add("Value", dateValue);
    attributes.Add("onchange", "utils.markChanged");
    string cleanName = string.IsNullOrWhiteSpace(ViewData.TemplateInfo.HtmlFieldPrefix) ? name : "";

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

            
#line 53 "..\..\Views\Shared\EditorTemplates\YearInput.cshtml"
Write(Html.TextBox(cleanName, dateValue, attributes));

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
