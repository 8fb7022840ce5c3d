/*
 * Provides the shared index listing for financial lines, generic over the line type, its view
 * model and its schedule. The listing shows code, description, currency, amount and validity dates
 * from the line itself. Transaction type, company, counterparty and account come from calculated
 * fields supplied by FinancialLineFieldsConfig. It also attaches cash-flow and schedule details
 * and a comment count.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.Tech.BL.Comments;

namespace RALRENEX.Web.Models.CreditLines
{
	/// <summary>
	/// Because TFinLineVM must derive from TFinLine, columns declared on TFinLine paths apply to
	/// the listed view-model type, with long keys throughout.
	/// </summary>
	public class BaseFinancialLineIndexModel<TFinLine, TFinLineVM, TSchedule> : BaseReadOnlyModel<TFinLineVM, long>
		where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
		where TFinLineVM : TFinLine
		where TSchedule : FinLineSchedule<TFinLine>
	{
		public BaseFinancialLineIndexModel(string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Produces the calculated-field configuration from FinancialLineFieldsConfig and
		/// FinancialLineFieldData, and FillPredefinedSettingsView reads it back through
		/// CalcFieldsConfig.
		/// </summary>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() => GetCalcFieldsConfig<FinancialLineFieldsConfig, FinancialLineFieldData>();

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			// The as cast yields null instead of throwing when CalcFieldsConfig is some other
			// configuration type.
			var setup = CalcFieldsConfig as FinancialLineFieldsConfig;

			parametersView.AddColumn<TFinLine, long>(entity => entity.Code);
			parametersView.AddColumn<TFinLine, long>(entity => entity.Description);

			// These four columns are calculated fields rather than entity paths, so their values
			// come from the configuration cast above.
			parametersView.AddCalcColumn(setup, t => t.TrnType);
			parametersView.AddCalcColumn(setup, t => t.Company);
			parametersView.AddCalcColumn(setup, t => t.Counterparty);
			parametersView.AddCalcColumn(setup, t => t.Account);

			parametersView.AddColumn<TFinLine, long>(entity => entity.Currency.Id);
			parametersView.AddColumn<TFinLine, long>(entity => entity.Amount);
			parametersView.AddColumn<TFinLine, long>(entity => entity.ValidityFrom);
			parametersView.AddColumn<TFinLine, long>(entity => entity.ValidityTo);

			// Adds cash flows as a detail of their generator, linked through each cash flow's
			// Generator reference.
			parametersView.AddDetailMember<CashFlowsGenerator, long, CashFlow, long>((_, detailEntity) => detailEntity.Generator, 11L);
			parametersView.AddDetail<TFinLine, long>(entity => entity.Schedule, 12L);

			// Count over EntityComment ids gives the number of comments rather than listing them.
			parametersView.AddColumn<EntityComment, long>(entity => entity.Id, aggregateFunction: AggregateFunction.Count);
		}
	}
}
