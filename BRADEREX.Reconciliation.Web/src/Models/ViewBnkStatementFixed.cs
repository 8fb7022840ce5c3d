/*
 * Defines a predefined BnkStatement grid with a fixed set of columns: status, account master code,
 * statement type, formatted counter-value amount with sums, value date, formatted transaction
 * amount, transaction date, document number and two descriptions. FillView rejects null arguments,
 * casts the calculated-field config to the type named by CalcFieldsConfigType, and adds plain
 * entity columns and calculated columns drawn from that config.
 */
namespace BRADEREX.Reconciliation.Web.Models
{
	using BRADEREX.Reconciliation.BL.Data;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.CalcFields;
	using System;
	using SR = BRADEREX.Reconciliation.Web.SR;

	[ViewApplicability(Id = "5")]
	public class ViewBnkStatementFixed : BasePredefinedView<BnkStatement, EntityViewParameters>
	{
		#region Overrided Calculated Properties

		/// <summary>
		/// Entity view code
		/// </summary>
		protected override string Code
		{
			get { return SR.Fixed; }
		}

		protected override System.Type CalcFieldsConfigType
		{
			get { return typeof(BnkStatementCalcFieldsConfig<BnkStatement>); }
		}
		#endregion
		#region Constructors

		public ViewBnkStatementFixed(string entityPathSuffix) : base(entityPathSuffix) { }
		#endregion
		#region Overriden Methods

		/// <summary>
		/// View configuration
		/// </summary>
		/// <param name="parametersView">predefined view</param>
		/// <param name="calcFieldsConfig">calculated field configuration</param>
		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			#region The Exceptions
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			if (calcFieldsConfig == null)
				throw new ArgumentNullException("calcFieldsConfig");
			#endregion
			// Both arguments are already known to be non-null, so this explicit cast can fail only
			// with an InvalidCastException when the config is not a
			// BnkStatementCalcFieldsConfig<BnkStatement>.
			var calcConfig = (BnkStatementCalcFieldsConfig<BnkStatement>)calcFieldsConfig;

			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.RecState);
			// The account column gets its caption from the BL resource Acc, passed as the second
			// argument.
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.Account.Master.Code, BRADEREX.Reconciliation.BL.SR.Acc);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.StatementTp.Code);
			var amount = parametersView.AddCalcColumn(calcConfig, c => c.CntrvAmountFormatted);
			// Sums the counter-value amount as a grand total shown in the footer and as a
			// per-group total shown in each group header; Owner is set to the very column the
			// aggregate is attached to.
			amount.Aggregates.Add(new EntityViewColumnAggregate { Owner = amount, Aggregate = AggregateFunction.Sum, Type = ColumnAggregateType.Total | ColumnAggregateType.Grouping, Display = ColumnAggregateDisplay.Footer | ColumnAggregateDisplay.GroupHeader });
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(calcConfig, c => c.TrnAmountFormatted);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.TrnDate);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.DocumentNB);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.Description);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.Description2);
		}
		#endregion
	}
}
