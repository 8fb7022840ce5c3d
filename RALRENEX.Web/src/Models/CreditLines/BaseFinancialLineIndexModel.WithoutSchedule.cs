/*
 * Builds the predefined grid view for read-only lists of financial lines. The generic model pairs
 * a financial-line calc-field configuration with a column set of direct members, calculated
 * fields, a cash-flow detail and a comment count. The non-generic subclass sets both type
 * arguments to BaseFinancialLine and is the index model that BaseFinancialLineController uses.
 */
namespace RALRENEX.Web.Models.CreditLines
{
	using System;
	using System.Collections.Generic;
	using BRADEREX.Cash.BL.Data;
	using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
	using MiroLin.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.Comments;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using RALRENEX.BL.Setup;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;

	/// <summary>
	/// TFinLineVM must derive from TFinLine, so the grid rows can be read through the TFinLine
	/// column selectors below.
	/// </summary>
	public class BaseFinancialLineIndexModel<TFinLine, TFinLineVM> : BaseReadOnlyModel<TFinLineVM, long> where TFinLine : BaseFinancialLine where TFinLineVM : TFinLine
	{
		public BaseFinancialLineIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return this.GetCalcFieldsConfig<FinancialLineFieldsConfig, FinancialLineFieldData>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));
			// The factory above asks for a FinancialLineFieldsConfig; if CalcFieldsConfig holds
			// any other type, this cast yields null.
			var config = this.CalcFieldsConfig as FinancialLineFieldsConfig;
			parametersView.AddColumn<TFinLine, long>(entity => entity.Code);
			parametersView.AddColumn<TFinLine, long>(entity => entity.Description);
			parametersView.AddCalcColumn(config, t => t.TrnType);
			parametersView.AddCalcColumn(config, t => t.Company);
			parametersView.AddCalcColumn(config, t => t.Counterparty);
			parametersView.AddCalcColumn(config, t => t.Account);
			parametersView.AddColumn<TFinLine, long>(entity => entity.Currency.Id);
			// Value-type members are boxed with as object so that each selector returns object.
			parametersView.AddColumn<TFinLine, long>(entity => entity.Amount as object);
			parametersView.AddColumn<TFinLine, long>(entity => entity.ValidityFrom as object);
			parametersView.AddColumn<TFinLine, long>(entity => entity.ValidityTo as object);
			// Links CashFlow details to their CashFlowsGenerator master through the Generator
			// member.
			parametersView.AddDetailMember<CashFlowsGenerator, long, CashFlow, long>((_, detailEntity) => detailEntity.Generator);
			// Counting EntityComment ids gives each row its number of comments.
			parametersView.AddColumn<EntityComment, long>(entity => entity.Id as object, aggregateFunction: AggregateFunction.Count);
		}
	}

	public class BaseFinancialLineIndexModel : BaseFinancialLineIndexModel<BaseFinancialLine, BaseFinancialLine>
	{
		public BaseFinancialLineIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}
	}
}
