/*
 * Flow loader for the balance grid, where each row key is an account master code. Initial balances
 * and row totals are computed per account, and raw rows carry an extra ACC.CODE column.
 * GetDimensionsSQL appends that column and FillDimensionsData reads it right after the base
 * dimensions, so the two must stay in the same order. LoadRawData loads the base raw data first
 * and then the aggregate data.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EagerFetch = MiroLin.BL.EagerFetch;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public class FlowBalanceDataLoader: FlowCashDataLoader
    {
        public FlowBalanceDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr) : base(config, loadAllRows, showCodeDescr)
        {
        }
        /// <summary>
        /// Always returns exactly one value: the account total for the key, or a single zero when
        /// there are no accounts.
        /// </summary>
        public override IReadOnlyList<decimal> GetInitialBalance(string key, bool loadFull)
        {
            return (Accounts.Count > 0)
                ? new[] { GetTotalAgrByAcc(key, loadFull) }
                : new decimal[1];
        }
    
        /// <summary>
        /// Returns null when no accounts are configured. If no account matches the key, Code and
        /// Name stay null but the totals are still built.
        /// </summary>
        public override CashGridDataItem GetInitialData(string key, TrxDirection direction, IReadOnlyList<string> codes, bool onlyHeader)
        {
            if (Accounts.Count == 0)
            {
                return null;
            }
            var account = Accounts.FirstOrDefault(a => a.Master.Code == key);
            var data = new CashGridDataItem
            {
                Code = account?.Master.Code,
                Name = account?.Master.Code,
                Totals = onlyHeader
                    ? new decimal[Columns.Count]
                    : GetTotalByCodesByGroupings(codes, key, 0, null, false)
            };
            return data;
        }
    
        protected override IQueryable<CashFlow> GetFilteredByAcc(IQueryable<CashFlow> q, ICashGridPeriod date, string param)
        {
            return q.Where(c => c.Account.Master.Code == param);
        }
    
        /// <summary>
        /// Counts the leading groupings before the first Code or SubCategory grouping; with neither
        /// present, the count equals Groupings.Count. For example, with groupings [Status, Code]
        /// the count is 1, so level 3 gives 2 &gt; 1, which is true, while level 2 gives false.
        /// </summary>
        protected override bool UseDefaultDirection(string key, int level)
        {
            var lastCodeLevel = 0;
            foreach (var grouping in Groupings)
            {
                if (grouping.Type == CashGridGroupingType.Code)
                {
                    break;
                }
                if (grouping.Type == CashGridGroupingType.SubCategory)
                {
                    break;
                }
                lastCodeLevel++;
            }
            return level - 1 > lastCodeLevel;
        }
        /// <summary>
        /// When Status is the first grouping, the status groups get no direction at all.
        /// </summary>
        protected override TrxDirection GetDirectionOfFlowsGroupedByStatus(IQueryable<CashGridRawData<CashFlowStatus>> group)
        {
            if (Groupings.Count > 0 && Groupings[0].Type == CashGridGroupingType.Status)
            {
                return TrxDirection.Undefined;
            }
            return base.GetDirectionOfFlowsGroupedByStatus(group);
        }
        protected override TrxDirection GetDirectionOfFlowsGroupedByStatus(IQueryable<FlowCode> group)
        {
            if (Groupings.Count > 0 && Groupings[0].Type == CashGridGroupingType.Status)
            {
                return TrxDirection.Undefined;
            }
            return base.GetDirectionOfFlowsGroupedByStatus(group);
        }
        protected override int FillDimensionsData(IDataReader r, CashGridRawData<CashFlowStatus> item, int index)
        {
            if (r == null)
            {
                throw new ArgumentNullException(nameof(r));
            }
    
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
    
            // The base call returns the last column index it read, so the pre-increment reads the
            // ACC.CODE column appended by GetDimensionsSQL.
            index = base.FillDimensionsData(r, item, index);
            item.Account = r.GetString(++index);
            return index;
        }
        protected override string GetDimensionsSQL()
        {
            return base.GetDimensionsSQL() + ",ACC.CODE";
        }
        protected override IQueryable<CashGridRawData<CashFlowStatus>> GetFilteredByParam(IQueryable<CashGridRawData<CashFlowStatus>> q, string param)
        {
            return q.Where(x => x.Account == param);
        }
        public override void LoadRawData()
        {
            base.LoadRawData();
            LoadRawAgrData();
        }
    }
}
