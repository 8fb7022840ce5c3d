#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/BRADEREX/CancelEmployee/CancelEmployeeCard.cshtml")]
    public class _Views_BRADEREX_CancelEmployee_CancelEmployeeCard_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_BRADEREX_CancelEmployee_CancelEmployeeCard_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


Write(Html.EntityWithTableExtendersTableCardJQueryTabFor(BRADEREX.GeneralSetup.Web.SR.General, true));


WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(function () {\r\n        function setBoolValue(el) {\r\n            var $el = $(el);\r\n          " +
"  var f = $el.is(\':checked\');\r\n            $el.val(f);\r\n        }\r\n        \r\n        $" +
"(\':checkbox\')\r\n            .each(function () {\r\n                setBoolValue(this);\r\n    " +
"        }).on(\'change\', function() {\r\n                setBoolValue(this);\r\n            });\r" +
"\n\r\n        $(\'input[name=\"Entity.IsRecreatedWithNewDelegators\"]\').on(\'change\', function" +
" () {\r\n            var $this = $(this);\r\n            if ($this.attr(\'value\')==\'true" +
"\') {\r\n                $(\'div[data-entity-property-name=\"Entity_NewDelegators\"]\').parent()." +
"show();\r\n                return;\r\n            }\r\n            $(\'div[data-entity-property" +
"-name=\"Entity_NewDelegators\"]\').parent().hide();\r\n        });\r\n   });\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
