#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.Tools;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/DateInput.cshtml")]
    public class _Views_Shared_DisplayTemplates_DateInput_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
        public _Views_Shared_DisplayTemplates_DateInput_cshtml_()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");

            
#line 3 "..\..\Views\Shared\DisplayTemplates\DateInput.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden

            
#line 9 "..\..\Views\Shared\DisplayTemplates\DateInput.cshtml"
  
    var culture = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDateNumberCulture();
    var javascriptHelper = MiroLin.Web.JavascriptHelper.Create(this);
    javascriptHelper.Std("dateinput");
    var format = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.ShortDateFormat;
    var dataRelationClass = string.Empty;
    if (ViewData.ContainsKey("DateInput") && ((IDictionary<string, object>)ViewData["DateInput"]).ContainsKey("CustomRelationAttribute"))
    {
        dataRelationClass = (((MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.CustomRelationAttribute)((IDictionary<string, object>)ViewData["DateInput"])["CustomRelationAttribute"]).RelationClass);
    }
    var cssClass = ViewData.ModelMetadata.AdditionalValues.ContainsKey("cssClass") ? ViewData.ModelMetadata.AdditionalValues["cssClass"] : string.Empty;
    string input = (Model == null) || (Model == default(DateTime)) ? "-" : MiroLin.BL.Localization.DateTimeHelper.FromUTCToUserDateTime((DateTime)Model).ToString(format, culture);

    var defaultIndex = input.IndexOf(1900.ToStringInvariant(), StringComparison.InvariantCulture);
    if (defaultIndex > 0)
    {
        input = input.Substring(0, defaultIndex - 1);
    }

    var metadata = MiroLin.Web.Extenders.ViewHelper.GetMetadataFromViewData(Html);

    string isDateTimeWithMilliseconds = MiroLin.BL.EntityConfiguration.Attributes.WithMillisecondsAttribute.IsDateTimeOrTimeWithMilliseconds(metadata.ContainerType, metadata.PropertyName)
        ? (Model == null ? 0L : MiroLin.BL.Localization.DateTimeHelper.FromUTCToUserDateTime((DateTime)Model).Ticks).ToString()
        : false.ToString();

    var name = ViewData.TemplateInfo.GetFullHtmlFieldId(string.Empty) + MiroLin.BL.Localization.DateTimeHelper.Now.Millisecond.ToString().PadLeft(3, '0');

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

            
#line 43 "..\..\Views\Shared\DisplayTemplates\DateInput.cshtml"
Write(Html.LabelForModel(input.Replace(1900.ToString(), string.Empty), new { id = name }));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

            
#line 45 "..\..\Views\Shared\DisplayTemplates\DateInput.cshtml"
Write(Html.Hidden(ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty), input, new
    {
        id = name,
        @class = cssClass,
        format = format,
        disabled = "disabled",
        dataRelationClass = dataRelationClass,
        ticks = isDateTimeWithMilliseconds
    }));

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
