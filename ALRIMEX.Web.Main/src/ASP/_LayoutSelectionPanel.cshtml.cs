namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.Tools;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration;
    using ALRIMEX.Web.Main;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using ALRIMEX.Web.Main.Models.TaskModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Configuration/_LayoutSelectionPanel.cshtml")]
    public class _Views_FilterGrid_Configuration__LayoutSelectionPanel_cshtml : System.Web.Mvc.WebViewPage<IEnumerable<TaskConfigurationItem>>
    {
        public _Views_FilterGrid_Configuration__LayoutSelectionPanel_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"pull-left btn-group\"");

WriteAttribute("id", Tuple.Create(" id=\"", 359), Tuple.Create("\"", 395)
           , Tuple.Create(Tuple.Create("", 364), Tuple.Create<System.Object, System.Int32>("layouts-Section", 364), false)
);

WriteLiteral(">\r\n");


            
            #line 18 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
  
    var config = Model.FirstOrDefault(f => f.Selected);
    if (config == null)
    {
        config = Model.FirstOrDefault(f => f.IsDefaultConfig);
    }

    var canEditConfiguration = ViewData["ConfigSelectOnly"] == null || !(bool) ViewData["ConfigSelectOnly"];

    JavascriptHelper.Create(this);

    var disabled = ViewData["LayoutButtonDisabled"] != null && (bool)ViewData["LayoutButtonDisabled"];

    //Иконка конфигурации
    var starClass = "glyphicon-star-empty";
    if (config.IsDefaultConfig && config.IsPredefined)
    {
        starClass = "glyphicon-predefined-default";
    }
    else if (config.IsDefaultConfig)
    {
        starClass = "glyphicon-star";
    }
    else if (config.IsPredefined)
    {
        starClass = "glyphicon-predefined";
    }

    var viewButtonClass = disabled ? "btn-default" : "btn-blue";

            
            #line default
            #line hidden
WriteLiteral("\r\n    <button");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1650), Tuple.Create("\"", 1697)
           
            #line 48 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 1658), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.SR.OpenLayoutConfiguration, 1658), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 1698), Tuple.Create("\"", 1812)
, Tuple.Create(Tuple.Create("", 1706), Tuple.Create("btn", 1706), true)
, Tuple.Create(Tuple.Create(" ", 1709), Tuple.Create("btn-width-justified", 1710), true)
, Tuple.Create(Tuple.Create(" ", 1729), Tuple.Create("btn-group-description", 1730), true)
, Tuple.Create(Tuple.Create(" ", 1751), Tuple.Create<System.Object, System.Int32>("btn-toggle-layout-config", 1752), false)
           
            #line 48 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                                                                                                   , Tuple.Create(Tuple.Create(" ", 1793), Tuple.Create<System.Object, System.Int32>(viewButtonClass, 1794), false)
);

WriteLiteral(" ");

            
            #line 48 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                                                                                                                     Write(disabled ? "disabled" : "");

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 48 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                                                                                                                                             Write(ALRIMEX.Web.Main.SR.View);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n    <div");

WriteLiteral(" class=\"dropdown pull-left\"");

WriteLiteral(">\r\n        <a");

WriteAttribute("class", Tuple.Create(" class=\"", 1913), Tuple.Create("\"", 2053)
, Tuple.Create(Tuple.Create("", 1921), Tuple.Create("btn", 1921), true)
, Tuple.Create(Tuple.Create(" ", 1924), Tuple.Create("btn-default", 1925), true)
, Tuple.Create(Tuple.Create(" ", 1936), Tuple.Create("dropdown-toggle", 1937), true)
           
            #line 50 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                                              , Tuple.Create(Tuple.Create(" ", 1952), Tuple.Create<System.Object, System.Int32>(!String.IsNullOrEmpty(starClass) ? "btn-addon" : "", 1953), false)
, Tuple.Create(Tuple.Create(" ", 2019), Tuple.Create<System.Object, System.Int32>("configpanel-control", 2020), false)
);

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(" aria-expanded=\"false\"");

WriteLiteral(">\r\n            <span");

WriteAttribute("class", Tuple.Create(" class=\"", 2119), Tuple.Create("\"", 2187)
, Tuple.Create(Tuple.Create("", 2127), Tuple.Create<System.Object, System.Int32>("glyphicon", 2127), false)
, Tuple.Create(Tuple.Create(" ", 2163), Tuple.Create<System.Object, System.Int32>(starClass, 2164), false)
);

WriteLiteral("></span>\r\n            <span");

WriteAttribute("id", Tuple.Create(" id=\"", 2215), Tuple.Create("\"", 2250)
, Tuple.Create(Tuple.Create("", 2220), Tuple.Create<System.Object, System.Int32>("layoutsDefault", 2220), false)
);

WriteLiteral(" data-id=\"");

            
            #line 52 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
Write(config.TaskId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-layout-name=\"");

            
            #line 52 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
Write(config.ConfigurationName);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"grid-config-name\"");

WriteLiteral(">");

            
            #line 53 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                         Write(config.ConfigurationName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </span>\r\n            <span");

WriteLiteral(" class=\"k-icon k-i-arrow-60-down k-icon-right\"");

WriteLiteral("></span>\r\n        </a>\r\n        <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(" role=\"menu\"");

WriteLiteral(">\r\n");


            
            #line 57 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
            
            #line default
            #line hidden
            
            #line 57 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
             foreach (var profileLayouts in Model.ToList().OrderBy(conf => conf.ProfileType).GroupBy(conf => conf.ProfileName))
            {
                
            
            #line default
            #line hidden
            
            #line 59 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
           Write(Html.Partial("_TaskLayoutsList", new ViewDataDictionary
            {
                {"caption", profileLayouts.Key},
                {"layoutsList", profileLayouts.ToList()},
                {"ConfigSelectOnly", ViewData["ConfigSelectOnly"]}
            }.InitializeBy(ViewData)));

            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                
            }

            
            #line default
            #line hidden
WriteLiteral("        </ul>\r\n    </div>\r\n");


            
            #line 67 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
    
    if (canEditConfiguration)
    {
        
            
            #line default
            #line hidden
WriteLiteral("        <ul");

WriteLiteral(" id=\"layoutAdditionalAction\"");

WriteLiteral(" class=\"btn-group-addon config-panel-additional-action\"");

WriteLiteral(">\r\n            <li");

WriteLiteral(" class=\"additional-action-list\"");

WriteLiteral(">\r\n                <span");

WriteAttribute("title", Tuple.Create(" title=\"", 3173), Tuple.Create("\"", 3189)
               
            #line 71 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3181), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.View, 3181), false)
);

WriteLiteral(" class=\"glyphicon glyphicon-custom-view-gray control-custom-glyphicon\"");

WriteLiteral("></span>\r\n                <ul>\r\n                    <li>\r\n                        " +
"<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" id=\"newLayoutBtn\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3371), Tuple.Create("\"", 3389)
           
            #line 74 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                                                                             , Tuple.Create(Tuple.Create("", 3379), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.Create, 3379), false)
);

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">");

            
            #line 75 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                              Write(ALRIMEX.Web.Main.SR.Create);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                            <span");

WriteLiteral(" class=\"glyphicon glyphicon-wrench  pull-right\"");

WriteLiteral("></span>\r\n                        </a>\r\n                    </li>\r\n");


            
            #line 79 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 79 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                     if (ViewData["ConfigSelectOnly"] == null || !(bool)ViewData["ConfigSelectOnly"])
                    {
                        
            
            #line default
            #line hidden
WriteLiteral("                        <li>\r\n                            <a");

WriteLiteral(" id=\"editLayoutBtn\"");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"clearfix\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3875), Tuple.Create("\"", 3891)
                           
            #line 81 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
, Tuple.Create(Tuple.Create("", 3883), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.Edit, 3883), false)
);

WriteLiteral("\r\n                               data-config-url=\"");

            
            #line 82 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                          Write(Url.Action(config.FilterConfigurationUrl["Action"].ToString(), config.FilterConfigurationUrl));

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                               data-id=\"");

            
            #line 83 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                          Write(config.TaskId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">");

            
            #line 84 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                                              Write(ALRIMEX.Web.Main.SR.Edit);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                <span");

WriteLiteral(" class=\"glyphicon glyphicon-custom-view-black pull-right\"");

WriteLiteral("></span>\r\n                            </a>\r\n                        </li>\r\n");


            
            #line 87 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"
                    }
                

            
            #line default
            #line hidden
WriteLiteral("                </ul>\r\n            </li>\r\n        </ul>\r\n");

WriteLiteral("        <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n            $('#layoutAdditionalAction').kendoMenu({ openOnClick: true, animation: " +
"false });\r\n        </script>\r\n");


            
            #line 96 "..\..\Views\FilterGrid\Configuration\_LayoutSelectionPanel.cshtml"

    }

            
            #line default
            #line hidden
WriteLiteral("</div>");

        }
    }
}
#pragma warning restore 1591
