/*
 * Holds the cash reconciliation statistics-by-date filter as form fields and converts it to and
 * from the CashRcnStatsByDateFilter entity. Company, bank, branch and statement-type selections
 * travel as comma-separated id strings; FillFilterEntity splits them into entity proxies, and
 * SetRegularValues turns the entity's collections back into such strings. GetFilterItemsForFill
 * describes the form's fields in three row groups, and GetDependencies links dependent lookups to
 * the fields they are narrowed by. SetDefaultValues seeds a ten-day date range ending now.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
    /// <summary>
    /// Filter of the cash reconciliation statistics by date: accounts, companies, banks, branches and
    /// statement types as comma-separated id lists over the base date filter.
    /// </summary>
    public class CashRcnStatsByDateFilterModel : RcnStatsByDateFilterModelBase<CashRcnStatsByDateFilter, Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDatePortletRights>
    {
        public string CompanyIds { get; set; }

        public string BankIds { get; set; }

        public string BranchIds { get; set; }

        public string Btcs { get; set; }

        /// <summary>
        /// Static, so it is built on the first GetDependencies call and then shared by every
        /// instance.
        /// </summary>
        static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;

        /// <summary>
        /// Each key is a field whose choices depend on the listed fields. Each tuple names the
        /// source field, the property path on the key field's entity, and the In operator. For
        /// example, selected BankIds narrow AccountIds through Master.Branch.Bank.Id and narrow
        /// BranchIds through Bank.Id.
        /// </summary>
        protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies() => _dependencies ?? (_dependencies = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
        {
            { nameof(AccountIds), new List<Tuple<string, PropertyPathInfo, FilterOperator>> {
                    Tuple.Create(nameof(CompanyIds), new PropertyPathInfo((Account2Cash e) => e.Master.AccOwner.Id), FilterOperator.In),
                    Tuple.Create(nameof(BranchIds), PropertyPathInfo.Create<Account2Cash, long, Account, long>((Account2Cash b) => b.Master, (Account d) => d.Branch.Id), FilterOperator.In),
                    Tuple.Create(nameof(BankIds), PropertyPathInfo.Create<Account2Cash, long, Account, long>((Account2Cash b) => b.Master, (Account d) => d.Branch.Bank.Id), FilterOperator.In)
                }
            },
            { nameof(BranchIds), new List<Tuple<string, PropertyPathInfo, FilterOperator>> {
                    Tuple.Create(nameof(BankIds), new PropertyPathInfo((BankBranch e) => e.Bank.Id), FilterOperator.In),
                }
            }
        });

        public CashRcnStatsByDateFilterModel()
        {
        }

        /// <summary>
        /// Takes an existing filter entity and copies its values into the form fields.
        /// </summary>
        public CashRcnStatsByDateFilterModel(CashRcnStatsByDateFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            InitByFilterEntity(filter);
        }

        protected override CashRcnStatsByDateFilter FillFilterEntity(CashRcnStatsByDateFilter dest = null)
        {
            // The base fills the shared fields and returns the entity; this override only appends
            // to its Companies, Banks, Branches and BTCs sets.
            var filter = base.FillFilterEntity(dest);
            // Blank or null strings add nothing. Otherwise the string is trimmed and split on
            // commas, so "3,7" adds proxies for Company ids 3 and 7.
            if (!string.IsNullOrWhiteSpace(CompanyIds))
                foreach (var item in CompanyIds.Trim().Split(','))
                    filter.Companies.Add(GetEntityProxyById<Company, int>(item));
            if (!string.IsNullOrWhiteSpace(BankIds))
                foreach (var item in BankIds.Trim().Split(','))
                    filter.Banks.Add(GetEntityProxyById<Bank, int>(item));
            if (!string.IsNullOrWhiteSpace(BranchIds))
                foreach (var item in BranchIds.Trim().Split(','))
                    filter.Branches.Add(GetEntityProxyById<BankBranch, int>(item));
            // Statement-type ids are read as short; the other lists are read as int.
            if (!string.IsNullOrWhiteSpace(Btcs))
                foreach (var item in Btcs.Trim().Split(','))
                    filter.BTCs.Add(GetEntityProxyById<BnkStatementType, short>(item));
            return filter;
        }

        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            // Base fields come first, so this filter's fields follow them on the form.
            foreach (var item in base.GetFilterItemsForFill())
                yield return item;
            yield return new ParamViewItem { Name = nameof(AccountIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(Account2Cash)), Text = LocalizationHelper.GetEntityCaption(typeof(Account2Cash)), RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(CompanyIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(Company)), Text = LocalizationHelper.GetEntityCaption(typeof(Company)), RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(BankIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(Bank)), Text = LocalizationHelper.GetEntityCaption(typeof(Bank)), RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(BranchIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(BankBranch)), Text = LocalizationHelper.GetEntityCaption(typeof(BankBranch)), RowGroupNumber = 1 };
            // Rows: 1 holds account, company, bank and branch; 2 holds statement types and users;
            // 3 holds the date fields. ReloadHard is set only here and on DateFilterType.
            yield return new ParamViewItem { Name = nameof(Btcs), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(BnkStatementType)), Text = LocalizationHelper.GetEntityCaption(typeof(BnkStatementType)), ReloadHard = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(UserIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(User)), Text = LocalizationHelper.GetEntityCaption(typeof(User)), RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(DateFilterType), PrmType = typeof(RcnStatsDateFilterType).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.DateFilterType, ReloadHard = true, AllowEmptyValue = false, RowGroupNumber = 3 };
            // DateFrom and DateTo share a client change handler, and their startval and endval
            // classes tell the two ends of the range apart.
            yield return new ParamViewItem { Name = nameof(DateFrom), PrmType = typeof(DateTime).FullName, Text = global::MiroLin.Tech.BL.SR.FromDate, IsRequired = true, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", CssClass = "startval col-lg-3 col-md-6", RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(DateTo), PrmType = typeof(DateTime).FullName, Text = global::MiroLin.Tech.BL.SR.ToDate, IsRequired = true, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", CssClass = "endval col-lg-3 col-md-6", RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(DateStep), PrmType = typeof(DateStep).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.DateStep, AllowEmptyValue = false, RowGroupNumber = 3 };
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // DateFrom is set ten days before the user's current time, and DateTo is set to that
            // current time, read a second time. Both are formatted with the C# date format.
            var date = DateTimeHelper.CurrentUserNow;
            DateFrom = date.AddDays(-10).ToString(BaseLocalizationHelper.CSharpDateFormat);
            DateTo = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat);
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            base.SetRegularValues(filter);
            // T is generic, so the cast goes through object to reach the cash filter type.
            var flt = (CashRcnStatsByDateFilter)(object)filter;
            // Mirrors FillFilterEntity. Each entity set is turned back into an id string, and the
            // two enums are turned into their string values.
            CompanyIds = FromListToStringIds(flt.Companies.AsReadOnlyCollection());
            BankIds = FromListToStringIds(flt.Banks.AsReadOnlyCollection());
            BranchIds = FromListToStringIds(flt.Branches.AsReadOnlyCollection());
            Btcs = FromListToStringIds(flt.BTCs.AsReadOnlyCollection());
            DateStep = EnumExtensions.ToStringEnumVal(flt.DateStep);
            DateFilterType = EnumExtensions.ToStringEnumVal(flt.DateFilterType);
        }
    }
}
