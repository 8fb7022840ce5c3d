namespace ASP
{
    using MiroLin.BL;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web;
    using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
    using ALRIMEX.Web.Main.Models.TaskModel;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using MiroLin.BL.Localization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Configuration/_FilterConfigurationTabScripts.cshtml")]
    public class _Views_FilterGrid_Configuration__FilterConfigurationTabScripts_cshtml : System.Web.Mvc.WebViewPage<ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.IGridFilterModel<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters>>
    {
        public _Views_FilterGrid_Configuration__FilterConfigurationTabScripts_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 13 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
  
    var quickFilter = Model.QuickFilterMode ? "quickfilter" : "filter";
    var js = JavascriptHelper.Create(this);

    var profilesFilter = new EntityFilterParametersBuilder<MiroLin.Tech.BL.Users.UserProfile, long>()
        .Add(entity => entity.Id, FilterOperator.In, string.Join(";", Model.CurrentUserProfiles.Select(x => x.Id)))
        .SerializeJson();

    var defaultProfile = JSON.SerializeObject(Model.GetCurrentUserDefaultProfile());

    IList<Tuple<string, string, long>> defaultViewTypes = null;
    IList<Tuple<string, string, long>> defaultViewTypesA = null;
    IList<Tuple<string, string, long>> defaultViewTypesB = null;

    var GetSelection = new Func<DefaultViewType, IEnumerable<TaskConfigurationItem>, long, long>((defViewType, list
        , selectedLayoutId) =>
    {
        long? result;

        switch (defViewType)
        {
            case DefaultViewType.Private:
                result = list.FirstOrDefault(c => c.IsDefaultConfig && c.ProfileType == MiroLin.Tech.BL.Users.UserProfileType.Personal)
                    ?.TaskId;
                break;
            case DefaultViewType.Group:
                result = list.FirstOrDefault(c => c.IsDefaultConfig && c.ProfileType == MiroLin.Tech.BL.Users.UserProfileType.Group)
                    ?.TaskId;
                break;

            case DefaultViewType.Public:
                result = list.FirstOrDefault(c => c.IsDefaultConfig && c.ProfileType == MiroLin.Tech.BL.Users.UserProfileType.Public)
                    ?.TaskId;
                break;
            case DefaultViewType.Specified:
                result = selectedLayoutId;
                break;
            default:
                result = list.FirstOrDefault(c => c.Selected)?.TaskId;
                break;
        }

        return result ?? 0;
    });


    if (Model.IsMultiGrid)
    {
        var entityAName = ViewData["EntityAName"];
        var entityBName = ViewData["EntityBName"];

        defaultViewTypesA = new List<Tuple<string, string, long>>();
        defaultViewTypesB = new List<Tuple<string, string, long>>();
    }
    else
    {
        defaultViewTypes = new List<Tuple<string, string, long>>();
    }

    foreach (DefaultViewType elem in typeof(DefaultViewType).GetEnumValues())
    {
        string value = elem.ToString();
        string text = LocalizationHelper.GetEnumElementCaption(elem.ToString(), typeof(DefaultViewType));

        if (Model.IsMultiGrid)
        {
            defaultViewTypesA.Add(new Tuple<string, string, long>(value, text, GetSelection(elem, Model.GridAConfiguration.AvailableLayouts, Model.ConfigurationParameters.LayAId)));
            defaultViewTypesB.Add(new Tuple<string, string, long>(value, text, GetSelection(elem, Model.GridBConfiguration.AvailableLayouts, Model.ConfigurationParameters.LayBId)));
        }
        else
        {
            defaultViewTypes.Add(new Tuple<string, string, long>(value, text, GetSelection(elem, Model.AvailableConfigurations, Model.ConfigurationParameters.LayoutId)));
        }
    }

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 92 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
Write(Html.Partial("_FilterJsSetup", Model));

#line default
#line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function() {\r\n        var layouts = [];\r\n");

            
            #line 96 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
         foreach(var x in Model.AvailableConfigurations)
        { var obj = new { Id = x.TaskId, Value = HttpUtility.HtmlDecode(x.ConfigurationName) }; 
            
            #line default
            #line hidden
WriteLiteral("            ");

WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 98 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
           Write(Html.Raw($"layouts.push(JSON.parse('{HttpUtility.JavaScriptStringEncode(JSON.SerializeObject(obj))}'));")); 
            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

WriteLiteral("\r\n");

            
            #line 99 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
        }

#line default
#line hidden
WriteLiteral("\r\n        $(\"#");

            
            #line 101 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
    Write(quickFilter);

#line default
#line hidden
WriteLiteral("Form\")\r\n            .data(\'layouts\', layouts)\r\n            .data(\'profilesFilter\', ");

            
            #line 103 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                 Write(Html.Raw(profilesFilter));

#line default
#line hidden
WriteLiteral(")\r\n            .data(\'defaultProfile\', JSON.parse(\'");

            
            #line 104 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                               Write(Html.Raw(HttpUtility.JavaScriptStringEncode(defaultProfile)));

#line default
#line hidden
WriteLiteral("\'));\r\n\r\n");

            
            #line 106 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
        if (Model.IsMultiGrid)
        {
#line default
#line hidden
WriteLiteral("            ");

WriteLiteral("\r\n                $(\'#");

            
            #line 108 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                      Write("LayAId");

#line default
#line hidden
WriteLiteral("\').kendoDropDownList({\r\n                    dataTextField: \'");

            
            #line 109 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                               Write("ConfigurationName");

#line default
#line hidden
WriteLiteral("\',\r\n                    dataValueField: \'");

            
            #line 110 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                               Write("TaskId");

#line default
#line hidden
WriteLiteral("\',\r\n                    dataSource: {\r\n                        data: JSON.parse(\'");

            
            #line 112 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                     Write(Html.Raw(HttpUtility.JavaScriptStringEncode(JSON.SerializeObject(Model.GridAConfiguration.AvailableLayouts))));

#line default
#line hidden
WriteLiteral("\'),\r\n                        group: { field: \'");

            
            #line 113 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                   Write("ProfileName");

#line default
#line hidden
WriteLiteral("\' }\r\n                    }\r\n                });\r\n\r\n                $(\'#");

            
            #line 116 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                      Write("LayBId");

#line default
#line hidden
WriteLiteral("\').kendoDropDownList({\r\n                    dataTextField: \'");

            
            #line 117 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                               Write("ConfigurationName");

#line default
#line hidden
WriteLiteral("\',\r\n                    dataValueField: \'");

            
            #line 118 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                               Write("TaskId");

#line default
#line hidden
WriteLiteral("\',\r\n                    dataSource: {\r\n                        data: JSON.parse(\'");

            
            #line 120 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                     Write(Html.Raw(HttpUtility.JavaScriptStringEncode(JSON.SerializeObject(Model.GridBConfiguration.AvailableLayouts))));

#line default
#line hidden
WriteLiteral("\'),\r\n                        group: { field: \'");

            
            #line 121 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                   Write("ProfileName");

#line default
#line hidden
WriteLiteral("\' }\r\n                    }\r\n                });\r\n                $(\'#");

            
            #line 124 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                      Write("DefaultViewTypeA");

#line default
#line hidden
WriteLiteral("\')\r\n                    .kendoDropDownList({\r\n                        dataTextField: \"text\",\r\n                        dataValueField: \"value\",\r\n                        dataSource: { data: JSON.parse(\'");

            
            #line 128 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                       Write(Html.Raw(HttpUtility.JavaScriptStringEncode(JSON.SerializeObject(defaultViewTypesA.Select(x => new { value = x.Item1, text = x.Item2, selection = x.Item3.ToString() })))));

#line default
#line hidden
WriteLiteral("\') }\r\n                    });\r\n                $(\'#");

            
            #line 130 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                      Write("DefaultViewTypeB");

#line default
#line hidden
WriteLiteral("\')\r\n                    .kendoDropDownList({\r\n                        dataTextField: \"text\",\r\n                        dataValueField: \"value\",\r\n                        dataSource: { data: JSON.parse(\'");

            
            #line 134 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                       Write(Html.Raw(HttpUtility.JavaScriptStringEncode(JSON.SerializeObject(defaultViewTypesB.Select(x => new { value = x.Item1, text = x.Item2, selection = x.Item3.ToString() })))));

#line default
#line hidden
WriteLiteral("\') }\r\n                    });\r\n            ");

WriteLiteral("\r\n");

            
            #line 136 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
        }
        else
        {
#line default
#line hidden
WriteLiteral("            ");

WriteLiteral("\r\n                $(\'#");

            
            #line 139 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                      Write("DefaultView");

#line default
#line hidden
WriteLiteral("\')\r\n                    .kendoDropDownList({\r\n                        dataTextField: \"text\",\r\n                        dataValueField: \"value\",\r\n                        dataSource: { data: JSON.parse(\'");

            
            #line 143 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                                       Write(Html.Raw(HttpUtility.JavaScriptStringEncode(JSON.SerializeObject(defaultViewTypes.Select(x => new { value = x.Item1, text = x.Item2, selection = x.Item3.ToString() })))));

#line default
#line hidden
WriteLiteral("\') }\r\n                    });\r\n\r\n                $(\'#");

            
            #line 146 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
                      Write("FilterType");

#line default
#line hidden
WriteLiteral("\')\r\n                    .kendoDropDownList({\r\n                        enable: false,\r\n                        dataBound: e => {\r\n                            const $ddlWrapper = e.sender.wrapper;\r\n                            $ddlWrapper.addClass(\'cursor-default\');\r\n                            $ddlWrapper.find(\'.k-select .k-icon\').hide();\r\n                        }\r\n                    });\r\n            ");

WriteLiteral("\r\n");

            
            #line 155 "..\..\Views\FilterGrid\Configuration\_FilterConfigurationTabScripts.cshtml"
        }

#line default
#line hidden
WriteLiteral("\r\n        if (window.configurationMode != undefined && !window.configurationMode) {\r\n " +
"           braderex.moduleData[\"braderex.configuration\"].instance.initConfigControls(\'filter\');\r\n   " +
"     }\r\n    })();\r\n</script>");

        }
    }
}
