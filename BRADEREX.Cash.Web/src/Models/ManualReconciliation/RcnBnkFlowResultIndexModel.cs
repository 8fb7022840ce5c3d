/*
 * Sets up a read-only grid of reconciliation results, each linking bank transactions with
 * cash-flow entries. The calculated fields come from RcnBnkFlowResultFileConfig.
 * FillPredefinedSettingsView defines the default columns: plain fields, counts of each linked
 * collection, and three calculated columns summed in the footer. It also shows both collections as
 * details, one after the other. In Select mode, ConfigureViewCommandDynamic replaces the standard
 * command column with two buttons that open the manual-reconciliation and results views, filtered
 * to the row's account.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Controllers.ManualRcn;
using Kendo.Mvc.UI.Fluent;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    /// <summary>
    /// Approved data list
    /// </summary>
    public class RcnBnkFlowResultIndexModel : BaseReadOnlyModel<RcnBnkFlowResultVM, long>
    {
        /// <summary>
        /// Approved data list
        /// </summary>
        public RcnBnkFlowResultIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <inheritdoc />
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Picks the calculated-field configuration type; FillPredefinedSettingsView later
            // casts CalcFieldsConfig back to this same type.
            return GetCalcFieldsConfig<RcnBnkFlowResultFileConfig, object>();
        }

        /// <inheritdoc />
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The as cast gives typed access, so the lambdas passed to AddCalcColumn can name the
            // formatted properties; if CalcFieldsConfig is of another type, fileConfig is null.
            var fileConfig = CalcFieldsConfig as RcnBnkFlowResultFileConfig;

            // Visible columns
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.ResTp);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.IsManual);
            // Counts the Id of every BankTransaction in Entities1, so the column shows how many
            // bank entries a result groups, under the SR.BankStatementsNumber title.
            parametersView.AddColumnDetailAggregate<RcnBnkFlowResult, long, BankTransaction, long>(entity => entity.Entities1, detail => detail.Id, SR.BankStatementsNumber, AggregateFunction.Count);
            // Same count for the CashFlow entries in Entities2, titled
            // SR.CashFlowStatementsNumber.
            parametersView.AddColumnDetailAggregate<RcnBnkFlowResult, long, CashFlow, long>(entity => entity.Entities2, detail => detail.Id, SR.CashFlowStatementsNumber, AggregateFunction.Count);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Rule.Code);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Process.Code);

            // The discrepancy and the two totals come from the calculated-field config rather than
            // entity properties, and each gets a Sum aggregate shown in the grid footer.
            parametersView.AddCalcColumn<RcnBnkFlowResultFileConfig>(fileConfig, t => t.DiscrepancyFormatted, aggregateFunction: AggregateFunction.Sum, aggregateDisplay: ColumnAggregateDisplay.Footer);
            parametersView.AddCalcColumn<RcnBnkFlowResultFileConfig>(fileConfig, t => t.TotalBankFormatted, aggregateFunction: AggregateFunction.Sum, aggregateDisplay: ColumnAggregateDisplay.Footer);
            parametersView.AddCalcColumn<RcnBnkFlowResultFileConfig>(fileConfig, t => t.TotalGLFormatted, aggregateFunction: AggregateFunction.Sum, aggregateDisplay: ColumnAggregateDisplay.Footer);

            // Settings for detail
            parametersView.AddDetail<RcnBnkFlowResult, long>(entity => entity.Entities1, 1);
            // Both linked collections are registered as details, which the DetailConfiguration
            // below renders in sequence.
            parametersView.AddDetail<RcnBnkFlowResult, long>(entity => entity.Entities2, 1);
            // The bank and cash-flow entries show one after the other (this version has no hierarchical mode).
            parametersView.DetailConfiguration = new DetailConfiguration()
            {
                Mode = DetailMode.OneAfterAnother
            };

            // These columns follow the Run navigation chain, down to the code of the user who
            // executed the job.
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Run.Id);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.ResNum);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Run.Activity);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Run.Job.ExecuteUser.Code);
            parametersView.AddColumn<RcnBnkFlowResult, long>(entity => entity.Run.StartDateTime);
        }

        /// <summary>
        /// Only Select mode gets custom navigation buttons; every other mode falls through to the
        /// base command column.
        /// </summary>
        public override void ConfigureViewCommandDynamic(GridColumnFactory<object> columnFactory)
        {
            if (columnFactory == null)
                throw new ArgumentNullException(nameof(columnFactory));

            if (ShowMode == GridShowMode.Select)
            {
                // The expression is never invoked; the null arguments only let
                // GetControllerActionLink resolve the action's URL.
                Expression<Action<ManualRcnController>> mnlRcnBaseExpression = c => c.IndexByFilters(null, null);
                var mnlRcnBaseLink = ControllerTools.GetControllerActionLink(mnlRcnBaseExpression);

                Expression<Action<ManualRcnBnkFlowResultController>> rcnResultsBaseExpression = c => c.IndexByFilters(null, null);
                var rcnResultsBaseLink = ControllerTools.GetControllerActionLink(rcnResultsBaseExpression);

                // The flattened field name of Account.Master.Id is used twice: by reflection for
                // server rendering and as the data field in the client template.
                var idPropName = PropertyPathInfo.New<RcnBnkFlowResult>(p => p.Account.Master.Id).PropertyPath_AsFieldName;
                columnFactory
                    .Template(template =>
                    {
                        // Reads the account id from the row's runtime type; if that type has no
                        // public field with this name, GetField returns null and GetValue throws.
                        var accountId = template.GetType().GetField(idPropName).GetValue(template);

                        // For example, an account id of 42 appends "&accountId=42" to both base
                        // links.
                        var accountParams = "&accountId=" + accountId;
                        var mnlRcnLink = mnlRcnBaseLink + accountParams;
                        var rcnResultsLink = rcnResultsBaseLink + accountParams;

                        // The server template and the client template below build the same two
                        // buttons. The client one fills in accountId in the browser through
                        // utils.history.setUrlParams, and the doubled braces escape the literal
                        // object braces.
                        return $@"<span class='card-link btn btn-secondary grid-btn-link' data-card-link='{mnlRcnLink}' title='{ SR.ManualRcn }'>{ SR.GoToManualReconciliationBtn }</span>
                                                <span class='card-link btn btn-secondary grid-btn-link' data-card-link='{rcnResultsLink}' title='{ SR.ReconciliationResult }'>{ SR.ResultsBtn }</span>";
                    })
                    .Title("")
                    .Width(140)
                    .Locked(this.HasFrozenColumns())
                    .Lockable(false)
                    .ClientTemplate(FormattableString.Invariant($@"<span class='card-link btn btn-secondary grid-btn-link'
                                    data-card-link='#= utils.history.setUrlParams('{mnlRcnBaseLink}', {{accountId:{idPropName} }}) #'
                                        title='{ SR.ManualRcn }'>{ SR.GoToManualReconciliationBtn }</span>
                                    <span class='card-link btn btn-secondary grid-btn-link'
                                    data-card-link='#= utils.history.setUrlParams('{rcnResultsBaseLink}', {{accountId:{idPropName} }}) #'
                                        title='{ SR.ReconciliationResult }'>{ SR.ResultsBtn }</span>"));

                // Returning here keeps base.ConfigureViewCommandDynamic from adding its default
                // commands next to the custom column.
                return;
            }

            base.ConfigureViewCommandDynamic(columnFactory);
        }
    }
}
