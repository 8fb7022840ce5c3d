namespace ASP
{
    #line 1 "..\..\Views\Shared\_EsGridInfo.cshtml"

    using MiroLin.BL;
    using MiroLin.Tech.BL.Config;
    using MiroLin.Tech.BL;
    using ALRIMEX.Web.Main.Models;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    #line 1 "..\..\Views\Shared\_EsGridInfo.cshtml"
    
    #line default
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_EsGridInfo.cshtml")]
    public class _Views_Shared__EsGridInfo_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_Shared__EsGridInfo_cshtml()
        {
        }
        public override void Execute()
        {
    string decimal0Text = ViewData["Decimal0Text"] as string;
    string entityType = ViewData["EntityType"] as string;

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"input-group grid-summary-cont\"");

WriteLiteral(" style=\"padding-left:10px;\"");

WriteLiteral(">\r\n    <span");

WriteLiteral(" class=\"input-group-btn\"");

WriteLiteral(">\r\n        <button");

WriteLiteral(" class=\"btn btn-default btn-shrink show-grid-checked-btn\"");

WriteLiteral(" data-ischeckedshown=\"false\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 429), Tuple.Create("\"", 465)
, Tuple.Create(Tuple.Create("", 437), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.ShowSelected
, 437), false)
);

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"glyphicon glyphicon-jobs\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></span>\r\n        </button>\r\n    </span>\r\n    <span");

WriteLiteral(" class=\"input-group-addon\"");

WriteLiteral("><span");

WriteLiteral(" class=\"grid-checked-count\"");

WriteLiteral(" style=\"font-weight: bold\"");

WriteLiteral(">0</span> ");

Write(ALRIMEX.Web.Main.SR.NRecordsSelected);

WriteLiteral("</span>\r\n    <div");

WriteLiteral(" class=\"form-control\"");

WriteLiteral(" style=\"white-space: nowrap;border:none;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"flex-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"selected-info-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"flex-cell\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

Write(ALRIMEX.Web.Main.SR.Amount);

WriteLiteral(":&nbsp;\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"flex-cell\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"grid-checked-amount\"");

WriteLiteral(" style=\"font-weight:bold;\"");

WriteLiteral(">");

Write(decimal0Text);

WriteLiteral(" D</span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"flex-cell\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"glyphicon glyphicon-option-vertical\"");

WriteLiteral("></span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"flex-cell total-discr-info\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

Write(MiroLin.Tech.BL.SR.TotalDiscrepancy);

WriteLiteral(":&nbsp;\r\n                    <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1459), Tuple.Create("\"", 1501)
, Tuple.Create(Tuple.Create("", 1467), Tuple.Create("rcn-info-discrepancy-", 1467), true)
, Tuple.Create(Tuple.Create("", 1488), Tuple.Create<System.Object, System.Int32>(entityType
, 1488), false)
);

WriteLiteral(" style=\"font-weight:bold;\"");

WriteLiteral(">");

Write(decimal0Text);

WriteLiteral(" D</span>\r\n                </div>\r\n            </div>\r\n");

WriteLiteral("            ");

Write(Html.Partial("_GeneralSearch"));

WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
