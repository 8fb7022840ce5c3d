/*
 * Defines a predefined BnkStatement grid that switches paging off and ForeverScroll on with a page
 * size of 20. It shows status, account code, statement type, summed counter-value amount, value
 * date, transaction amount, transaction date, document number and two descriptions. FillView
 * rejects null arguments, sets the scrolling options, casts the calculated-field config to the
 * type named by CalcFieldsConfigType, and then registers plain and calculated columns.
 */
namespace BRADEREX.Reconciliation.Web.Models
{
	using BRADEREX.Reconciliation.BL.Data;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.CalcFields;
	using System;
	using SR = BRADEREX.Reconciliation.Web.SR;

	[ViewApplicability(Id = "1")]
	public class ViewBnkStatementScrollable : BasePredefinedView<BnkStatement, EntityViewParameters>
	{
		#region Overrided Calculated Properties

		/// <summary>
		/// Entity view code
		/// </summary>
		protected override string Code
		{
			get { return SR.Scrollable; }
		}

		/// <summary>
		/// Calculated fields config type
		/// </summary> 
		protected override Type CalcFieldsConfigType
		{
			get { return typeof(BnkStatementCalcFieldsConfig<BnkStatement>); }
		}
		#endregion

		#region Constructors

		public ViewBnkStatementScrollable(string entityPathSuffix) : base(entityPathSuffix) { }
		#endregion

		#region Overriden Methods

		/// <summary>
		/// View config. configuration
		/// </summary>
		/// <param name="parametersView">predefined view</param>
		/// <param name="calcFieldsConfig">calculated field configuration</param>
		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			if (calcFieldsConfig == null)
				throw new ArgumentNullException("calcFieldsConfig");

			// The scrolling options are set on the parameters before any column is added;
			// PagingDisabled and ForeverScroll are set together here, with 20 as the page size.
			parametersView.PagingDisabled = true;
			parametersView.ForeverScroll = true;
			parametersView.PageSize = 20;

			// Nulls were rejected above, so this explicit cast can fail only with an
			// InvalidCastException when the config is not a
			// BnkStatementCalcFieldsConfig<BnkStatement>.
			var calcConfig = (BnkStatementCalcFieldsConfig<BnkStatement>)calcFieldsConfig;

			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.RecState);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.Account.Master.Code, BRADEREX.Reconciliation.BL.SR.Acc);
			parametersView.AddColumn<BnkStatement, Int64>(entity => entity.StatementTp.Code);
			var amount = parametersView.AddCalcColumn(calcConfig, c => c.CntrvAmountFormatted);
			// Sums the counter-value amount both as a grand total in the footer and per group in
			// each group header, with Owner pointing back at the amount column itself.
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
