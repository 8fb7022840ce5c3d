namespace ASP
{
    using BRADEREX.Administration.Web;
    using BRADEREX.Administration.Web.Controllers;
    using Kendo.Mvc.UI;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers.HandlerController;
    using MiroLin.Web.Controllers.Tools;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Web.Mvc;
    using System.Web.WebPages;
    using SR = MiroLin.Tech.BL.SR;

    [GeneratedCode("RazorGenerator", "2.0.0.0"), PageVirtualPath("~/Views/Administration/Shared/_StructureDuplicateImportStrategies.cshtml")]
    public class _Views_Administration_Shared__StructureDuplicateImportStrategies_cshtml : WebViewPage<dynamic>
    {
        public override void Execute()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            bv<string, int, long, string, string, string[], int?, bool>[] d;
            var model = (ISet<ImportDuplicatesStrategy>)Html.ViewData.Model;
            var modHtmlFeild = Html.ViewData.TemplateInfo.HtmlFieldPrefix;
            var templateId = HtmlHelper.GenerateIdFromName(modHtmlFeild);
            var viewMode = ViewData["ViewMode"] == null;
            if (model != null)
                d = model.Select(s => new bv<string, int, long, string, string, string[], int?, bool>(s.Description, s.Order, s.Id, s.Strategy.ToStringEnum(), s.RecalcStrategy.ToStringEnum(), s.UpdateFields.ToArray(), s.ConditionId, s.ConditionIsNot)).ToArray();
            else
                d = null;
            var dupStrategies = d == null ? "[]" : JSON.ToJson(d, true, true, 10, false, true, true, false, true);
            var dupStrategyTypes = JSON.ToJson(LocalizationHelper.GetEnumStringValsCaptions(typeof(ImpDuplicatesStrategy)).Select(kvp => new bu<string, string>(kvp.Key, kvp.Value)), true, true, 10, false, true, true, false, true);
            var dupRecalcTypes = JSON.ToJson(LocalizationHelper.GetEnumStringValsCaptions(typeof(PostProcRecalcStrategy)).Select(kvp => new bu<string, string>(kvp.Key, kvp.Value)), true, true, 10, false, true, true, false, true);
            WriteLiteral("\r\n\r\n<div");
            WriteAttribute("id", Tuple.Create(" id=\"", 1581), Tuple.Create("\"", 1594)
            , Tuple.Create(Tuple.Create("", 1586), Tuple.Create<System.Object, System.Int32>(templateId, 1586), false)
            );
            WriteLiteral(" class=\"structure-duplicate-strategies-cont\"");
            WriteLiteral(">\r\n    <table");
            WriteLiteral(" class=\"table table-condensed table-tbody-stripped\"");
            WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n");
            if (viewMode)
            {
                WriteLiteral("                    <th");
                WriteLiteral(" style=\"width: 30px;\"");
                WriteLiteral("></th>\r\n");
            }
            WriteLiteral("                <th");
            WriteAttribute("title", Tuple.Create(" title=\"", 1882), Tuple.Create("\"", 1941)
            , Tuple.Create(Tuple.Create("", 1890), Tuple.Create<System.Object, System.Int32>(SR.StructureDupStrtg_Order_Tooltip, 1890), false)
            );
            WriteLiteral(" data-toggle=\"tooltip\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            Write(SR.Order);
            WriteLiteral("\r\n                    &nbsp;<span");
            WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");
            WriteLiteral("></span>\r\n                </th>\r\n                <th>");
            Write(SR.Description);
            WriteLiteral("</th>\r\n                <th");
            WriteAttribute("title", Tuple.Create(" title=\"", 2219), Tuple.Create("\"", 2281)
            , Tuple.Create(Tuple.Create("", 2227), Tuple.Create<System.Object, System.Int32>(SR.StructureDupStrtg_Strategy_Tooltip, 2227), false)
            );
            WriteLiteral(" data-toggle=\"tooltip\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            Write(SR.Strategy);
            WriteLiteral("\r\n                    &nbsp;<span");
            WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");
            WriteLiteral("></span>\r\n                </th>\r\n                <th");
            WriteAttribute("title", Tuple.Create(" title=\"", 2504), Tuple.Create("\"", 2571)
            , Tuple.Create(Tuple.Create("", 2512), Tuple.Create<System.Object, System.Int32>(SR.StructureDupStrtg_Recalculation_Tooltip, 2512), false)
            );
            WriteLiteral(" data-toggle=\"tooltip\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            Write(SR.StrctDupStrtgRecalculation);
            WriteLiteral("\r\n                    &nbsp;<span");
            WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");
            WriteLiteral("></span>\r\n                </th>\r\n                <th");
            WriteAttribute("title", Tuple.Create(" title=\"", 2812), Tuple.Create("\"", 2875)
            , Tuple.Create(Tuple.Create("", 2820), Tuple.Create<System.Object, System.Int32>(SR.StructureDupStrtg_Condition_Tooltip, 2820), false)
            );
            WriteLiteral(" data-toggle=\"tooltip\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            Write(SR.Condition);
            WriteLiteral("\r\n                    &nbsp;<span");
            WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");
            WriteLiteral("></span>\r\n                </th>\r\n                <th");
            WriteLiteral(" style=\"min-width: 110px;\"");
            WriteAttribute("title", Tuple.Create(" title=\"", 3125), Tuple.Create("\"", 3191)
            , Tuple.Create(Tuple.Create("", 3133), Tuple.Create<System.Object, System.Int32>(SR.StructureDupStrtg_UpdateFields_Tooltip, 3133), false)
            );
            WriteLiteral(" data-toggle=\"tooltip\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                    ");
            Write(SR.UpdateFields);
            WriteLiteral("\r\n                    &nbsp;<span");
            WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");
            WriteLiteral("></span>\r\n                </th>\r\n");
            if (viewMode)
            {
                WriteLiteral("                    <th");
                WriteLiteral(" style=\"width: 36px;\"");
                WriteLiteral("></th>\r\n");
            }
            WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody></tbody>\r\n    </table>\r\n    <div>\r\n        <input");
            WriteLiteral(" type=\"button\"");
            WriteLiteral(" class=\"btn btn-default btn-add-dup-group valid\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 3684), Tuple.Create("\"", 3727)
            , Tuple.Create(Tuple.Create("", 3692), Tuple.Create<System.Object, System.Int32>(BRADEREX.Administration.Web.SR.AddGroup, 3692), false)
            );
            WriteLiteral(" aria-invalid=\"false\"");
            WriteLiteral(">\r\n    </div>\r\n</div>\r\n\r\n<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n    (function () {\r\n        $(\"#");
            Write(templateId);
            WriteLiteral("\")\r\n            .data(\"name\", \"");
            Write(modHtmlFeild);
            WriteLiteral("\")\r\n            .data(\"editable\", ");
            Write(JSON.ToString(viewMode));
            WriteLiteral(")\r\n            .data(\"conditions-url\", \"/");
            Write(ControllerTools.GetActionLink<StructureController>(c => c.GetConditions(null)));
            WriteLiteral("\")\r\n            .data(\"entity-type-target-id\", \"");
            Write($"Entity_EntityPath");
            WriteLiteral("\")\r\n            .data(\"post-proc-cont-target-id\", \"");
            Write($"Entity_ProcFields");
            WriteLiteral("\")\r\n            .data(\"properties-tree-url\", \"");
            Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetEntityPropertiesTreeForExport(null, Guid.Empty, null, null, false, false), string.Empty));
            WriteLiteral("\")\r\n            .data(\"properties-tree-import-url\", \"");
            Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetEntityPropertiesTreeForImport(null, Guid.Empty, null, null, false, false, false), string.Empty));
            WriteLiteral("\")\r\n            .data('duplicate-strategy-types', ");
            Write(Html.Raw(dupStrategyTypes));
            WriteLiteral(")\r\n            .data('duplicate-recalc-types', ");
            Write(Html.Raw(dupRecalcTypes));
            WriteLiteral(")\r\n            .data(\"import-duplicate-strategies\", ");
            Write(Html.Raw(dupStrategies));
            WriteLiteral(")\r\n        ;\r\n    })();\r\n</script>");
        }
    }
}
#pragma warning restore 1591
