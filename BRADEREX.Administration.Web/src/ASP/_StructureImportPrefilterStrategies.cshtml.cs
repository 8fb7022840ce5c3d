namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tools;
    using MiroLin.Web.Controllers.Tools;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Administration/Shared/_StructureImportPrefilterStrategies.cshtml")]
    public class _Views_Administration_Shared__StructureImportPrefilterStrategies_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Views_Administration_Shared__StructureImportPrefilterStrategies_cshtml() {
        }
        public override void Execute()
        {





WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 12 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
 
    var viewModel = (ISet<ImportPrefilterStrategy>)Html.ViewData.Model;

    var htmlFieldPrefix = Html.ViewData.TemplateInfo.HtmlFieldPrefix;
    var controlId = HtmlHelper.GenerateIdFromName(htmlFieldPrefix);
    var isViewMode = ViewData["ViewMode"] == null;

    var viewModelArray = viewModel != null ? viewModel.Select(s => new { Description = s.Description, Order = s.Order, Id = s.Id, Strategy = s.Strategy.ToStringEnum(), ConditionId = s.ConditionId, ConditionIsNot = s.ConditionIsNot }).ToArray() : null;
    var data = viewModelArray != null ? JSON.ToJson(viewModelArray, true, true, 10, false, true, true, false, true) : "[]";

    var prefilterStrategyTypes = JSON.ToJson(LocalizationHelper.GetEnumStringValsCaptions(typeof(ImpPrefilterStrategy)).Select(kvp => new { Value = kvp.Key, Caption = kvp.Value }),
        true, true, 10, false, true, true, false, true);

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1252), Tuple.Create("\"", 1265)
, Tuple.Create(Tuple.Create("", 1257), Tuple.Create<System.Object, System.Int32>(controlId
, 1257), false)
);

WriteLiteral(" class=\"structure-import-prefilter-cont\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" class=\"table table-condensed table-tbody-stripped\"");

WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n");

            
            #line 33 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                  
                    if (isViewMode)
                    {

#line default
#line hidden
WriteLiteral("                    <th");

WriteLiteral(" style=\"width: 30px;\"");

WriteLiteral("></th>\r\n");

            
            #line 37 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                    }
                

#line default
#line hidden
WriteLiteral("                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 1549), Tuple.Create("\"", 1609)
, Tuple.Create(Tuple.Create("", 1557), Tuple.Create<System.Object, System.Int32>(SR.StructurePrefStrtg_Order_Tooltip
, 1557), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 40 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
               Write(SR.Order);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th>");

            
            #line 43 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
               Write(SR.Description);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 1887), Tuple.Create("\"", 1950)
, Tuple.Create(Tuple.Create("", 1895), Tuple.Create<System.Object, System.Int32>(SR.StructurePrefStrtg_Strategy_Tooltip
, 1895), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 45 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
               Write(SR.Strategy);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 2173), Tuple.Create("\"", 2237)
, Tuple.Create(Tuple.Create("", 2181), Tuple.Create<System.Object, System.Int32>(SR.StructurePrefStrtg_Condition_Tooltip
, 2181), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 48 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
               Write(SR.Condition);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n");

            
            #line 51 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                  
                    if (isViewMode)
                    {

#line default
#line hidden
WriteLiteral("                    <th");

WriteLiteral(" style=\"width: 36px;\"");

WriteLiteral("></th>\r\n");

            
            #line 55 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                    }
                

#line default
#line hidden
WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody></tbody>\r\n    </table>\r\n    <" +
"div>\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default btn-add-prefilter valid\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2727), Tuple.Create("\"", 2774)
, Tuple.Create(Tuple.Create("", 2735), Tuple.Create<System.Object, System.Int32>(BRADEREX.Administration.Web.SR.AddCondition
, 2735), false)
);

WriteLiteral(" aria-invalid=\"false\"");

WriteLiteral(">\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function () {\r\n        $(\"#");

            
            #line 71 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
            Write(controlId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"name\", \"");

            
            #line 72 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                           Write(htmlFieldPrefix);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"editable\", ");

            
            #line 73 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                              Write(JSON.ToString(isViewMode));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"conditions-url\", \"/");

            
            #line 74 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                     Write(ControllerTools.GetActionLink<BRADEREX.Administration.Web.Controllers.StructureController>(c => c.GetConditions(null)));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"entity-type-target-id\", \"");

            
            #line 75 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                         Write("Entity_EntityPath");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"post-proc-cont-target-id\", \"");

            
            #line 76 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                           Write("Entity_ProcFields");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"properties-tree-url\", \"");

            
            #line 78 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                         Write(TypeReflection.GetControllerActionUrl<MiroLin.Web.Controllers.HandlerController.HandlerController>(c => c.GetEntityPropertiesTreeForExport(null, Guid.Empty, null, null, false, false), string.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"properties-tree-import-url\", \"");

            
            #line 79 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                                Write(TypeReflection.GetControllerActionUrl<MiroLin.Web.Controllers.HandlerController.HandlerController>(c => c.GetEntityPropertiesTreeForImport(null, Guid.Empty, null, null, false, false, false), string.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\'prefilter-strategy-types\', ");

            
            #line 80 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                   Write(Html.Raw(prefilterStrategyTypes));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"import-prefiltering-strategies\", ");

            
            #line 81 "..\..\TheBase\MiroLin.TheBase.Web\Views\Administration\Shared\_StructureImportPrefilterStrategies.cshtml"
                                        Write(Html.Raw(data));

            
            #line default
            #line hidden
WriteLiteral(")\r\n        ;\r\n    })();\r\n</script>");
        }
    }
}
#pragma warning restore 1591
