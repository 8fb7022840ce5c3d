/*
 * Maps a CashRcnResultStatsFilter entity to and from the plain string fields of a form.
 * SetRegularValues flattens the entity's company, bank, branch and statement type collections into
 * comma-separated id strings and its enums into strings. FillFilterEntity reverses this, splitting
 * each string and adding entity proxies to the filter the base returns. GetFilterItemsForFill
 * describes the form's inputs row by row, and GetDependencies makes the account choices follow the
 * selected companies, branches and banks. Defaults cover the ten days up to the current user's
 * now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet
{
    /// <summary>
    /// Filter of the cash reconciliation results statistics: company, bank, branch and statement type
    /// selections (comma-separated ids) and the grouping dimension over the base filter.
    /// </summary>
    public class CashRcnResultStatsFilterModel : RcnResultStatsFilterModelBase<CashRcnResultStatsFilter, Account2Cash, CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule, RcnStatsDateFilterType, CashRcnResultStatsRights>
    {
        /// <summary>
        /// Static, so it is shared by every instance: GetDependencies builds it on its first call
        /// and returns the same dictionary after that.
        /// </summary>
        private static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;

        /// <summary>
        /// Each holds ids joined by commas, such as "3,7"; null, empty or whitespace means nothing
        /// is selected for that dimension.
        /// </summary>
        public string CompanyIds { get; set; }
        public string BankIds { get; set; }
        public string BranchIds { get; set; }
        public string BTCIds { get; set; }

        /// <summary>
        /// Holds a RcnStatsDimention value as a string, which FillFilterEntity parses back, so it
        /// must hold a valid value whenever the entity is filled.
        /// </summary>
        public string StatsForEntity { get; set; }

        public CashRcnResultStatsFilterModel()
        { }

        public CashRcnResultStatsFilterModel(CashRcnResultStatsFilter filter)
        {
            // Null is rejected before the filter reaches InitByFilterEntity.
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            InitByFilterEntity(filter);
        }

        /// <summary>
        /// The key names the dependent input, AccountIds. Each tuple names a controlling input, the
        /// account property path it constrains and the In operator. Choosing companies 1 and 2, for
        /// example, limits the accounts to those whose Master.AccOwner.Id is 1 or 2.
        /// </summary>
        protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
        {
            return _dependencies ?? (_dependencies = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
            {
                { "AccountIds", new List<Tuple<string, PropertyPathInfo, FilterOperator>>
                    {
                        new Tuple<string, PropertyPathInfo, FilterOperator>("CompanyIds", new PropertyPathInfo((Expression<Func<Account2Cash, int>>)(e => e.Master.AccOwner.Id)), FilterOperator.In),
                        new Tuple<string, PropertyPathInfo, FilterOperator>("BranchIds", PropertyPathInfo.Create<Account2Cash, long, Account, long>(x => x.Master, x => x.Branch.Id), FilterOperator.In),
                        new Tuple<string, PropertyPathInfo, FilterOperator>("BankIds", PropertyPathInfo.Create<Account2Cash, long, Account, long>(x => x.Master, x => x.Branch.Bank.Id), FilterOperator.In),
                    }
                }
            });
        }

        protected override CashRcnResultStatsFilter FillFilterEntity(CashRcnResultStatsFilter dest = null)
        {
            // The base fills the shared fields first, and the entity it returns is extended here.
            var filter = base.FillFilterEntity(dest);
            // Only whitespace at the outer ends is trimmed, so "3,7" adds proxies for ids 3 and 7,
            // while a space after a comma stays part of the next piece.
            if (!string.IsNullOrWhiteSpace(CompanyIds))
                foreach (var id in CompanyIds.Trim().Split(','))
                    filter.Companies.Add(GetEntityProxyById<Company, int>(id));
            if (!string.IsNullOrWhiteSpace(BankIds))
                foreach (var id in BankIds.Trim().Split(','))
                    filter.Banks.Add(GetEntityProxyById<Bank, int>(id));
            if (!string.IsNullOrWhiteSpace(BranchIds))
                foreach (var id in BranchIds.Trim().Split(','))
                    filter.Branches.Add(GetEntityProxyById<BankBranch, int>(id));
            // Statement types are keyed by short ids, unlike the int ids of the three collections
            // above.
            if (!string.IsNullOrWhiteSpace(BTCIds))
                foreach (var id in BTCIds.Trim().Split(','))
                    filter.BTCs.Add(GetEntityProxyById<BnkStatementType, short>(id));
            // FastEnum.Parse throws on a null or undefined value, so the filter cannot be filled
            // without a valid dimension.
            filter.DimentionForStats = FastEnum.Parse<RcnStatsDimention>(StatsForEntity);
            return filter;
        }

        /// <summary>
        /// Base items come first. RowGroupNumber places the inputs on form rows 1 to 4, and
        /// ReloadHard is set on BTCIds, DateFilterType and StatsForEntity.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var item in base.GetFilterItemsForFill())
                yield return item;
            yield return new ParamViewItem { Name = "AccountIds", PropertyPath = (string)new PropertyPathInfo(typeof(Account2Cash)), Text = LocalizationHelper.GetEntityCaption(typeof(Account2Cash)), AllowMultipleValue = true, RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = "CompanyIds", PropertyPath = (string)new PropertyPathInfo(typeof(Company)), Text = LocalizationHelper.GetEntityCaption(typeof(Company)), AllowMultipleValue = true, RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = "BankIds", PropertyPath = (string)new PropertyPathInfo(typeof(Bank)), Text = LocalizationHelper.GetEntityCaption(typeof(Bank)), AllowMultipleValue = true, RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = "BranchIds", PropertyPath = (string)new PropertyPathInfo(typeof(BankBranch)), Text = LocalizationHelper.GetEntityCaption(typeof(BankBranch)), AllowMultipleValue = true, RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = "BTCIds", PropertyPath = (string)new PropertyPathInfo(typeof(BnkStatementType)), Text = LocalizationHelper.GetEntityCaption(typeof(BnkStatementType)), AllowMultipleValue = true, ReloadHard = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = "ProcessIds", PropertyPath = (string)new PropertyPathInfo(typeof(CashRcnProcess)), Text = LocalizationHelper.GetEntityCaption(typeof(CashRcnProcess)), AllowMultipleValue = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = "RuleIds", PropertyPath = (string)new PropertyPathInfo(typeof(CashRcnRule)), Text = LocalizationHelper.GetEntityCaption(typeof(CashRcnRule)), AllowMultipleValue = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(DateFilterType), PrmType = typeof(RcnStatsDateFilterType).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.DateFilterType, ReloadHard = true, AllowEmptyValue = false, RowGroupNumber = 3 };
            // Both date inputs call the same client-side function on change. The startval and
            // endval classes mark the two ends of the range, and the Period input carries both.
            yield return new ParamViewItem { Name = nameof(DateFrom), PrmType = typeof(DateTime).FullName, Text = MiroLin.Tech.BL.SR.FromDate, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", RowGroupNumber = 3, CssClass = "col-lg-3 col-md-6 startval" };
            yield return new ParamViewItem { Name = nameof(DateTo), PrmType = typeof(DateTime).FullName, Text = MiroLin.Tech.BL.SR.ToDate, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", RowGroupNumber = 3, CssClass = "col-lg-3 col-md-6 endval" };
            yield return new ParamViewItem { Name = nameof(Period), PrmType = typeof(RcnStatsPeriod).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.RcnResPeriod, Modifier = "ENUM_FLAT", OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.onPeriodEnumChange", RowGroupNumber = 4, CssClass = "col-lg-5 col-md-6 startval endval" };
            yield return new ParamViewItem { Name = nameof(StatsForEntity), PrmType = typeof(RcnStatsDimention).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.DimentionForStats, Modifier = "ENUM_FLAT", ReloadHard = true, RowGroupNumber = 4, CssClass = "col-lg-7 col-md-12" };
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // The default range runs from ten days before the current user's now up to now; now on
            // day 20 gives day 10 to day 20, both formatted with CSharpDateFormat.
            DateFrom = DateTimeHelper.CurrentUserNow.AddDays(-10).ToString(BaseLocalizationHelper.CSharpDateFormat);
            DateTo = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat);
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            base.SetRegularValues(filter);
            // T is generic, so the cast goes through object to reach the concrete filter type.
            var entityFilter = (CashRcnResultStatsFilter)((object)filter);
            // An empty collection gives an empty string, which FillFilterEntity then skips, so an
            // empty selection stays empty on the way back.
            CompanyIds = string.Join(",", entityFilter.Companies.Select(c => c.Id));
            BankIds = string.Join(",", entityFilter.Banks.Select(c => c.Id));
            BranchIds = string.Join(",", entityFilter.Branches.Select(c => c.Id));
            BTCIds = string.Join(",", entityFilter.BTCs.Select(c => c.Id));
            // StatsForEntity must be written in a form that FastEnum.Parse accepts in
            // FillFilterEntity.
            StatsForEntity = entityFilter.DimentionForStats.ToStringEnumVal();
            Period = entityFilter.Period.ToStringEnumVal();
            DateFilterType = entityFilter.DateFilterType.ToStringEnumVal();
        }
    }
}
