namespace ASP
{
    using System;
    using System.Collections.Generic;
    using Kendo.Mvc.UI;

    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Cash/Shared/_CashFlowsGrid.cshtml")]
    public class _Views_Cash_Shared__CashFlowsGrid_cshtml : System.Web.Mvc.WebViewPage<BRADEREX.Cash.Web.Models.CashGrid.CashFlowsGridModel>
    {
        private string IsColumnEditable(System.Linq.Expressions.Expression<Func<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel, object>> columnExpression)
        {
            return Model.IsReadOnlyField(columnExpression) ? "false" : "true";
        }

        private string IsReadOnlyConditional(System.Linq.Expressions.Expression<Func<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel, object>> columnExpression)
        {
            return Model.IsReadOnlyConditionalField(columnExpression) ? "true" : "false";
        }

        private string IsColumnEditableOnCreation(System.Linq.Expressions.Expression<Func<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel, object>> columnExpression)
        {
            return Model.IsReadOnlyCreationField(columnExpression) ? "false" : "true";
        }

        private string GetEditableFunction(System.Linq.Expressions.Expression<Func<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel, object>> columnExpression)
        {
            return "function(dataItem, additionalParam) { return braderex.moduleData[\"braderex.cashFlowsEditor\"].instance.cashFlowNonActualEditable(dataItem, "
                + IsColumnEditable(columnExpression) + ", "
                + IsReadOnlyConditional(columnExpression) + ", "
                + IsColumnEditableOnCreation(columnExpression) + "); }";
        }

        public _Views_Cash_Shared__CashFlowsGrid_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

 if (!string.IsNullOrEmpty(Model.Header))
{
WriteLiteral("<h5>" + Model.Header + "</h5>");
}

var grid = Model.RenderTemplate
    ? Html.Kendo().Grid<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel>()
    : Html.Kendo().Grid<BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel>(Model.Flows);

grid
    .Name(Model.GridId)
    .HtmlAttributes(new Dictionary<string, object>()
    {
        { "class", "grid-type-editable-custom cash-flows-grid" },
        { "data-delete-url", BRADEREX.Cash.Web.Models.CashGrid.CashFlowsGridModel.GetDeleteUrl() }
    })
    .Columns(columns =>
    {
        if (!Model.RenderTemplate && Model.Editable)
        {
            columns.Template(e => { return string.Empty; })
                .ClientTemplate(@"<div class='text-center'><a class='control-btn edit-new-flow #: IsFee ? ""hidden"" : """" #' title='" + MiroLin.Web.SR.Edit + @"'><span class='glyphicon glyphicon-pencil'></span></a><a class='control-btn update-new-flow hidden color-magenta' title='" + MiroLin.Web.SR.Accept + @"'><span class='glyphicon glyphicon-save'></span></a><a class='control-btn cancel-new-flow hidden' title='" + MiroLin.Web.SR.Cancel + "'><span class='glyphicon glyphicon-close'></span></a></div>")
                .Title("")
                .Width(60);
        }

        var account = columns.Bound(e => e.Account)
            .Title(BRADEREX.Cash.BL.SR.Account)
            .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.Account } })
            .EditorTemplateName("CashFlowsLookupEditor")
            .EditorViewData(new { gridColumnName = "Account", genericType = typeof(BRADEREX.Cash.BL.Setup.Account2Cash) });
        if (!Model.RenderTemplate && Model.Editable)
        {
            account.Editable(GetEditableFunction(e => e.Account));
        }
            
        var flowCode = columns.Bound(e => e.FlowCode)
            .Title(BRADEREX.Cash.BL.SR.FlowCode)
            .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.FlowCode } })
            .EditorTemplateName("CashFlowsLookupEditor")
            .EditorViewData(new { gridColumnName = "FlowCode", genericType = typeof(BRADEREX.Cash.BL.Setup.FlowCode) });
        if (!Model.RenderTemplate && Model.Editable)
        {
            flowCode.Editable(GetEditableFunction(e => e.FlowCode));
        }

        var budgetCode = columns.Bound(e => e.BudgetCode)
            .Title(BRADEREX.Cash.BL.SR.BudgetCode)
            .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.BudgetCode } })
            .EditorTemplateName("CashFlowsLookupEditor")
            .EditorViewData(new { gridColumnName = "BudgetCode", genericType = typeof(BRADEREX.GeneralSetup.BL.BudgetCode) });
        if (!Model.RenderTemplate && Model.Editable)
        {
            budgetCode.Editable(GetEditableFunction(e => e.BudgetCode));
        }

        var status = columns.Bound(e => e.Status)
            .Title(BRADEREX.Cash.BL.SR.Status)
            .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.Status } })
            .EditorTemplateName("CashFlowsEnumEditor")
            .EditorViewData(new { gridColumnName = "Status", genericType = typeof(BRADEREX.Cash.BL.Data.CashFlowStatus) });
        if (!Model.RenderTemplate && Model.Editable)
        {
            status.Editable(GetEditableFunction(e => e.Status));
        }
            
        var trnDate = columns.Bound(e => e.TrnDate)
                             .Title(BRADEREX.Cash.BL.SR.TrnDate)
                             .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.TrnDate } })
                             .ClientTemplate(Model.GetColumnClientTemplate(nameof(BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel.TrnDate), typeof(DateTime)));
        if (!Model.RenderTemplate && Model.Editable)
        {
            trnDate.Editable(GetEditableFunction(e => e.TrnDate));
        }

        var valueDate = columns.Bound(e => e.ValueDate)
                               .Title(BRADEREX.Cash.BL.SR.ValueDate)
                               .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.ValueDate } })
                               .HtmlAttributes(new Dictionary<string, object>() { { "data-date-url", BRADEREX.Cash.Web.Models.CashGrid.CashFlowsGridModel.GetValueDateUrl() } })
                               .ClientTemplate(Model.GetColumnClientTemplate(nameof(BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel.ValueDate), typeof(DateTime)));
        if (!Model.RenderTemplate && Model.Editable)
        {
            valueDate.Editable(GetEditableFunction(e => e.ValueDate));
        }

        var trnAmount = columns.Bound(e => e.TrnAmount)
                               .Title(BRADEREX.Cash.BL.SR.TrnAmount)
                               .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.TrnAmount } })
                               .ClientTemplate(Model.GetColumnClientTemplate(nameof(BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel.TrnAmount), typeof(decimal)));
        if (!Model.RenderTemplate && Model.Editable)
        {
            trnAmount.Editable(GetEditableFunction(e => e.TrnAmount));
        }

        var trnCurrency = columns.Bound(e => e.TrnCurrency)
                                 .Title(BRADEREX.Cash.BL.SR.TrnCurrency)
                                 .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.TrnCurrency } })
                                 .EditorTemplateName("CashFlowsLookupEditor")
                                 .EditorViewData(new { gridColumnName = "TrnCurrency", genericType = typeof(BRADEREX.GeneralSetup.BL.Currency) });
        if (!Model.RenderTemplate && Model.Editable)
        {
            trnCurrency.Editable(GetEditableFunction(e => e.TrnCurrency));
        }

        var amount = columns.Bound(e => e.Amount)
                            .Title(BRADEREX.Cash.BL.SR.CntrvAmount)
                            .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.CntrvAmount } })
                            .HtmlAttributes(new Dictionary<string, object>() { { "data-rate-url", Model.GetRateUrl() } })
                            .ClientTemplate(Model.GetColumnClientTemplate(nameof(BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel.Amount), typeof(decimal)));
        if (!Model.RenderTemplate && Model.Editable)
        {
            amount.Editable(GetEditableFunction(e => e.Amount));
        }
            
        var currency = columns.Bound(e => e.Currency)
                              .Title(BRADEREX.Cash.BL.SR.CntrvCurrency)
                              .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.CntrvCurrency } })
                              .EditorTemplateName("CashFlowsLookupEditor")
                              .EditorViewData(new { gridColumnName = "Currency", genericType = typeof(BRADEREX.GeneralSetup.BL.Currency) });
        if (!Model.RenderTemplate && Model.Editable)
        {
            currency.Editable(GetEditableFunction(e => e.Currency));
        }

        var isDebit = columns.Bound(e => e.IsDebit)
                             .Title(BRADEREX.Cash.BL.SR.IsDebit)
                             .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.IsDebit } })
                             .ClientTemplate(Model.GetColumnClientTemplate(nameof(BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel.IsDebit), typeof(bool)))
                             .Width(36);
        if (!Model.RenderTemplate && Model.Editable)
        {
            isDebit.Editable(GetEditableFunction(e => e.IsDebit));
        }

        var description = columns.Bound(e => e.Description)
                                 .Title(BRADEREX.Cash.BL.SR.Description)
                                 .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.Description } });
        if (!Model.RenderTemplate && Model.Editable)
        {
            description.Editable(GetEditableFunction(e => e.Description));
        }

        var reference = columns.Bound(e => e.Reference)
                               .Title(BRADEREX.Cash.BL.SR.Reference)
                               .HeaderHtmlAttributes(new Dictionary<string, object>() { { "title", BRADEREX.Cash.BL.SR.Reference } });
        if (!Model.RenderTemplate && Model.Editable)
        {
            reference.Editable(GetEditableFunction(e => e.Reference));
        }
            
        if (!Model.RenderTemplate && Model.Editable)
        {
            columns.Template(e => { return string.Empty; })
                .ClientTemplate(@"<a class='control-btn #: IsFee ? ""hidden"" : (Id !== ""0"" ? ""delete-old-flow"" : ""delete-new-flow"") #' title='" + MiroLin.Web.SR.Delete + @"'><span class='glyphicon glyphicon-remove'></span></a>")
                .Title("")
                .Width(38);
        }

    });

if (!string.IsNullOrEmpty(Model.DetailTemplateId))
{
    grid.ClientDetailTemplateId(Model.DetailTemplateId);
}

if (Model.RenderTemplate)
{
    grid.DataSource(ds => ds.Ajax()
                            .Model(model => model.Id(e => e.Identifier))
                            .ServerOperation(false)
                            .Events(e => e.RequestStart("braderex.moduleData[\"braderex.cashFlowsEditor\"].instance.flowsGridOnRequestStart")));
    Write(Html.Raw(grid.ToClientTemplate()));
}
else
{
    grid.DataSource(ds => ds.Ajax()
                            .PageSize(10)
                            .Model(model => model.Id(e => e.Identifier))
                            .Update("UpdateGridNewFlow", "CashGrid")
                            .ServerOperation(false));
    grid.Events(e => e
            .Edit(@"function(e) { braderex.moduleData[""braderex.cashFlowsEditor""].instance.flowsGridOnEdit(e, " + Model.GetContextDataHandler() + "); }")
            .Cancel("braderex.moduleData[\"braderex.cashFlowsEditor\"].instance.flowsGridOnCancel")
            .Save("braderex.moduleData[\"braderex.cashFlowsEditor\"].instance.flowsGridOnSave")
            .DetailInit("braderex.moduleData[\"braderex.cashFlowsEditor\"].instance.flowsGridOnDetailInit"))
        .Editable(editable => editable.Mode(GridEditMode.InLine)
                                      .Enabled(Model.Editable)
                                      .DisplayDeleteConfirmation(false));
    if (Model.Flows.Count > 10)
    {
        grid.Pageable(p => p.Enabled(true)
                            .PreviousNext(true)
                            .Numeric(true)
                            .Responsive(false)
                            .PageSizes(new int[] { 10, 20 }));
        grid.Height(248)
            .Scrollable();
    }
    else if (Model.Flows.Count > 5)
    {
        grid.Height(202)
            .Scrollable();
    }
    grid.Sortable(s => s.Enabled(true)
                        .SortMode(GridSortMode.MultipleColumn)
                        .AllowUnsort(true)
                        .ShowIndexes(true));
    grid.Render();
}

WriteLiteral("\r\n");

        }
        #pragma warning restore 1591
    }
}
