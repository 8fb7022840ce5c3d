/*
 * Specialises the generic cash loader for budget codes. Code groupings are built either from raw
 * rows or from the BudgetCode query. The "CPW_BC_EMPTY" key stands for flows without a budget code
 * and is turned into BudgetCode == null when filtering. Every other grouping type is delegated to
 * the base. Directions come from the budget category: Debit maps to Debit and anything else to
 * Credit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.CPW
{
	public class BudgetCashDataLoader : BaseCashDataLoader<BudgetCode, int>
	{
		public BudgetCashDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr)
			: base(config, loadAllRows, showCodeDescr)
		{
		}

		/// <summary>
		/// Returns null when no accounts are loaded. Otherwise only a Debit direction makes the
		/// totals call run with its debit flag set.
		/// </summary>
		public override CashGridDataItem GetInitialData(string key, TrxDirection direction, IReadOnlyList<string> codes, bool onlyHeader)
		{
			if (this.Accounts.Count == 0)
				return null;

			return new CashGridDataItem
			{
				Code = key,
				Totals = onlyHeader
					? new decimal[Columns.Count]
					: GetTotalByCodesByGroupings(codes, null, 0, null, direction == TrxDirection.Debit),
				Direction = direction
			};
		}

		protected override EntityMapMetaData GetCodeCategoryMetadata()
		{
			return EntityMetaDataManager.EntityMetaData(typeof(BudgetCategory));
		}

		protected override IReadOnlyList<CashFlowsGroup> GetFlowsGroupsByGrouping(
			IEnumerable<CashGridRawData<CashFlowStatus>> q, CashGridGrouping grouping)
		{
			if (grouping == null) throw new ArgumentNullException(nameof(grouping));
			if (grouping.Type != CashGridGroupingType.Code)
				return base.GetFlowsGroupsByGrouping(q, grouping);

			var lst = new List<CashFlowsGroup>();

			// Sorting before grouping makes the groups come out in ascending code order.
			foreach (var group in q
				.OrderBy(f => f.Code)
				.GroupBy(f => f.Code))
			{
				// Every key other than the empty-code key must exist in CodesList when
				// descriptions are shown, because First throws on no match. The empty-code key
				// gets a localized label.
				var name = group.Key != "CPW_BC_EMPTY"
					? group.Key + (this._showCodeDescription
						? CODE_DESCR_SEPARATOR + this.CodesList.First(x => x.Code == group.Key).Description
						: string.Empty)
					: SR.EmptyBudgetCode;

				// The group's direction is taken from its first raw row.
				lst.Add(new CashFlowsGroup(group.Key, name, group.First().Direction));
			}

			return lst;
		}

		protected override IReadOnlyList<CashFlowsGroup> GetFlowsGroupsByGrouping(IQueryable<BudgetCode> q,
			CashGridGrouping grouping,
			IReadOnlyList<string> codes)
		{
			if (grouping == null) throw new ArgumentNullException(nameof(grouping));
			if (grouping.Type != CashGridGroupingType.Code)
				return base.GetFlowsGroupsByGrouping(q, grouping, codes);

			var lst = new List<CashFlowsGroup>();

			foreach (var budgetCode in q.OrderBy(f => f.Code))
			{
				var name = budgetCode.Code;

				if (this._showCodeDescription)
					name += CODE_DESCR_SEPARATOR + budgetCode.Description;

				// Direction follows the code's category: Debit becomes Debit, any other category
				// direction becomes Credit.
				lst.Add(new CashFlowsGroup(budgetCode.Code, name, budgetCode.Category.Direction == BudgetCategoryDirection.Debit ? TrxDirection.Debit : TrxDirection.Credit));
			}

			// The empty-code group is appended last, as Credit, only when the requested codes
			// include it.
			if (codes.Any(c => c == "CPW_BC_EMPTY"))
				lst.Add(new CashFlowsGroup("CPW_BC_EMPTY", SR.EmptyBudgetCode, TrxDirection.Credit));

			return lst;
		}

		protected override IQueryable<CashFlow> GetFilteredByGrouping(IQueryable<CashFlow> q,
			CashGridGrouping grouping,
			string param)
		{
			if (grouping == null) throw new ArgumentNullException(nameof(grouping));
			if (grouping.Type != CashGridGroupingType.Code)
				return base.GetFilteredByGrouping(q, grouping, param);

			// The empty-code key selects flows with no budget code at all, not a code with that
			// text.
			return param != "CPW_BC_EMPTY"
				? q.Where(c => c.BudgetCode.Code == param)
				: q.Where(c => c.BudgetCode == null);
		}

		protected override IQueryable<CashFlow> GetFilteredByCodes(IQueryable<CashFlow> q, IReadOnlyList<string> codes)
		{
			// When the empty-code key is requested, flows without a budget code are kept alongside
			// those whose code is listed.
			return codes.Any(c => c == "CPW_BC_EMPTY")
				? q.Where(c => c.BudgetCode == null || codes.Contains(c.BudgetCode.Code))
				: q.Where(c => codes.Contains(c.BudgetCode.Code));
		}

		protected override TrxDirection GetCodeDirection(IQueryable<BudgetCode> q)
		{
			// An empty query yields null here, which falls through to Credit.
			return q.FirstOrDefault()?.Category.Direction == BudgetCategoryDirection.Debit
				? TrxDirection.Debit
				: TrxDirection.Credit;
		}
	}
}
