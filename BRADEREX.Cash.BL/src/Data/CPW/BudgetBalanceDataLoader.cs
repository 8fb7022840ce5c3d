/*
 * Extends the budget cash loader so that rows are keyed by account code. ACC.CODE is appended to
 * the dimension SQL, and FillDimensionsData reads it into each raw row's Account. Flows and raw
 * rows are filtered by that account code. After the base raw load, aggregated data is also loaded,
 * which GetInitialBalance totals per account. When the first grouping is by status, flow direction
 * is forced to Credit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.CPW
{
	public class BudgetBalanceDataLoader : BudgetCashDataLoader
	{
		public BudgetBalanceDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr)
			: base(config, loadAllRows, showCodeDescr)
		{
		}

		public override IReadOnlyList<decimal> GetInitialBalance(string key, bool loadFull)
		{
			// With no accounts the result is a single zero; otherwise it is a one-element list
			// with the aggregated total for the account key.
			return this.Accounts.Count == 0 ? new decimal[1] : new[] { this.GetTotalAgrByAcc(key, loadFull) };
		}

		public override CashGridDataItem GetInitialData(string key, TrxDirection direction, IReadOnlyList<string> codes, bool onlyHeader)
		{
			if (this.Accounts.Count == 0)
				return null;

			// The key may match no account, in which case Code and Name are null; Name also shows
			// the account code.
			var account = this.Accounts.FirstOrDefault(a => a.Master.Code == key);

			return new CashGridDataItem
			{
				Code = account?.Master.Code,
				Name = account?.Master.Code,
				Totals = onlyHeader ? new decimal[Columns.Count] : GetTotalByCodesByGroupings(codes, key, 0, null, false)
			};
		}

		protected override IQueryable<CashFlow> GetFilteredByAcc(IQueryable<CashFlow> q,
			ICashGridPeriod date, string param)
		{
			return q.Where(c => c.Account.Master.Code == param);
		}

		protected override TrxDirection GetDirectionOfFlowsGroupedByStatus(IQueryable<CashGridRawData<CashFlowStatus>> group)
		{
			return Groupings.Count > 0 && Groupings[0].Type == CashGridGroupingType.Status
				? TrxDirection.Credit
				: base.GetDirectionOfFlowsGroupedByStatus(group);
		}

		protected override TrxDirection GetDirectionOfFlowsGroupedByStatus(IQueryable<BudgetCode> group)
		{
			return Groupings.Count > 0 && Groupings[0].Type == CashGridGroupingType.Status
				? TrxDirection.Credit
				: base.GetDirectionOfFlowsGroupedByStatus(group);
		}

		/// <summary>
		/// The default level counts the groupings before the first Code or SubCategory grouping.
		/// For example, [Status, Currency, Code] gives 2, so level 4 returns true (3 &gt; 2) and
		/// level 3 returns false.
		/// </summary>
		protected override bool UseDefaultDirection(string key, int level)
		{
			var defGroupingLvl = 0;

			foreach (var grouping in this.Groupings)
			{
				if (grouping.Type == CashGridGroupingType.Code) break;
				if (grouping.Type == CashGridGroupingType.SubCategory) break;

				defGroupingLvl++;
			}

			return level - 1 > defGroupingLvl;
		}

		protected override int FillDimensionsData(IDataReader r, CashGridRawData<CashFlowStatus> item, int index)
		{
			if (r == null) throw new ArgumentNullException(nameof(r));
			if (item == null) throw new ArgumentNullException(nameof(item));

			index = base.FillDimensionsData(r, item, index);

			// The column right after those read by the base must be ACC.CODE, so this read has to
			// stay aligned with the text appended in GetDimensionsSQL.
			item.Account = r.GetString(++index);

			return index;
		}

		protected override string GetDimensionsSQL()
		{
			return base.GetDimensionsSQL() + @",ACC.CODE";
		}

		protected override IQueryable<CashGridRawData<CashFlowStatus>> GetFilteredByParam(
			IQueryable<CashGridRawData<CashFlowStatus>> q, string param)
		{
			return q.Where(x => x.Account == param);
		}

		public override void LoadRawData()
		{
			// The base raw load runs first, and the aggregated data is loaded after it.
			base.LoadRawData();

			this.LoadRawAgrData();
		}
	}
}
