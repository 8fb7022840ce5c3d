#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using BRADEREX.Administration.Web.Controllers;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Controllers.HandlerController;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Administration/Shared/_StructurePostProcFields.cshtml")]
    public class _Views_Administration_Shared__StructurePostProcFields_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        private bool importHelperSearched = false;
        private MiroLin.Tech.BL.ExportImport.IImportHelper importHelper;
public void AddField(System.Text.StringBuilder fieldsData, MiroLin.Tech.BL.ExportImport.PostProcessedField field) {
    if (field == null) throw new ArgumentNullException(nameof(field));
    if (!importHelperSearched) {
        importHelper = MiroLin.Tech.BL.ExportImport.ImportHelper.GetImportHelperFor(field.Owner?.EntityType);
        importHelperSearched = true;
    }

var defaultConfig = "\"\"";
if (field.GetPathInfo().PropertyType.IsPrimitive || field.GetPathInfo().PropertyType.IsEnum || field.GetPathInfo().PropertyType.IsValueType || field.GetPathInfo().PropertyType == typeof(string)) {
    defaultConfig = MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ParamViewItemHelper.GetParamItemJson(new MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ParamViewItem {
                                  PrmType = field.GetPathInfo().PropertyType.AssemblyQualifiedName,
                                  Text = field.DefaultValue
                              }, ViewContext.Controller.ControllerContext, null);
}

        var prams = MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ParamViewItemHelper.GetParamItemsJson(importHelper
                                ?.GetAvailableCalculatorsForField(field.GetFileFieldPathInfo())
                                ?.Select(x => new MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ParamViewItem {
                                    Name = x.Name,
                                    PrmType = x.GetType().AssemblyQualifiedName,
                                    Text = x.Caption,
                                    Default = null,
                                })?.ToList(),Html.ViewContext);

        var lookupParams = MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ParamViewItemHelper.GetParamItemsJson(field.Lookup?.GetImportLookup()?.GetParameters().Select(x => new MiroLin.Web.ViewModelConfiguration.ComponentBuilders.ParamViewItem {
            Name = x.Key,
            PrmType = x.Value.Type.AssemblyQualifiedName,
            Text = x.Value.Description,
            Default = x.Value.DefaultValue,
        })?.ToList(), Html.ViewContext);

var paramValues = "[";
var lookupParamValues = field.Lookup?.ParamValues ?? new Dictionary<string, string>();
foreach(var pKey in lookupParamValues.Keys) {
    paramValues += "{id: " + HttpUtility.JavaScriptStringEncode(pKey, true) + ", value: " + MiroLin.BL.Serialization.JSON.ToString(lookupParamValues[pKey]) + " }, ";
}
paramValues = paramValues.TrimEndChar(',');
paramValues += "]";
var propType = field.GetPathInfo().PropertyType;
var propTypeName =  (propType == null || (propType != typeof(string) && !propType.IsValueType)) ? string.Empty : Nullable.GetUnderlyingType(propType)?.Name ?? propType.Name;

    fieldsData.Append("{")
            .Append("path: ").Append(HttpUtility.JavaScriptStringEncode(field.Path, true)).Append(", ")
            .Append("order: \"").Append(field.Order).Append("\", ")
            .Append("name: ").Append(MiroLin.BL.Serialization.JSON.ToString(field.LocalizedFriendlyName)).Append(", ")
            .Append("hint: ").Append(MiroLin.BL.Serialization.JSON.ToString(field.LocalizedName)).Append(", ")
            .Append("hintDetailed: ").Append(MiroLin.BL.Serialization.JSON.ToString(MiroLin.Web.Extenders.StructureFieldsHelper.GetDetailedHint(field.GetPathInfo().PropertyPathWithRoot, "<br>"))).Append(", ")
            .Append("type: \"").Append(field.FieldType.ToStringEnum()).Append("\", ")
            .Append("defaultValue: ").Append(HttpUtility.JavaScriptStringEncode(field.DefaultValue, true)).Append(", ")
            .Append("defaultConfig: ").Append(defaultConfig).Append(", ")
            .Append("fileFieldPath: ").Append(HttpUtility.JavaScriptStringEncode(field.FileFieldPath, true)).Append(", ")
            .Append("lookupId: ").Append(HttpUtility.JavaScriptStringEncode(field.Lookup?.Name ?? "", true)).Append(", ")
            .Append("lookupPath: ").Append(HttpUtility.JavaScriptStringEncode(field.Lookup?.Path ?? "", true)).Append(", ")
            .Append("propType: ").Append(HttpUtility.JavaScriptStringEncode(propTypeName, true)).Append(", ")
            .Append("lookupParams: ").Append(lookupParams).Append(" ,")
            .Append("calculators: ").Append(prams).Append(" ,")
            .Append("lookupParamValues: ").Append(paramValues).Append(" ")
            .Append("}");
        }

        public void AddEnumValue(System.Text.StringBuilder fieldTypesData, KeyValuePair<string, string> enumVal) {
            fieldTypesData.Append("{id: ").Append(MiroLin.BL.Serialization.JSON.ToString(enumVal.Key))
                          .Append(", description: ").Append(MiroLin.BL.Serialization.JSON.ToString(enumVal.Value))
                          .Append("}");
        }

        /// <summary>
        /// Render field Name Path
        /// </summary>
        public string AddFieldName<TRet>(System.Linq.Expressions.Expression<Func<MiroLin.Tech.BL.ExportImport.PostProcessedField, TRet>> field, bool withoutRoot = false) {
            var expr = new List<string>();
            for (var memberExpr = field.Body as System.Linq.Expressions.MemberExpression; memberExpr != null; memberExpr = memberExpr.Expression as System.Linq.Expressions.MemberExpression) {
                expr.Add(memberExpr.Member.Name);
            }
            expr.Reverse();
            return withoutRoot ? string.Join(".", expr) : (Html.ViewData.TemplateInfo.HtmlFieldPrefix + "[#:data.index#]." + string.Join(".", expr));
        }
public override void Execute()
{

WriteLiteral("\r\n");

            
            #line 3 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
  
    MiroLin.Web.JavascriptHelper.Create(WebPageContext.Current).Std("structurePostFields");
    var postProcFields = (ISet<PostProcessedField>)Html.ViewData.Model;
    var fieldsName = Html.ViewData.TemplateInfo.HtmlFieldPrefix;
    var fieldsId = System.Web.Mvc.HtmlHelper.GenerateIdFromName(fieldsName);
    var editable = ViewData["ViewMode"] == null;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
  
    var fieldsObj = PooledLargeStringBuilder.Get(1024).Append("[");
    var orderedFields = postProcFields.OrderBy(t => t.Order).ToList();
    if (postProcFields.Any()) {
        AddField(fieldsObj, orderedFields[0]);
        for (int i = 1; i < orderedFields.Count; i++) {
            fieldsObj.Append(", ");
            AddField(fieldsObj, orderedFields[i]);
        }
    }
    fieldsObj.Append("]");
    var fieldsData = fieldsObj.GetStringAndRelease();

    var fieldTypesObj = PooledLargeStringBuilder.Get(1024).Append("[");
    var enumValues = MiroLin.BL.Localization.LocalizationHelper.GetEnumCaptions(typeof(MiroLin.Tech.BL.ExportImport.PostProcessFieldType).GetEnumValues());
    AddEnumValue(fieldTypesObj, enumValues.First());
    foreach (var enumVal in enumValues.Skip(1)) {
        fieldTypesObj.Append(", ");
        AddEnumValue(fieldTypesObj, enumVal);
    }
    fieldTypesObj.Append("]");
    var fieldTypesData = fieldTypesObj.GetStringAndRelease();

    var localization = new
    {
        MissingFields = BRADEREX.Administration.Web.SR.MissingFields,
    };

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("<div");

WriteAttribute("id", Tuple.Create(" id=\"", 6760), Tuple.Create("\"", 6773)
, Tuple.Create(Tuple.Create("", 6765), Tuple.Create<System.Object, System.Int32>(fieldsId
, 6765), false)
);

WriteLiteral(" class=\"structure-post-fields-cont\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" class=\"table table-hover table-condensed\"");

WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n                <th></th>\r\n                <th" +
">");

            
            #line 56 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                   Write(MiroLin.Tech.BL.SR.Path);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 6999), Tuple.Create("\"", 7056)
            
            #line 57 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                    , Tuple.Create(Tuple.Create("", 7007), Tuple.Create<System.Object, System.Int32>(MiroLin.Tech.BL.SR.StructurePostFld_Type_Tooltip
            
            #line default
            #line hidden
, 7007), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 59 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
               Write(MiroLin.Tech.BL.SR.Type);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th>");

            
            #line 61 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
               Write(MiroLin.Tech.BL.SR.Lookup);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th>");

            
            #line 62 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
               Write(MiroLin.Tech.BL.SR.LookupParameters);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 7391), Tuple.Create("\"", 7451)
            
            #line 63 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                    , Tuple.Create(Tuple.Create("", 7399), Tuple.Create<System.Object, System.Int32>(MiroLin.Tech.BL.SR.StructurePostFld_Default_Tooltip
            
            #line default
            #line hidden
, 7399), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 65 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
               Write(MiroLin.Tech.BL.SR.Default);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 7673), Tuple.Create("\"", 7739)
            
            #line 67 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                    , Tuple.Create(Tuple.Create("", 7681), Tuple.Create<System.Object, System.Int32>(MiroLin.Tech.BL.SR.StructurePostFld_FileFieldPath_Tooltip
            
            #line default
            #line hidden
, 7681), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 69 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
               Write(MiroLin.Tech.BL.SR.FileFieldPath);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n");

            
            #line 71 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                
            
            #line default
            #line hidden
            
            #line 71 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                 if (editable) {

            
            #line default
            #line hidden
WriteLiteral("                    <th");

WriteLiteral(" style=\"width: 36px;\"");

WriteLiteral("></th>\r\n");

            
            #line 73 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody></tbody>\r\n    </table>\r\n    <div" +
">\r\n        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default btn-add-proc-field\"");

WriteAttribute("value", Tuple.Create(" value=\"", 8228), Tuple.Create("\"", 8269)
, Tuple.Create(Tuple.Create("", 8236), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.SR.AddPPFieldBtnText
, 8236), false)
);

WriteLiteral(" />\r\n    </div>\r\n\r\n</div>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function() {\r\n        $(\"#");

            
            #line 84 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
            Write(fieldsId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"name\", \"");

            
            #line 85 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                    Write(fieldsName);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"editable\", ");

            
            #line 86 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                          Write(MiroLin.BL.Serialization.JSON.ToString(editable));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"fields\", ");

            
            #line 87 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                       Write(Html.Raw(fieldsData));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"postFieldTypes\", ");

            
            #line 88 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                             Write(Html.Raw(fieldTypesData));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"localization\", ");

            
            #line 89 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                            Write(Html.Raw(MiroLin.BL.Serialization.JSON.SerializeObject(localization)));

            
            #line default
            #line hidden
WriteLiteral(")\r\n        ");

WriteLiteral("\r\n        ");

WriteLiteral("\r\n                    .data(\"entity-type-target-id\", \"");

            
            #line 92 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                                Write("Entity_EntityPath");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"row-type-target-id\", \"");

            
            #line 93 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                              Write("Entity_DefaultRowType");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"usage-type-target-id\", \"");

            
            #line 94 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                              Write("Entity_UsedIn");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"def-val-target-id\", \"");

            
            #line 95 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                          Write(AddFieldName((PostProcessedField t) => t.DefaultValue, true));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"lookup-target-id\", \"");

            
            #line 96 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                        Write(AddFieldName((PostProcessedField t) => t.Lookup, true));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    ");

WriteLiteral("\r\n                    .data(\"params-url\", \"");

            
            #line 98 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                             Write(TypeReflection.GetControllerActionUrl<StructureController>(c => c.GetParamsByLookupName(null), RoutingHelper.GetControllerArea(typeof(StructureController).FullName)));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"lookups-url\", \"/");

            
            #line 99 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                         Write(ControllerTools.GetActionLink<StructureController>(c => c.GetLookups(null)));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"calculators-url\", \"/");

            
            #line 100 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                             Write(ControllerTools.GetActionLink<StructureController>(c => c.GetCalculators(null)));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"properties-tree-url\", \"");

            
            #line 101 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetEntityPropertiesTreeForExport(null, Guid.Empty, null, null, false, false), String.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"properties-tree-import-url\", \"");

            
            #line 102 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                        Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetEntityPropertiesTreeForImport(null, Guid.Empty, null, null, false, false, false), String.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n                    .data(\"properties-param-data-url\", \"");

            
            #line 103 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                             Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetParamDataByPath(null), String.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n        ;\r\n    })();\r\n</script>\r\n<script");

WriteLiteral(" id=\"postProcRowTemplate\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <tr class=\"structure-post-field-row\" data-path=\"#:path#\" data-prop-type=\"#:prop" +
"Type#\">\r\n        <td>\r\n            <span class=\"glyphicon glyphicon-option-vertical " +
"control-btn field-handler\"></span>\r\n        </td>\r\n        <td>\r\n            <" +
"input type=\"hidden\" name=\"#:data.names['index']#\" class=\"field-index\" value=\"#:inde" +
"x#\" />\r\n");

WriteLiteral("            <input class=\"field-path form-control\" type=\"hidden\" name=\"");

            
            #line 134 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                     Write(AddFieldName((PostProcessedField t) => t.Path));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#:path#\" />\r\n            <input class=\"field-order form-control\" t" +
"ype=\"hidden\" name=\"");

            
            #line 135 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                      Write(AddFieldName((PostProcessedField t) => t.Order));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#:order#\" />\r\n            <span class=\"field-order-name\"></span> - <s" +
"pan class=\"field-name\" data-toggle=\"tooltip\" data-container=\"body\" title=\"#:data.hint" +
"#\" data-original-title=\"#:data.hint#\">#:data.name#</span>\r\n             # if(data.hint" +
"Detailed && data.hintDetailed != \"undefined\") { #\r\n            <span class=\"help-contain" +
"er pull-right\">\r\n                <span class=\"glyphicon glyphicon-quick-help label-help\"" +
" data-container=\"body\" data-html=\"true\" data-container=\"body\" data-toggle=\"tooltip\" title" +
"=\"#:data.hintDetailed#\"></span>\r\n            </span>\r\n             # } #\r\n        </td" +
">\r\n        <td>\r\n");

WriteLiteral("            <input class=\"field-type form-control\" name=\"");

            
            #line 144 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                      Write(AddFieldName((PostProcessedField t) => t.FieldType));

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n        </td>\r\n        <td>\r\n");

WriteLiteral("            <input class=\"field-lookup-id\" id=\"field-lookup-id\" name=\"");

            
            #line 148 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                                      Write(AddFieldName((PostProcessedField t) => t.Lookup.Name));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#:data.lookupId#\" />\r\n            <input class=\"field-lookup-path form-" +
"control\" type=\"hidden\" name=\"");

            
            #line 149 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                           Write(AddFieldName((PostProcessedField t) => t.Lookup.Path));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#:lookupPath#\" />\r\n        </td>\r\n        <td class=\"lookup-paramet" +
"ers-cont\"></td>\r\n        <td class=\"field-default-value-cont\">\r\n            ");

WriteLiteral("\r\n        </td>\r\n        <td>\r\n            <input class=\"file-field-path f" +
"orm-control\" name=\"");

            
            #line 157 "..\..\Views\Administration\Shared\_StructurePostProcFields.cshtml"
                               Write(AddFieldName((PostProcessedField t) => t.FileFieldPath));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"#:fileFieldPath#\" />\r\n        </td>\r\n    </tr>\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
