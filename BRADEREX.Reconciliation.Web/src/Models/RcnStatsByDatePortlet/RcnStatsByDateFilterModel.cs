/*
 * Web model for the reconciliation stats-by-date filter, holding company, bank, branch and BTC
 * choices as comma-separated id strings. SetRegularValues fills those strings from a stored
 * RcnStatsByDateFilter. FillFilterEntity reverses this by splitting each string and adding entity
 * proxies to the filter's collections. GetFilterItemsForFill describes the input fields and their
 * rows. GetDependencies says how one list's choices narrow another's: accounts by company, branch
 * and bank, and branches by bank. SetDefaultValues presets a date range ending at the current
 * user's time.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet
{
    public class RcnStatsByDateFilterModel : RcnStatsByDateFilterModelBase<RcnStatsByDateFilter, Account2Rec, RcnStatsDateFilterType, RcnStatsByDateRights>
    {
        public string CompanyIds { get; set; }

        public string BankIds { get; set; }

        public string BranchIds { get; set; }

        public string Btcs { get; set; }

        /// <summary>
        /// Built on the first call to GetDependencies and then kept in a static field, so every
        /// instance shares the same map.
        /// </summary>
        static Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> _dependencies;
        /// <summary>
        /// Each key names a dependent parameter. Each tuple names a parameter that narrows it, the
        /// entity path compared with that parameter's ids, and the operator. For example, BankIds
        /// "3,7" limits AccountIds to accounts whose Master.Branch.Bank.Id is in {3, 7}.
        /// </summary>
        protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies() => _dependencies ?? (_dependencies = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
        {
            { nameof(AccountIds), new List<Tuple<string, PropertyPathInfo, FilterOperator>> {
                    Tuple.Create(nameof(CompanyIds), new PropertyPathInfo((Account2Rec e) => e.Master.AccOwner.Id), FilterOperator.In),
                    Tuple.Create(nameof(BranchIds), PropertyPathInfo.Create<Account2Rec, long, GeneralSetup.BL.Account, long>((Account2Rec b) => b.Master, (GeneralSetup.BL.Account d) => d.Branch.Id), FilterOperator.In),
                    Tuple.Create(nameof(BankIds), PropertyPathInfo.Create<Account2Rec, long, GeneralSetup.BL.Account, long>((Account2Rec b) => b.Master, (GeneralSetup.BL.Account d) => d.Branch.Bank.Id), FilterOperator.In)
                }
            },
            { nameof(BranchIds), new List<Tuple<string, PropertyPathInfo, FilterOperator>> {
                    Tuple.Create(nameof(BankIds), new PropertyPathInfo((BankBranch e) => e.Bank.Id), FilterOperator.In),
                }
            }
        });

        public RcnStatsByDateFilterModel()
        {
        }

        /// <summary>
        /// Copies the stored filter's values into this model through InitByFilterEntity. A null
        /// filter is rejected at once rather than failing later.
        /// </summary>
        public RcnStatsByDateFilterModel(RcnStatsByDateFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            InitByFilterEntity(filter);
        }
        protected override RcnStatsByDateFilter FillFilterEntity(RcnStatsByDateFilter dest = null)
        {
            // The base fills the common fields, possibly into the given dest, and returns the
            // entity whose collections are then extended here.
            var filter = base.FillFilterEntity(dest);
            // Only the whole string is trimmed before splitting, so "4,9" gives proxies for 4 and
            // 9. A null, empty or blank string adds nothing and leaves the collection as the base
            // returned it.
            if (!string.IsNullOrWhiteSpace(CompanyIds))
                foreach (var item in CompanyIds.Trim().Split(','))
                    filter.Companies.Add(GetEntityProxyById<Company2Rec, int>(item));
            if (!string.IsNullOrWhiteSpace(BankIds))
                foreach (var item in BankIds.Trim().Split(','))
                    filter.Banks.Add(GetEntityProxyById<Bank, int>(item));
            if (!string.IsNullOrWhiteSpace(BranchIds))
                foreach (var item in BranchIds.Trim().Split(','))
                    filter.Branches.Add(GetEntityProxyById<BankBranch, int>(item));
            if (!string.IsNullOrWhiteSpace(Btcs))
                foreach (var item in Btcs.Trim().Split(','))
                    filter.BTCs.Add(GetEntityProxyById<BnkStatementType, short>(item));
            return filter;
        }

        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            // The base parameters come first, then those of this filter.
            foreach (var item in base.GetFilterItemsForFill())
                yield return item;
            // Fields with RowGroupNumber 1 (account, company, bank, branch) share the first row.
            // Group 2 holds BTC and user, and group 3 holds the date settings.
            yield return new ParamViewItem { Name = nameof(AccountIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(Account2Rec)), Text = LocalizationHelper.GetEntityCaption(typeof(Account2Rec)), RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(CompanyIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(Company2Rec)), Text = LocalizationHelper.GetEntityCaption(typeof(Company2Rec)), RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(BankIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(Bank)), Text = LocalizationHelper.GetEntityCaption(typeof(Bank)), RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(BranchIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(BankBranch)), Text = LocalizationHelper.GetEntityCaption(typeof(BankBranch)), RowGroupNumber = 1 };
            // ReloadHard is set only on the BTC field and the date filter type field.
            yield return new ParamViewItem { Name = nameof(Btcs), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(BnkStatementType)), Text = LocalizationHelper.GetEntityCaption(typeof(BnkStatementType)), ReloadHard = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(UserIds), AllowMultipleValue = true, PropertyPath = new PropertyPathInfo(typeof(User)), Text = LocalizationHelper.GetEntityCaption(typeof(User)), RowGroupNumber = 2 };
            // The field is built from the enum's assembly-qualified name and must not be left
            // empty.
            yield return new ParamViewItem { Name = nameof(DateFilterType), PrmType = typeof(RcnStatsDateFilterType).AssemblyQualifiedName, Text = global::BRADEREX.Reconciliation.BL.SR.DateFilterType, ReloadHard = true, AllowEmptyValue = false, RowGroupNumber = 3 };
            // Both date fields are required and call the same client-side function when changed.
            // The startval and endval classes mark them as the range's start and end.
            yield return new ParamViewItem { Name = nameof(DateFrom), PrmType = typeof(DateTime).FullName, Text = global::MiroLin.Tech.BL.SR.FromDate, IsRequired = true, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", CssClass = "startval col-lg-3 col-md-6", RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(DateTo), PrmType = typeof(DateTime).FullName, Text = global::MiroLin.Tech.BL.SR.ToDate, IsRequired = true, OnChangeFunction = "braderex.moduleData[\"braderex.rcnStatsPortlets\"].instance.setMinMaxDateValue", CssClass = "endval col-lg-3 col-md-6", RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(DateStep), PrmType = typeof(DateStep).AssemblyQualifiedName, Text             = SR.DateStep, AllowEmptyValue = false, RowGroupNumber = 3 };
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // DateFrom is set ten days before the current user's time and DateTo to that time,
            // both formatted as dates. The time is read a second time rather than reusing the
            // shifted value.
            var date = DateTimeHelper.CurrentUserNow;
            date = date.AddDays(-10);
            DateFrom = date.ToString(BaseLocalizationHelper.CSharpDateFormat);
            date = DateTimeHelper.CurrentUserNow;
            DateTo = date.ToString(BaseLocalizationHelper.CSharpDateFormat);
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            base.SetRegularValues(filter);
            // T is cast through object, so any filter type other than RcnStatsByDateFilter fails
            // here with an InvalidCastException.
            var flt = (RcnStatsByDateFilter)(object)filter;
            // These strings are the id lists that FillFilterEntity later splits on commas.
            CompanyIds = FromListToStringIds(flt.Companies.AsReadOnlyCollection());
            BankIds = FromListToStringIds(flt.Banks.AsReadOnlyCollection());
            BranchIds = FromListToStringIds(flt.Branches.AsReadOnlyCollection());
            Btcs = FromListToStringIds(flt.BTCs.AsReadOnlyCollection());
            // Both enums are stored in the model as their string values.
            DateStep = EnumExtensions.ToStringEnumVal(flt.DateStep);
            DateFilterType = EnumExtensions.ToStringEnumVal(flt.DateFilterType);
        }
    }
}
