#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
    using BRADEREX.Cash.Web;
    
    #line default
    #line hidden
    
    #line 4 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
    using BRADEREX.Cash.Web.Models.AutomaticBalancing;
    
    #line default
    #line hidden
    using MiroLin.BL;
    using MiroLin.BL.Serialization;
    using MiroLin.Tools;
    
    #line 6 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
    using MiroLin.Web;
    
    #line default
    #line hidden
    
    #line 7 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
    using ALRIMEX.Web.Main;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/Shared/AutomaticBalancing/AutomaticBalancingLedger.cshtml")]
    public partial class _Views_Cash_Shared_AutomaticBalancing_AutomaticBalancingLedger_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Cash.Web.Models.AutomaticBalancing.AutomaticBalancingLedgerModel>
    {
        public _Views_Cash_Shared_AutomaticBalancing_AutomaticBalancingLedger_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
  
    Layout = "~/Views/Shared/_TaskStartLayout.cshtml";

    ViewData["ConfigSelectOnly"] = false;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("Scripts", () => {

WriteLiteral("\r\n");

            
            #line 10 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
      

    var jh = JavascriptHelper.Create(this);
    jh.Std("configuration");
    jh.Std("simpleGridFilter");
    jh.Std("configuredFilter");
    jh.Std("automaticBalancingTransfersGrid");
    jh.Std("automaticBalancingFilter");
    jh.Std("automaticBalancingGrid");
    jh.Std("dropDownList");
    jh.Std("amountWithCurrency");
    jh.Std("dateExtentions");
    jh.Std("availabilityConditionRules");
    jh.Std("currencyRateQuote");
    jh.Std("cashFlowsEditor");
    JavascriptHelper.RegisterCardScripts(ViewData, jh);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        window.locale.autoBal = window.locale.autoBal || {};\r\n        window.locale.autoBal.allAccountsWarning = ");

            
            #line 32 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                              Write(Html.Raw(HttpUtility.HtmlDecode(JSON.ToString(BRADEREX.Cash.Web.SR.AllAccountsModeWarning))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        window.locale.autoBal.betweenPoolsWarning = ");

            
            #line 33 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                               Write(Html.Raw(HttpUtility.HtmlDecode(JSON.ToString(BRADEREX.Cash.Web.SR.BetweenPoolsModeWarning))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        window.locale.autoBal.insidePoolsWarning = ");

            
            #line 34 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                              Write(Html.Raw(HttpUtility.HtmlDecode(JSON.ToString(BRADEREX.Cash.Web.SR.InsidePoolsModeWarning))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        window.locale.autoBal.resetWarning = ");

            
            #line 35 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                        Write(Html.Raw(HttpUtility.HtmlDecode(JSON.ToString(BRADEREX.Cash.Web.SR.ResetWarning))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        window.locale.autoBal.noProposalsInfo = ");

            
            #line 36 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                           Write(Html.Raw(HttpUtility.HtmlDecode(JSON.ToString(BRADEREX.Cash.Web.SR.NoProposalsInfo))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        window.locale.autoBal.beforeBalancesGridTitle = ");

            
            #line 37 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                 Write(Html.Raw(HttpUtility.HtmlDecode(JSON.ToString(BRADEREX.Cash.Web.SR.BeforeBalancesGridTitle))));

            
            #line default
            #line hidden
WriteLiteral(";\r\n    </script>\r\n");

});

WriteLiteral(@"
<style>
    .panel-body {
        padding-bottom: 0;
    }

    .k-grid-header {
        padding: 0 !important;
    }

    .filter-parameters {
        background-color: #edf0f7;
        display: none;
    }

    .k-grid-content {
        overflow-y: visible;
    }

    #verticalSplitter {
        height: 700px;
    }

        #verticalSplitter .k-grid-toolbar {
            padding: 0.1em 0.2em 0 1em;
        }

    #autoBalToolbar {
        border-width: 1px 1px 0 1px;
    }
</style>

<div id=""page-wrapper"">
    <div id=""autoBalContent"">
        <div class=""config_default defaultGridConfigPanel form-heading simple-grid-config""
             data-edit-filter-url=""");

            
            #line 71 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                            Write(AutomaticBalancingLedgerModel.EditFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n             data-reload-filters-url=\"");

            
            #line 72 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                Write(AutomaticBalancingLedgerModel.ReloadFiltersUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n             data-create-filter-url=\"");

            
            #line 73 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                Write(AutomaticBalancingLedgerModel.CreateFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("            ");

            
            #line 75 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
       Write(Html.Partial("_GridUserActions", Model.UserActionsModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div class=\"clearfix config-right-bar\">\r\n                <div class=\"row\">\r\n                    <div class=\"col-xs-12\">\r\n                        <div class=\"clearfix pull-left\">\r\n                            <div class=\"config-bar-item\">\r\n");

WriteLiteral("                                ");

            
            #line 83 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
           Write(Html.Partial("Configuration/_FilterSelectionPanel", Model.FiltersList));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                            <div class=\"config-bar-item\">\r\n                                <a id=\"refreshButton\" class=\"btn refresh-btn btn-default config-bar-btn pull-right\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3508), Tuple.Create("\"", 3539)
, Tuple.Create(Tuple.Create("", 3516), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.Refresh
, 3516), false)
);

WriteLiteral(@">
                                    <span class=""glyphicon glyphicon-refresh"" aria-hidden=""true""></span>
                                </a>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
        <div class=""collapse in"" id=""filterPanel""
             data-reload-filter-url=""");

            
            #line 95 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                               Write(AutomaticBalancingLedgerModel.ReloadFilterUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("            ");

            
            #line 97 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
       Write(Html.Partial("_ConfiguredFilterForm", Model.Filter));

            
            #line default
            #line hidden
WriteLiteral(@"
        </div>
        <div class=""k-header k-grid-toolbar"" id=""autoBalToolbar"">
            <div class=""btn-toolbar"" role=""toolbar"">
                <div class='btn-group' data-toggle='buttons' role=""group"" id='BalancingMode'>
                    <label class='btn btn-primary' id='InsidePoolsBtn'><input type='radio' name='balancingMode' value='InsidePools'>");

            
            #line 101 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                                                                                                       Write(BRADEREX.Cash.Web.SR.InsidePools);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label class='btn btn-primary' id='BetweenPoolsBtn'><input type='radio' name='balancingMode' value='BetweenPools'>");

            
            #line 102 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                                                                                                         Write(BRADEREX.Cash.Web.SR.BetweenPools);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label class='btn btn-primary active' id='AllAccountsBtn'><input type='radio' name='balancingMode' value='AllAccounts' checked>");

            
            #line 103 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                                                                                                                                                              Write(BRADEREX.Cash.Web.SR.AllAccounts);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <label class='btn btn-magenta' id='BalanceBtn'>");

            
            #line 104 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                           Write(BRADEREX.Cash.Web.SR.AutomaticBalance);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div class=\"btn-group\" role=\"group\">\r\n                    <label class=\'btn " +
"btn-primary\' id=\'saveTransfersBtn\'>");

            
            #line 107 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                   Write(BRADEREX.Cash.Web.SR.SaveTransfers);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div class=\"btn-group\" role=\"group\">\r\n              " +
"      <label class=\'btn btn-primary\' id=\'deleteTransfersBtn\'>");

            
            #line 110 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                      Write(BRADEREX.Cash.Web.SR.DeleteTransfers);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div class=\"btn-group\" role=\"group\">\r\n     " +
"               <label class=\'btn btn-primary\' id=\'createTransfersBtn\'>");

            
            #line 113 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                      Write(BRADEREX.Cash.Web.SR.CreateTransfer);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                </div>\r\n                <div class=\'btn-group\' role=\"group\">\r\n      " +
"              <label class=\'btn btn-secondary\' id=\'balancesBeforeViewBtn\'>\r\n  " +
"                      <span class=\"grid-config-name\">");

            
            #line 116 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                 Write(BRADEREX.Cash.Web.SR.BalancesBefore);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                        <span class=\"glyphicon glyphicon-list\"></span>\r\n      " +
"              </label>\r\n                    <label class=\'btn btn-secondary\' " +
"id=\'transfersViewBtn\'>\r\n                        <span class=\"grid-config-name\"" +
">");

            
            #line 120 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                 Write(BRADEREX.Cash.Web.SR.Transfers);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                        <span class=\"glyphicon glyphicon-list\"></span>\r\n      " +
"              </label>\r\n                </div>\r\n                <div class=" +
"\"btn-group pull-right\" role=\"group\">\r\n                    <a class=\"btn btn-d" +
"efault btn-shrink refresh-btn\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6281), Tuple.Create("\"", 6312)
, Tuple.Create(Tuple.Create("", 6289), Tuple.Create<System.Object, System.Int32>(ALRIMEX.Web.Main.SR.Refresh
, 6289), false)
);

WriteLiteral(">\r\n                        <span class=\"glyphicon glyphicon-sync\" aria-hidden=\"true" +
"\"></span>\r\n                    </a>\r\n                </div>\r\n            </d" +
"iv>\r\n        </div>\r\n        <div id=\"verticalSplitter\">\r\n            <div " +
"id=\"transfersPane\">\r\n                <div class=\"transfers-grid-panel auto-bal" +
"-grid\"\r\n                     data-saveNewTransfers-url=\"");

            
            #line 137 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                            Write(AutomaticBalancingLedgerModel.SaveNewTransfersUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                     data-validateTransfers-url=\"");

            
            #line 138 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                           Write(AutomaticBalancingLedgerModel.ValidateTransferUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                     data-popupEdit-url=\"");

            
            #line 139 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                    Write(AutomaticBalancingLedgerModel.PopUpEditUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("                    ");

            
            #line 141 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
               Write(Html.Partial("AutomaticBalancing/_AutomaticBalancingTransfersGrid", Model.TransfersGridModel));

            
            #line default
            #line hidden
WriteLiteral(@"
                </div>
            </div>
            <div id=""balancesPane"">
                <div id=""horizontalSplitter"" style=""height: 100%; border: 0;"">
                    <div id=""beforeGridPane"">
                        <div id=""nonimpactedBalancesGrid"" class=""auto-bal-grid""></div>
                    </div>
                    <div id=""afterGridPane"">
                        <div class=""autoBal-grid-panel auto-bal-grid""
                             data-items-url=""");

            
            #line 150 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                       Write(AutomaticBalancingLedgerModel.GetItemsUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                             data-reload-url=\"");

            
            #line 151 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                       Write(AutomaticBalancingLedgerModel.ReloadGridUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                             data-balanceAllAccounts-url=\"");

            
            #line 152 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                     Write(AutomaticBalancingLedgerModel.BalanceAllAccountsUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                             data-balanceBetweenPools-url=\"");

            
            #line 153 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                      Write(AutomaticBalancingLedgerModel.BalanceBetweemPoolsUrl);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n                             data-balanceInsidePools-url=\"");

            
            #line 154 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                                                     Write(AutomaticBalancingLedgerModel.BalanceInsidePoolsUrl);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("                            ");

            
            #line 156 "C:\Build\Source\Trunk\BRADEREX\BRADEREX.Cash.Web\Views\Cash\Shared\AutomaticBalancing\AutomaticBalancingLedger.cshtml"
                       Write(Html.Partial("AutomaticBalancing/_AutomaticBalancingGrid", Model.BalancesGridModel));

            
            #line default
            #line hidden
WriteLiteral(@"
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>
");
        }
    }
}
