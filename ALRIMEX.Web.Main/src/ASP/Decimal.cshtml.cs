namespace ASP
{
    using System;
    #line 1 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    using System.ComponentModel.DataAnnotations;
    #line default
    #line hidden
    
    #line 2 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    #line default
    #line hidden
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using MiroLin.Tech.BL.Localization;
    
    #line 3 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    using MiroLin.Tools;
    
    #line default
    #line hidden
    using MiroLin.Web;
    using ALRIMEX.Web.Main;
    
    #line 4 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    
    #line default
    #line hidden
    using ALRIMEX.Web.Main.Controllers;
    
    #line 7 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/Decimal.cshtml")]
    public class _Views_Shared_DisplayTemplates_Decimal_cshtml_ : System.Web.Mvc.WebViewPage<decimal?>
    {
        public _Views_Shared_DisplayTemplates_Decimal_cshtml_()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            
            #line 5 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
  
    decimal? newValue = null;

    if (Model != null)
    {
        decimal parsedValue;
        if (decimal.TryParse(Model.Value.ToStringInvariant(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out parsedValue))
            newValue = parsedValue;
    }

    var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
    var decimalsNumber = (int?)Html.ViewData?["decimalsNumber"];
    // По умолчанию число десятичных разрядов совпадает с числом разрядов из первой культуры в списке.
    int precision = decimalsNumber ?? culture.NumberFormat.NumberDecimalDigits;

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            
            #line 27 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
 Write(Html.TextBox(string.Empty, newValue.ToString(), new
{
    @id = ViewData.TemplateInfo.GetFullHtmlFieldName(string.Empty),
    @class = "ui-calc ui-calc-read-loading",
    @value = newValue.ToString(),
    @data_format_decimals = precision,
    @data_format_culture = culture.Name,
    @data_role = "numerictextbox"
}));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n");
            
            #line 38 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"

var js = JavascriptHelper.Create(this);

            
            #line default
            #line hidden
            
            #line 40 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
Write(js.Std("kendoNumericTextBox"));

            
            #line default
            #line hidden
            
            #line 41 "..\..\..\Web.Main\Views\Shared\DisplayTemplates\Decimal.cshtml"
Write(js.AddOnDocumentReadyScript("createDecimalsView", string.Format(@"(function () {{
        window.kendoNumericDecimals = {0};
        window.kendoNumericCulture = '{1}';
        function createReadonlyDecimals() {{
            $('input.ui-calc-read-loading[data-role=""numerictextbox""]').removeClass('ui-calc-read-loading').each(function() {{
                var $this = $(this),
                    decimals = $this.attr('data-format-decimals'),
                    format = '';
                if (decimals)
                    format = 'n' + decimals;
                $this.kendoNumericTextBoxCalc({{
                    decimals: +(decimals || {0}),
                    format: format || 'n{0}',
                    culture: $this.attr('data-format-culture') || '{1}',
                    spinners: false
                }});
                $this.data('kendoNumericTextBoxCalc').enable(false);
            }});
        }}
        $('form:last').ready(function() {{ setTimeout(createReadonlyDecimals); }});
    }})();", culture.NumberFormat.NumberDecimalDigits.ToStringInvariant(), culture.Name)));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n");
        }
    }
}
