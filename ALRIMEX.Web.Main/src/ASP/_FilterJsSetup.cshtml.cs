#pragma warning disable 1591

namespace ASP
{
    using MiroLin.Tools;
    using System;
    using System.Linq;
    
    #line 1 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
    using MiroLin.BL;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
    using MiroLin.BL.Serialization;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
    using MiroLin.Tech.BL.EntityProjectionSettings;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
    using MiroLin.Tech.BL.EntityTree;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
    using MiroLin.Web.Controllers.Tools;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
    using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
    using Antlr.Runtime;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FilterGrid/Configuration/_FilterJsSetup.cshtml")]
    public class _Views_FilterGrid_Configuration__FilterJsSetup_cshtml : System.Web.Mvc.WebViewPage<IGridFilterModel<EntityFilterParameters>>
    {
        public _Views_FilterGrid_Configuration__FilterJsSetup_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 1 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
  

    string filterMode = Model.QuickFilterMode ? "quickfilter" : "filter";
    HashSet<string> addedAggregatesColumns = new HashSet<string>();

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    window.hideGridOnFilterChange = ");

            
            #line 9 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                                Write(Model.HideGridAfterFilterChanged.ToString().ToLowerInvariant());

            
            #line default
            #line hidden
WriteLiteral(";\r\n    window.isForConditionFilter = ");

            
            #line 10 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                             Write(ViewData["IsForConditionFilter"]?.ToString().ToLowerInvariant() ?? "false");

            
            #line default
            #line hidden
WriteLiteral(";\r\n    window.renderFilters = function () {\r\n        var cols = [], opers = [], filt" +
" = [];\r\n\r\n");

            
            #line 13 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
          
            foreach (var oper in Model.FilterOperatorList)
            {

            
            #line default
            #line hidden
WriteLiteral("  opers[\"");

            
            #line 16 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                  Write(oper.Key);

            
            #line default
            #line hidden
WriteLiteral("\"] = { operators: [] };\r\n");

            
            #line 17 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                foreach (var operVals in oper.Value)
                {

            
            #line default
            #line hidden
WriteLiteral("  \r\n    ");

            
            #line 19 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
               Write(Html.Raw(HttpUtility.HtmlDecode(@"opers[""" + oper.Key + @"""].operators.push({id:""" + operVals.Key + @""", description:" + JSON.ToString(operVals.Value) + " });")));

            
            #line default
            #line hidden
WriteLiteral("\r\n  \r\n");

            
            #line 20 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                }

            
            #line default
            #line hidden

            
            #line 21 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 23 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
        foreach (var property in Model.EntityAllTree.SelectMany(x => x.Value).Where(x => Model.Filters.Any(f => f.PropertyPath == x.Value)))
        {
            PropertyPathInfo ppi = new PropertyPathInfo(property.Value);
            IReadOnlyDictionary<string, string> enumValues;
            var filtValType = ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers.FilterHelper.GetFilterValueType(property, ppi, out enumValues);

            
            #line default
            #line hidden
WriteLiteral("  var enumv = [];\r\n");

            
            #line 28 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
              
                if (enumValues != null)
                {
                    Write(Html.Raw("  enumv.push({ id: \"\", description: \"\" });\r\n"));
                    foreach (var val in enumValues)
                    {

            
            #line default
            #line hidden
WriteLiteral("  \r\n        ");

            
            #line 33 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                   Write(Html.Raw(HttpUtility.HtmlDecode("enumv.push({id:\"" + val.Key + "\", description:" + JSON.ToString(val.Value) + "});")));

            
            #line default
            #line hidden
WriteLiteral("\r\n  \r\n");

            
            #line 34 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                    }
                }

            
            #line default
            #line hidden

            
            #line 37 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
            Type type = property.Type;

                var filterPPI = ControllerTools.GetLookupAreaAndControllerNameForProperty(ppi, Html.ViewContext, out string filterArea, out string filterController, out PropertyPathInfo filterRelativePPI);                

                var canHaveAggregates = ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers.FilterHelper.CheckIfFilterCanHasAggregates(property, ((bool?)ViewData["IsForConditionFilter"]) ?? false);

                addedAggregatesColumns.Add(property.Value);

            
            #line default
            #line hidden
WriteLiteral("  \r\n");

            
            #line 44 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
       Write(Html.Raw(HttpUtility.HtmlDecode($@"cols.push({{
 id:""{property.Value}"",
 hieroglyphDescription:{JSON.ToString(property.HieroglyphName.HieroglyphNameLong)},
 nonHieroglyphDescription:{JSON.ToString(property.HieroglyphName.NonHieroglyphName)},
 type:""{filtValType}"",
 propType:""{Nullable.GetUnderlyingType(type)?.Name ?? type.Name}"",
 configLookupAction:""/{filterArea}/{filterController}/ConfigurationLookup"",
 singleLookupAction:""/{filterArea}/{filterController}/LoadSingleLookup"",
 multiLookupAction:""/{filterArea}/{filterController}/LoadMultiLookup"",
 lookupIdsAction:""/{filterArea}/{filterController}/GetFilterLookupIdsList"",
 lookupId:""{filterPPI}"",
 lookupFieldName:""{filterPPI.PropertyPath_AsFieldName}"",
 lookupDislpayField:""{filterRelativePPI}"",
 lookupDislpayFieldName:""{filterRelativePPI.PropertyPath_AsFieldName}"",
 enumlist:enumv,
 hasAggregates:{JSON.ToString(canHaveAggregates)}
}});")));

            
            #line default
            #line hidden
WriteLiteral("\r\n  \r\n");

            
            #line 62 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
        }
        
            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 63 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
         foreach (var filterItm in Model.Filters.Where(f => f.IsSetInMenu == false))
        {
            foreach (var filter in filterItm.FilterList)
            {
                if (addedAggregatesColumns.Contains(filterItm.PropertyPath))
                {
                    var addedColumn = String.Empty;
                    if (filter.IsValueAnotherProp)
                    {
                        var propForAdd = Model.EntityAllTree.SelectMany(x => x.Value).FirstOrDefault(x => x.Value == filter.FilterValue);
                        if (propForAdd != null)
                        {
                        var ppi = new PropertyPathInfo(propForAdd.Value);
                        IReadOnlyDictionary<string, string> enumValues;
                        var filtValType = ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers.FilterHelper.GetFilterValueType(propForAdd, ppi, out enumValues);
                        var type = propForAdd.Type;
                        var filterPPI = ControllerTools.GetLookupAreaAndControllerNameForProperty(ppi, Html.ViewContext, out string filterArea, out string filterController, out PropertyPathInfo filterRelativePPI);
                        addedAggregatesColumns.Add(propForAdd.Value);
                        var enumJs = "  var enumv = [];\r\n";
                        if (enumValues != null)
                        {
                            enumJs += "  enumv.push({ id: \"\", description: \"\" });\r\n";
                            foreach (var val in enumValues)
                                enumJs += HttpUtility.HtmlDecode("enumv.push({id:\"" + val.Key + "\", description:" + JSON.ToString(val.Value) + "});") + "\r\n";
                        }
                        addedColumn = enumJs + HttpUtility.HtmlDecode($@"cols.push({{
 id:""{propForAdd.Value}"",
 hieroglyphDescription:{JSON.ToString(propForAdd.HieroglyphName.HieroglyphNameLong)},
 nonHieroglyphDescription:{JSON.ToString(propForAdd.HieroglyphName.NonHieroglyphName)},
 type:""{filtValType}"",
 propType:""{Nullable.GetUnderlyingType(type)?.Name ?? type.Name}"",
 configLookupAction:""/{filterArea}/{filterController}/ConfigurationLookup"",
 singleLookupAction:""/{filterArea}/{filterController}/LoadSingleLookup"",
 multiLookupAction:""/{filterArea}/{filterController}/LoadMultiLookup"",
 lookupIdsAction:""/{filterArea}/{filterController}/GetFilterLookupIdsList"",
 lookupId:""{filterPPI}"",
 lookupFieldName:""{filterPPI.PropertyPath_AsFieldName}"",
 lookupDislpayField:""{filterRelativePPI}"",
 lookupDislpayFieldName:""{filterRelativePPI.PropertyPath_AsFieldName}"",
 enumlist:enumv
}});");
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("  \r\n");

            
            #line 89 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
              Write(Html.Raw(addedColumn));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 92 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
               Write(Html.Raw($@"filt.push({{
 column:""{HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(filterItm.PropertyPath))}"",
 parentColumn:""{HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(filterItm.CalcColumnPropPath))}"",
 operator:""{filter.Operator.ToStringEnum()}"",
 isNot:{(filter.IsNot ? JSON.True : JSON.False)},
 value:{JSON.ToString(HttpUtility.HtmlDecode(filter.FilterValue))},
 isValueAnotherProp:{(filter.IsValueAnotherProp ? JSON.True : JSON.False)},
 inFilteringRow:{(filter.InFilteringRow ? JSON.True : JSON.False)},
 isRequired:{(filterItm.IsRequired ? JSON.True : JSON.False)},
 isInOrGroup:{(filterItm.IsInOrGroup ? JSON.True : JSON.False)},
 orGroupNumber:{filterItm.OrGroupNumber.ToString()},
 aggregates:{filter.Aggregates.ToStringEnumVal()},
 order:{filter.Order.ToString()}
}});"));

            
            #line default
            #line hidden
WriteLiteral("\r\n  \r\n");

            
            #line 108 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                }
            }
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n        window[\"");

            
            #line 111 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
           Write(filterMode);

            
            #line default
            #line hidden
WriteLiteral("s\"] = U2.filtering({\r\n            columnList: { data: cols, url: \"");

            
            #line 112 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                                       Write(Url.Action(Model.GetFilterItemMetaPath["action"].ToString(), Model.GetFilterItemMetaPath));

            
            #line default
            #line hidden
WriteLiteral("\" },\r\n            operatorList: { data: opers },\r\n            filters: { data: filt" +
".sort((f1, f2) => f1.order - f2.order) },\r\n            renderTo: \"");

            
            #line 115 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                   Write(filterMode);

            
            #line default
            #line hidden
WriteLiteral("_container\",\r\n            onchange: ");

            
            #line 116 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                 Write(Html.Raw(Model.FilterValueChangedHandler));

            
            #line default
            #line hidden
WriteLiteral(@",
            onAutoApplyChange: braderex.moduleData[""braderex.configuration""].instance.onAutoApplyChange,
            addNewToOrGroup: ");

            
            #line 118 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                        Write(Model.AddNewToOrGroup.ToString().ToLowerInvariant());

            
            #line default
            #line hidden
WriteLiteral(",\r\n            quickFilterConfigMode: ");

            
            #line 119 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                              Write(Model.QuickFilterMode.ToString().ToLowerInvariant());

            
            #line default
            #line hidden
WriteLiteral(",\r\n            qfConfiguration: ");

            
            #line 120 "..\..\Views\FilterGrid\Configuration\_FilterJsSetup.cshtml"
                        Write(Html.Raw(JSON.SerializeObject(Model.QfConfiguration)));

            
            #line default
            #line hidden
WriteLiteral(@",
        });
    };
</script>");

        }
    }
}

#pragma warning restore 1591
