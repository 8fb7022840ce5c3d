/*
 * Flow-code loader for the cash grid. It supplies the SubCategory and Code groupings on top of the
 * base loader, in two parallel forms: LINQ over raw rows already loaded from SQL, and queries over
 * FlowCode and CashFlow entities. Each grouping type has a matching filter, so a group built for a
 * key can later be narrowed with that same key. Any grouping type not handled here is passed to
 * the base class.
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
    public class FlowCashDataLoader : BaseCashDataLoader<FlowCode, int>
    {
        #region Constructor
        public FlowCashDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr) : base(config, loadAllRows, showCodeDescr)
        {
        }
        #endregion
        #region Methods
        //Helpers
        #region GetInitialData
        public override CashGridDataItem GetInitialData(string key, TrxDirection direction, IReadOnlyList<string> codes, bool onlyHeader)
        {
            // With no accounts the result is null. onlyHeader gives zero totals, one per column;
            // otherwise the totals are computed from the codes, with a flag telling whether the
            // direction is Debit.
            if (Accounts.Count > 0)
            {
                var data = new CashGridDataItem
                {
                    Code = key,
                    Totals = onlyHeader
                        ? new decimal[Columns.Count]
                        : GetTotalByCodesByGroupings(codes, null, 0, null, direction == TrxDirection.Debit),
                    Direction = direction
                };
                return data;
            }
            return null;
        }
        #endregion
        #region GetCodeCategoryMetadata
        protected override EntityMapMetaData GetCodeCategoryMetadata()
        {
            return EntityMetaDataManager.EntityMetaData(typeof(FlowSubcategory));
        }
        #endregion
        #region GetFlowsGroupsByGrouping(grouping)
        protected override IReadOnlyList<CashFlowsGroup> GetFlowsGroupsByGrouping(IEnumerable<CashGridRawData<CashFlowStatus>> q,
            CashGridGrouping grouping)
        {
            if (grouping == null)
            {
                throw new ArgumentNullException(nameof(grouping));
            }

            switch (grouping.Type)
            {
                case CashGridGroupingType.Code:
                    //має бути 2 відповідні способи групування, один в SQL-запит, інший - у LINQ
                    var flowsGroups = new List<CashFlowsGroup>();
                    // Each distinct code becomes one group, sorted by code, and its direction is
                    // taken from the group's first row. First throws if the code is missing from
                    // CodesList while descriptions are shown.
                    foreach (var group in q.OrderBy(f => f.Code).GroupBy(f => f.Code))
                    {
                        string name = group.Key;
                        if (_showCodeDescription)
                        {
                            name = name + CODE_DESCR_SEPARATOR + CodesList.First(x => x.Code == group.Key).Description;
                        }
                        flowsGroups.Add(new CashFlowsGroup(group.Key, name, group.First().Direction));
                    }
                    return flowsGroups;
                case CashGridGroupingType.SubCategory:
                    {
                        //має бути 2 відповідні способи групування, один в SQL-запит, інший - у LINQ
                        var flowsGroupsOut = new List<CashFlowsGroup>();
                        // The subcategory description is taken from the first code in CodesList
                        // that belongs to the subcategory, and First throws if none does.
                        foreach (var group in q.OrderBy(f => f.CatCode).GroupBy(f => f.CatCode))
                        {
                            flowsGroupsOut.Add(new CashFlowsGroup(group.Key, CodesList.First(x => x.FlowSubcategory.Code == group.Key).FlowSubcategory.Description, group.First().Direction));
                        }
                        return flowsGroupsOut;
                    }
            }
            return base.GetFlowsGroupsByGrouping(q, grouping);
        }
        protected override IReadOnlyList<CashFlowsGroup> GetFlowsGroupsByGrouping(IQueryable<FlowCode> q, CashGridGrouping grouping, IReadOnlyList<string> codes)
        {
            if (grouping == null)
            {
                throw new ArgumentNullException(nameof(grouping));
            }
            switch (grouping.Type)
            {
                case CashGridGroupingType.SubCategory:
                    {
                        //має бути 2 відповідні способи групування, один в SQL-запит, інший - у LINQ
                        var flowsGroups = new List<CashFlowsGroup>();
                        // Groups are ordered by subcategory Id rather than by code, and the
                        // direction comes from the subcategory itself.
                        foreach (var cat in q.OrderBy(f => f.FlowSubcategory.Id)
                                 .GroupBy(f => f.FlowSubcategory))
                        {
                            flowsGroups.Add(new CashFlowsGroup(cat.Key.Code, cat.Key.Description, cat.Key.Direction));
                        }
                        return flowsGroups;
                    }
                case CashGridGroupingType.Code:
                    {
                        //має бути 2 відповідні способи групування, один в SQL-запит, інший - у LINQ
                        var flowsGroups = new List<CashFlowsGroup>();
                        // Each FlowCode is already one group, so no GroupBy is needed here. The
                        // direction is read from the code's subcategory.
                        foreach (var code in q.OrderBy(f => f.Code))
                        {
                            string name = code.Code;
                            if (_showCodeDescription)
                            {
                                name = name + CODE_DESCR_SEPARATOR + code.Description;
                            }
                            flowsGroups.Add(new CashFlowsGroup(code.Code, name, code.FlowSubcategory.Direction));
                        }
                        return flowsGroups;
                    }
            }
            return base.GetFlowsGroupsByGrouping(q, grouping, codes);
        }
        #endregion
        #region GetFilteredByCodes
        protected override IQueryable<CashFlow> GetFilteredByCodes(IQueryable<CashFlow> q,
            IReadOnlyList<string> codes)
        {
            return q.Where(c => codes.Contains(c.FlowCode.Code));
        }
        #endregion
        #region GetCodeDirection
        protected override TrxDirection GetCodeDirection(IQueryable<FlowCode> q)
        {
            // The direction of the first code's subcategory, or Undefined when the query is empty.
            var code = q.FirstOrDefault();
            return code?.FlowSubcategory.Direction ?? TrxDirection.Undefined;
        }
        #endregion
        #region GetFilteredByGrouping
        protected override IQueryable<CashFlow> GetFilteredByGrouping(IQueryable<CashFlow> q, CashGridGrouping grouping, string param)
        {
            if (grouping == null)
            {
                throw new ArgumentNullException(nameof(grouping));
            }

            switch (grouping.Type)
            {
                case CashGridGroupingType.SubCategory:
                    return q.Where(c => c.FlowCode.FlowSubcategory.Code == param);
                case CashGridGroupingType.Code:
                    return q.Where(c => c.FlowCode.Code == param);
            }
            return base.GetFilteredByGrouping(q, grouping, param);
        }
        protected override IQueryable<FlowCode> GetFilteredByGrouping(IQueryable<FlowCode> q,
            CashGridGrouping grouping, string param)
        {
            if (grouping == null)
            {
                throw new ArgumentNullException(nameof(grouping));
            }

            switch (grouping.Type)
            {
                case CashGridGroupingType.SubCategory:
                    // Only SubCategory needs a filter on codes here; Code and all other types use
                    // the base filter.
                    return q.Where(c => c.FlowSubcategory.Code == param);
            }
            return base.GetFilteredByGrouping(q, grouping, param);
        }
        #endregion
        #region GetCodesImpl
        protected override IQueryable<FlowCode> GetCodesImpl()
        {
            // The subcategory is eager-fetched so that later reads of FlowSubcategory on each code
            // come with the code query.
            return EagerFetch.Fetch(base.GetCodesImpl(), x => x.FlowSubcategory);
        }
        #endregion
        #endregion
    }
}
