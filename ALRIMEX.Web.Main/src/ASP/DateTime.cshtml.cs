#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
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
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.Web;
    using MiroLin.Web.Extenders;
    using MiroLin.Tech.BL.Localization;
    using Newtonsoft.Json;
    using NHibernate.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/DateTime.cshtml")]
    public class _Views_Shared_DisplayTemplates_DateTime_cshtml_ : System.Web.Mvc.WebViewPage<System.Nullable<System.DateTime>>
    {
        public _Views_Shared_DisplayTemplates_DateTime_cshtml_()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

 
    Layout = null;
    var metadata = Html.GetMetadataFromViewData();
    var withTime = MiroLin.Tools.MappingConventionChecks.IsDateWithTime(metadata.DisplayFormatString, metadata.PropertyName);
    var dateTicks = MiroLin.BL.EntityConfiguration.Attributes.WithMillisecondsAttribute.IsDateTimeOrTimeWithMilliseconds(metadata.ContainerType, metadata.PropertyName) ? (Model != null ? Model.Value.Ticks : 0L).ToString() : false.ToString();  
    var culture = UserCultureLocalizationHelper.GetDateNumberCulture();         
    var displayFormat = withTime? UserCultureLocalizationHelper.ShortDateWithTimeFormat : UserCultureLocalizationHelper.ShortDateFormat;
    var cssClass = metadata.AdditionalValues.ContainsKey("cssClass")
        ? metadata.AdditionalValues["cssClass"]
        : string.Empty;


    var formattedDate = (Model != null && Model > DateTime.MinValue)
        ? Model?.ToString(displayFormat, culture)
        : "-";

#line default
#line hidden
WriteLiteral("\r\n\r\n");
            
            #line 46 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
 Write(Html.Label(string.Empty, formattedDate, new {id = ViewData.TemplateInfo.GetFullHtmlFieldId(string.Empty) + DateTimeHelper.Now.Millisecond.ToString().PadLeft(3, '0'), name = ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty), @class = cssClass, format = displayFormat, formattedDate, onintervaldownreset = "utils.markChanged", disabled = "disabled", timeTicks=dateTicks}));
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
