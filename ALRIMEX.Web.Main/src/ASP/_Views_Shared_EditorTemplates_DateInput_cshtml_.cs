#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/DateInput.cshtml")]
    public class _Views_Shared_EditorTemplates_DateInput_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
        public _Views_Shared_EditorTemplates_DateInput_cshtml_()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");

            
#line 3 "..\..\Views\Shared\EditorTemplates\DateInput.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden

            
#line 14 "..\..\Views\Shared\EditorTemplates\DateInput.cshtml"
  
    var javascriptHelper = MiroLin.Web.JavascriptHelper.Create(this);
    javascriptHelper.Std("customValidation");
    javascriptHelper.Std("dateinput");

            
            #line default
            #line hidden

            
#line 17 "..\..\Views\Shared\EditorTemplates\DateInput.cshtml"
  
    var metadata = MiroLin.Web.Extenders.ViewHelper.GetMetadataFromViewData(Html);
    var htmlAttributes = MiroLin.Web.Extenders.ViewHelper.GetHtmlAttributes(Html) as Dictionary<string, object>;

    var name = MiroLin.Web.Extenders.ViewHelper.GetAttributeFromHtmlAttributes(Html, "name", htmlAttributes) ?? ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty);
    var clazz = MiroLin.Web.Extenders.ViewHelper.GetAttributeFromHtmlAttributes(Html, "class", htmlAttributes);
    var culture = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDateNumberCulture();
    var format = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.ShortDateFormat;
    var cssClass = ViewData.ModelMetadata.AdditionalValues.ContainsKey("cssClass") ? ViewData.ModelMetadata.AdditionalValues["cssClass"] : string.Empty;
    var orderNum = ViewData.ModelMetadata.AdditionalValues.ContainsKey("OrderNum")
        ? ViewData.ModelMetadata.AdditionalValues["OrderNum"]
        : MiroLin.BL.Localization.DateTimeHelper.Now.Millisecond.ToString().PadLeft(3, '0');


    var newCssClass = string.Format("{0} {1}", "dateinput", cssClass);
    var attributes = htmlAttributes == null ? new Dictionary<string, object>() : new Dictionary<string, object>(htmlAttributes);


    string dateValue = Model == null || Model == default(DateTime) ? "" : Model.Value.ToString(format, culture);
    string isDateTimeWithMilliseconds = MiroLin.BL.EntityConfiguration.Attributes.WithMillisecondsAttribute.IsDateTimeOrTimeWithMilliseconds(metadata.ContainerType, metadata.PropertyName)
        ? ((long?)(Model == null ? 0 : ((DateTime)Model).Ticks)).ToString()
        : false.ToString();
    attributes["ticks"] = isDateTimeWithMilliseconds;

    if (ViewData.ContainsKey("DateInput") && ((IDictionary<string, object>)ViewData["DateInput"]).ContainsKey("CustomRelationAttribute"))
    {
        var relEntityAttribute = ((MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.CustomRelationAttribute)((IDictionary<string, object>)ViewData["DateInput"])["CustomRelationAttribute"]);

        attributes.Add("dataRelationClass", relEntityAttribute.RelationClass);
    }

    attributes["id"] = ViewData.TemplateInfo.GetFullHtmlFieldId(string.Empty) + "_" + orderNum;

    if (attributes.ContainsKey("class"))
    {
        attributes["class"] = string.Concat(newCssClass, " ", attributes["class"]?.ToString());
    }
    else
    {
        attributes.Add("class", string.Concat(newCssClass, " ", clazz ?? string.Empty));
    }

    attributes.Add("Value", dateValue);
    attributes.Add("onchange", "utils.markChanged");
    string cleanName = string.IsNullOrWhiteSpace(ViewData.TemplateInfo.HtmlFieldPrefix) ? name : "";

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

            
#line 65 "..\..\Views\Shared\EditorTemplates\DateInput.cshtml"
Write(Html.TextBox(cleanName, dateValue, attributes));

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
