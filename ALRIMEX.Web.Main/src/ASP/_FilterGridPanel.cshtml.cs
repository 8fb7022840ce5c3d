#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc.UI;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Tickets;
    using MiroLin.Tools;
    using MiroLin.Web.Extenders;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Localization;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    
    #line 1 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
    using MiroLin.BL.XEye;
    
    #line default
    #line hidden
    using MiroLin.Web;
    using MiroLin.Web.ViewModelConfiguration;
    using SR=MiroLin.Web.SR;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/_FilterGridPanel.cshtml")]
    public class _Views_FilterGrid__FilterGridPanel_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.FilterGridModel.FilterGridTaskModel>
    {
        public _Views_FilterGrid__FilterGridPanel_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            
            #line 3 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
  
    Layout = "~/Views/Shared/_TaskStartLayout.cshtml";

    bool renderPdf = false;
    if (Request.Params.AllKeys.Contains("renderPdf"))
    {
        renderPdf = bool.Parse(Request.Params["renderPdf"]);
    }
    long? templateId = null;
    if (Request.Params.AllKeys.Contains("templateId"))
    {
        long val;
        if (long.TryParse(Request.Params["templateId"], out val))
            templateId = val;
    }
    bool useTemplate = false;
    if (Request.Params.AllKeys.Contains("useTemplate"))
    {
        bool val;
        if (bool.TryParse(Request.Params["useTemplate"], out val))
            useTemplate = val;
    }
    
    EntitySpecificParamForDisplay[] entitySpecificParameters = null;
    EntityViewParameters parametersView = Model.GridModel.GetParametersView();
    if (parametersView != null)
    {
        entitySpecificParameters = parametersView.GetEntitySpecificParams();
    }
    Type modelType = Model.GridModel.GetModelEntityType();
    var ticketGenerator = new TicketGenerator(modelType, TicketMode.Lite, templateId);

    var isConfigurationMode = Model.ConfigurationModel != null;
	IHtmlString returnGridUrl = isConfigurationMode ? Html.Raw(ViewData["RedirectUrl"]) : null;

	// Add custom attributes if entity supports XEye functionality
	var isEntityWithXEye = typeof(IEntityWithXEye).IsAssignableFrom(modelType);
    var gridAttributes = new Dictionary<string, string>();
    if (isEntityWithXEye)
    {
        gridAttributes.Add("data-grid-by-xeye-url", Url.Action(Model.GridReloadByXEyeRoute["action"].ToString(), Model.GridReloadByXEyeRoute));
        gridAttributes.Add("data-grid-shadow-copies-url", Url.Action(Model.ShadowCopiesRoute["action"].ToString(), Model.ShadowCopiesRoute));

        ViewData["IsEntityWithXEyeActive"] = Model.GridModel.IsXEyeMode;
    }

#line default
#line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 52 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
    DefineSection("Scripts", () => {

#line default
#line hidden
            WriteLiteral("\r\n");
            
            #line 54 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            var scriptHelper = JavascriptHelper.Create(this);

            scriptHelper.Std("configuration");
            scriptHelper.Std("u2Filtering");
            scriptHelper.Std("gridOptions");
            scriptHelper.Std("paramValue");
            scriptHelper.Std("rollingDate");
            scriptHelper.Std("slidingDate");
            scriptHelper.Std("lookupsingle");
            scriptHelper.Std("lookupmulti");
            scriptHelper.Std("comments");
            scriptHelper.Std("deactivation");

            JavascriptHelper.RegisterGridScripts(ViewData, scriptHelper);

#line default
#line hidden
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 71 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
       Write(JsHelper.GetGridConstants(Html));

#line default
#line hidden
            WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        window.configurationMode = ");
            
            #line 74 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                  Write(isConfigurationMode.ToStringInvariant().ToLowerInvariant());

#line default
#line hidden
            WriteLiteral(";\r\n");
            
            #line 78 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
             if (returnGridUrl != null) {

#line default
#line hidden
            
            #line 80 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            WriteLiteral("            ");

#line default
#line hidden
            
            #line 81 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
       WriteLiteral("window.returnGridUrl = `");

#line default
#line hidden
            
            #line 81 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                 Write(returnGridUrl);

#line default
#line hidden
            
            #line 81 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                   WriteLiteral("`;\r\n");

#line default
#line hidden
            
            #line 82 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            }

#line default
#line hidden
            WriteLiteral("        window.showHideUserActionsOnDocReady = ");

#line 83 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                              Write((!isConfigurationMode).ToStringInvariant().ToLowerInvariant());

#line default
#line hidden
            WriteLiteral(";\r\n        window.getLookupValuesUrl = \'");

#line 84 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                    Write(Url.Action(Model.GetLookupValuesPath["action"].ToString(), Model.GetLookupValuesPath));

#line default
#line hidden
            WriteLiteral("\';\r\n        window.getDropDownTreeValuesUrl = \'");

#line 85 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                          Write(Url.Action(Model.GetDropDownTreeValuesPath["action"].ToString(), Model.GetDropDownTreeValuesPath));

#line default
#line hidden
            WriteLiteral("\';\r\n        window.filterRequired = ");

#line 86 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                               Write(Model.IsFilterRequired().ToStringInvariant().ToLowerInvariant());

#line default
#line hidden
            WriteLiteral(";\r\n        window.area = \'");

#line 87 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                     Write(Model.GetLookupValuesPath["area"].ToString());

#line default
#line hidden
            WriteLiteral("\';\r\n        window.controller = \'");

#line 88 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                           Write(Model.GetLookupValuesPath["controller"].ToString());

#line default
#line hidden
            WriteLiteral("\';\r\n    </script>\r\n");
            
            #line 89 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
    });

#line default
#line hidden
            WriteLiteral("\r\n");

#line 90 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden
            WriteLiteral("\r\n<div class=\"listTaskTemplate\" id=\"page-wrapper\">\r\n    <div class=\"config-and-grid-cont\">\r\n" +
"        <div class=\"config_default defaultGridConfigPanel form-heading clearfix\"\r\n        " +
"     data-filter-expression-url=\"");

#line 94 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                Write(Url.Action(Model.FilterExpressionRoute["action"].ToString(), Model.FilterExpressionRoute));

#line default
#line hidden
            WriteLiteral("\"\r\n             data-filter-expression-str=\"");

#line 95 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                   Write(Model.FilterExpressionString);

#line default
#line hidden
            WriteLiteral("\"\r\n             data-reload-filters-url=\"");

#line 96 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                 Write(Url.Action(Model.ReloadFiltersRoute["action"].ToString(), Model.ReloadFiltersRoute));

#line default
#line hidden
            WriteLiteral("\"\r\n             data-reload-layouts-url=\"");

#line 97 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                  Write(Url.Action(Model.ReloadLayoutsRoute["action"].ToString(), Model.ReloadLayoutsRoute));

#line default
#line hidden
            WriteLiteral("\">\r\n");
            WriteLiteral("            ");

#line 99 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
       Write(Html.Partial("Configuration/_DefaultGridConfigPanel", new ViewDataDictionary {
           { "FiltersList", Model.FiltersList },
           { "LayoutsList", Model.LayoutsList },
           { "RelatedLinks", Model.RelatedLinks },
           { "UserActionsList", Model.UserActionsModel },
           { "EntitySpecificParameters", entitySpecificParameters },
           { "IsEntityWithXEye", (object)isEntityWithXEye }
       }.InitializeBy(ViewData)));

#line default
#line hidden
            WriteLiteral("\r\n        </div>\r\n        <div id=\"configTab\">\r\n");
            
            #line 107 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
             if (isConfigurationMode)
            {

#line default
#line hidden
            
            #line 109 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
           Write(Html.Partial("Configuration/_ConfigurationTab", Model.ConfigurationModel, new ViewDataDictionary {
               { "FilterConfigurationRoute", Model.FilterConfigurationRoute },
               { "LayoutConfigurationRoute", Model.LayoutConfigurationRoute }
           }.InitializeBy(ViewData)));

#line default
#line hidden
            
            #line 113 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            }
            else
            {

#line default
#line hidden
            WriteLiteral("                    <div id=\"filterConfig\" class=\"configPanel\" data-configtype=" +
"\"filter\"\r\n                         data-config-load-url=\"");
            
            #line 116 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                          Write(Url.Action(Model.FilterConfigurationRoute["action"].ToString(), Model.FilterConfigurationRoute));

#line default
#line hidden
            WriteLiteral("\"></div>\r\n");
            WriteLiteral("                    <div id=\"layoutConfig\" class=\"configPanel\" data-configtype" +
"=\"layout\"\r\n                         data-config-load-url=\"");
            
            #line 118 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                           Write(Url.Action(Model.LayoutConfigurationRoute["action"].ToString(), Model.LayoutConfigurationRoute));

#line default
#line hidden
            WriteLiteral("\"></div>\r\n");
            
            #line 119 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            }

#line default
#line hidden
            WriteLiteral("\r\n            <div id=\"quickfilterConfig\" class=\"configPanel\" data-configtype=\"" +
"quickfilter\"\r\n                 data-config-load-url=\"");
            
            #line 120 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                                Write(Url.Action(Model.QuickFilterConfigurationRoute["action"].ToString(), Model.QuickFilterConfigurationRoute));

#line default
#line hidden
            WriteLiteral("\">\r\n");
            
            #line 121 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
             if(Model.QFModel != null)
            {
#line default
#line hidden
            
            #line 122 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
           Write(Html.Partial("Configuration/_FilterConfigurationTab", Model.QFModel));

#line default
#line hidden
            
            #line 122 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                                                                    }

#line default
#line hidden
            WriteLiteral("            </div>\r\n        </div>\r\n        <div class=\"actions-and-grid\">\r\n" +
"            <div class=\"grid-actions grid-actions-one-for-grid form-heading clearfix\"\r\n " +
"                data-actions-reload-url=\"");
            
            #line 127 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                    Write(Url.Action(Model.GridActionsReloadRoute["action"].ToString(), Model.GridActionsReloadRoute));

#line default
#line hidden
            WriteLiteral("\">\r\n");
            WriteLiteral("                ");

#line 129 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
           Write(Html.Partial("_GridUserActions", Model.UserActionsModel));

#line default
#line hidden
            WriteLiteral("\r\n            </div>\r\n            <div class=\"gridArea");
            
            #line 131 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                              Write(renderPdf ? string.Empty : " ");

#line default
#line hidden
            WriteLiteral("\"\r\n                 data-grid-url=\"");
            
            #line 132 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                          Write(Url.Action(Model.GridRoute["action"].ToString(), Model.GridRoute));

#line default
#line hidden
            WriteLiteral("\"\r\n                 data-grid-reload-url=\"");
            
            #line 133 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                 Write(Url.Action(Model.GridReloadRoute["action"].ToString(), Model.GridReloadRoute));

#line default
#line hidden
            WriteLiteral("\"\r\n                 data-grid-by-filter-url=\"");
            
            #line 134 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                    Write(Url.Action(Model.GridReloadByFilterRoute["action"].ToString(), Model.GridReloadByFilterRoute));

#line default
#line hidden
            WriteLiteral("\"\r\n                 data-grid-by-layout-url=\"");
            
            #line 135 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                     Write(Url.Action(Model.GridReloadByLayoutRoute["action"].ToString(), Model.GridReloadByLayoutRoute));

#line default
#line hidden
            WriteLiteral("\"\r\n                 ");
            
            #line 136 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            Write(Html.DictToAttrs(gridAttributes));

#line default
#line hidden
            WriteLiteral(">\r\n");
            
            #line 137 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            if (renderPdf)
            {
                
            
            #line default
            #line hidden
            
            #line 138 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                 if( useTemplate )
                {

#line default
#line hidden
            WriteLiteral("                        <div style=\"width:1870px\">\r\n                      " +
"      ");
            WriteLiteral("\r\n");
            WriteLiteral("                            ");

#line 141 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                       Write(Html.Raw(ticketGenerator.GetValuedHeader()));

#line default
#line hidden
            WriteLiteral("\r\n                        </div>\r\n");
            
            #line 143 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                }

#line default
#line hidden
            WriteLiteral("                    <h1>");
            
            #line 144 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                   Write(WebLocalizationHelper.GetControllerCaption(this.ViewContext.Controller.GetType()));

#line default
#line hidden
            WriteLiteral("</h1>\r\n");
            WriteLiteral("                    <br />\r\n");
            WriteLiteral("                    <div>\r\n");
            WriteLiteral("                        ");
            
            #line 147 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                   Write(SR.Filter);

#line default
#line hidden
            WriteLiteral(": (<b>");
            
            #line 147 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                  Write(Model.FilterExpressionString);

#line default
#line hidden
            WriteLiteral("</b>) ");
            
            #line 147 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                                                  Write(SR.Layout);

#line default
#line hidden
            WriteLiteral(":(<b>");
            
            #line 147 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                                                                       Write(Model.LayoutName);

#line default
#line hidden
            WriteLiteral("</b>)\r\n                    </div>\r\n");
            WriteLiteral("                    <style>\r\n                        #page-wrapper, .show-o" +
"n-ready, .show-on-menu-ready {\r\n                            opacity: 1 !impo" +
"rtant;\r\n                        }\r\n                    </style>\r\n");
            WriteLiteral("                    <br />\r\n");
            
            #line 155 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            }

#line default
#line hidden
            WriteLiteral("\r\n");
            
            #line 156 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            //hide grid.lite in layout config by default
            if (!isConfigurationMode || Model.ShowGridInLayoutConfiguration)
            {
	            
            #line default
            #line hidden
            
            #line 158 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
           Write(Html.Partial("_Grid", Model.GridModel));

#line default
#line hidden
            
            #line 158 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                                                      }

#line default
#line hidden
            WriteLiteral("\r\n");
            
            #line 159 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            if (renderPdf & useTemplate)
            {
	            
            #line default
            #line hidden
            WriteLiteral("                    <div style=\"width:1870px\">\r\n");
            WriteLiteral("                        ");
            
            #line 161 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
                   Write(Html.Raw(ticketGenerator.GetValuedFooter()));

#line default
#line hidden
            WriteLiteral("\r\n                    </div>\r\n");
            
            #line 163 "..\..\Views\FilterGrid\_FilterGridPanel.cshtml"
            }

#line default
#line hidden
            WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
