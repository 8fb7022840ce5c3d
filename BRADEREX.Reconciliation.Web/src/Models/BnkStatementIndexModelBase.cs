/*
 * Builds the read-only index model for bank statements. A concrete class binds the generic base to
 * BnkStatementVM, and the base supplies the calculated-field configuration plus predefined grid
 * columns, quick filters and property-grid fields. The grid and property-grid methods both cast
 * CalcFieldsConfig to the BnkStatementCalcFieldsConfig type requested in
 * GetCalcFieldsConfigFactory, so that they can add formatted amount columns. The main grid drops
 * paging for continuous scrolling and is sorted by transaction date.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Reconciliation.Web.Models
{
	[DisplayEntityName("BnkStatement", typeof(BRADEREX.Reconciliation.BL.SR))]
	public class BnkStatementIndexModel : BnkStatementIndexModelBase<BnkStatementVM>
	{
		/// <summary>
		/// Fixes the entity type to BnkStatementVM and passes both arguments to the base unchanged.
		/// </summary>
		public BnkStatementIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}
	}

	/// <summary>
	/// The constraint lets the column expressions below, written against BnkStatement, apply to any
	/// derived statement type.
	/// </summary>
	public abstract class BnkStatementIndexModelBase<TBnkStatement> : BaseReadOnlyModel<TBnkStatement, long> where TBnkStatement : BnkStatement
	{
		protected BnkStatementIndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }


		/// <summary>
		/// The config type named here is the one the view methods later cast CalcFieldsConfig back
		/// to, so the two must be changed together.
		/// </summary>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() => base.GetCalcFieldsConfig<BnkStatementCalcFieldsConfig<TBnkStatement>, BRADEREX.Reconciliation.BL.Data.GlTypesFieldData>();


		/// <summary>
		/// True only for ids 3, 4 and 5: for example, n = 4 gives true and n = 6 gives false. It is
		/// virtual, so subclasses can replace the set.
		/// </summary>
		protected virtual bool IsViewNonInheritable(long n) => n == 3 || n == 4 || n == 5;

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if(parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			// The as-cast yields null rather than throwing if CalcFieldsConfig is some other type.
			var config = CalcFieldsConfig as BnkStatementCalcFieldsConfig<TBnkStatement>;

			parametersView.ColumnsWidthBestFit = true;
			parametersView.AllowFrozenColumns = true;

			// Paging is switched off and endless scrolling switched on together, so rows load as
			// the user scrolls instead of page by page.
			parametersView.PagingDisabled = true;
			parametersView.ForeverScroll = true;

			// Aggregates the comment Id with Count, which gives a comment count column.
			parametersView.AddColumn<BnkStatementComment, long>(entity => entity.Id, null, AggregateFunction.Count, false, true);


			parametersView.AddColumn<BnkStatement, long>(entity => entity.RecState, null, default(AggregateFunction), false, true);
			// Reaches from each statement through its Results links to each run's Activity and
			// shows the Max of those values.
			parametersView.AddColumnDetailAggregate<BnkStatement, long, RcnBnkGl2Bnk, long>(entity => entity.Results, detail => detail.Result.Run.Activity, BRADEREX.Reconciliation.BL.SR.ReconciliationResultActivity, AggregateFunction.Max);
			// Unlike the neighbouring columns, this one and the next pass an SR resource string
			// instead of null as the second argument.
			parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.AccOwner.Code, BRADEREX.Reconciliation.BL.SR.Company, default(AggregateFunction), false, true);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.Account.Master.Code, BRADEREX.Reconciliation.BL.SR.Account, default(AggregateFunction), false, true);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code, null, default(AggregateFunction), false, true);

			// These columns pass only the expression and rely on the method's default arguments
			// for everything else.
			parametersView.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.ValueDate);
			// Shows the formatted counter-value amount from the calc config rather than a raw
			// entity field.
			parametersView.AddCalcColumn(config, b => b.CntrvAmountFormatted);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.Description);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);

			// Orders by transaction date with default(OrderDirection), the enum's zero value.
			parametersView.AddSorting<BnkStatement, long>(t => t.TrnDate, default(OrderDirection));
		}


		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if(parametersFilter == null)
				throw new ArgumentNullException(nameof(parametersFilter));

			parametersFilter.AddFilter<BnkStatement, long>(entity => entity.Account.Master.Code);
			parametersFilter.AddFilter<BnkStatement, long>(entity => entity.StatementTp.Code);
			parametersFilter.AddFilter<BnkStatement, long>(entity => entity.TrnDate);
			parametersFilter.AddFilter<BnkStatement, long>(entity => entity.ValueDate);
			// The quick filter uses the raw Amount field, while the grid shows only the formatted
			// amount.
			parametersFilter.AddFilter<BnkStatement, long>(entity => entity.Amount);
		}


		protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
		{
			if(parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			var config = CalcFieldsConfig as BnkStatementCalcFieldsConfig<TBnkStatement>;

			// The property grid adds the formatted transaction amount, which the main grid lacks,
			// and orders its fields differently.
			parametersView.AddColumn<BnkStatement, long>(entity => entity.StatementTp.Code);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.ValueDate);
			parametersView.AddCalcColumn(config, b => b.CntrvAmountFormatted);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.TrnDate);
			parametersView.AddCalcColumn(config, b => b.TrnAmountFormatted);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.Description);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.DocumentNB);
			parametersView.AddColumn<BnkStatement, long>(entity => entity.ChequeNB);

		}

	}

}
