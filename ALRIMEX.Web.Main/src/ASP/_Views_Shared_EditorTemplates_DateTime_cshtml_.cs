namespace ASP {
    using MiroLin.Tools;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Localization;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DateTime.cshtml")]
    public class _Views_Shared_EditorTemplates_DateTime_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>> {
        public _Views_Shared_EditorTemplates_DateTime_cshtml_() {
        }
        public override void Execute() {
WriteLiteral("\r\n");


  
    Layout = null;

    var metadata = ((HtmlHelper) Html).GetMetadataFromViewData();

    if(ViewData.ModelMetadata.ModelType != metadata.ModelType)
    {
        ViewData.ModelMetadata = metadata;
    }

    var htmlAttributes = Html.GetHtmlAttributes() as Dictionary<string, object>;
    String name = ((HtmlHelper) Html).GetAttributeFromHtmlAttributes("name", htmlAttributes) ?? ViewData.TemplateInfo.GetFullHtmlFieldName(String.Empty);
    String controlClass = ((HtmlHelper) Html).GetAttributeFromHtmlAttributes("class", htmlAttributes);

    bool useTime = MappingConventionChecks.IsDateWithTime(metadata.DisplayFormatString, metadata.PropertyName);
    CultureInfo cultureInfo = UserCultureLocalizationHelper.GetDateNumberCulture();
    string format = useTime ? UserCultureLocalizationHelper.ShortDateWithTimeFormat : UserCultureLocalizationHelper.ShortDateFormat;
    
    object cssClassTemp = metadata.AdditionalValues.ContainsKey("cssClass") ? metadata.AdditionalValues["cssClass"] : string.Empty;
    string resultCssClass = useTime ? "datetimepicker" : "datepicker datepicker-loading";
    string newCssClass = String.Format("{0} {1}", resultCssClass, cssClassTemp);

    var htmlAttributesNew = htmlAttributes == null ? new Dictionary<string, object>() : new Dictionary<string, object>(htmlAttributes);

    var formattedModelValue = Model == null
        || Model == default(DateTime)
        ? "" 
        : Model?.ToString(format, cultureInfo);

    htmlAttributesNew["ticks"] = WithMillisecondsAttribute.IsDateTimeOrTimeWithMilliseconds(metadata.ContainerType, metadata.PropertyName)
        ? (Model?.Ticks ?? 0).ToString()
        : false.ToString();

    if (!htmlAttributesNew.ContainsKey("id"))
        htmlAttributesNew.Add("id", ViewData.TemplateInfo.GetFullHtmlFieldId(String.Empty) + DateTimeHelper.Now.Millisecond.ToString());

    if (htmlAttributesNew.ContainsKey("class"))
    {
        htmlAttributesNew["class"] = newCssClass + " " + htmlAttributesNew["class"] ;
    }
    else
    {
        htmlAttributesNew.Add("class", newCssClass + " " + (controlClass ?? String.Empty));
    }

    htmlAttributesNew.Add("format", format);
    htmlAttributesNew.Add("Value", formattedModelValue);
    htmlAttributesNew.Add("onchange", "utils.markChanged");

    if (!htmlAttributesNew.ContainsKey("data-val"))
    {
        bool forceValidate = false;
        if (ViewData.ContainsKey("data-val"))
        {
            var valObj = ViewData["data-val"] ?? "false";
            var valStr = valObj as string;

            forceValidate = valStr != null ? Boolean.Parse(valStr) : (valObj is bool) ? (bool) valObj : false;
        }
        var controlValidations =
            Html.GetUnobtrusiveValidationAttributes(
                string.IsNullOrWhiteSpace(ViewData.TemplateInfo.HtmlFieldPrefix)
                    ? name
                    : ViewData.TemplateInfo.HtmlFieldPrefix, metadata);

        htmlAttributesNew.Add("data-val", (controlValidations.Any() || forceValidate).ToString().ToLower());
    }

    if (!htmlAttributesNew.ContainsKey("data-val-date") && ViewData.ContainsKey("data-val-date"))
    {
        htmlAttributesNew.Add("data-val-date", ViewData["data-val-date"] as string);
    }

    if (!htmlAttributesNew.ContainsKey("data-val-required") && ViewData.ContainsKey("data-val-required"))
    {
        htmlAttributesNew.Add("data-val-required", ViewData["data-val-required"] as string);
    }

    var htmlPrefix = string.IsNullOrWhiteSpace(ViewData.TemplateInfo.HtmlFieldPrefix) ? name : string.Empty;

WriteLiteral("\r\n\r\n");

 Write(Html.TextBox(htmlPrefix, formattedModelValue, htmlAttributesNew));

 

        }
    }
}
#pragma warning restore 1591
