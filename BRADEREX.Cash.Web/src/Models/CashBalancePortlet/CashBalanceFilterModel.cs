/*
 * Builds the quick filter of the cash balance chart on top of the cash grid filter model.
 * GetFilterItemsForFill lists the filter's inputs in display order, with RowGroupNumber placing
 * them in five rows. FillFilterEntity turns the two chart settings, held as text, into enum fields
 * of a CashGridFilter. SetRegularValues does the reverse when the form is filled from a saved
 * filter. SetDefaultValues preselects every cash flow status.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Cash.Web.Models.CashBalancePortlet
{
    /// <summary>
    /// Quick filter of the cash balance chart: the cash grid filter's accounts, currencies, dates and
    /// statuses, with the chart type and the grouping of the accounts.
    /// </summary>
    public class CashBalanceFilterModel : CashQFModel
    {
        /// <summary>
        /// Both values are held as text and are only turned into CashBalanceChartType and
        /// CashBalanceChartAccountsGroupingType in FillFilterEntity, so an empty value leaves the
        /// filter's own setting in place.
        /// </summary>
        public string ChartType { get; set; }
        public string BalanceGroupingType { get; set; }

        /// <summary>
        /// The base entity items are yielded first, then the fixed items below. Since this is an
        /// iterator, each item, including its prefiltered ids, is only built when the caller
        /// enumerates that far.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var item in GetFilterEntityItems())
                yield return item;
            // The three group lookups in row 1 are the only ones given the prefilter attribute and
            // PrefilteredIds from their GetPrefiltered methods. The row 2 lookups for accounts,
            // companies, banks, branches and currencies list all records.
            yield return new ParamViewItem { Name = nameof(AccountGroupId), PropertyPath = (string)new PropertyPathInfo(typeof(AccountGroup)), Text = LocalizationHelper.GetEntityCaption(typeof(AccountGroup)), AllowMultipleValue = true, RowGroupNumber = 1, AdditionalAttributes = "lookupUsePredefindedPrefilter='true'", PrefilteredIds = GetPrefilteredAccountGroupIds() };
            yield return new ParamViewItem { Name = nameof(CompanyGroupId), PropertyPath = (string)new PropertyPathInfo(typeof(CompanyGroup)), Text = LocalizationHelper.GetEntityCaption(typeof(CompanyGroup)), AllowMultipleValue = true, RowGroupNumber = 1, AdditionalAttributes = "lookupUsePredefindedPrefilter='true'", PrefilteredIds = GetPrefilteredCompanyGroupIds() };
            yield return new ParamViewItem { Name = nameof(BankGroupId), PropertyPath = (string)new PropertyPathInfo(typeof(BankGroup)), Text = LocalizationHelper.GetEntityCaption(typeof(BankGroup)), AllowMultipleValue = true, RowGroupNumber = 1, AdditionalAttributes = "lookupUsePredefindedPrefilter='true'", PrefilteredIds = GetPrefilteredBankGroupIds() };
            yield return new ParamViewItem { Name = nameof(AccId), PropertyPath = (string)new PropertyPathInfo(typeof(Account2Cash)), Text = LocalizationHelper.GetEntityCaption(typeof(Account2Cash)), AllowMultipleValue = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(CompanyId), PropertyPath = (string)new PropertyPathInfo(typeof(Company)), Text = LocalizationHelper.GetEntityCaption(typeof(Company)), AllowMultipleValue = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(BankId), PropertyPath = (string)new PropertyPathInfo(typeof(Bank)), Text = LocalizationHelper.GetEntityCaption(typeof(Bank)), AllowMultipleValue = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(BranchId), PropertyPath = (string)new PropertyPathInfo(typeof(BankBranch)), Text = LocalizationHelper.GetEntityCaption(typeof(BankBranch)), AllowMultipleValue = true, RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(CurrencyId), PropertyPath = (string)new PropertyPathInfo(typeof(Currency)), Text = LocalizationHelper.GetEntityCaption(typeof(Currency)), AllowMultipleValue = true, RowGroupNumber = 2 };
            // FromDate and ToDate are plain DateTime inputs and may be left empty, unlike TimeStep
            // and DateType, which set AllowEmptyValue to false.
            yield return new ParamViewItem { Name = nameof(FromDate), PrmType = typeof(System.DateTime).FullName, Text = BRADEREX.Cash.BL.SR.FromDate, RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(ToDate), PrmType = typeof(System.DateTime).FullName, Text = BRADEREX.Cash.BL.SR.ToDate, RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(TimeStep), PrmType = typeof(CashDateStep).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.TimeStep, AllowEmptyValue = false, RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(DateType), PrmType = typeof(CashDateType).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.DateType, AllowEmptyValue = false, RowGroupNumber = 3 };
            // Status accepts several values but not none. SetDefaultValues fills it with every
            // CashFlowStatus value.
            yield return new ParamViewItem { Name = nameof(Status), PrmType = typeof(CashFlowStatus).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.Status, AllowMultipleValue = true, AllowEmptyValue = false, RowGroupNumber = 4 };
            // CPWCurrencyId and RefCurrencyId both pick a Currency but are separate inputs with
            // their own captions.
            yield return new ParamViewItem { Name = nameof(CPWCurrencyId), PropertyPath = (string)new PropertyPathInfo(typeof(Currency)), Text = BRADEREX.Cash.BL.SR.Report_Currency, RowGroupNumber = 4 };
            yield return new ParamViewItem { Name = nameof(RefCurrencyId), PropertyPath = (string)new PropertyPathInfo(typeof(Currency)), Text = BRADEREX.Cash.BL.SR.ReferenceCurrency, RowGroupNumber = 4 };
            yield return new ParamViewItem { Name = nameof(QPId), PropertyPath = (string)new PropertyPathInfo(typeof(QuotationPlace)), Text = LocalizationHelper.GetEntityCaption(typeof(QuotationPlace)), RowGroupNumber = 4 };
            yield return new ParamViewItem { Name = nameof(RateDateOption), PrmType = typeof(RateDateOptions).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.RateDateOptions, AllowEmptyValue = false, RowGroupNumber = 4 };
            // Row 5 holds the chart-only settings. Both are required, and their values reach the
            // filter through FillFilterEntity.
            yield return new ParamViewItem { Name = nameof(ChartType), PrmType = typeof(CashBalanceChartType).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.ChartType, AllowEmptyValue = false, RowGroupNumber = 5 };
            yield return new ParamViewItem { Name = nameof(BalanceGroupingType), PrmType = typeof(CashBalanceChartAccountsGroupingType).AssemblyQualifiedName, Text = BRADEREX.Cash.BL.SR.BalanceGroupingType, AllowEmptyValue = false, RowGroupNumber = 5 };
        }

        public override CashViewType GetViewTypeImpl() => CashViewType.Balance;

        public override bool IsCurrencyRequired() => false;

        /// <summary>
        /// The base class fills or creates the filter first. Only the two chart fields are added
        /// here.
        /// </summary>
        protected override CashGridFilter FillFilterEntity(CashGridFilter dest = null)
        {
            var filter = base.FillFilterEntity(dest);
            // Whitespace or null skips the assignment. A text that names no member of the enum
            // makes FastEnum.Parse throw.
            if (!string.IsNullOrWhiteSpace(ChartType))
                filter.ChartType = FastEnum.Parse<CashBalanceChartType>(ChartType);
            if (!string.IsNullOrWhiteSpace(BalanceGroupingType))
                filter.BalanceGroupingType = FastEnum.Parse<CashBalanceChartAccountsGroupingType>(BalanceGroupingType);
            return filter;
        }

        /// <summary>
        /// The base values are set first, and then the two chart settings are read back as text.
        /// </summary>
        protected override void SetRegularValues<T>(T filter)
        {
            base.SetRegularValues(filter);
            // The cast goes through object because T is generic. A filter that is not a
            // CashGridFilter throws InvalidCastException here.
            var src = (CashGridFilter)(object)filter;
            ChartType = SimpleFilterModelHelper.ParseEnumToString(src.ChartType);
            BalanceGroupingType = SimpleFilterModelHelper.ParseEnumToString(src.BalanceGroupingType);
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // Runs after the base defaults, so all statuses replace whatever Status the base set.
            // The chart therefore starts with every cash flow status selected.
            Status = SimpleFilterModelHelper.GetAllValuesAsStringParamFromEnum<CashFlowStatus>();
        }
    }
}
