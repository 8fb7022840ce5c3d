namespace ASP
{
    #pragma warning disable 1591
    
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.BL;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Configuration/_LayoutConfigurationTab.cshtml")]
    public class _Views_FilterGrid_Configuration__LayoutConfigurationTab_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.GridLayoutModel>
    {
        public _Views_FilterGrid_Configuration__LayoutConfigurationTab_cshtml()
        {
        }
        private static string EscapeJsonForScript(string json)
        {
            if (json == null)
            {
                return null;
            }
            return json.Replace("<", "\\u003c").Replace(">", "\\u003e").Replace("&", "\\u0026");
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"

    var generalTabId = "LayoutConfigPanel-1";
    var columnsTabId = "LayoutConfigPanel-2";
    var detailTabId = "LayoutConfigPanel-3";
    var selectionTabId = "LayoutConfigPanel-4";
    var gradeTabId = "LayoutConfigPanel-5";
    var userFilterBuilder = new MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParametersBuilder<MiroLin.Tech.BL.Users.UserProfile, long>();
    userFilterBuilder.Add(entity => entity.Id, MiroLin.BL.FilterOperator.Contains,
        string.Join(";", Model.CurrentUserProfiles.Select(x => x.Id)));
    var userIds = ((MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters)userFilterBuilder).SerializeJson();
    var defaultProfile = MiroLin.BL.Serialization.JSON.SerializeObject(Model.GetCurrentUserDefaultProfile(), new MiroLin.BL.Serialization.JsonLongIdAsStringConverter());
    var chartScript = string.Empty;
    if (Model.ConfigurationParameters.Plot != null &&
        Model.ConfigurationParameters.Plot.Charts.Count > 0)
    {
        var items = new List<object>();
        foreach (var item in Model.ConfigurationParameters.Plot.Charts)
        {
            items.Add(new
            {
                item.Id,
                item.ValueAxis,
                item.SeriaType,
                item.ChartLineType,
                item.Color,
                item.Aggregate,
                item.ShortenDecimal,
                _id = Guid.NewGuid()
            });
        }
        chartScript = "$('#chartConfigPanel').data('chartsData', " + EscapeJsonForScript(MiroLin.BL.Serialization.JSON.SerializeObject(items)) + ")";
    }

#line default
#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n");
            
            #line 33 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
 using (Html.BeginForm(Model.SaveConfigurationPath["action"].ToString(), Model.SaveConfigurationPath["controller"].ToString(), Model.SaveConfigurationPath, System.Web.Mvc.FormMethod.Post, 
    new Dictionary<string, object>() { {"id", "layoutForm"}, {"data-delete-config-url", Url.Action(Model.DeleteConfigurationPath["action"].ToString(), Model.DeleteConfigurationPath)} }))
{
    
            #line default
            #line hidden
            
            #line 35 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
Write(Html.Partial("GeneralConfigInfoPanel", Model.ConfigurationParameters, MiroLin.Web.ViewModelConfiguration.ViewDataDictionaryExtensions.InitializeBy(new ViewDataDictionary { { "configType", "layout" } }, ViewData)));

            
            #line default
            #line hidden
WriteLiteral("    <div id=\"LayoutConfigPanel\" role=\"tabpanel\">\r\n        <!-- Nav tabs -->\r\n        <ul" +
" class=\"nav nav-tabs\" role=\"tablist\">\r\n            <li role=\"presentation\" class=\"a" +
"ctive\"><a");

WriteAttribute("href", Tuple.Create(" href=\"", 2967), Tuple.Create("\"", 3002)
            
            #line 39 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 2974), Tuple.Create<System.Object, System.Int32>("#"
            
            #line default
            #line hidden
, 2974), false)
, Tuple.Create(Tuple.Create("", 2975), Tuple.Create<System.Object, System.Int32>(generalTabId
            
            #line 39 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, 2975), false)
);

WriteAttribute("aria-controls", Tuple.Create(" aria-controls=\"", 3003), Tuple.Create("\"", 3038)
            
            #line 39 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
  , Tuple.Create(Tuple.Create("", 3019), Tuple.Create<System.Object, System.Int32>(generalTabId
            
            #line default
            #line hidden
, 3019), false)
);

WriteLiteral(" role=\"tab\" data-toggle=\"tab\">");

            
            #line 39 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                   Write(ALRIMEX.Web.Main.SR.Columns);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n            <li role=\"presentation\"><a");

WriteAttribute("href", Tuple.Create(" href=\"", 3141), Tuple.Create("\"", 3176)
            
            #line 40 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 3148), Tuple.Create<System.Object, System.Int32>("#"
            
            #line default
            #line hidden
, 3148), false)
, Tuple.Create(Tuple.Create("", 3149), Tuple.Create<System.Object, System.Int32>(columnsTabId
            
            #line 40 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, 3149), false)
);

WriteAttribute("aria-controls", Tuple.Create(" aria-controls=\"", 3177), Tuple.Create("\"", 3212)
            
            #line 40 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
  , Tuple.Create(Tuple.Create("", 3193), Tuple.Create<System.Object, System.Int32>(columnsTabId
            
            #line default
            #line hidden
, 3193), false)
);

WriteLiteral(" role=\"tab\" data-toggle=\"tab\">");

            
            #line 40 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                     Write(MiroLin.Tech.BL.SR.Grouping);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n            <li role=\"presentation\"><a");

WriteAttribute("href", Tuple.Create(" href=\"", 3316), Tuple.Create("\"", 3351)
            
            #line 41 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 3323), Tuple.Create<System.Object, System.Int32>("#"
            
            #line default
            #line hidden
, 3323), false)
, Tuple.Create(Tuple.Create("", 3324), Tuple.Create<System.Object, System.Int32>(detailTabId
            
            #line 41 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, 3324), false)
);

WriteAttribute("aria-controls", Tuple.Create(" aria-controls=\"", 3352), Tuple.Create("\"", 3387)
            
            #line 41 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
  , Tuple.Create(Tuple.Create("", 3368), Tuple.Create<System.Object, System.Int32>(detailTabId
            
            #line default
            #line hidden
, 3368), false)
);

WriteLiteral(" role=\"tab\" data-toggle=\"tab\">");

            
            #line 41 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                   Write(ALRIMEX.Web.Main.SR.Detail);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n            <li role=\"presentation\"><a");

WriteAttribute("href", Tuple.Create(" href=\"", 3489), Tuple.Create("\"", 3524)
            
            #line 42 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 3496), Tuple.Create<System.Object, System.Int32>("#"
            
            #line default
            #line hidden
, 3496), false)
, Tuple.Create(Tuple.Create("", 3497), Tuple.Create<System.Object, System.Int32>(selectionTabId
            
            #line 42 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, 3497), false)
);

WriteAttribute("aria-controls", Tuple.Create(" aria-controls=\"", 3525), Tuple.Create("\"", 3560)
            
            #line 42 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
  , Tuple.Create(Tuple.Create("", 3541), Tuple.Create<System.Object, System.Int32>(selectionTabId
            
            #line default
            #line hidden
, 3541), false)
);

WriteLiteral(" role=\"tab\" data-toggle=\"tab\">");

            
            #line 42 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                        Write(ALRIMEX.Web.Main.SR.ConditionalFormatting);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n            <li role=\"presentation\"><a");

WriteAttribute("href", Tuple.Create(" href=\"", 3677), Tuple.Create("\"", 3712)
            
            #line 43 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 3684), Tuple.Create<System.Object, System.Int32>("#"
            
            #line default
            #line hidden
, 3684), false)
, Tuple.Create(Tuple.Create("", 3685), Tuple.Create<System.Object, System.Int32>(gradeTabId
            
            #line 43 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, 3685), false)
);

WriteAttribute("aria-controls", Tuple.Create(" aria-controls=\"", 3713), Tuple.Create("\"", 3748)
            
            #line 43 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
  , Tuple.Create(Tuple.Create("", 3729), Tuple.Create<System.Object, System.Int32>(gradeTabId
            
            #line default
            #line hidden
, 3729), false)
);

WriteLiteral(" role=\"tab\" data-toggle=\"tab\">");

            
            #line 43 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                   Write(ALRIMEX.Web.Main.SR.Chart);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n        </ul>\r\n        <!-- Tab panes -->\r\n        <div class=\"tab" +
"-content\">\r\n            <div role=\"tabpanel\" class=\"tab-pane fade in active\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3953), Tuple.Create("\"", 3977)
            
            #line 48 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 3958), Tuple.Create<System.Object, System.Int32>(generalTabId
            
            #line default
            #line hidden
, 3958), false)
);

WriteLiteral(">\r\n                <div class=\"flex-container\">\r\n");

WriteLiteral("                    ");

            
            #line 50 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
               Write(Html.Partial("_LayoutToggleControl", new ViewDataDictionary
                       {
                            { "ToggleName", "ColumnsWidthBestFit" },
                            { "ToggleValue", Model.ConfigurationParameters.ColumnsWidthBestFit },
                            { "ToggleLabel", MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(Model.ConfigurationParameters.GetType(), "ColumnsWidthBestFit")}
                       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #line 56 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
               Write(Html.Partial("_LayoutToggleControl", new ViewDataDictionary
                       {
                            { "ToggleName", "AllowFrozenColumns" },
                            { "ToggleValue", Model.ConfigurationParameters.AllowFrozenColumns },
                            { "ToggleLabel", MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(Model.ConfigurationParameters.GetType(), "AllowFrozenColumns")}
                       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    ");

WriteLiteral("\r\n                </div>\r\n                <div class=\"layout-column-grid\"></div>\r\n" +
"");

WriteLiteral("                ");

            
            #line 64 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
               Write(Html.Partial("_FieldsTreeModal", new ViewDataDictionary
                           {
                               { "IdPrefix", "layout-column-tree-modal" },
                               { "TreeListDataPath", Url.Action(Model.TreeListDataPath["action"].ToString(), Model.TreeListDataPath) },
                               { "TreeListLegendPath", Url.Action(Model.TreeListLegendPath["action"].ToString(), Model.TreeListLegendPath) },
                               { "TreeType", MiroLin.Web.Extenders.TreeType.Column}
                           }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div role=\"tabpanel\" class=\"tab-pane fade\"");

WriteAttribute("id", Tuple.Create(" id=\"", 5983), Tuple.Create("\"", 6007)
            
            #line 73 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 5988), Tuple.Create<System.Object, System.Int32>(columnsTabId
            
            #line default
            #line hidden
, 5988), false)
);

WriteLiteral(">\r\n                <div class=\"flex-container\">\r\n                    <h4 class=\"l" +
"ayout-config-grid-name \">Groupings</h4>\r\n\r\n");

WriteLiteral("                    ");

            
            #line 78 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
               Write(Html.Partial("_LayoutToggleControl", new ViewDataDictionary
                       {
                            { "ToggleName", "RememberCollapsedGroups" },
                            { "ToggleValue", Model.ConfigurationParameters.RememberCollapsedGroups },
                            { "ToggleLabel", MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(Model.ConfigurationParameters.GetType(), "RememberCollapsedGroups")}
                       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #line 84 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
               Write(Html.Partial("_LayoutToggleControl", new ViewDataDictionary
                       {
                            { "ToggleName", "ServerGrouping" },
                            { "ToggleValue", Model.ConfigurationParameters.ServerGrouping },
                            { "ToggleLabel", MiroLin.BL.Localization.LocalizationHelper.GetPropertyCaption(Model.ConfigurationParameters.GetType(), "ServerGrouping")}
                       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div class=\"layout-grouping-grid\"></div>\r\n" +
"");

WriteLiteral("                ");

            
            #line 90 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
               Write(Html.Partial("_FieldsTreeModal", new ViewDataDictionary
                           {
                               { "IdPrefix", "layout-grouping-tree-modal" },
                               { "TreeListDataPath", Url.Action(Model.TreeListDataPath["action"].ToString(), Model.TreeListDataPath) },
                               { "TreeListLegendPath", Url.Action(Model.TreeListLegendPath["action"].ToString(), Model.TreeListLegendPath) },
                               { "TreeType", MiroLin.Web.Extenders.TreeType.Group }
                           }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                ");

WriteLiteral("\r\n            </div>\r\n            <div role=\"tabpanel\" class=\"tab-pane fade\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8251), Tuple.Create("\"", 8275)
            
            #line 99 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 8256), Tuple.Create<System.Object, System.Int32>(detailTabId
            
            #line default
            #line hidden
, 8256), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 101 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
           Write(Html.Partial("_ContentTreeConfigurationTab", Model, MiroLin.Web.ViewModelConfiguration.ViewDataDictionaryExtensions.InitializeBy(new ViewDataDictionary
                {
                    {"SelectedItems", Model.Details.ConvertAll(item => (MiroLin.Web.Models.BaseTreeListNode)item)},
                    {"UseLayoutConfigs", true},
                    {"EntityPropertiesTree", Model.EntityCollectionsTree},
                    {"EntityRootTypes", Model.EntityExRootTypes},
                    {"DetailConfiguration", Model.ConfigurationParameters.DetailConfiguration}
                }, ViewData)));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div role=\"tabpanel\" class=\"tab-pane fade\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8909), Tuple.Create("\"", 8933)
            
            #line 111 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 8914), Tuple.Create<System.Object, System.Int32>(selectionTabId
            
            #line default
            #line hidden
, 8914), false)
);

WriteLiteral(">\r\n                <div class=\"layout-condition-grid\">\r\n                </div>\r\n");

WriteLiteral("                ");

            
            #line 119 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
           Write(Html.Partial("_FieldsTreeModal", new ViewDataDictionary
                       {
                           { "IdPrefix", "layout-condition-tree-modal" }
                       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div role=\"tabpanel\" class=\"tab-pane fade\"");

WriteAttribute("id", Tuple.Create(" id=\"", 9267), Tuple.Create("\"", 9291)
            
            #line 123 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
, Tuple.Create(Tuple.Create("", 9272), Tuple.Create<System.Object, System.Int32>(gradeTabId
            
            #line default
            #line hidden
, 9272), false)
);

WriteLiteral(">\r\n");

            
            #line 124 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                
            
            #line default
            #line hidden
            
            #line 124 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                  
                    string idPropertyPath = string.Empty;
                    if (Model.EntityRootTypes.Count > 0)
                    {
                        idPropertyPath = (string)new MiroLin.BL.PropertyPathInfo(Model.EntityRootTypes.First().Type);
                    }
                    var chartId = Model.ConfigurationParameters.Plot != null ? Model.ConfigurationParameters.Plot.Id : 0;
                    var displayType = Model.ConfigurationParameters.Plot != null ? (int)Model.ConfigurationParameters.Plot.ChartDisplayType : 0;
                    var categoryAxle = Model.ConfigurationParameters.Plot != null ? Model.ConfigurationParameters.Plot.CategoryAxis : string.Empty;
                    var seriesAxle = Model.ConfigurationParameters.Plot != null ? Model.ConfigurationParameters.Plot.SeriesAxis : string.Empty;
                    var chartType = Model.ConfigurationParameters.Plot != null ? (int)Model.ConfigurationParameters.Plot.ChartType : 0;
                
            
            #line default
            #line hidden
WriteLiteral("\r\n                <div id=\"chartConfigPanel\"");

WriteLiteral(" data-id-property-path=\"");

            
            #line 134 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                 Write(idPropertyPath);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                     data-plot-id=\"");

            
            #line 135 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                             Write(chartId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                     data-category-axis=\"");

            
            #line 136 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                   Write(categoryAxle);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                     data-chart-display-type=\"");

            
            #line 137 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                        Write(displayType);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                     data-series-axis=\"");

            
            #line 138 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                  Write(seriesAxle);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                     data-chart-type=\"");

            
            #line 139 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                Write(chartType);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                </div>\r\n            </div>\r\n\r\n        </div>\r\n    </div>\r\n");

            
            #line 145 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
    
            
            #line default
            #line hidden
            
            #line 145 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
Write(Html.Partial("_ConfigSavePanel", Model, MiroLin.Web.ViewModelConfiguration.ViewDataDictionaryExtensions.InitializeBy(new ViewDataDictionary { { "configType", "layout"}, { "availableConfigs", Model.AvailableConfigurations } }, ViewData)));

            
            #line default
            #line hidden
            
            #line 146 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    kendo.syncReady(function () {\r\n");

WriteLiteral("        ");

            
            #line 149 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
   Write(Html.Raw(chartScript));

            
            #line default
            #line hidden
WriteLiteral("\r\n        var gridLayoutConfiguration = braderex.moduleData[\"braderex.gridLayoutConfiguration\"].i" +
"nstance;\r\n        gridLayoutConfiguration.setColumnFunctionData(");

            
            #line 151 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                              Write(Html.Raw(MiroLin.Web.Extenders.ColumnSqlFuncHelper.GetColumnFunctions()));

            
            #line default
            #line hidden
WriteLiteral(");\r\n        gridLayoutConfiguration.initLayoutForm(");

            
            #line 152 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                        Write(Html.Raw(EscapeJsonForScript(MiroLin.BL.Serialization.JSON.ToJson(Model.Columns, true, true))));

            
            #line default
            #line hidden
WriteLiteral(", ");

            
            #line 152 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                         Write(Html.Raw(EscapeJsonForScript(MiroLin.BL.Serialization.JSON.ToJson(Model.Groupings, true, true))));

            
            #line default
            #line hidden
WriteLiteral(",");

            
            #line 152 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                                             Write(Html.Raw(EscapeJsonForScript(MiroLin.BL.Serialization.JSON.ToJson(Model.Sortings, true, true))));

            
            #line default
            #line hidden
WriteLiteral(", ");

            
            #line 152 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                                                                         Write(Html.Raw(EscapeJsonForScript(MiroLin.BL.Serialization.JSON.ToJson(Model.ConditionConfigurations, true, true))));

            
            #line default
            #line hidden
WriteLiteral(", ");

            
            #line 152 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                                                                                                                                                                                    Write(Html.Raw(Model.EntityConditionDropDownJSON));

            
            #line default
            #line hidden
WriteLiteral(");\r\n    });\r\n    (function ($cont) {\r\n        var data = [];\r\n");

            
            #line 155 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
         foreach (var kvp in Model.EntityCollectionsTree)
        {
            foreach (var item in kvp.Value)
            {
            
            #line default
            #line hidden
WriteLiteral("                ");

WriteLiteral("var configItems = [];");

WriteLiteral("\r\n");

            
            #line 158 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                 foreach (var projParam in Model.DetailsProjectionParameters[item.Type])
                {
                    var obj = new { id = projParam.Id, code = System.Web.HttpUtility.HtmlDecode(projParam.Code), type = projParam.GetType() == typeof(MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters) ? "filter" : "layout" };

            
            #line default
            #line hidden
WriteLiteral("                    ");

WriteLiteral("configItems.push(");

            
            #line 161 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                                       Write(Html.Raw(EscapeJsonForScript(MiroLin.BL.Serialization.JSON.SerializeObject(obj))));

            
            #line default
            #line hidden
WriteLiteral(");");

WriteLiteral("\r\n");

            
            #line 162 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                ");

WriteLiteral(" data.push({ id: \'");

            
            #line 163 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                               Write(item.Value);

            
            #line default
            #line hidden
WriteLiteral("\', list: configItems});");

WriteLiteral("\r\n");

            
            #line 164 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
            }
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n        $cont.data(\'tree-items-data\', data);\r\n    })($(\'#");

            
            #line 166 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
      Write(detailTabId);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\r\n    $(\"#layoutForm\")\r\n        .data(\'profilesFilter\', ");

            
            #line 169 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                           Write(Html.Raw(userIds));

            
            #line default
            #line hidden
WriteLiteral(")\r\n        .data(\'defaultProfile\', ");

            
            #line 170 "..\..\Views\FilterGrid\Configuration\_LayoutConfigurationTab.cshtml"
                            Write(Html.Raw(EscapeJsonForScript(defaultProfile)));

            
            #line default
            #line hidden
WriteLiteral(");\r\n\r\n    if (window.configurationMode != undefined && !window.configurationMode) {\r\n" +
"        braderex.moduleData[\"braderex.configuration\"].instance.initConfigControls(\'layout\')" +
";\r\n    }\r\n</script>\r\n");

        }
    }
}

#pragma warning restore 1591
