namespace ASP
{
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.Web.Models.BankAccountAnalysis;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MiroLin.Web;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using SR = BRADEREX.Cash.BL.SR;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/BankAccountAnalysis/_PremiumsGrid.cshtml")]
    public class _Views_Cash_BankAccountAnalysis__PremiumsGrid_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Cash.Web.Models.BankAccountAnalysis.PremiumsGridModel>
    {
        public _Views_Cash_BankAccountAnalysis__PremiumsGrid_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            string postedYes = "<span class=\"label label-danger\">" + @MiroLin.Web.SR.Yes + "</span>";
            string postedNo = "<span class=\"label label-info\">" + @MiroLin.Web.SR.No + "</span>";




WriteLiteral("\r\n\r\n");

            
            #line 158 "..\..\Views\Cash\BankAccountAnalysis\_PremiumsGrid.cshtml"
  
    Html.Kendo()
        .Grid<PremiumDTO>()
        .Name("premiumsGrid")
        .Columns(columns =>
        {
            columns.Template(x => string.Empty).HeaderTemplate("<span class='icon checkbox'><input type='checkbox' name='checkall' id='checkAllRecords'/><span class='custom-checkmark'></span></span>")
                .ClientTemplate("# if(IsPosted) {''} else {# <span class='icon checkbox'><input type='checkbox' class='batchCheckbox' name='checkedRecords' value='#= Id#'/><span class='custom-checkmark'></span></span> #}#").Width(42);
            columns.Template(x => string.Empty).ClientTemplate("#= IsPosted ? '' : '<span class=\"glyphicon glyphicon-pencil grid-edit-link edit-new-premium\"></span>' #").Width(36);
            columns.Bound(x => x.Account).Title(SR.Account);
            columns.Bound(x => x.FlowCode).Title(SR.FlowCode);
            columns.Bound(x => x.BudgetCode).Title(SR.BudgetCode);
            columns.Bound(x => x.Status).Title(SR.Status);
            columns.Bound(x => x.TrnDate).Title(SR.TrnDate).ClientTemplate(Model.GetColumnClientTemplate("TrnDate", typeof(DateTime)));
            columns.Bound(x => x.ValueDate).Title(SR.ValueDate).ClientTemplate(Model.GetColumnClientTemplate("ValueDate", typeof(DateTime)));
            columns.Bound(x => x.TrnAmount).ClientTemplate(Model.GetColumnClientTemplate("TrnAmount", typeof(decimal))).Title(SR.TrnAmount);
            columns.Bound(x => x.TrnCurrency).Title(SR.TrnCurrency);
            columns.Bound(x => x.Description).ClientTemplate("<span title='#: Description#'>#: Description#</span>").Title(SR.Description);
            columns.Bound(x => x.AnalysisFrom).ClientTemplate(Model.GetColumnClientTemplate("AnalysisFrom", typeof(DateTime))).Title(SR.From);
            columns.Bound(x => x.AnalysisTo).ClientTemplate(Model.GetColumnClientTemplate("AnalysisTo", typeof(DateTime))).Title(SR.To);
            columns.Bound(x => x.IsPosted).ClientTemplate("#= IsPosted ? '" + postedYes + "' : '" + postedNo + "' #").Title(BRADEREX.Cash.Web.SR.IsPosted);
            columns.Template(x => string.Empty).ClientTemplate("<span class=\"glyphicon glyphicon-remove grid-edit-link delete-new-premium\"></span>").Width(36);
        })
        .TableHtmlAttributes(new Dictionary<string, object> { { "data-entity", "Premium" } })
        .AutoBind(false)
        .Sortable()
        .DataSource(dataSource => dataSource.Ajax().Batch(true).ServerOperation(false).AutoSync(false).Model(model => model.Id(e => e.Id)))
        .Render();


            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 185 "..\..\Views\Cash\BankAccountAnalysis\_PremiumsGrid.cshtml"
  
    Html.Kendo()
        .Window()
        .Name("popupEditor")
        .Actions(actions => actions.Maximize().Close())
        .Resizable()
        .Width(1350)
        .Modal(true)
        .Draggable()
        .Visible(false)
        .Render();


            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
