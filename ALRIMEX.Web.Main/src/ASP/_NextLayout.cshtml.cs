#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using MiroLin.BL;
    using MiroLin.Tools;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Request;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models;
    using ALRIMEX.Web.Main.Models.TaskModel;
    using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
    using MiroLin.BL.Localization;
    using MiroLin.Web;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Extenders;
    using ALRIMEX.Web.Main.Localization;
    using SR = ALRIMEX.Web.Main.SR;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_NextLayout.cshtml")]
    public class _Views_Shared__NextLayout_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_Shared__NextLayout_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


WriteLiteral("\r\n");




            
            #line 10 "..\..\Views\Shared\_NextLayout.cshtml"
  
    var culture = MiroLin.BL.PerUsageOperationCache.CurrentUserCultureInfo;
    var numberCulture = UserCultureLocalizationHelper.GetDateNumberCulture();

    var language = culture.TwoLetterISOLanguageName;
    var numberCultureLanguage = numberCulture.TwoLetterISOLanguageName;

    var languagesModel = new LanguagesModel
    {
        Languages = new System.Collections.Generic.HashSet<MiroLin.BL.Localization.LocalCultureEnum>(UserCultureLocalizationHelper.SupportedLanguages),
        SelectedLanguageCode = UserCultureLocalizationHelper.GetCultureEnumByLCID(culture.LCID),
        Enabled = UserCultureLocalizationHelper.IsEnabled
    };

    const string dashboardModule = "administration";

    var jsHelperEx = JavascriptHelper.Create(this);

    var styleTag = Html.RenderAppMainStyleTag(out var opacityScrollbarsScript, out var themeColor);

    var currentController = (string)Request.RequestContext.RouteData.Values["controller"];
    var controllerType = ViewContext.Controller.GetType();
    var controllerCaption = WebLocalizationHelper.GetControllerCaption(controllerType);
    
    var extraTitle = "";

    if ((object)Model != null && Model.GetType().GetProperty("Entity") != null && ViewContext.Controller is MiroLin.Web.Controllers.BaseController.IControllerWithAdditionalEntityCode)
        extraTitle = ((MiroLin.Web.Controllers.BaseController.IControllerWithAdditionalEntityCode)ViewContext.Controller).GetCaptionId(Model);

    var currentAction = (string)Request.RequestContext.RouteData.Values["action"];

    var entityCaption = WebLocalizationHelper.GetEntityCaptionByControllerType(controllerType);
    entityCaption = string.IsNullOrEmpty(entityCaption) ? currentController : entityCaption;

    var title = ViewData["Title"] as string ?? controllerCaption;
    title = title != controllerCaption ? $"{entityCaption} - {title}" : title;
    title = !string.IsNullOrEmpty(extraTitle) ? $"{title} ({extraTitle})" : title;

    var isDebugging = System.Web.HttpContext.Current.IsDebuggingEnabled;

    var ixnedorClientAgent = ((string)Session["ClientAgent"]) == "Sage IXNEDOR client";
    var frameRequest = RequestHelper.IsFrameRequest(System.Web.HttpContext.Current.Request.QueryString);
    var showMenuBackground = !ixnedorClientAgent && !frameRequest;

    var saveAndCloneParametersKey = "SaveAndClone";
    ViewData.TryGetValue(saveAndCloneParametersKey, out var saveAndCloneParameters); 

WriteLiteral("\r\n<!DOCTYPE html>\r\n<html>\r\n<head>\r\n    <!-- To ensure optimal performance and reliability rovide metadata about the HTML document -->\r\n    <!-- Specifies the character encoding for the document. -->\r\n    <meta");

WriteLiteral(" charset=\"utf-8\"");

WriteLiteral(">\r\n    <!-- Ensures Internet Explorer uses the latest engine. The most current Internet Explorer version\r\n         includes the latest security updates as well as feature support -->\r\n    <meta");

WriteLiteral(" http-equiv=\"X-UA-Compatible\"");

WriteLiteral(" content=\"IE=edge\"");

WriteLiteral(">\r\n    <title>");


            
            #line 68 "..\..\Views\Shared\_NextLayout.cshtml"
      Write(title);

            
            #line default
            #line hidden
WriteLiteral("</title>\r\n    <link");

WriteLiteral(" rel=\"shortcut icon\"");

WriteLiteral(" type=\"image/x-icon\"");

WriteLiteral(" href=\"/favicon.ico\"");

WriteLiteral(">\r\n    <link");

WriteLiteral(" rel=\"preload\"");

WriteAttribute("href", Tuple.Create(" href=\"", 3678), Tuple.Create("\"", 3735)
, Tuple.Create(Tuple.Create("", 3685), Tuple.Create<System.Object, System.Int32>(
#line 69 "..\..\Views\Shared\_NextLayout.cshtml"
                                             Url.Content("~/Content/fonts/Sage_UI-Bold.woff2")

#line default
#line hidden
, 3685), false)
);

WriteLiteral(" as=\"font\"");

WriteLiteral(" type=\"font/woff2\"");

WriteLiteral(" crossorigin=\"anonymous\"");

WriteLiteral(" />\r\n    <link");

WriteLiteral(" rel=\"preload\"");

WriteAttribute("href", Tuple.Create(" href=\"", 3816), Tuple.Create("\"", 3875)
, Tuple.Create(Tuple.Create("", 3823), Tuple.Create<System.Object, System.Int32>(
#line 70 "..\..\Views\Shared\_NextLayout.cshtml"
                                                      Url.Content("~/Content/fonts/Sage_UI-Medium.woff2")

#line default
#line hidden
, 3823), false)
);

WriteLiteral(" as=\"font\"");

WriteLiteral(" type=\"font/woff2\"");

WriteLiteral(" crossorigin=\"anonymous\"");

WriteLiteral(" />\r\n    <link");

WriteLiteral(" rel=\"preload\"");

WriteAttribute("href", Tuple.Create(" href=\"", 3956), Tuple.Create("\"", 4016)
, Tuple.Create(Tuple.Create("", 3963), Tuple.Create<System.Object, System.Int32>(
#line 71 "..\..\Views\Shared\_NextLayout.cshtml"
                                                       Url.Content("~/Content/fonts/Sage_UI-Regular.woff2")

#line default
#line hidden
, 3963), false)
);

WriteLiteral(" as=\"font\"");

WriteLiteral(" type=\"font/woff2\"");

WriteLiteral(" crossorigin=\"anonymous\"");

WriteLiteral(" />\r\n    ");

WriteLiteral("\r\n\r\n    <meta");

WriteLiteral(" name=\"viewport\"");

WriteLiteral(" content=\"width=device-width, initial-scale=1\"");

WriteLiteral(">\r\n    <meta");

WriteLiteral(" name=\"theme-color\"");

WriteAttribute("content", Tuple.Create(" content=\"", 4503), Tuple.Create("\"", 4524)
, Tuple.Create(Tuple.Create("", 4513), Tuple.Create<System.Object, System.Int32>(
#line 83 "..\..\Views\Shared\_NextLayout.cshtml"
                                               themeColor

#line default
#line hidden
, 4513), false)
);

WriteLiteral(">\r\n");

WriteLiteral("    ");


            
            #line 84 "..\..\Views\Shared\_NextLayout.cshtml"
Write(opacityScrollbarsScript);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 85 "..\..\Views\Shared\_NextLayout.cshtml"
Write(Html.GetLocalizationStrings());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 86 "..\..\Views\Shared\_NextLayout.cshtml"
Write(Html.GetConstants());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 87 "..\..\Views\Shared\_NextLayout.cshtml"
Write(Html.RenderBootstrapStyleTag());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 88 "..\..\Views\Shared\_NextLayout.cshtml"
Write(Html.RenderKendoThemeStyleTag());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 89 "..\..\Views\Shared\_NextLayout.cshtml"
Write(styleTag);

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 90 "..\..\Views\Shared\_NextLayout.cshtml"
     var cssHelper = JavascriptHelper.Create(this, "Next_Base_Css");
    cssHelper.StdCSS("kendoNumerictextboxCalc");
    cssHelper.StdCSS("bootstrapToggle");
    cssHelper.StdCSS("sprites");
    cssHelper.StdCSS("jqueryUi");

    const string coreJSkey = "Next_Base";

    var indexModel = Model as IndexModel;
    MenuModel menu = new MenuModel(HttpContext.Current.User);

    string currentModule = (MiroLin.Web.Controllers.BaseController.ControllerExtentions.GetCurrentModule(Context.Request.RequestContext.RouteData)
        ?? Context.Request["module"]
        ?? "homem").ToLowerInvariant();

    var defaultUrlRoute = Url.RouteUrl(menu.MenuRoot.DefaultUrlRoute);

    var currentArea = (Context.Request.RequestContext.RouteData.DataTokens["area"] as string ?? string.Empty).ToLowerInvariant();

    var menuId = MenuMD.GetMenuId(Request) ?? "";
    var currentMenuAction = string.IsNullOrEmpty(menuId)
        ? null
        : CacheOfMenuItems.GetUserMenuEntry(menuId);

    var currentMenuId = "";
    
    ModuleAction contextMenuAction;
    if (!string.IsNullOrEmpty(currentMenuId))
    {
        contextMenuAction = CacheOfMenuItems.GetUserMenuEntry(currentMenuId);
    }
    else
    {
        contextMenuAction = CacheOfMenuItems.GetUserMenuEntry(MenuMD.GenerateMenuId(currentArea,
        currentController, currentAction)) ?? CacheOfMenuItems.GetUserMenuEntry(MenuMD
            .GenerateMenuId(currentArea, currentController, "index"));
    }

    var customModuleName = "";

    if (menu.MenuRoot.ModuleMenus.TryGetValue(currentModule, out var mm))
    {
        customModuleName = mm.GetLocalizedNameForCult(
            LocalizationHelper.CurrentUserCultureInfo);
    }

    var controllerTaskCategory = string.IsNullOrWhiteSpace(
            WebLocalizationHelper.GetAreaCaption(
                ViewContext.RouteData.DataTokens["area"]?.ToString()))
        ? string.Empty
        : WebLocalizationHelper.GetControllerTaskCategory(controllerType);

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");


            
            #line 181 "..\..\Views\Shared\_NextLayout.cshtml"
Write(cssHelper.InsertCss());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 182 "..\..\Views\Shared\_NextLayout.cshtml"
Write(RenderSection("Styles", required: false));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 184 "..\..\Views\Shared\_NextLayout.cshtml"
     if (ixnedorClientAgent)
    {

#line default
#line hidden
WriteLiteral("        <link");

WriteAttribute("href", Tuple.Create(" href=\"", 7614), Tuple.Create("\"", 7654)
, Tuple.Create(Tuple.Create("", 7621), Tuple.Create<System.Object, System.Int32>(
#line 186 "..\..\Views\Shared\_NextLayout.cshtml"
                         Url.Content("~/Content/ixnedor.css")

#line default
#line hidden
, 7621), false)
);

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n");


            
            #line 187 "..\..\Views\Shared\_NextLayout.cshtml"
    }

#line default
#line hidden
WriteLiteral("    ");

WriteLiteral("\r\n");


            
            #line 189 "..\..\Views\Shared\_NextLayout.cshtml"
     var isDebug = false;
    var logEvents = false;

    #region Others 
    var jsHelperCoreMenu = JavascriptHelper.Create(this, coreJSkey);

    #endregion

    #region Common

#line default
#line hidden
WriteLiteral("\r\n\r\n");


            
            #line 201 "..\..\Views\Shared\_NextLayout.cshtml"
     if (!(ViewData["HideScripts"] as bool?).GetValueOrDefault())
    {
        jsHelperCoreMenu.Std(
            "jquery",
            "jqueryMigrate",
            "jqueryExtensions",
            "polyfill",
            "utils",
            "kendoMvc",
            "kendoDateTimePickerComplex",
            "kendoNumerictextboxCalc",
            "kendoFixes",
            "bootstrap",
            "bootstrapToggle",
            "extendedBootstrapToggle",
            "kendoColumnExpression");

        Html.AddAvoidFontFlushScript(jsHelperCoreMenu);
        
        bool renderPdf;
        if (bool.TryParse(Request["renderPdf"], out renderPdf))
        {
            
            #line default
            #line hidden
            
            #line 223 "..\..\Views\Shared\_NextLayout.cshtml"
       Write(jsHelperCoreMenu.IgnoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 223 "..\..\Views\Shared\_NextLayout.cshtml"
                                                      
        }

        try
        {
            
            #line default
            #line hidden
            
            #line 226 "..\..\Views\Shared\_NextLayout.cshtml"
       Write(jsHelperCoreMenu.InsertScripts());

            
            #line default
            #line hidden
            
            #line 226 "..\..\Views\Shared\_NextLayout.cshtml"
                                            
        }
        finally
        {
            
            #line default
            #line hidden
            
            #line 228 "..\..\Views\Shared\_NextLayout.cshtml"
       Write(jsHelperCoreMenu.RestoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 228 "..\..\Views\Shared\_NextLayout.cshtml"
                                                      
        }
    }

    #endregion

WriteLiteral("    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        window.mxBasePath = \'/Scripts/mxGraph\';\r\n        window.mxLanguage =" +
" \'en-US\';\r\n        window.area = \'");


            
            #line 232 "..\..\Views\Shared\_NextLayout.cshtml"
                  Write(currentArea);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.__menuId = \"");


            
            #line 233 "..\..\Views\Shared\_NextLayout.cshtml"
                      Write(menuId ?? "");

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        window.__module = \"");


            
            #line 234 "..\..\Views\Shared\_NextLayout.cshtml"
                      Write(currentModule ?? "");

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        window.__controller = \"");


            
            #line 235 "..\..\Views\Shared\_NextLayout.cshtml"
                          Write(currentController ?? "");

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        window.__homepage = \'");


            
            #line 236 "..\..\Views\Shared\_NextLayout.cshtml"
                        Write(defaultUrlRoute);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.disableToggleAnimation = true;\r\n        window.isFrame = ");


            
            #line 238 "..\..\Views\Shared\_NextLayout.cshtml"
                    Write(frameRequest.ToStringInvariant().ToLowerInvariant());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        kendo.ui.ComboBox.fn.options.autoWidth = true;\r\n    </script>\r\n");


            
            #line 240 "..\..\Views\Shared\_NextLayout.cshtml"
     if (!frameRequest)
    {
        var jsHelperSignalr = JavascriptHelper.Create(this, coreJSkey + "_SignalR");
        jsHelperSignalr.Std("jquerySignalR");

        
            #line default
            #line hidden
            
            #line 244 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(jsHelperSignalr.InsertScripts());

            
            #line default
            #line hidden
            
            #line 244 "..\..\Views\Shared\_NextLayout.cshtml"
                                    

        
            #line default
            #line hidden
WriteLiteral("        <script");

WriteLiteral(" type=\"text/javascript\"");

WriteAttribute("src", Tuple.Create(" src=\"", 9988), Tuple.Create("\"", 10008)
, 
#line 246 "..\..\Views\Shared\_NextLayout.cshtml"
Tuple.Create(Tuple.Create("", 9994), Tuple.Create<System.Object, System.Int32>(Href("~/signalr/hubs")
#line default
#line hidden
, 9994), false)
);

WriteLiteral("></script>\r\n");


            
            #line 247 "..\..\Views\Shared\_NextLayout.cshtml"
    }

#line default
#line hidden
WriteLiteral("</head>\r\n\r\n<body>\r\n");


            
            #line 250 "..\..\Views\Shared\_NextLayout.cshtml"
     if (indexModel != null)
    {
        
            #line default
            #line hidden
            
            #line 252 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
            
            #line 252 "..\..\Views\Shared\_NextLayout.cshtml"
                               
    }

#line default
#line hidden
WriteLiteral("\r\n    <input");

WriteLiteral(" id=\"coreJSsetup\"");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("baseUrl", Tuple.Create("\r\n           baseUrl=\"", 10168), Tuple.Create("\"", 10208)
, Tuple.Create(Tuple.Create("", 10190), Tuple.Create<System.Object, System.Int32>(
#line 253 "..\..\Views\Shared\_NextLayout.cshtml"
                             Url.Content("~/")

#line default
#line hidden
, 10190), false)
);

WriteAttribute("debug", Tuple.Create("\r\n           debug=\"", 10209), Tuple.Create("\"", 10276)
, Tuple.Create(Tuple.Create("", 10229), Tuple.Create<System.Object, System.Int32>(
#line 254 "..\..\Views\Shared\_NextLayout.cshtml"
                                               MiroLin.Tools.StringExtentions.ToStringInvariant(isDebugging).ToLowerInvariant()

#line default
#line hidden
, 10229), false)
);

WriteAttribute("logEvents", Tuple.Create("\r\n           logEvents=\"", 10277), Tuple.Create("\"", 10352)
, Tuple.Create(Tuple.Create("", 10301), Tuple.Create<System.Object, System.Int32>(
#line 255 "..\..\Views\Shared\_NextLayout.cshtml"
                                                      MiroLin.Tools.StringExtentions.ToStringInvariant(isDebug).ToLowerInvariant()

#line default
#line hidden
, 10301), false)
);

WriteAttribute("logPublicFunc", Tuple.Create("\r\n           logPublicFunc=\"", 10353), Tuple.Create("\"", 10436)
, Tuple.Create(Tuple.Create("", 10381), Tuple.Create<System.Object, System.Int32>(
#line 256 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                   MiroLin.Tools.StringExtentions.ToStringInvariant(logEvents).ToLowerInvariant()

#line default
#line hidden
, 10381), false)
);

WriteLiteral(" />\r\n");


            
            #line 258 "..\..\Views\Shared\_NextLayout.cshtml"
     if (!(ViewData["HideScripts"] as bool?).GetValueOrDefault())
    {
        
            #line default
            #line hidden
            
            #line 260 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(jsHelperEx.Std("core"));

            
            #line default
            #line hidden
            
            #line 260 "..\..\Views\Shared\_NextLayout.cshtml"
                        
    }

#line default
#line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"body-wrapper show-on-menu-ready\"");

WriteLiteral(">\r\n        <header");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n");


            
            #line 262 "..\..\Views\Shared\_NextLayout.cshtml"
             if (showMenuBackground)
            {

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"header-global\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"header-left\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"pull-left\"");

WriteLiteral(">\r\n                            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn-menu-hamburger\"");

WriteLiteral(">\r\n                                <span></span>\r\n                                <s" +
"pan></span>\r\n                                <span></span>\r\n                       " +
"         <span></span>\r\n                            </button>\r\n                     " +
"       <div");

WriteLiteral(" id=\"mega-menu\"");

WriteLiteral(">\r\n                                <ul");

WriteLiteral(" id=\"main-menu\"");

WriteLiteral(">\r\n                                    <li");

WriteLiteral(" class=\"module-select-item menu-search-select-item\"");

WriteLiteral(">\r\n                                        <span");

WriteLiteral(" class=\"module-menu-item k-link k-menu-link\"");

WriteLiteral(">\r\n                                            <span");

WriteLiteral(" class=\"menu-search-glyphicon glyphicon glyphicon-search\"");

WriteLiteral("></span>\r\n                                            <span> ");


                                                                         Write(SR.Search);

                                                                         
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                        </span>\r\n                     " +
"                   <ul>\r\n                                            <li>\r\n " +
"                                               <div");

WriteLiteral(" class=\"container-fluid menu-content\"");

WriteLiteral(">\r\n                                                    <div");

WriteLiteral(" id=\"menu-search-container\"");

WriteLiteral(">\r\n                                                        <span");

WriteLiteral(" class=\"menu-search-glyphicon glyphicon glyphicon-search\"");

WriteLiteral("></span>\r\n                                                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"menu-search form-control\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 12159), Tuple.Create("\"", 12183)
            
            #line 293 "..\..\Views\Shared\_NextLayout.cshtml"
               , Tuple.Create(Tuple.Create("", 12173), Tuple.Create<System.Object, System.Int32>(SR.Search, 12173), false)
);

WriteLiteral(" />\r\n                " +
"                                    </div>\r\n                                     " +
"           </div>\r\n                                            </li>\r\n          " +
"                              </ul>\r\n                                    </li>\r\n " +
"");


                                    
            #line 300 "..\..\Views\Shared\_NextLayout.cshtml"
                                     foreach (var menuGroup in menu.MenuRoot.ModuleMenus)
                                    {

#line default
#line hidden
WriteLiteral("                                        <li");

WriteAttribute("class", Tuple.Create(" class=\"", 12619), Tuple.Create("\"", 12734)
, Tuple.Create(Tuple.Create("", 12627), Tuple.Create("module-select-item", 12627), true)
, Tuple.Create(Tuple.Create(" ", 12645), Tuple.Create<System.Object, System.Int32>(
#line 301 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                            currentModule == 
#line default
#line hidden
#line 301 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                                            menuGroup.Value.ClientModuleCode.ToLowerInvariant()
                                                 ? "k-state-selected" : ""

#line default
#line hidden
, 12646), false)
);

WriteLiteral(">\r\n                                            <span");

WriteLiteral(" class=\"module-menu-item k-link k-menu-link\"");

WriteLiteral("\r\n                                                  data-module-code=\"");


            
            #line 303 "..\..\Views\Shared\_NextLayout.cshtml"
                                                              Write(menuGroup.Value.ClientModuleCode);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n                                                  data-module-name=\"");


            
            #line 304 "..\..\Views\Shared\_NextLayout.cshtml"
                                                              Write(menuGroup.Value.GetLocalizedNameForCult(LocalizationHelper.CurrentUserCultureInfo));

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                ");


                                           Write(menuGroup.Value.GetLocalizedNameForCult(LocalizationHelper.CurrentUserCultureInfo));

                                           
            #line default
            #line hidden
WriteLiteral("\r\n                                            </span>\r\n                                " +
"            <ul>\r\n                                                <li>\r\n");

WriteLiteral("                                                    ");


                                               Write(Html.Partial("NextMenu", menu.MenuRoot,
                                                        new ViewDataDictionary
                                                        {
                                                            { "IndexModel", indexModel },
                                                            { "CurrentMenuAction", currentMenuAction },
                                                            { "ContextMenuAction", contextMenuAction },
                                                            { "ModuleName", menuGroup.Key == "homem" ? null : menuGroup.Key },
                                                            {"DashboardId", ViewData["DashboardId"]}
                                                        }));
                                               
            #line default
            #line hidden
WriteLiteral("\r\n                                                </li>\r\n                " +
"                            </ul>\r\n                                        </" +
"li>\r\n");


                                    
            #line 320 "..\..\Views\Shared\_NextLayout.cshtml"
                                    }

#line default
#line hidden
WriteLiteral("                                </ul>\r\n                            </div>\r\n " +
"                       </div>\r\n                        <div");

WriteLiteral(" class=\"logo-container pull-left\"");

WriteLiteral(">\r\n                            <a");

WriteLiteral(" class=\"logo-product\"");

WriteAttribute("href", Tuple.Create(" href=\"", 14769), Tuple.Create("\"", 14788)
            
            #line 322 "..\..\Views\Shared\_NextLayout.cshtml"
               , Tuple.Create(Tuple.Create("", 14776), Tuple.Create<System.Object, System.Int32>(defaultUrlRoute, 14776), false)
);

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"product-name\"");

WriteLiteral(">\r\n                                    <img");

WriteLiteral(" class=\"sage-logo-img\"");

WriteAttribute("src", Tuple.Create(" src=\"", 14915), Tuple.Create("\"", 14973)
, 
#line 324 "..\..\Views\Shared\_NextLayout.cshtml"
Tuple.Create(Tuple.Create("", 14921), Tuple.Create<System.Object, System.Int32>(Href("~/Content/Images/Sage_Logo_Brilliant_Green_RGB_s.png")
#line default
#line hidden
, 14921), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 14974), Tuple.Create("\"", 14988)
, 
#line 324 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                             Tuple.Create(Tuple.Create("", 14980), Tuple.Create<System.Object, System.Int32>(SR.Sage, 14980), false)
);

WriteLiteral(" />\r\n                                    <span");

WriteLiteral(" class=\"sage-product-name\"");

WriteLiteral(">");


                                                                         Write(SR.XRTTreasury);

                                                                          
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                </span>\r\n                            " +
"</a>\r\n                        </div>\r\n                    </div>\r\n                " +
"    <div");

WriteLiteral(" class=\"header-right\"");

WriteLiteral(">\r\n                        <ul");

WriteLiteral(" class=\"list-inline\"");

WriteLiteral(">\r\n                            <li>\r\n                                <div");

WriteLiteral(" class=\"user kendo-secondary\"");

WriteLiteral(">\r\n");


                                    
            #line 335 "..\..\Views\Shared\_NextLayout.cshtml"
                                     if (Request.IsAuthenticated)
                                    {

#line default
#line hidden
WriteLiteral("                                        <ul");

WriteLiteral(" class=\"header-std-menu\"");

WriteLiteral(">\r\n                                            <li>\r\n                              " +
"                  <span");

WriteLiteral(" class=\"text-vertical-middle-wrapper\"");

WriteLiteral(">\r\n                                                    <img");

WriteLiteral(" class=\"user-image\"");

WriteAttribute("src", Tuple.Create(" src=\"", 15815), Tuple.Create("\"", 15853)
, 
#line 339 "..\..\Views\Shared\_NextLayout.cshtml"
Tuple.Create(Tuple.Create("", 15821), Tuple.Create<System.Object, System.Int32>(Href("~/Content/icons/icon-user@2x.png")
#line default
#line hidden
, 15821), false)
);

WriteLiteral(" alt=\"User image\"");

WriteLiteral(" />\r\n                                                    <span");

WriteLiteral(" id=\"userMenu\"");

WriteLiteral(" class=\"text-vertical-middle-inner text-left\"");

WriteLiteral(">\r\n");

WriteLiteral("                                                        ");


                                                   Write(Context.User.Identity.Name);

                                                   
            #line default
            #line hidden
WriteLiteral("\r\n                                                    </span>\r\n               " +
"                                     <span");

WriteLiteral(" class=\"k-icon k-i-arrow-60-down k-menu-expand-arrow text-vertical-middle-in" +
"ner text-right\"");

WriteLiteral("></span>\r\n                                                </span>\r\n            " +
"                                    <ul>\r\n                                    " +
"                <li");

WriteLiteral(" class=\"menu-group\"");

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                                        <a");

WriteLiteral(" class=\"module-menu-item\"");

WriteAttribute("href", Tuple.Create("\r\n                                                           href=\"", 16590), Tuple.Create("\"", 16763)
            
            #line 346 "..\..\Views\Shared\_NextLayout.cshtml"
                , Tuple.Create(Tuple.Create("", 16657), Tuple.Create<System.Object, System.Int32>(Url.Action("EditCurrent", "UserCurrent", new RouteValueDictionary { { "area", dashboardModule } }), 16657), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                                            ");


                                                       Write(SR.PersonalAccountSettings);

                                                       
            #line default
            #line hidden
WriteLiteral("\r\n                                                        </a>\r\n            " +
"                                        </li>\r\n                                " +
"                    <li");

WriteLiteral(" role=\"presentation\"");

WriteLiteral(">\r\n                                                        <a");

WriteLiteral(" class=\"lnk-signout module-menu-item\"");

WriteAttribute("href", Tuple.Create(" href=\"", 17150), Tuple.Create("\"", 17218)
            
            #line 351 "..\..\Views\Shared\_NextLayout.cshtml"
         , Tuple.Create(Tuple.Create("", 17157), Tuple.Create<System.Object, System.Int32>(Url.Action("LogOff", "UserAccount", new { informationMessages = "" }), 17157), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                                                            ");


                                                       Write(SR.LogOff);

                                                       
            #line default
            #line hidden
WriteLiteral("\r\n                                                        </a>\r\n            " +
"                                        </li>\r\n                                " +
"                </ul>\r\n                                            </li>\r\n        " +
"                                </ul>\r\n");


                                    
            #line 360 "..\..\Views\Shared\_NextLayout.cshtml"
                                    }
                                    else
                                    {

#line default
#line hidden
WriteLiteral("                                        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 17730), Tuple.Create("\"", 17797)
            
            #line 362 "..\..\Views\Shared\_NextLayout.cshtml"
         , Tuple.Create(Tuple.Create("", 17737), Tuple.Create<System.Object, System.Int32>(Url.Action("LogOn", "UserAccount", new { informationMessages = "" }), 17737), false)
);

WriteLiteral(">");


                                                                                                     Write(SR.LogOn);

                                                                                                      
            #line default
            #line hidden
WriteLiteral("</a>\r\n");


                                    
            #line 363 "..\..\Views\Shared\_NextLayout.cshtml"
                                    }

#line default
#line hidden
WriteLiteral("                                </div>\r\n                            </li>\r\n " +
"                           <li");

WriteLiteral(" class=\"right-separator\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"menu-modules-widget kendo-secondary\"");

WriteLiteral(">\r\n                                </div>\r\n                            </" +
"li>\r\n                            <li>\r\n                                <div");

WriteLiteral(" class=\"notification\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"main-menu-block\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"main-menu-img\"");

WriteLiteral("><small");

WriteLiteral(" class=\"notifications-count\"");

WriteLiteral("></small></div>\r\n                                    </div>\r\n                      " +
"          </div>\r\n                                <a");

WriteLiteral(" class=\"help\"");

WriteLiteral(" target=\"_blank\"");

WriteAttribute("href", Tuple.Create(" href=\"", 18570), Tuple.Create("\"", 18625)
            
            #line 371 "..\..\Views\Shared\_NextLayout.cshtml"
               , Tuple.Create(Tuple.Create("", 18577), Tuple.Create<System.Object, System.Int32>(Url.Action("Help", "Router", new { key = "" }), 18577), false)
);

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"main-menu-block\"");

WriteLiteral(">\r\n                                        <div");

WriteLiteral(" class=\"main-menu-img\"");

WriteLiteral("></div>\r\n                                    </div>\r\n                            " +
"    </a>\r\n                                <div");

WriteLiteral(" class=\"search\"");

WriteLiteral(">\r\n");

WriteLiteral("                                    ");


                               Write(Html.Partial("_SearchFullText"));

                                              
            #line default
            #line hidden
WriteLiteral("\r\n                                </div>\r\n                            </li" +
">\r\n                        </ul>\r\n                    </div>\r\n                " +
"</div>\r\n");


                
            #line 385 "..\..\Views\Shared\_NextLayout.cshtml"
            }

#line default
#line hidden
WriteLiteral("            ");


            
            #line 388 "..\..\Views\Shared\_NextLayout.cshtml"
         if (!ixnedorClientAgent)
        {
            
            #line default
            #line hidden
            
            #line 390 "..\..\Views\Shared\_NextLayout.cshtml"
       Write(Html.Partial("_NextBreadCrumbs", new ViewDataDictionary
        {
            { "ModuleName", currentModule },
            { "CustomModuleName", customModuleName },
            { "Controller", controllerType },
            { "ControllerCaption", controllerCaption },
            { "TaskCategory", controllerTaskCategory },
            { "Title", title },
            { "CurrentMenuAction", currentMenuAction },
            { "ContextMenuAction", contextMenuAction },
            { "DefaultUrlRoute", defaultUrlRoute },
            { "DisableLinks", frameRequest },
            { saveAndCloneParametersKey, saveAndCloneParameters },
        }));

            
            #line default
            #line hidden
            
            #line 403 "..\..\Views\Shared\_NextLayout.cshtml"
                          
        }

#line default
#line hidden
WriteLiteral("        </header>\r\n        <main");

WriteLiteral(" class=\"main-body\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"wrapper full-height clearfix\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"sageToastContainer\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"notification-container-header\"");

WriteLiteral(">\r\n                        <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-new-count\"");

WriteLiteral(">");


                                                                       Write(MiroLin.Web.SR.New);

                                                                                 
            #line default
            #line hidden
WriteLiteral(": <span>0</span></button>\r\n                        <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-not-closed-count\"");

WriteLiteral(">");


                                                                 Write(MiroLin.Web.SR.NotClosed);

                                                                                 
            #line default
            #line hidden
WriteLiteral(": <span>0</span></button>\r\n                        <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-mark-as-read-all\"");

WriteLiteral(" style=\"margin-left: auto;\"");

WriteLiteral(">");


                                                                               Write(MiroLin.Web.SR.MarkAllAsRead);

                                                                                                  
            #line default
            #line hidden
WriteLiteral("</button>\r\n                        <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-close-all\"");

WriteLiteral(">");


                                                                       Write(MiroLin.Web.SR.CloseAll);

                                                                                         
            #line default
            #line hidden
WriteLiteral("</button>\r\n                    </div>\r\n                    <div");

WriteLiteral(" id=\"sageToast\"");

WriteLiteral("></div>\r\n                    <div");

WriteLiteral(" id=\"sageNotificationListContainer\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" id=\"sageNotificationList\"");

WriteLiteral("></div>\r\n                        <div");

WriteLiteral(" class=\"notification-container-footer\"");

WriteLiteral(">\r\n                            <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-snooze\"");

WriteLiteral(">");


                                                                Write(MiroLin.Web.SR.Snooze);

                                                                               
            #line default
            #line hidden
WriteLiteral("</button>\r\n                            <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-show-more\"");

WriteLiteral("><span");

WriteLiteral(" class=\"k-icon k-i-arrow-s\"");

WriteLiteral("></span>");

Write(MiroLin.Web.SR.ShowMore);

WriteLiteral("</button>\r\n                            <button");

WriteLiteral(" class=\"btn btn-sm btn-link notification-show-closed hidden\"");

WriteLiteral("><span");

WriteLiteral(" class=\"k-icon k-i-arrow-s\"");

WriteLiteral("></span>");

Write(MiroLin.Web.SR.ShowClosed);

WriteLiteral("</button>\r\n                        </div>\r\n                    </div>\r\n            " +
"    </div>\r\n");

WriteLiteral("                ");


Write(RenderBody());

WriteLiteral("\r\n            </div>\r\n        </main>\r\n    </div>\r\n");


            
            #line 437 "..\..\Views\Shared\_NextLayout.cshtml"
     if (showMenuBackground)
    {

#line default
#line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"iframe-container\"");

WriteLiteral("></div>\r\n");


           Write(Html.Partial("Footer", languagesModel));

                                 
            
            #line 440 "..\..\Views\Shared\_NextLayout.cshtml"
    }

#line default
#line hidden
WriteLiteral("    <!-- /.modal -->\r\n    <div");

WriteAttribute("id", Tuple.Create(" id=\"", 21741), Tuple.Create("\"", 21826)
, Tuple.Create(Tuple.Create("", 21746), Tuple.Create<System.Object, System.Int32>("popupDialog", 21746), false)
);

WriteLiteral(" class=\"modal fade\"");

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(" role=\"dialog\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"modal-dialog\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"modal-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"modal-header\"");

WriteLiteral(">\r\n                    <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"modal\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span></button>\r\n                    <h4");

WriteLiteral(" class=\"modal-title\"");

WriteLiteral("></h4>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"modal-body\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"modal-footer\"");

WriteLiteral("></div>\r\n            </div><!-- /.modal-content -->\r\n        </div><!-- /.mo" +
"dal-dialog -->\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"comments-slider\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"comments-wrapper\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"comments-header\"");

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"comments-body\"");

WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        window.nextParam = {\r\n            language: \'");


                          Write(LocalizationHelper.CurrentUserCultureInfo.Name);

                                                                  
            #line default
            #line hidden
WriteLiteral("\',\r\n            culture: \'");


                   Write(numberCulture.Name);

                                            
            #line default
            #line hidden
WriteLiteral("\',\r\n            getSlidingDateUrl: \'");


                           Write(ControllerTools.GetControllerActionLink<MiroLin.Web.Controllers.HandlerController.HandlerController>(c => "GetSlidingDate"));

                                                                                                                  
            #line default
            #line hidden
WriteLiteral("\',\r\n            showSlidingDateCalcDate: ");


                                Write(MiroLin.Tech.BL.DateAndTime.SlidingDateSettingsHelper.ShowCalcDate());

                                                                                           
            #line default
            #line hidden
WriteLiteral(",\r\n            getCalendarsForDropDown: \'");


                                 Write(ControllerTools.GetControllerActionLink<MiroLin.Web.Controllers.HandlerController.HandlerController>(c => "GetCalendarsForDropDown"));

                                                                                                                          
            #line default
            #line hidden
WriteLiteral("\',\r\n            };\r\n            var clientAgent = \'");


                          Write(Session["ClientAgent"]);

                                                     
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts = window.consts || {};\r\n        window.consts.newLin" +
"e = \'");


           Write(HttpUtility.JavaScriptStringEncode(Environment.NewLine));

                                                                         
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.invariantDateFormat = \'");


                                       Write(Html.Raw(BaseLocalizationHelper.CSharpDateFormatForJs));

                                                                                                    
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.decimalDigits = parseInt(\'");


                                          Write(numberCulture.NumberFormat.NumberDecimalDigits.ToStringInvariant());

                                                                                                                 
            #line default
            #line hidden
WriteLiteral("\');\r\n        window.consts.decimalSeparator = \'");


                                        Write(numberCulture.NumberFormat.NumberDecimalSeparator);

                                                                                               
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.thousandsSeparator = \'");


                                         Write(numberCulture.NumberFormat.NumberGroupSeparator);

                                                                                              
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.loginUrl = \'");


                             Write(FormsAuthentication.LoginUrl);

                                                              
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n        window.consts.myNotificationsUrl = \'");


                                   Write(ALRIMEX.Web.Main.Controllers.NotificationsController.GetNewNotificationsUrl());

                                                                                                                 
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.notClosedNotificationsUrl = \'");


                                            Write(ALRIMEX.Web.Main.Controllers.NotificationsController.GetNotClosedNotificationsUrl());

                                                                                                                                
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n        window.consts.sessionTimedOutTitle = \'");


                                        Write(SR.SessionTimedOutTitle);

                                                                     
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.sessionTimedOutBody = \'");


                                       Write(SR.SessionTimedOutBody);

                                                                   
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.refresh = \'");


                             Write(SR.Refresh);

                                            
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.propertyName = \'");


                                  Write(SR.PropertyPath);

                                                       
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.type = \'");


                           Write(SR.Type);

                                        
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.caption = \'");


                             Write(SR.Caption);

                                            
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.sort = \'");


                           Write(SR.Sort);

                                        
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.frozen = \'");


                             Write(SR.Frozen);

                                            
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.columns = \'");


                              Write(SR.Columns);

                                              
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.customCellFormat = \'");


                                    Write(SR.ColumnFormat);

                                                        
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.addCondition = \'");


                                 Write(SR.AddCondition);

                                                    
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.condition = \'");


                               Write(SR.Condition);

                                                  
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.conditionFormat = \'");


                                     Write(SR.ConditionFormat);

                                                           
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.vertical = \'");


                               Write(SR.Vertical);

                                                
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.aggregate = \'");


                                Write(SR.Aggregate);

                                                  
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.search = \'");


                              Write(SR.Search);

                                               
            #line default
            #line hidden
WriteLiteral("...\';\r\n        window.consts.filterBy = \'");


                                Write(SR.FilterBy);

                                                  
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.manage = \'");


                              Write(MiroLin.Web.SR.Manage);

                                                       
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.collapsed = \'");


                                  Write(SR.Collapsed);

                                                     
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.groupingAggregate = \'");


                                         Write(SR.GroupingAggregate);

                                                                  
            #line default
            #line hidden
WriteLiteral("\';\r\n        window.consts.delete = \'");


                               Write(SR.Delete);

                                                 
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n    </script>\r\n");


            
            #line 496 "..\..\Views\Shared\_NextLayout.cshtml"
     if (!(ViewData["HideScripts"] as bool?).GetValueOrDefault())
    {
        var jsHelperCoreFooter = JavascriptHelper.Create(this, "Next_Base_footer");

        var cultureJs = JavascriptHelper.Create(
            this,
            $"lang_{numberCultureLanguage}");

        
            #line default
            #line hidden
            
            #line 503 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(jsHelperCoreFooter.Std("jqueryValidate"));

            
            #line default
            #line hidden
            
            #line 503 "..\..\Views\Shared\_NextLayout.cshtml"
                                                 

        
            #line default
            #line hidden
            
            #line 504 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(jsHelperCoreFooter.Std("jqueryValidateUnobtrusive"));

            
            #line default
            #line hidden
            
            #line 504 "..\..\Views\Shared\_NextLayout.cshtml"
                                                            
        if (numberCultureLanguage != "en")
        {
            
            #line default
            #line hidden
            
            #line 507 "..\..\Views\Shared\_NextLayout.cshtml"
       Write(cultureJs.Std($"jqueryDatepickerUi{numberCultureLanguage}"));

            
            #line default
            #line hidden
            
            #line 507 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                        
        }

        if (language != "en")
        {
            
            #line default
            #line hidden
            
            #line 511 "..\..\Views\Shared\_NextLayout.cshtml"
       Write(cultureJs.Std($"jqueryValidate{language}"));

            
            #line default
            #line hidden
            
            #line 511 "..\..\Views\Shared\_NextLayout.cshtml"
                                                       
        }
        
            #line default
            #line hidden
            
            #line 512 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(jsHelperCoreFooter.Std("jqueryUI",
            "jqueryGlobal",
            "jqueryGlobalFr",
            "jqueryGlobalEs",
            "jqueryGlobalCa",
            "jqueryGlobalIt",
            "layout",
            "index",
            "customValidation",
            "u2",
            "configuration",
            "gridLayoutConfiguration",
            "toastr",
            "jqueryMousewheel",
            "kendoCultureUien",
            "kendoCultureUifr",
            "kendoCultureUies",
            "kendoCultureUica",
            "kendoCultureUiit",
            "kendoCultureUipt"));

            
            #line default
            #line hidden
            
            #line 531 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(cultureJs.AddScript($"kendo.culture('{numberCulture.Name}');"));

            
            #line default
            #line hidden
            
            #line 531 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                     

            
            #line default
            #line hidden
            
            #line 532 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(RenderSection("Scripts", required: false));

            
            #line default
            #line hidden
            
            #line 532 "..\..\Views\Shared\_NextLayout.cshtml"
                                                  

            
            #line default
            #line hidden
            
            #line 533 "..\..\Views\Shared\_NextLayout.cshtml"
   Write(Html.GetLocalizationDashboardStrings());

            
            #line default
            #line hidden
            
            #line 533 "..\..\Views\Shared\_NextLayout.cshtml"
                                             

            
            #line default
            #line hidden
            bool renderPdf;
            if (bool.TryParse(Request["renderPdf"], out renderPdf))
            {                
                
            #line 535 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperEx.IgnoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 535 "..\..\Views\Shared\_NextLayout.cshtml"
                                                    
                
            
            #line default
            #line hidden
            
            #line 536 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperCoreFooter.IgnoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 536 "..\..\Views\Shared\_NextLayout.cshtml"
                                                            
                
            
            #line default
            #line hidden
            
            #line 537 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(cultureJs.IgnoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 537 "..\..\Views\Shared\_NextLayout.cshtml"
                                                  
            }

            
            #line 540 "..\..\Views\Shared\_NextLayout.cshtml"

            try
            {

            
            #line 543 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperCoreFooter.InsertCss());

            
            #line default
            #line hidden
            
            #line 543 "..\..\Views\Shared\_NextLayout.cshtml"
                                               

           Write(jsHelperCoreFooter.InsertScripts(new[] { cssHelper, jsHelperCoreMenu }));

            
            #line 545 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperCoreFooter.InsertOnDocumentReady());

            
            #line default
            #line hidden
            
            #line 545 "..\..\Views\Shared\_NextLayout.cshtml"
                                                           
           Write(jsHelperCoreFooter.InsertOnReady());

            
            #line 548 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(cultureJs.InsertCss());

            
            #line default
            #line hidden
            
            #line 548 "..\..\Views\Shared\_NextLayout.cshtml"
                                      
            
            #line default
            #line hidden
            
            #line 549 "..\..\Views\Shared\_NextLayout.cshtml"
             if (numberCultureLanguage != "en")
            {
                
            
            #line default
            #line hidden
            
            #line 551 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(cultureJs.InsertScripts(new[] { cssHelper, jsHelperCoreMenu, jsHelperCoreFooter }));

            
            #line default
            #line hidden
            
            #line 551 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                          
            }
            else
            {
                
            
            #line default
            #line hidden
            
            #line 555 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(cultureJs.InsertScripts_None());

            
            #line default
            #line hidden
            
            #line 555 "..\..\Views\Shared\_NextLayout.cshtml"
                                                
            }

           Write(cultureJs.InsertOnDocumentReady());

            
            #line 557 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(cultureJs.InsertOnReady());

            
            #line 559 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperEx.InsertCss());

            
            #line default
            #line hidden
            
            #line 559 "..\..\Views\Shared\_NextLayout.cshtml"
                                       
           Write(jsHelperEx.InsertInlineCss());

            
            #line 561 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperEx.InsertScripts(new[] { cssHelper, jsHelperCoreMenu, jsHelperCoreFooter, cultureJs }));

            
            #line default
            #line hidden
            
            #line 561 "..\..\Views\Shared\_NextLayout.cshtml"
                                                                                                      
           Write(jsHelperEx.InsertOnDocumentReady());

            
            #line 562 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperEx.InsertOnReady());

            
            #line 564 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(JavascriptHelper.RenderToasts());

            
            #line default
            #line hidden
            
            #line 564 "..\..\Views\Shared\_NextLayout.cshtml"
                                                
            }
            finally
            {
                
            
            #line default
            #line hidden
            
            #line 567 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperEx.RestoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 567 "..\..\Views\Shared\_NextLayout.cshtml"
                                                  
                
            
            #line default
            #line hidden
            
            #line 568 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(jsHelperCoreFooter.RestoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 568 "..\..\Views\Shared\_NextLayout.cshtml"
                                                            
                
            
            #line default
            #line hidden
            
            #line 569 "..\..\Views\Shared\_NextLayout.cshtml"
           Write(cultureJs.RestoreDefaultTransform());

            
            #line default
            #line hidden
            
            #line 569 "..\..\Views\Shared\_NextLayout.cshtml"
                                                  
            }

            
            #line 571 "..\..\Views\Shared\_NextLayout.cshtml"
        }
        else
        {
            
            #line default
            #line hidden
            
            #line 573 "..\..\Views\Shared\_NextLayout.cshtml"
       WriteTo(System.IO.TextWriter.Null, RenderSection("Scripts", required: false));

            
            #line default
            #line hidden
            
            #line 573 "..\..\Views\Shared\_NextLayout.cshtml"
                                                  
        }

#line default
#line hidden
WriteLiteral("    ");


Write(Html.Partial("_KendoTemplates"));

WriteLiteral("\r\n</body>\r\n</html>");

        }
    }
}
#pragma warning restore 1591
