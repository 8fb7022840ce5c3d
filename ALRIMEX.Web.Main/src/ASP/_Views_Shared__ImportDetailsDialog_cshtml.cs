namespace ASP
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [PageVirtualPathAttribute("~/Views/Shared/_ImportDetailsDialog.cshtml")]
    [GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _Views_Shared__ImportDetailsDialog_cshtml : WebViewPage<MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel>
    {
        public override void Execute()
        {
            
            #line 7 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"

var htId = Guid.NewGuid().ToString();

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var jsonImportDialogModel = ");


            
            #line 14 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
       Write(Html.Raw(MiroLin.BL.Serialization.JSON.ToJson(Model, true, true, 10, false, true, true, false, true)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n</script>\r\n\r\n<table");

WriteAttribute("id", Tuple.Create(" id=\"", 308), Tuple.Create("\"", 322)
            
            #line 16 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
, Tuple.Create(Tuple.Create("", 313), Tuple.Create<System.Object, System.Int32>(htId
            
            #line default
            #line hidden
, 313), false)
);

WriteLiteral(" class=\"dialog-import-details-table\"");

WriteLiteral(" style=\"width:100%\"");

WriteLiteral(">\r\n    <tr>\r\n");


            
            #line 18 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
         if (Model.HasCodes)
        {
            
            #line default
            #line hidden
WriteLiteral("            <th>");


            
            #line 20 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
           Write(ALRIMEX.Web.Main.SR.Code);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n");

WriteLiteral("            <th>");


            
            #line 21 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
           Write(ALRIMEX.Web.Main.SR.ImportAs);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n");


            
            #line 22 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
WriteLiteral("            <th>Id</th>\r\n");


            
            #line 25 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <th>");


            
            #line 26 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
       Write(ALRIMEX.Web.Main.SR.ImportAction);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n        <th");

WriteLiteral(" style=\"display: none; width: 15%\"");

WriteLiteral(">");


            
            #line 27 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                     Write(ALRIMEX.Web.Main.SR.ImportActionDetails);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n        <th");

WriteLiteral(" style=\"display: none; width: 15%\"");

WriteLiteral(">");


            
            #line 28 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                      Write(ALRIMEX.Web.Main.SR.ImportActionExtenders);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n        <th");

WriteLiteral(" style=\"display:none;width:15%\"");

WriteLiteral(">");


            
            #line 29 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                               Write(ALRIMEX.Web.Main.SR.ImportActionUDFs);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n        <th");

WriteLiteral(" style=\"display:none;width:15%\"");

WriteLiteral(">");


            
            #line 30 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                               Write(ALRIMEX.Web.Main.SR.ImportActionUDFs);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n        <th");

WriteLiteral(" style=\"width:10%\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


            
            #line 32 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
       Write(MiroLin.Web.SR.PartialImport);

            
            #line default
            #line hidden
WriteLiteral("\r\n            <span");

WriteLiteral(" class=\"help-container\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"glyphicon glyphicon-quick-help label-help\"");

WriteLiteral("\r\n                      data-container=\"body\"");

WriteLiteral(" data-placement=\"bottom\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteAttribute("title", Tuple.Create("\r\n                      title=\"", 1265), Tuple.Create("\"", 1335)
, Tuple.Create(Tuple.Create("", 1296), Tuple.Create<System.Object, System.Int32>(MiroLin.Web.SR.PartialImport_ToolTip
, 1296), false)
);

WriteLiteral(">\r\n                </span>\r\n            </span>\r\n        </th>\r\n        <th");

WriteLiteral(" style=\"visibility:collapse;width:10%\"");

WriteLiteral(" class=\"json-import-result-col\"");

WriteLiteral(">");


            
            #line 41 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                                                                                                            Write(MiroLin.Tech.BL.SR.Result);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    </tr>\r\n");


            
            #line 43 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
     foreach (var id in Model.Items.Keys)
    {

            
            #line default
            #line hidden
WriteLiteral("<tr");

WriteLiteral(" class=\"entity-import-row\"");

WriteLiteral(" data-for-id=\"");


            
            #line 44 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                            Write(id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-for-code=\"");


            
            #line 44 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                                          Write(Model.Items[id].Code);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");


            
            #line 45 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
        if (Model.HasCodes)
        {
            
            #line default
            #line hidden
WriteLiteral("        <td>\r\n            <span");

WriteLiteral(" style=\"width:90%\"");

WriteLiteral(" class=\"dialog-label dialog-label-code\"");

WriteLiteral(">");


            
            #line 48 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                                                                     Write(Model.Items[id].Code);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </td>\r\n");

WriteLiteral("        <td>\r\n            <select");

WriteLiteral(" style=\"width:90%\"");

WriteLiteral(" class=\"dialog-select dialog-select-code\"");

WriteLiteral("></select>\r\n        </td>\r\n");


            
            #line 50 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
        }
        else
        {
            
            #line default
            #line hidden
WriteLiteral("        <td>\r\n            <span");

WriteLiteral(" style=\"width:90%\"");

WriteLiteral(" class=\"dialog-label dialog-label-id\"");

WriteLiteral(">");


            
            #line 54 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                                                              Write(id);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </td>\r\n");


            
            #line 56 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    <td>\r\n        <select");

WriteLiteral(" style=\"width:90%\"");

WriteLiteral(" class=\"dialog-select-operation dialog-select-operation-entity\"");

WriteLiteral(" data-select-operation=\"entity\"");

WriteLiteral("></select>\r\n    </td>\r\n    <td");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" style=\"width:90%\"");

WriteLiteral(" class=\"dialog-select-operation dialog-select-operation-details\"");

WriteLiteral(" data-select-operation=\"details\"");

WriteLiteral("></select>\r\n    </td>\r\n    <td");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" style=\"width: 90%\"");

WriteLiteral(" class=\"dialog-select-operation dialog-select-operation-extenders\"");

WriteLiteral(" data-select-operation=\"extenders\"");

WriteLiteral("></select>\r\n    </td>\r\n    <td");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" style=\"width: 90%\"");

WriteLiteral(" class=\"dialog-select-operation dialog-select-operation-udfs\"");

WriteLiteral(" data-select-operation=\"udfs\"");

WriteLiteral("></select>\r\n    </td>\r\n    <td>\r\n        <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"json-import-allow-partial\"");

WriteLiteral("/>\r\n    </td>\r\n    <td");

WriteLiteral(" style=\"visibility:collapse;padding:5px;\"");

WriteLiteral(" class=\"json-import-result-col\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"k-loading-mask filter-loading\"");

WriteLiteral(" style=\"width: 100%; height: 100%; top: 0px; left: 0px; display: none\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"k-loading-image\"");

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"k-loading-color\"");

WriteLiteral("></div>\r\n        </div>\r\n    </td>\r\n</tr>\r\n");


            
            #line 79 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</table>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(function () {\r\n        $('[data-toggle=\"tooltip\"]').tooltip();\r\n\r\n        var enableChildCombos = function (row, enable) {\r\n            $(row).find('.dialog-select-operation:not(.dialog-select-operation-entity)[data-role=\"dropdownlist\"]').each(function () {\r\n                $(this).data('kendoDropDownList').enable(enable);\r\n            });\r\n        };\r\n        var selectChildCombos = function (row, opCode) {\r\n            $(row).find('.dialog-select-operation:not(.dialog-select-operation-entity)[data-role=\"dropdownlist\"]').each(function () {\r\n                var kendoDropDownList = $(this).data('kendoDropDownList');\r\n                var d = kendoDropDownList.dataSource.options.data;\r\n                for (var i = d.length; i--;) {\r\n                    if (d[i].value == operations[opCode].value) {\r\n                        kendoDropDownList.select(i);\r\n                        return;\r\n                    }\r\n                }\r\n                kendoDropDownList.select(opCodes.Undefined);\r\n            });\r\n        };\r\n        var setChildCombosOps = function (row, _opCodes) {\r\n            $(row).find('.dialog-select-operation:not(.dialog-select-operation-entity)[data-role=\"dropdownlist\"]').each(function () {\r\n                var ds = [];\r\n                for (var i in _opCodes)\r\n                    ds.push(operations[_opCodes[i]]);\r\n                var dataSource = new kendo.data.DataSource({ data: ds });\r\n                $(this).data('kendoDropDownList').setDataSource(dataSource);\r\n            });\r\n        };\r\n        var opCodes = { Undefined: -1, Ignore: 0, New: 1, Replace: 2, Merge: 3 };\r\n        var operations = [\r\n            { \"value\": \"");


            
            #line 117 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                  Write(MiroLin.BL.ImportActionEnum.Ignore);

            
            #line default
            #line hidden
WriteLiteral("\", \"text\": \"");


            
            #line 117 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                        Write(MiroLin.BL.Localization.LocalizationHelper.GetEnumElementCaption<MiroLin.BL.ImportActionEnum>(MiroLin.BL.ImportActionEnum.Ignore));

            
            #line default
            #line hidden
WriteLiteral("\"},\r\n            { \"value\": \"");


            
            #line 118 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                  Write(MiroLin.BL.ImportActionEnum.New);

            
            #line default
            #line hidden
WriteLiteral("\", \"text\": \"");


            
            #line 118 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                         Write(MiroLin.BL.Localization.LocalizationHelper.GetEnumElementCaption<MiroLin.BL.ImportActionEnum>(MiroLin.BL.ImportActionEnum.New));

            
            #line default
            #line hidden
WriteLiteral("\"},\r\n            { \"value\": \"");


            
            #line 119 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                  Write(MiroLin.BL.ImportActionEnum.Replace);

            
            #line default
            #line hidden
WriteLiteral("\", \"text\": \"");


            
            #line 119 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                        Write(MiroLin.BL.Localization.LocalizationHelper.GetEnumElementCaption<MiroLin.BL.ImportActionEnum>(MiroLin.BL.ImportActionEnum.Replace));

            
            #line default
            #line hidden
WriteLiteral("\"},\r\n            { \"value\": \"");


            
            #line 120 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                  Write(MiroLin.BL.ImportActionEnum.Merge);

            
            #line default
            #line hidden
WriteLiteral("\", \"text\": \"");


            
            #line 120 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
                                                     Write(MiroLin.BL.Localization.LocalizationHelper.GetEnumElementCaption<MiroLin.BL.ImportActionEnum>(MiroLin.BL.ImportActionEnum.Merge));

            
            #line default
            #line hidden
WriteLiteral("\"}\r\n        ];\r\n\r\n        $('#");


            
            #line 123 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
      Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-operation:not(.dialog-select-operation-entity)').each(function () {\r\n" +
"            let $td = $(this).parent();\r\n            $(this).kendoDropDownList({\r\n" +
"                dataTextField: \"text\",\r\n                dataValueField: \"value\",\r\n          " +
"      dataSource: operations,\r\n                popup: {\r\n                    anc" +
"hor: $td,\r\n                    appendTo: $td\r\n                },\r\n                " +
"change: function (e) { }\r\n            });\r\n        });\r\n        var existingEnt" +
"ities = ");


            
            #line 136 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
            Write(Html.Raw(MiroLin.BL.Serialization.JSON.ToJson(Model.ExistingIdsToCodes.Select(k => new { value = k.Key, text = k.Value }), true, true, 10, false, true, true, false, true)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        $(\'#");


            
            #line 137 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
      Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-operation-entity\').each(function(){\r\n            let $td = $(this).pa" +
"rent();\r\n            var combo = $(this).kendoDropDownList({\r\n                dataText" +
"Field: \"text\",\r\n                dataValueField: \"value\",\r\n                dataSource: o" +
"perations,\r\n                popup: {\r\n                    anchor: $td,\r\n           " +
"         appendTo: $td\r\n                },\r\n                change: function (e) {\r" +
"\n                    var selectedIndex = this.select();\r\n                    va" +
"r row = this.element.parents(\'tr:first\');\r\n                    var entityCode =" +
" $(row).attr(\'data-for-code\');\r\n                    /*$(row).find(\'.dialog-selec" +
"t-operation:not(.dialog-select-operation-entity)[data-role=\"dropdownlist\"]\').ea" +
"ch(function () {\r\n                        $(this).data(\'kendoDropDownList\').enabl" +
"e(selectedIndex != 0);//ignore\r\n                    });\r\n                    */" +
"\r\n                    var linkedCodeCombo = $(row).find(\'.dialog-select-code[dat" +
"a-role=\"combobox\"]:first\').data(\'kendoComboBox\');\r\n                    if (lin" +
"kedCodeCombo)\r\n                        switch (selectedIndex) {\r\n                " +
"            case opCodes.Ignore:\r\n                                enableChildComb" +
"os(row, false);\r\n                                setChildCombosOps(row, [opCodes.I" +
"gnore]);\r\n                                selectChildCombos(row, opCodes.Ignore);" +
"\r\n\r\n                                linkedCodeCombo.enable(false);\r\n              " +
"                  break;//ignore\r\n                            case opCodes.New:\r\n" +
"                                enableChildCombos(row, false);\r\n                " +
"                setChildCombosOps(row, [opCodes.Ignore, opCodes.New]);\r\n           " +
"                     selectChildCombos(row, opCodes.New);\r\n                       " +
"         linkedCodeCombo.enable(true);\r\n                                linkedCode" +
"Combo.focus();\r\n                                if (linkedCodeCombo.select() >= 0)" +
"\r\n                                    linkedCodeCombo.select(opCodes.Undefined);\r\n" +
"                                break;//new\r\n                            case opC" +
"odes.Replace:\r\n                                enableChildCombos(row, false);\r\n  " +
"                              setChildCombosOps(row, [opCodes.Ignore, opCodes.New]" +
");\r\n                                selectChildCombos(row, opCodes.New);\r\n\r\n     " +
"                           linkedCodeCombo.enable(true);\r\n                       " +
"         linkedCodeCombo.focus();\r\n                                if (linkedCodeCo" +
"mbo.select() == opCodes.Undefined)\r\n                                    linkedCode" +
"Combo.select(function (dataItem) { return dataItem.text === entityCode; });\r\n      " +
"                          break;//replace\r\n                            case opCodes" +
".Merge:\r\n                                enableChildCombos(row, false);\r\n         " +
"                       setChildCombosOps(row, [opCodes.Ignore, opCodes.Replace, op" +
"Codes.Merge]);\r\n                                selectChildCombos(row, opCodes.Repla" +
"ce);\r\n\r\n                                linkedCodeCombo.enable(true);\r\n             " +
"                   linkedCodeCombo.focus();\r\n                                if (li" +
"nkedCodeCombo.select() == opCodes.Undefined)\r\n                                    lin" +
"kedCodeCombo.select(function (dataItem) { return dataItem.text === entityCode; });" +
"\r\n                                break;//merge\r\n                        }\r\n     " +
"           }\r\n            });\r\n        });\r\n        $(\'#");


            
            #line 213 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
      Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-code\').each(function(){\r\n            $(this).kendoComboBox({\r\n     " +
"           autoWidth: true,\r\n                dataTextField: \"text\",\r\n             " +
"   dataValueField: \"value\",\r\n                dataSource: existingEntities,\r\n     " +
"           index: -1,\r\n                change: function (e) {\r\n                  " +
"  var row = this.element.parents(\'tr:first\');\r\n                    var linkedAc" +
"tionCombo = $(row).find(\'.dialog-select-operation[data-role=\"dropdownlist\"]:fi" +
"rst\').data(\'kendoDropDownList\');\r\n                    if (this.select() >= 0) {\r\n" +
"                        if (linkedActionCombo.select() < opCodes.Replace) {\r\n    " +
"                        linkedActionCombo.select(opCodes.Replace);\r\n              " +
"              linkedActionCombo.trigger(\"change\");\r\n                        }\r\n  " +
"                  }\r\n                    else {\r\n                        if (th" +
"is.text().length > 0) {\r\n                            if (linkedActionCombo.select" +
"() != opCodes.New) {\r\n                                linkedActionCombo.select(opC" +
"odes.New);\r\n                                linkedActionCombo.trigger(\"change\");" +
"\r\n                            }\r\n                        }\r\n                 " +
"       else {\r\n                            if (linkedActionCombo.select() != opCo" +
"des.Ignore) {\r\n                                linkedActionCombo.select(opCodes.Igno" +
"re);\r\n                                linkedActionCombo.trigger(\"change\");\r\n       " +
"                     }\r\n                        }\r\n                    }\r\n          " +
"      },\r\n                enable: false\r\n            });\r\n        });\r\n\r\n     " +
"   if (!");


            
            #line 253 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
       Write(Model.HasCodes.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(") {\r\n            $(\'#");


            
            #line 254 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
          Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-operation[data-role=\"dropdownlist\"]\').each(function () {\r\n          " +
"      $(this).data(\'kendoDropDownList\').select(opCodes.New);\r\n                $" +
"(this).data(\'kendoDropDownList\').enable(false);\r\n            });\r\n        }\r\n    " +
"    else {\r\n            $(\'#");


            
            #line 259 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
          Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-operation[data-role=\"dropdownlist\"]\').each(function () {\r\n          " +
"      $(this).data(\'kendoDropDownList\').enable(false);\r\n            });\r\n       " +
"     $(\'#");


            
            #line 262 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
          Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-operation-entity[data-role=\"dropdownlist\"]\').each(function () {\r\n " +
"               $(this).data(\'kendoDropDownList\').select(opCodes.Ignore);\r\n          " +
"      $(this).data(\'kendoDropDownList\').enable(true);\r\n            });\r\n         " +
"   $(\'#");


            
            #line 265 "..\..\Views\Shared\_ImportDetailsDialog.cshtml"
          Write(htId);

            
            #line default
            #line hidden
WriteLiteral(" .dialog-select-code[data-role=\"combobox\"]\').each(function () {\r\n                " +
"var forCode = $(this).parents(\'tr:first\').attr(\'data-for-code\');\r\n                " +
"var codeCombo = $(this).data(\'kendoComboBox\');\r\n                codeCombo.text(for" +
"Code);\r\n                codeCombo.trigger(\'change\');\r\n                codeCombo" +
".enable(true);\r\n            });\r\n        }\r\n    });\r\n</script>\r\n");

        }
    }
}
