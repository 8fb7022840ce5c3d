/*
 * Configures a read-only Kendo grid over reconciliation results: its columns, three calculated
 * amount columns, counts of linked bank and GL statements, default sort, and two detail grids
 * shown one after another. FillPredefinedSettingsView reads the calculated-field settings through
 * CalcFieldsConfig, cast to the same RcnBnkGlResultFileConfig type that GetCalcFieldsConfigFactory
 * requests. In select mode, ConfigureViewCommandDynamic adds a command column with two buttons.
 * The buttons link to manual reconciliation and to reconciliation results, filtered by the row's
 * account and reconciliation date. In every other mode it uses the base command column.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI.Fluent;

using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;

using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Controllers.ManualRcn;
using BRADEREX.Reconciliation.BL.Data;
using AutoMapper;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
	/// <summary>
	/// Grid model for displaying RcnBnkGlResult Index.cshtml
	/// </summary>
	public class RcnBnkGlResultIndexModel : BaseReadOnlyModel<RcnBnkGlResultVM, long> {
		#region Constructors

		/// <summary>
		/// Ctor
		/// </summary>
		public RcnBnkGlResultIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) {
		}

		#endregion //Constructors
		#region Overrides

		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() {
			// The second type argument is object. The resulting config supplies the formatted
			// total and discrepancy columns added below.
			return GetCalcFieldsConfig<RcnBnkGlResultFileConfig, object>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView) {
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");
			// The 'as' cast gives null when CalcFieldsConfig is not a RcnBnkGlResultFileConfig,
			// and that null is then passed to every AddCalcColumn call.
			var cfg = CalcFieldsConfig as RcnBnkGlResultFileConfig;
			// Each AddColumn passes long as its second type argument, matching the model's key
			// type rather than the column's property type.
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ResTp);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.IsManual);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.StartDateTime);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Job.ExecuteUser.Code);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ReconciliationDate);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Job.Id);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Id);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.ResNum);
			parametersView.AddCalcColumn(cfg, t => t.TotalBankFormatted);
			parametersView.AddCalcColumn(cfg, t => t.TotalGLFormatted);
			parametersView.AddCalcColumn(cfg, t => t.DiscrepancyFormatted);
			// Counts the Id values of the linked BnkStatement rows in Entities1, shown under the
			// SR.BankStatementsNumber header; the next line does the same for GlStatement rows in
			// Entities2.
			parametersView.AddColumnDetailAggregate<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long, BnkStatement, long>(entity => entity.Entities1, detail => detail.Id, SR.BankStatementsNumber, AggregateFunction.Count);
			parametersView.AddColumnDetailAggregate<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long, GlStatement, long>(entity => entity.Entities2, detail => detail.Id, SR.GlStatementsNumber, AggregateFunction.Count);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Rule.Code);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Process.Code);
			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Run.Activity);


			#region Identifier column

			parametersView.AddColumn<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Id);

			#endregion //Identifier column
			#region Sorting

			// Descending Id puts the highest Id first.
			parametersView.AddSorting<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(entity => entity.Id, OrderDirection.Desc);

			#endregion //Sorting

			#region Details

			parametersView.AddDetail<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(r => r.Entities1, 1);
			parametersView.AddDetail<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, long>(k => k.Entities2, 1);
			// OneAfterAnother is the layout for the two detail grids registered just above.
			parametersView.DetailConfiguration = new DetailConfiguration {
				Mode = DetailMode.OneAfterAnother
			};
			parametersView.ColumnsWidthBestFit = true;
			parametersView.AllowFrozenColumns = true;
			#endregion //Details

		}

		#endregion //Overrides
		public override void ConfigureViewCommandDynamic(GridColumnFactory<object> columnFactory)
		{
			if (columnFactory == null)
				throw new ArgumentNullException("columnFactory");

			// Only select mode gets the custom navigation buttons.
			if (ShowMode == GridShowMode.Select){

				var entityName = this.EntityType.FullName;

				var mnlRcnBaseLink = ControllerTools.GetControllerActionLink<ManualRcnController>(c => c.IndexByFilters(null, null, null));

				var rcnResultsBaseLink = ControllerTools.GetControllerActionLink<RcnBnkGlResultController>(c => c.IndexByFilters(null, null, null));

				// Grid field names are the entity's full type name with dots turned into
				// underscores plus the property path. For example, a type named A.B.RcnBnkGlResult
				// gives A_B_RcnBnkGlResult_Account_Master_Id.
				var idPropName = entityName.Replace('.', '_') + "_Account_Master_Id";
				var creationDatePropName = entityName.Replace('.', '_') + "_ReconciliationDate";

				// The server-side Template reads the row object by reflection. The ClientTemplate
				// builds the same two links in the browser through utils.history.setUrlParams from
				// the same field names; the doubled braces in it become literal braces.
				columnFactory.Template(template =>
				{
					dynamic rowData = template;
					// The row type must expose a public field with exactly this name, because
					// GetField finds fields, not properties.
					var accountId = rowData.GetType().GetField(idPropName).GetValue(template);
					dynamic row = template;
					// The 'as' cast yields null when the value is not a DateTime; then
					// creationDate?.ToString gives null and recDateTime is left empty. Otherwise
					// the "o" format produces a round-trip ISO 8601 timestamp, which is
					// URL-encoded.
					var creationDate = row.GetType().GetField(creationDatePropName).GetValue(template) as DateTime?;
					// accountId is appended without URL encoding, unlike the date.
					var mnlRcnLink = mnlRcnBaseLink + "&accountId=" + accountId + "&recDateTime=" + HttpUtility.UrlEncode(creationDate?.ToString("o"));
					var rcnResultsLink = rcnResultsBaseLink + "&accountId=" + accountId + "&recDateTime=" + HttpUtility.UrlEncode(creationDate?.ToString("o"));
					return $"<span class='card-link btn btn-secondary grid-btn-link' data-card-link='{mnlRcnLink}' title='{SR.ManualRcn}'>{SR.GoToManualReconciliationBtn}</span>\r\n   <span class='card-link btn btn-secondary grid-btn-link' data-card-link='{rcnResultsLink}' title='{SR.ReconciliationResult}'>{SR.ResultsBtn}</span>";
				})
				.Title("").Width(145).Locked(HasFrozenColumns()).Lockable(false).HtmlAttributes(new {@class = "nn-position-sticky-column" })
				.ClientTemplate((
					   $"<span class='card-link btn btn-secondary grid-btn-link'\r\n    data-card-link='#= utils.history.setUrlParams('{mnlRcnBaseLink}', {{accountId:{idPropName},recDateTime:{creationDatePropName}}}) #'\r\n        title='{SR.ManualRcn}'>{SR.GoToManualReconciliationBtn}</span>\r\n    <span class='card-link btn btn-secondary grid-btn-link'\r\n    data-card-link='#= utils.history.setUrlParams('{rcnResultsBaseLink}', {{accountId:{idPropName},recDateTime:{creationDatePropName}}}) #'\r\n        title='{SR.ReconciliationResult}'>{SR.ResultsBtn}</span>"));
			}else{
				base.ConfigureViewCommandDynamic(columnFactory);
			}
		}

	}

}
