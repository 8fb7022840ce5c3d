#pragma warning disable 1591
#pragma warning disable IDE1006 // Missing underscore prefix warning

namespace ASP
{
    using Kendo.Mvc.UI;
    using System.Web.Mvc.Html;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/BankAccountAnalysis/BankAccountAnalysisLedger.cshtml")]
    public class _Views_Cash_BankAccountAnalysis_BankAccountAnalysisLedger_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel>
    {
        public _Views_Cash_BankAccountAnalysis_BankAccountAnalysisLedger_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 3 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
  
    Layout = "~/Views/Shared/_TaskStartLayout.cshtml";
    ViewData["ConfigSelectOnly"] = false;
    ViewData["LayoutButtonDisabled"] = true;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 9 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
  
    DefineSection("Scripts", () =>
    {

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 11 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
  var helper = MiroLin.Web.JavascriptHelper.Create(this);

    helper.Std("simpleGridFilter");
    helper.Std("configuredFilter");
    helper.Std("bankAccountAnalysis");
    helper.Std("baaFilterHelper");
    helper.Std("configuration");
    helper.Std("dropDownList");
    helper.Std("amountWithCurrency");
    helper.Std("dateExtentions");
    helper.Std("availabilityConditionRules");
    helper.Std("currencyRateQuote");
    helper.Std("cashFlowCard");
    helper.Std("kendoNumericTextBox");
    helper.Std("cashFlowsEditor");

    MiroLin.Web.JavascriptHelper.RegisterCardScripts(ViewData, helper);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        window.locale.baa = window.locale.baa || {};\r\n        window.locale.baa.value = ");

            
            #line 32 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                             Write(Html.Raw(System.Web.HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(BRADEREX.Cash.BL.SR.Report_Value))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        window.locale.baa.basis = ");

            
            #line 33 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                             Write(Html.Raw(System.Web.HttpUtility.HtmlDecode(MiroLin.BL.Serialization.JSON.ToString(BRADEREX.Cash.BL.SR.Report_Basis))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n    </script>\r\n");

            
            #line 35 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral(@"
<style>
    html {
        overflow-y: scroll;
    }

    .detail-grid td {
        height: auto;
        padding: 0.1em 0.6em;
    }

    .filter-parameters {
        background-color: #edf0f7;
        display: none;
    }

    #parametersBtn {
        float: left;
    }

    .dropdown {
        display: inline-block;
    }

    .k-tooltip.k-popup {
        visibility: hidden;
        text-align: left;
    }

        .k-tooltip.k-popup hr {
            margin: 5px 0;
        }

    #verticalSplitter {
        height: 700px;
    }

        #verticalSplitter .k-grid-toolbar {
            padding: 0.1em 0.2em 0 1em;
        }

    #baaToolbar {
        border-width: 1px 1px 0 1px;
    }
</style>

<div id=""page-wrapper"">
    <div class=""config_default defaultGridConfigPanel form-heading simple-grid-config""
         data-edit-view-url=""");

            
            #line 82 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                      Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.EditViewUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n         data-create-view-url=\"");

            
            #line 83 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                        Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.CreateViewUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n         data-edit-filter-url=\"");

            
            #line 84 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                          Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.EditFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n         data-create-filter-url=\"");

            
            #line 85 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                            Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.CreateFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n         data-reload-filters-url=\"");

            
            #line 86 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                             Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.ReloadFiltersUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("        ");

            
            #line 87 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
   Write(Html.Partial("_GridUserActions", Model.UserActionsModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div class=\"clearfix config-right-bar\">\r\n            <div class=\"row\">\r\n                <div class=\"col-xs-12\">\r\n                    <div class=\"clearfix pull-left\">\r\n                        <div class=\"config-bar-item\">\r\n");

WriteLiteral("                            ");

            
            #line 93 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                       Write(Html.Partial("Configuration/_FilterSelectionPanel", Model.FiltersList));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n                        <div class=\"config-bar-item\">\r\n");

WriteLiteral("                            ");

            
            #line 96 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                       Write(Html.Partial("Configuration/_LayoutSelectionPanel", Model.StructuresList));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n                        <div class=\"config-bar-item\">\r\n                            <a id=\"refreshButton\" class=\"btn refresh-btn btn-default config-bar-btn pull-right\" title=\"");

            
            #line 99 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                                                                                                                    Write(ALRIMEX.Web.Main.SR.Refresh);

            
            #line default
            #line hidden
WriteLiteral(@""">
                                <span class=""glyphicon glyphicon-refresh"" aria-hidden=""true""></span>
                            </a>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
    <div class=""collapse in"" id=""filterPanel""
         data-validate-filter-url=""");

            
            #line 108 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                            Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.ValidateFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n         data-reload-filter-url=\"");

            
            #line 109 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                           Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.ReloadFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("        ");

            
            #line 110 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
   Write(Html.Partial("_ConfiguredFilterForm", Model.Filter));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div class=\"k-header k-grid-toolbar\" id=\"baaToolbar\">\r\n        <div class=\"btn-toolbar\" role=\"toolbar\">\r\n            <div class=\"btn-group\" role=\"group\">\r\n                <label class=\'btn btn-magenta\' id=\'generatePremiumsBtn\'>");

            
            #line 114 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                                                    Write(BRADEREX.Cash.Web.SR.GeneratePremiums);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            </div>\r\n            <div class=\"btn-group\" role=\"group\">\r\n                <label class=\'btn btn-primary disabled\' id=\'savePremiumsBtn\'>");

            
            #line 117 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                                                         Write(BRADEREX.Cash.Web.SR.SavePremiums);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            </div>\r\n            <div class=\"btn-group\" role=\"group\">\r\n                <label class=\'btn btn-primary disabled\' id=\'deletePremiumsBtn\'>");

            
            #line 120 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                                                           Write(BRADEREX.Cash.Web.SR.DeletePremiums);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            </div>\r\n            <div class=\'btn-group\' role=\"group\">\r\n                <label class=\'btn btn-secondary\' id=\'premiumsViewBtn\'>\r\n                    <span class=\"grid-config-name\">Premiums Ledger</span>\r\n                    <span class=\"glyphicon glyphicon-list\"></span>\r\n                </label>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    <div id=\"verticalSplitter\">\r\n        <div id=\"premiumsPane\">\r\n            <div id=\"premiumsGridPanel\"\r\n                 data-generate-premiums-url=\"");

            
            #line 133 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                       Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.GeneratePremiumsUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                 data-save-premiums-url=\"");

            
            #line 134 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                   Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.SavePremiumsUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                 data-validate-url=\"");

            
            #line 135 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                              Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.ValidateUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                 data-popupEdit-url=\"");

            
            #line 136 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.PopUpEditUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("                ");

            
            #line 137 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
           Write(Html.Partial("_PremiumsGrid", Model.PremiumsGridModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div id=\"baaPane\">\r\n            <div id=\"baaGridPanel\"\r\n                 data-reload-grid-url=\"");

            
            #line 141 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                                Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.ReloadGridUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                 data-items-url=\"");

            
            #line 142 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
                          Write(BRADEREX.Cash.Web.Models.BankAccountAnalysis.BankAccountAnalysisLedgerModel.GetItemsUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("                ");

            
            #line 143 "..\..\Views\Cash\BankAccountAnalysis\BankAccountAnalysisLedger.cshtml"
           Write(Html.Partial("_BankAccountAnalysisGrid", Model.GridModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
