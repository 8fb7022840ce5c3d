#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BRADEREX.Administration.Web;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Controllers.HandlerController;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using SR = MiroLin.Tech.BL.SR;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Administration/Shared/_StructureRowFields.cshtml")]
    public class _Views_Administration_Shared__StructureRowFields_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        #line hidden
        
        #line default
        #line hidden

        public void AddField(System.Text.StringBuilder fieldsData, StructureRowField field)
        {
            Type propType = field.GetFieldDataType();
            string propTypeName; if (propType == null || (propType != typeof(string) && !propType.IsValueType)) { propTypeName = string.Empty; } else { propTypeName = Nullable.GetUnderlyingType(propType)?.Name ?? propType.Name; }
            fieldsData
                .Append("{order: ").Append(field.Order).Append(", ")
                .Append("fieldType: \"").Append(field.FieldType.ToStringEnum()).Append("\", ")
                .Append("path: ").Append(ToJsString(field.Path)).Append(", ")
                .Append("name: ").Append(JSON.ToString(field.LocalizedFriendlyName)).Append(", ")
                .Append("hint: ").Append(JSON.ToString(field.LocalizedName)).Append(", ")
                .Append("hintDetailed: ").Append(JSON.ToString(StructureFieldsHelper.GetDetailedHint(field, "<br>"))).Append(", ")
                .Append("rowType: \"").Append(field.RowType.ToStringEnum()).Append("\", ")
                .Append("length: ").Append(field.Length).Append(", ")
                .Append("propType: \"").Append(propTypeName).Append("\" ")
            .Append("}")
                ;
        }

        private static string ToJsString(object value)
        {
            return Newtonsoft.Json.JsonConvert.ToString(Convert.ToString(value), '"', Newtonsoft.Json.StringEscapeHandling.EscapeHtml);
        }

        public void AddEnumValue(StringBuilder fieldTypesData, KeyValuePair<string, string> enumVal)
        {
            fieldTypesData.Append("{id: ").Append(JSON.ToString(enumVal.Key)).Append(", description: ").Append(JSON.ToString(enumVal.Value)).Append("}");
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

      
            
            #line 51 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
  
    JavascriptHelper.Create(WebPageContext.Current).Std("structureRowFields");
    ISet<StructureRowField> fieldsSet = (ISet<StructureRowField>)Html.ViewData.Model;
    string fieldName = Html.ViewData.TemplateInfo.HtmlFieldPrefix;
    string fieldId = HtmlHelper.GenerateIdFromName(fieldName);
    bool isEnabled = ViewData["ViewMode"] == null;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 63 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
  
    var fieldsData = PooledLargeStringBuilder.Get(1024).Append("[");
        var fields = fieldsSet.OrderBy(x => x.Order).ToList();
        if (fields.Any())
        {
            AddField(fieldsData, fields[0]);
            for (int i = 1; i < fields.Count; i++)
            {
                fieldsData.Append(", ");
                AddField(fieldsData, fields[i]);                
            }
        }
    fieldsData.Append("]");
    string fieldsJsData = PooledLargeStringBuilder.GetStringAndRelease(fieldsData);
 
    var fieldTypesData = PooledLargeStringBuilder.Get(1024).Append("[");
        var enumCaptions = LocalizationHelper.GetEnumCaptions(typeof(StructureFieldType).GetEnumValues());
        AddEnumValue(fieldTypesData, enumCaptions.First());
        foreach (var enumVal in enumCaptions.Skip(1))
        {
            fieldTypesData.Append(", ");
            AddEnumValue(fieldTypesData, enumVal);
        }
    fieldTypesData.Append("]");
    string fieldTypesJsData = PooledLargeStringBuilder.GetStringAndRelease(fieldTypesData);

    var rowTypesData = PooledStringBuilder.Get(512).Append("[");
        string enumVal1 = StructureRowType.Fixed.ToStringEnum();
        AddEnumValue(rowTypesData, new KeyValuePair<string, string>(enumVal1, LocalizationHelper.GetEnumElementCaption<StructureRowType>(enumVal1)));
        rowTypesData.Append(", ");
        string enumVal2 = StructureRowType.Variable.ToStringEnum();
        AddEnumValue(rowTypesData, new KeyValuePair<string, string>(enumVal2, LocalizationHelper.GetEnumElementCaption<StructureRowType>(enumVal2)));
    rowTypesData.Append("]");

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 4573), Tuple.Create("\"", 4586)
            
            #line 112 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 4578), Tuple.Create<System.Object, System.Int32>(fieldId
            
            #line default
            #line hidden
, 4578), false)
);

WriteLiteral(" class=\"structure-fields-cont\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" class=\"table /*table-hover*/ table-condensed table-tbody-stripped\"");

WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n");

            
            #line 116 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                 if (isEnabled)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <th");

WriteLiteral(" style=\"width: 30px;\"");

WriteLiteral("></th>\r\n");

            
            #line 118 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                <th>");

            
            #line 119 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
  Write(SR.Path);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th>");

            
            #line 120 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
  Write(SR.Type);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th>");

            
            #line 121 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
  Write(SR.Start);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th>");

            
            #line 122 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
  Write(SR.Length);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                <th");

WriteLiteral(" style=\"width:100px\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5103), Tuple.Create("\"", 5163)
            
            #line 123 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 5111), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_Format_Tooltip
            
            #line default
            #line hidden
, 5111), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 125 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.Format);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 5384), Tuple.Create("\"", 5447)
            
            #line 127 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 5392), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_Condition_Tooltip
            
            #line default
            #line hidden
, 5392), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 129 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.Condition);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteAttribute("title", Tuple.Create(" title=\"", 5671), Tuple.Create("\"", 5737)
            
            #line 131 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 5679), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_DefaultValue_Tooltip
            
            #line default
            #line hidden
, 5679), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 133 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.DefaultValue);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteLiteral(" style=\"min-width: 110px;\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5990), Tuple.Create("\"", 6054)
            
            #line 135 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 5998), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_Converters_Tooltip
            
            #line default
            #line hidden
, 5998), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 137 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.Converters);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"show-for-dupgroups\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6306), Tuple.Create("\"", 6380)
            
            #line 139 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 6314), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_AltKeyDupStrategyKey_Tooltip
            
            #line default
            #line hidden
, 6314), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 141 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.KeyGroup);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"hidden-for-export is-mandatory-toggle\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6649), Tuple.Create("\"", 6714)
            
            #line 143 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 6657), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_IsMandatory_Tooltip
            
            #line default
            #line hidden
, 6657), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 145 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.IsMandatory);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"hidden-for-import is-included-toggle\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6985), Tuple.Create("\"", 7049)
            
            #line 147 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
, Tuple.Create(Tuple.Create("", 6993), Tuple.Create<System.Object, System.Int32>(SR.StructureRowField_IsIncluded_Tooltip
            
            #line default
            #line hidden
, 6993), false)
);

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" data-container=\"body\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 149 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
               Write(SR.IsIncluded);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    &nbsp;<span");

WriteLiteral(" class=\"glyphicon glyphicon-question-sign\"");

WriteLiteral("></span>\r\n                </th>\r\n");

            
            #line 151 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                 if (isEnabled)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <th");

WriteLiteral(" style=\"width: 36px;\"");

WriteLiteral("></th>\r\n");

            
            #line 153 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            </tr>\r\n        </thead>\r\n    </table>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    (function () {\r\n        $(\"#");

            
            #line 162 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
          Write(fieldId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"name\", \"");

            
            #line 163 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
            Write(fieldName);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"editable\", ");

            
            #line 164 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                 Write(JSON.ToString(isEnabled));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"fields\", ");

            
            #line 165 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                   Write(Html.Raw(fieldsJsData));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"fieldTypes\", ");

            
            #line 166 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                         Write(Html.Raw(fieldTypesJsData));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"rowTypes\", ");

            
            #line 167 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                        Write(Html.Raw(PooledStringBuilder.GetStringAndRelease(rowTypesData)));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"converter-source\", ");

            
            #line 168 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                  Write(Html.Raw(ParamViewItemHelper.GetParamItemJson(new ParamViewItem { PropertyPath = (string)new PropertyPathInfo(typeof(Converter)), AllowMultipleValue = true}, ViewContext)));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"converter-property-path\", ");

            
            #line 169 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                         Write(Html.Raw(JSON.ToString((string)new PropertyPathInfo((Expression<Func<Converter, string>>)(e => e.Ref)))));

            
            #line default
            #line hidden
WriteLiteral(")\r\n            .data(\"entity-type-target-id\", \"");

            
            #line 170 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                      Write("Entity_EntityPath");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"row-type-target-id\", \"");

            
            #line 171 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                    Write("Entity_DefaultRowType");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"usage-type-target-id\", \"");

            
            #line 172 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                     Write("Entity_UsedIn");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"descr-target-id\", \"");

            
            #line 173 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                 Write("Entity_Description");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"post-proc-cont-target-id\", \"");

            
            #line 174 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                             Write("Entity_ProcFields");

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"properties-tree-url\", \"");

            
            #line 175 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                      Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetEntityPropertiesTreeForExport(null, Guid.Empty, null, null, false, false), String.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n            .data(\"properties-tree-import-url\", \"");

            
            #line 176 "..\..\Views\Administration\Shared\_StructureRowFields.cshtml"
                                             Write(TypeReflection.GetControllerActionUrl<HandlerController>(c => c.GetEntityPropertiesTreeForImport(null, Guid.Empty, null, null, false, false, false), String.Empty));

            
            #line default
            #line hidden
WriteLiteral("\")\r\n        ;\r\n    })();\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
