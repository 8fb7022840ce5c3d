#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.Tools;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/AvailabilityCondition.cshtml")]
    public class _Views_Shared_EditorTemplates_AvailabilityCondition_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
        public _Views_Shared_EditorTemplates_AvailabilityCondition_cshtml_()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");

            
#line 2 "..\..\Views\Shared\EditorTemplates\AvailabilityCondition.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden

            
#line 6 "..\..\Views\Shared\EditorTemplates\AvailabilityCondition.cshtml"
Html.RenderPartial("_BaseAvailabilityConditionDate", Html.ViewData);

            
            #line default
            #line hidden

            
#line 7 "..\..\Views\Shared\EditorTemplates\AvailabilityCondition.cshtml"
  
    var fieldName = ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty);
    var culture = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDateNumberCulture();
    var format = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.ShortDateFormat;
    var cssClass = ViewData.ModelMetadata.AdditionalValues.ContainsKey("cssClass") ? ViewData.ModelMetadata.AdditionalValues["cssClass"] : string.Empty;
    var newCssClass = string.Format("datepicker datepicker-loading {0}", cssClass);
    string dateValue = Model == null || Model == default(DateTime) ? string.Empty : Convert.ToDateTime(Model).ToString(format, culture);
    var htmlAttributes = new Dictionary<string, object>();

    htmlAttributes.Add("id", ViewData.TemplateInfo.GetFullHtmlFieldId(string.Empty) + MiroLin.BL.Localization.DateTimeHelper.Now.Millisecond.ToStringInvariant().PadLeft(3, '0'));
    if (htmlAttributes.ContainsKey("class"))
    {
        htmlAttributes["class"] = string.Format("{0} {1}", newCssClass, htmlAttributes["class"]);
    }
    else
    {
        htmlAttributes.Add("class", newCssClass);
    }
    htmlAttributes.Add("format", format);
    htmlAttributes.Add("Value", dateValue);
    htmlAttributes.Add("onchange", "utils.markChanged");

    if (!htmlAttributes.ContainsKey("data-val"))
    {
        bool dataValueDefault = false;
        if (ViewData.ContainsKey("data-val"))
        {
            object date = ViewData["data-val"] ?? "false";
            dataValueDefault = date is string ? bool.Parse(date as string) : date is bool ? (bool)date : false;
        }
        var validationAttributes = Html.GetUnobtrusiveValidationAttributes(string.IsNullOrWhiteSpace(ViewData.TemplateInfo.HtmlFieldPrefix) ? fieldName : ViewData.TemplateInfo.HtmlFieldPrefix, ViewData.ModelMetadata);
        htmlAttributes.Add("data-val", (validationAttributes.Any() || dataValueDefault).ToStringInvariant().ToLowerInvariant());
    }

    if (!htmlAttributes.ContainsKey("data-val-required") && ViewData.ContainsKey("data-val-required"))
    {
        htmlAttributes.Add("data-val-required", ViewData["data-val-required"] as string);
    }

    string name = string.IsNullOrWhiteSpace(ViewData.TemplateInfo.HtmlFieldPrefix) ? fieldName : string.Empty;

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

            
#line 75 "..\..\Views\Shared\EditorTemplates\AvailabilityCondition.cshtml"
Write(Html.TextBox(name, dateValue, htmlAttributes));

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
