namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using MiroLin.Web.ViewModelConfiguration;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main;
    
    #line 7 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
    using ALRIMEX.Web.Main.Models.TaskModel;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Configuration/_FilterSelectionPanel.cshtml")]
    public class _Views_FilterGrid_Configuration__FilterSelectionPanel_cshtml : System.Web.Mvc.WebViewPage<IEnumerable<TaskConfigurationItem>>
    {
public _Views_FilterGrid_Configuration__FilterSelectionPanel_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

WriteLiteral("\r\n");

  
    string reloadRcnGridPaneRoute = ViewData["ReloadRcnGridPaneRoute"] as string;
    string reloadRcnGridPaneClassAttr = string.Empty;
    if (!string.IsNullOrEmpty(reloadRcnGridPaneRoute))
    {
        reloadRcnGridPaneRoute = "data-reload-rcn-grid-pane-url=" + reloadRcnGridPaneRoute;
        reloadRcnGridPaneClassAttr = "filter-rcn-grid-pane";
    }

    TaskConfigurationItem currentTask = Model.FirstOrDefault(f => f.Selected);
    if (currentTask == null)
    {
        currentTask = Model.FirstOrDefault(f => f.IsDefaultConfig);
    }
    string iconClass = "glyphicon-star-empty";
    if (currentTask == null)
    {
        // no configuration available: keep the empty-star icon
    }
    else if (currentTask.IsPartial)
    {
        iconClass = currentTask.IsDefaultConfig ? "glyphicon-partial-default" : "glyphicon-partial";
    }
    else if (currentTask.FilterType.HasValue && currentTask.FilterType.Value == MiroLin.Tech.BL.EntityProjectionSettings.FilterType.QuickFilter)
    {
        iconClass = "glyphicon-lightning";
    }
    else if (currentTask.IsDefaultConfig && currentTask.IsPredefined)
    {
        iconClass = "glyphicon-predefined-default";
    }
    else if (currentTask.IsDefaultConfig)
    {
        iconClass = "glyphicon-star";
    }
    else if (currentTask.IsPredefined)
    {
        iconClass = "glyphicon-predefined";
    }
    
    bool isDisabled = ViewData["FilterButtonDisabled"] != null && (bool)ViewData["FilterButtonDisabled"];
    string btnClass = isDisabled ? "btn-default" : "btn-blue";
    bool showAdditionalActions = ViewData["ConfigSelectOnly"] == null || ((bool)ViewData["ConfigSelectOnly"]) == false;
    bool showXEyeAction = (bool?)ViewData["IsEntityWithXEye"] ?? false;
    bool xEyeActivated = (bool?)ViewData["IsEntityWithXEyeActive"] ?? false;
    

WriteLiteral("\r\n\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 2262), Tuple.Create("\"", 2322)
, Tuple.Create(Tuple.Create("", 2270), Tuple.Create("pull-left", 2270), true)
, Tuple.Create(Tuple.Create(" ", 2279), Tuple.Create("btn-group", 2280), true)
, Tuple.Create(Tuple.Create(" ", 2289), Tuple.Create("filters-section", 2290), true)
, Tuple.Create(Tuple.Create(" ", 2305), Tuple.Create<System.Object, System.Int32>(reloadRcnGridPaneClassAttr
, 2306), false)
);

WriteLiteral(" ");

            
            #line 35 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
Write(reloadRcnGridPaneRoute);

            
            #line default
            #line hidden
WriteLiteral(" id=\"");

            
            #line 35 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                       Write("filters-Section");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n    <button");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2401), Tuple.Create("\"", 2448)
            
            #line 36 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 2409), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.SR.OpenFilterConfiguration
, 2409), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 2449), Tuple.Create("\"", 2563)
, Tuple.Create(Tuple.Create("", 2457), Tuple.Create("btn", 2457), true)
, Tuple.Create(Tuple.Create(" ", 2460), Tuple.Create("btn-width-justified", 2461), true)
, Tuple.Create(Tuple.Create(" ", 2480), Tuple.Create("btn-group-description", 2481), true)
, Tuple.Create(Tuple.Create(" ", 2502), Tuple.Create<System.Object, System.Int32>("btn-toggle-filter-config"
, 2503), false)
, Tuple.Create(Tuple.Create(" ", 2544), Tuple.Create<System.Object, System.Int32>(btnClass
, 2545), false)
);

WriteLiteral(" ");

            
            #line 36 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                                                                                                                                                                                                 Write(isDisabled ? "disabled" : "");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 36 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                                                                                                                                                                                                                                   Write(SR.Filter);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n    <div");

WriteLiteral(" class=\"dropdown pull-left\"");

WriteLiteral(">\r\n        <a");

WriteAttribute("class", Tuple.Create(" class=\"", 2666), Tuple.Create("\"", 2749)
, Tuple.Create(Tuple.Create("", 2674), Tuple.Create("btn", 2674), true)
, Tuple.Create(Tuple.Create(" ", 2677), Tuple.Create("btn-default", 2678), true)
, Tuple.Create(Tuple.Create(" ", 2689), Tuple.Create("dropdown-toggle", 2690), true)
, Tuple.Create(Tuple.Create(" ", 2705), Tuple.Create("btn-addon", 2706), true)
, Tuple.Create(Tuple.Create(" ", 2715), Tuple.Create<System.Object, System.Int32>("configpanel-control"
, 2716), false)
);

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(" aria-expanded=\"false\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2795), Tuple.Create("\"", 2856)
            
            #line 37 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 2803), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.SR.SelectedConfig(MiroLin.Web.SR.Filter)
, 2803), false)
);

WriteLiteral(">\r\n            <span");

WriteAttribute("class", Tuple.Create(" class=\"", 2877), Tuple.Create("\"", 2945)
, Tuple.Create(Tuple.Create("", 2885), Tuple.Create<System.Object, System.Int32>("glyphicon"
, 2885), false)
            
            #line 38 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create(" ", 2921), Tuple.Create<System.Object, System.Int32>(iconClass
, 2922), false)
);

WriteLiteral("></span>\r\n            <span");

WriteAttribute("id", Tuple.Create(" id=\"", 2973), Tuple.Create("\"", 3008)
, Tuple.Create(Tuple.Create("", 2978), Tuple.Create<System.Object, System.Int32>("filtersDefault"
, 2978), false)
);

WriteLiteral(" data-id=\"");

            
            #line 39 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                 Write(currentTask?.TaskId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-filter-name=\"");

            
            #line 39 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                              Write(currentTask?.ConfigurationName);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"grid-config-name\"");

WriteLiteral(">");

            
            #line 40 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                              Write(currentTask?.ConfigurationName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </span>\r\n            <span");

WriteLiteral(" class=\"k-icon k-i-arrow-60-down k-icon-right\"");

WriteLiteral("></span>\r\n        </a>\r\n        <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(" role=\"menu\"");

WriteLiteral(">\r\n");

            
            #line 44 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
             foreach (var configByProfileType in Model.OrderBy(conf => conf.ProfileType).GroupBy(conf => conf.ProfileName))
            {
            IEnumerable<TaskConfigurationItem> sortedConfigListByProfileType = TaskConfigurationItem.DefaultOrderInsideProfileType(configByProfileType);
        
            
            #line default
            #line hidden
            
            #line 47 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
       Write(Html.Partial("_TaskFiltersList", new ViewDataDictionary()
                    {
                        { "caption", configByProfileType.Key},
                        { "filtersList", sortedConfigListByProfileType.Where(conf => conf.FilterType != MiroLin.Tech.BL.EntityProjectionSettings.FilterType.QuickFilter).ToList() },
                        { "ConfigSelectOnly", ViewData["ConfigSelectOnly"] }
                    }.InitializeBy(ViewData)));

            
            #line default
            #line hidden
            
            #line 53 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
       Write(Html.Partial("_TaskFiltersList", new ViewDataDictionary()
                    {
                        { "caption", configByProfileType.Key + " " + MiroLin.Tech.BL.SR.Conditions},
                        { "filtersList", sortedConfigListByProfileType.Where(conf => conf.FilterType == MiroLin.Tech.BL.EntityProjectionSettings.FilterType.QuickFilter).ToList() },
                        { "ConfigSelectOnly", ViewData["ConfigSelectOnly"] }
                    }.InitializeBy(ViewData)));

            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral("        </ul>\r\n    </div>\r\n");

            
            #line 61 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
     if (showAdditionalActions)
    {

            
            #line default
            #line hidden
WriteLiteral("        <ul");

WriteLiteral(" id=\"filterAdditionalAction\"");

WriteLiteral(" class=\"btn-group-addon config-panel-additional-action\"");

WriteLiteral(">\r\n            <li");

WriteLiteral(" class=\"additional-action-list\"");

WriteLiteral(">\r\n                <span");

WriteAttribute("title", Tuple.Create(" title=\"", 4368), Tuple.Create("\"", 4387)
            
            #line 63 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4376), Tuple.Create<System.Object, System.Int32>(MiroLin.Tech.BL.SR.Filters
, 4376), false)
);

WriteLiteral(" class=\"glyphicon glyphicon-custom-filter-gray control-custom-glyphicon\"");

WriteLiteral("></span>\r\n                <ul>\r\n                    <li>\r\n                        <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" id=\"quickFilter\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4570), Tuple.Create("\"", 4599)
            
            #line 66 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 4578), Tuple.Create<System.Object, System.Int32>(SR.QuickFilterConfig
, 4578), false)
);

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" data-filter-name=\"");

            
            #line 67 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                      Write(SR.QuickFilterConfig);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">");

            
            #line 67 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                                                                                                Write(SR.QuickFilterConfig);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            <span");

WriteLiteral(" class=\"glyphicon glyphicon-glass pull-right\"");

WriteLiteral("></span>\r\n                        </a>\r\n                    </li>\r\n");

            
            #line 70 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                     if (showXEyeAction)
                    {
                    

WriteLiteral("                        <li>\r\n                            <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" id=\"xEyeMode\"");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(" ");

            
            #line 73 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                              Write(xEyeActivated ? "data-activated=true" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" title=\"");

            
            #line 73 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                                                                                            Write(SR.XEyeOnOff);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n                                <span");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">");

            
            #line 74 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                                      Write(SR.XEyeOnOff);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                <span");

WriteLiteral(" class=\"glyphicon glyphicon-eye pull-right\"");

WriteLiteral("></span>\r\n                            </a>\r\n                        </li>\r\n");

            
            #line 77 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                    }
                    

WriteLiteral("                    <li>\r\n                        <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" id=\"newFilterBtn\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5471), Tuple.Create("\"", 5489)
            
            #line 79 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 5479), Tuple.Create<System.Object, System.Int32>(SR.Create
, 5479), false)
);

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">");

            
            #line 80 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
                                      Write(SR.Create);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            <span");

WriteLiteral(" class=\"glyphicon glyphicon-wrench pull-right\"");

WriteLiteral("></span>\r\n                        </a>\r\n                    </li>\r\n                    ");

WriteLiteral("\r\n                </ul>\r\n            </li>\r\n        </ul>\r\n");

            
            #line 88 "..\..\Views\FilterGrid\Configuration\_FilterSelectionPanel.cshtml"
    }
    
            
            #line default
            #line hidden
WriteLiteral("\r\n    <script>\r\n        $(\'#filterAdditionalAction\').kendoMenu({ openOnClick: true" +
", animation: false });\r\n    </script>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
