namespace ASP
{
#line hidden
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Cash.Web.Models.CashGrid;
    using BRADEREX.Cash.Web;
    using BRADEREX.Cash.BL.Setup;
    using MiroLin.BL;
    using MiroLin.BL.Serialization;
    using MiroLin.Tools;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.BL.Localization;
    
    #line default
    #line hidden
    using System.Globalization;
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data;
    using ALRIMEX.Web.Main;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/Shared/_PeriodicDialog.cshtml")]
    public class _Views_Cash_Shared__PeriodicDialog_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Cash.Web.Models.CashGrid.PeriodicDialogModel>
    {
        public _Views_Cash_Shared__PeriodicDialog_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");
            
            #line 7 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
  
    IHtmlString statuses = Html.Raw(JSON.SerializeObject(LocalizationHelper.GetEnumCaptions(typeof(CashFlowStatus)).Select(x => new { Id = x.Key, Text = x.Value })));
    CultureInfo culture = UserCultureLocalizationHelper.GetDateNumberCulture();

    string paramAccount = ParamViewItemHelper.GetParamItemJson(new ParamViewItem
    {
        PropertyPath = (string)new PropertyPathInfo(typeof(Account2Cash)),
        Name = "periodicAccount",
        PrefilteredIds = Model.GetAccFilter()
    }, ViewContext);
    string paramFlowCode = ParamViewItemHelper.GetParamItemJson(new ParamViewItem
    {
        PropertyPath = (string)new PropertyPathInfo(typeof(FlowCode)),
        Name = "periodicFlowCode",
        PrefilteredIds = Model.GetFlowCodeFilter()
    }, ViewContext);
    string paramBudgetCode = ParamViewItemHelper.GetParamItemJson(new ParamViewItem
    {
        PropertyPath = (string)new PropertyPathInfo(typeof(BudgetCode)),
        Name = "periodicBudgetCode",
        PrefilteredIds = Model.GetBudgetCodeFilter()
    }, ViewContext);
    string paramFrequency = ParamViewItemHelper.GetParamItemJson(new ParamViewItem
    {
        PrmType = CustomType.RollingDate.ToStringEnum(),
        Name = "periodicFrequency",
        IsRequired = true
    }, ViewContext);
    string startDate = Model.StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat, culture);

#line default
#line hidden
            WriteLiteral("\r\n\r\n<div");
            WriteLiteral(" class=\"container-fluid periodic-cont rollingdate-container\"");
            WriteLiteral(" style=\"margin-top: 10px; margin-bottom: 10px;\"");
            WriteLiteral(">\r\n    <div");
            WriteLiteral(" class=\"row list-group\"");
            WriteLiteral(" style=\"margin-bottom:10px;\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 40 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(BRADEREX.Cash.BL.SR.Account);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicAccount\"");
            WriteLiteral(" name=\"periodicAccount\"");
            WriteLiteral(" />\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 44 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(ALRIMEX.Web.Main.SR.FlowCode);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicFlowCode\"");
            WriteLiteral(" name=\"periodicFlowCode\"");
            WriteLiteral(" />\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 48 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(ALRIMEX.Web.Main.SR.BudgetCode);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicBudgetCode\"");
            WriteLiteral(" name=\"periodicBudgetCode\"");
            WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n    <div");
            WriteLiteral(" class=\"row list-group\"");
            WriteLiteral(" style=\"margin-bottom:10px;\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 53 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(BRADEREX.Cash.BL.SR.Status);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicStatus\"");
            WriteLiteral(" value=\"0\"");
            WriteLiteral(" name=\"periodicStatus\"");
            WriteLiteral(" />\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 57 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(ALRIMEX.Web.Main.SR.Amount);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicAmount\"");
            WriteLiteral(" value=\"0\"");
            WriteLiteral(" name=\"periodicAmount\"");
            WriteLiteral(" class=\"ui-calc\"");
            WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n    <div");
            WriteLiteral(" class=\"row list-group\"");
            WriteLiteral(" style=\"margin-bottom:10px;\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 61 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(BRADEREX.Cash.BL.SR.StartDate);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicStartDate\"");
            WriteLiteral(" name=\"periodicStartDate\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 3295), Tuple.Create("\"", 3313)
            
            #line 61 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
, Tuple.Create(Tuple.Create("", 3303), Tuple.Create<System.Object, System.Int32>(startDate
            
            #line default
            #line hidden
, 3303), false)
);
            WriteLiteral(" />\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 64 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(BRADEREX.Cash.BL.SR.DateEnd);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicEndDate\"");
            WriteLiteral(" name=\"periodicEndDate\"");
            WriteLiteral(" />\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>");
            
            #line 68 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
              Write(BRADEREX.Cash.BL.SR.PeriodicFlowsNumber);
            
            #line default
            #line hidden
            WriteLiteral(":</label>\r\n            <input");
            WriteLiteral(" id=\"periodicFlowsNumber\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 3665), Tuple.Create("\"", 3691)
            
            #line 69 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
, Tuple.Create(Tuple.Create("", 3673), Tuple.Create<System.Object, System.Int32>(Model.FlowsNumber
            
            #line default
            #line hidden
, 3673), false)
);
            WriteLiteral(" name=\"periodicFlowsNumber\"");
            WriteLiteral(" class=\"ui-calc\"");
            WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n    <div");
            WriteLiteral(" class=\"row list-group\"");
            WriteLiteral(" style=\"margin-bottom:10px;\"");
            WriteLiteral(">\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>\r\n                <span");
            WriteLiteral(" class=\"glyphicon glyphicon-quick-help label-help\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(" data-html=\"true\"");
            WriteLiteral(" data-placement=\"top\"");
            WriteLiteral("\r\n                    data-template=\"");
            
            #line 76 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                               Write("<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>");
            
            #line default
            #line hidden
            WriteLiteral("\"");
            WriteAttribute("title", Tuple.Create("\r\n                    title=\"", 4102), Tuple.Create("\"", 4177)
            
            #line 77 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
       , Tuple.Create(Tuple.Create("", 4131), Tuple.Create<System.Object, System.Int32>(BRADEREX.Cash.Web.SR.PeriodicFlowsFrequencyTooltip
            
            #line default
            #line hidden
, 4131), false)
);
            WriteLiteral("\r\n                    data-toggle=\"tooltip\"");
            WriteLiteral("></span>\r\n");
            WriteLiteral("                ");
            
            #line 78 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                Write(BRADEREX.Cash.BL.SR.Frequency);
            
            #line default
            #line hidden
            WriteLiteral(":\r\n            </label>\r\n            <input");
            WriteLiteral(" class=\"rollingdate-field\"");
            WriteLiteral(" id=\"periodicFrequency\"");
            WriteLiteral(" name=\"periodicFrequency\"");
            WriteLiteral(" type=\"hidden\"");
            WriteLiteral("\r\n                    dataparentcontainer=\"rollingdate-container\"");
            WriteLiteral(" />\r\n        </div>\r\n        <div");
            WriteLiteral(" class=\"form-group col-lg-4\"");
            WriteLiteral(">\r\n            <label>\r\n                <span");
            WriteLiteral(" class=\"glyphicon glyphicon-quick-help label-help\"");
            WriteLiteral(" data-container=\"body\"");
            WriteLiteral(" data-html=\"true\"");
            WriteLiteral(" data-placement=\"top\"");
            WriteLiteral("\r\n                    data-template=\"");
            
            #line 84 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                               Write("<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>");
            
            #line default
            #line hidden
            WriteLiteral("\"");
            WriteAttribute("title", Tuple.Create("\r\n                    title=\"", 4761), Tuple.Create("\"", 4839)
            
            #line 85 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
       , Tuple.Create(Tuple.Create("", 4790), Tuple.Create<System.Object, System.Int32>(BRADEREX.Cash.Web.SR.PeriodicFlowsIncludeFirstTooltip
            
            #line default
            #line hidden
, 4790), false)
);
            WriteLiteral("\r\n                    data-toggle=\"tooltip\"");
            WriteLiteral("></span>\r\n");
            WriteLiteral("                ");
            
            #line 86 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                Write(BRADEREX.Cash.BL.SR.IncludeFirstFlow);
            
            #line default
            #line hidden
            WriteLiteral(":\r\n            </label>\r\n            <input");
            WriteLiteral(" id=\"periodicIncludeFirst\"");
            WriteLiteral(" name=\"periodicIncludeFirst\"");
            WriteLiteral(" type=\"checkbox\"");
            WriteLiteral(" />\r\n        </div>\r\n    </div>\r\n</div>\r\n<div");
            WriteLiteral(" class=\"modal-footer\"");
            WriteLiteral(">\r\n    <button");
            WriteLiteral(" type=\"button\"");
            WriteLiteral(" class=\"btn btn-secondary btn-create-periodic simulate\"");
            WriteLiteral(">");
            
            #line 91 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                                   Write(ALRIMEX.Web.Main.SR.Simulate);
            
            #line default
            #line hidden
            WriteLiteral("</button>\r\n    <button");
            WriteLiteral(" type=\"button\"");
            WriteLiteral(" class=\"btn btn-primary btn-create-periodic\"");
            WriteLiteral(" data-dismiss=\"modal\"");
            WriteLiteral(">");
            
            #line 92 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                                                        Write(ALRIMEX.Web.Main.SR.Create);
            
            #line default
            #line hidden
            WriteLiteral("</button>\r\n</div>\r\n\r\n<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n    $(document).ready(function () {\r\n        let accParam = ");
            
            #line 96 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                Write(Html.Raw(paramAccount));
            
            #line default
            #line hidden
            WriteLiteral(";\r\n        let $accInput = $(\'#periodicAccount\');\r\n        if (accParam.prefilteredIds != null)\r\n            $accInput.parent().attr(\'data-filterby-prefilter\', accParam.prefilteredIds);\r\n        braderex.moduleData[\"braderex.paramValue\"].instance.renderValueInput($accInput.parent(), accParam.id, accParam, \'");
            
            #line 99 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                                                                                                                                    Write(Model.Account);
            
            #line default
            #line hidden
            WriteLiteral("\', $accInput);\r\n\r\n        let fcParam = ");
            
            #line 101 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                 Write(Html.Raw(paramFlowCode));
            
            #line default
            #line hidden
            WriteLiteral(@";
        let $fcInput = $('#periodicFlowCode');
        if (fcParam.prefilteredIds != null)
            $fcInput.parent().attr('data-filterby-prefilter', fcParam.prefilteredIds);
        braderex.moduleData[""braderex.paramValue""].instance.renderValueInput($fcInput.parent(), fcParam.id, fcParam, '");
            
            #line 104 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                                                                                                                                    Write(Model.FlowCode);
            
            #line default
            #line hidden
            WriteLiteral("\', $fcInput);\r\n\r\n        let bcParam = ");
            
            #line 106 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                 Write(Html.Raw(paramBudgetCode));
            
            #line default
            #line hidden
            WriteLiteral(";\r\n        let $bcInput = $(\'#periodicBudgetCode\');\r\n        if (bcParam.prefilteredIds != null)\r\n            $bcInput.parent().attr(\'data-filterby-prefilter\', bcParam.prefilteredIds);\r\n        braderex.moduleData[\"braderex.paramValue\"].instance.renderValueInput($bcInput.parent(), bcParam.id, bcParam, \'");
            
            #line 109 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                                                                                                                                    Write(Model.BudgetCode);
            
            #line default
            #line hidden
            WriteLiteral("\', $bcInput);\r\n\r\n        $(\'#periodicStatus\').kendoDropDownList({\r\n            dataTextField: \"Text\",\r\n            dataValueField: \"Id\",\r\n            dataSource: JSON.parse(\'");
            
            #line 113 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                               Write(statuses);
            
            #line default
            #line hidden
            WriteLiteral("\'),\r\n        });\r\n        $(\"#periodicAmount\").kendoNumericTextBoxCalc({\r\n            format: \'n2\',\r\n            min: \'0\',\r\n            culture: \'");
            
            #line 117 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                  Write(culture.Name);
            
            #line default
            #line hidden
            WriteLiteral("\'\r\n        });\r\n        $(\"#periodicStartDate\").kendoDatePicker({\r\n            format: window.locale.dateFormatKendo,\r\n            change: function () {\r\n                $(\"#periodicEndDate\").data(\'kendoDatePicker\').min(this.value());\r\n            }\r\n        });\r\n        $(\"#periodicEndDate\").kendoDatePicker({\r\n            format: window.locale.dateFormatKendo,\r\n            min: \'");
            
            #line 126 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
             Write(startDate);
            
            #line default
            #line hidden
            WriteLiteral("\',\r\n            change: function () {\r\n                let flowsNumber = $(\"#periodicFlowsNumber\").data(\'kendoNumericTextBox\');\r\n                if (this.value()) {\r\n                    flowsNumber.value(0);\r\n                    flowsNumber.enable(false);\r\n                } else {\r\n                    flowsNumber.enable(true);\r\n                }\r\n            }\r\n        });\r\n        let frequencyParam = ");
            
            #line 137 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                          Write(Html.Raw(paramFrequency));
            
            #line default
            #line hidden
            WriteLiteral(";\r\n        let $frequencyInput = $(\'#periodicFrequency\');\r\n        braderex.moduleData[\"braderex.paramValue\"].instance.renderValueInput($frequencyInput.parent(), frequencyParam.id, frequencyParam, \'");
            
            #line 139 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                                                                                                                                        Write(Model.Frequency);
            
            #line default
            #line hidden
            WriteLiteral("\', $frequencyInput);\r\n        $(\"#periodicFlowsNumber\").kendoNumericTextBox({\r\n            format: \'n0\',\r\n            min: 0,\r\n            max: ");
            
            #line 141 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
             Write(1000);
            
            #line default
            #line hidden
            WriteLiteral(",\r\n            step: 1,\r\n            culture: \'");
            
            #line 143 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                  Write(culture.Name);
            
            #line default
            #line hidden
            WriteLiteral("\'\r\n        });\r\n        $(\'#periodicIncludeFirst\').bootstrapToggle({ on: window.locale.yes, off: window.locale.no });\r\n\r\n        $(\'.periodic-cont\').find(\'[data-toggle=\"tooltip\"]\').tooltip();\r\n\r\n        $(\'.btn-create-periodic\').on(\'click\', function () {\r\n            let model = {\r\n                periodicModel: {\r\n                    Account: $(\"#periodicAccount\").val(),\r\n                    FlowCode: $(\"#periodicFlowCode\").val(),\r\n                    BudgetCode: $(\"#periodicBudgetCode\").val(),\r\n                    Status: $(\'#periodicStatus\').data(\"kendoDropDownList\").value(),\r\n                    Amount: $(\"#periodicAmount\").data(\"kendoNumericTextBoxCalc\").value(),\r\n                    StartDate: $(\"#periodicStartDate\").val(),\r\n                    EndDate: $(\"#periodicEndDate\").val(),\r\n                    FlowsNumber: Math.round($(\"#periodicFlowsNumber\").data(\"kendoNumericTextBox\").value()),\r\n                    Frequency: $(\"#periodicFrequency\").val(),\r\n                    IncludeFirst: $(\'#periodicIncludeFirst\').prop(\'checked\')\r\n                }\r\n            };\r\n            if (!model.periodicModel.Frequency) {\r\n                $(\"#periodicFrequency\").parent().find(\'[data-valmsg-for=\"periodicFrequency\"]\').addClass(\'field-validation-error\').text($(\"#periodicFrequency\").data(\'val-required\'));\r\n                return;\r\n            }\r\n            braderex.moduleData[\"braderex.cashGrid\"].createFlowsByDialog(model, \'");
            
            #line 163 "..\..\Views\Cash\Shared\_PeriodicDialog.cshtml"
                                                                  Write(BRADEREX.Cash.Web.Models.CashGrid.PeriodicDialogModel.GetCreateUrl());
            
            #line default
            #line hidden
            WriteLiteral("\', $(this).hasClass(\'simulate\'));\r\n            $(\"#periodicFrequency\").parent().find(\'[data-valmsg-for=\"periodicFrequency\"]\').removeClass(\'field-validation-error\').text(\'\');\r\n        });\r\n    });\r\n</script>");
        }
    }
}
#pragma warning restore 1591
