/*
 * Carries the cash grid's quick filter as strings bound from the form and converts them both ways
 * with a CashGridFilter: FillFilterEntity parses the strings into a filter (new or given),
 * SetRegularValues writes a saved filter back into the strings, and SetDefaultValues sets both
 * dates to the user's today. GetDependencies tells the form which lookups narrow others. The
 * getters read typed values from GetFilterEntity or parse the strings directly. GetAccounts
 * evaluates the account selection once per instance and keeps it in _accounts, so later calls
 * return that same array even if the string properties change afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Localization;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    /// <summary>
    /// Quick filter of the cash grid: the form's values as strings, converted to and from the saved
    /// CashGridFilter, and the values the grid model reads (accounts, dates, currencies, statuses).
    /// </summary>
    public class CashQFModel : SimpleGridFilterModel<CashGridFilter>
    {
        /// <summary>
        /// Multi-select id lists; each is parsed by ParseModelPropToFilterCollectionProp into the
        /// matching filter collection and rebuilt by ParseCollectionToString, so both helpers must
        /// agree on the string form.
        /// </summary>
        public string AccountGroupId { get; set; }
        public string CompanyGroupId { get; set; }
        public string BankGroupId { get; set; }
        public string AccId { get; set; }
        public string CompanyId { get; set; }
        public string BankId { get; set; }
        public string BranchId { get; set; }
        public string CurrencyId { get; set; }
        /// <summary>
        /// Enum values are held as names and parsed with FastEnum.Parse; a name that is not a
        /// member of the enum makes the parse throw rather than be ignored.
        /// </summary>
        public string BankBalanceAvailability { get; set; }
        /// <summary>
        /// Flags are held as "true"/"false"; IsTrue reads anything that does not parse as true as
        /// false.
        /// </summary>
        public string OnlyWithDiscrepancy { get; set; }
        public string HideInterco { get; set; }
        /// <summary>
        /// Dates stay strings here and are copied unparsed into the filter; ParseDate turns them
        /// into DateTime only when a getter asks.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string BankBalanceProvider { get; set; }
        public string CashBalanceType { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Single ids for the display currency, the reference currency and the quotation place,
        /// each turned into an entity proxy or null.
        /// </summary>
        public string CPWCurrencyId { get; set; }
        public string RefCurrencyId { get; set; }
        public string QPId { get; set; }
        public string RateDateOption { get; set; }
        public string RateType { get; set; }
        public string DateType { get; set; }
        public string TimeStep { get; set; }
        public string ViewType { get; set; }
        public string ShowAllRows { get; set; }
        public string ExpandAllRows { get; set; }

        /// <summary>
        /// Cache for GetAccounts; null means not yet computed, an empty array means computed with
        /// no match.
        /// </summary>
        private IReadOnlyCollection<Account2Cash> _accounts;

        protected override CashGridFilter FillFilterEntity(CashGridFilter dest = null)
        {
            // With dest given, the existing filter is filled in place, so fields skipped below
            // keep the values it already had.
            var filter = dest ?? new CashGridFilter();
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<AccountGroup, long>(AccountGroupId, filter.AccountGroups);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<CompanyGroup, int>(CompanyGroupId, filter.CompanyGroups);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<BankGroup, int>(BankGroupId, filter.BankGroups);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Account2Cash, long>(AccId, filter.Accounts);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Company, int>(CompanyId, filter.Companies);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Bank, int>(BankId, filter.Banks);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<BankBranch, int>(BranchId, filter.Branches);
            SimpleFilterModelHelper.ParseModelPropToFilterCollectionProp<Currency, string>(CurrencyId, filter.Currencies);
            // A blank id gives null rather than a proxy, clearing the reference on the filter.
            filter.Ccy = GetProxy<Currency, string>(CPWCurrencyId);
            filter.RefCcy = GetProxy<Currency, string>(RefCurrencyId);
            filter.QuotationPlace = GetProxy<QuotationPlace, int>(QPId);
            // Each enum is set only when its string is not blank, so an empty form value leaves
            // the filter's current or default value.
            if (!string.IsNullOrWhiteSpace(BankBalanceAvailability))
                filter.BankBalanceAvailability = FastEnum.Parse<BankBalanceAvailability>(BankBalanceAvailability);
            if (!string.IsNullOrWhiteSpace(BankBalanceProvider))
                filter.BankBalanceProvider = FastEnum.Parse<BankBalanceProvider>(BankBalanceProvider);
            if (!string.IsNullOrWhiteSpace(CashBalanceType))
                filter.CashBalanceType = FastEnum.Parse<CashBalanceType>(CashBalanceType);
            if (!string.IsNullOrWhiteSpace(RateDateOption))
                filter.RateDateOptions = FastEnum.Parse<RateDateOptions>(RateDateOption);
            if (!string.IsNullOrWhiteSpace(RateType))
                filter.RateType = FastEnum.Parse<RateTypeOptions>(RateType);
            if (!string.IsNullOrWhiteSpace(DateType))
                filter.DateType = FastEnum.Parse<CashDateType>(DateType);
            if (!string.IsNullOrWhiteSpace(TimeStep))
                filter.TimeStep = FastEnum.Parse<CashDateStep>(TimeStep);
            // Goes through the virtual GetViewTypeImpl, so a blank ViewType becomes Classic here
            // too.
            filter.ViewType = GetViewTypeImpl();
            // The status list becomes three include flags; for example, a value naming Original
            // and Actual sets IncludeOriginal and IncludeActual and leaves IncludeConfirmed false.
            var statuses = SimpleFilterModelHelper.ParseStringToEnumArray<CashFlowStatus>(Status);
            filter.IncludeOriginal = statuses.Contains(CashFlowStatus.Original);
            filter.IncludeConfirmed = statuses.Contains(CashFlowStatus.Confirmed);
            filter.IncludeActual = statuses.Contains(CashFlowStatus.Actual);
            filter.OnlyWithDiscrepancy = IsTrue(OnlyWithDiscrepancy);
            filter.HideInterco = IsTrue(HideInterco);
            filter.ShowAllRows = IsTrue(ShowAllRows);
            filter.ExpandAll = IsTrue(ExpandAllRows);
            filter.FromDate = FromDate;
            filter.ToDate = ToDate;
            return filter;
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));
            // T is generic, so the cast goes through object; a filter of any type other than
            // CashGridFilter throws InvalidCastException.
            var src = (CashGridFilter)(object)filter;
            AccountGroupId = SimpleFilterModelHelper.ParseCollectionToString(src.AccountGroups);
            CompanyGroupId = SimpleFilterModelHelper.ParseCollectionToString(src.CompanyGroups);
            BankGroupId = SimpleFilterModelHelper.ParseCollectionToString(src.BankGroups);
            AccId = SimpleFilterModelHelper.ParseCollectionToString(src.Accounts);
            CompanyId = SimpleFilterModelHelper.ParseCollectionToString(src.Companies);
            BankId = SimpleFilterModelHelper.ParseCollectionToString(src.Banks);
            BranchId = SimpleFilterModelHelper.ParseCollectionToString(src.Branches);
            CurrencyId = SimpleFilterModelHelper.ParseCollectionToString(src.Currencies);
            // A missing currency gives a null id, which FillFilterEntity reads back as no
            // currency.
            CPWCurrencyId = src.Ccy?.Id;
            RefCurrencyId = src.RefCcy?.Id;
            // The quotation place id is numeric and written invariantly, so it parses back the
            // same under any culture.
            QPId = src.QuotationPlace?.Id.ToStringInvariant();
            BankBalanceAvailability = SimpleFilterModelHelper.ParseEnumToString(src.BankBalanceAvailability);
            BankBalanceProvider = SimpleFilterModelHelper.ParseEnumToString(src.BankBalanceProvider);
            CashBalanceType = SimpleFilterModelHelper.ParseEnumToString(src.CashBalanceType);
            RateDateOption = SimpleFilterModelHelper.ParseEnumToString(src.RateDateOptions);
            RateType = SimpleFilterModelHelper.ParseEnumToString(src.RateType);
            DateType = SimpleFilterModelHelper.ParseEnumToString(src.DateType);
            TimeStep = SimpleFilterModelHelper.ParseEnumToString(src.TimeStep);
            ViewType = SimpleFilterModelHelper.ParseEnumToString(src.ViewType);
            // Rebuilds the status list joined by commas, the form FillFilterEntity reads back into
            // the include flags.
            Status = string.Join(",", src.GetFlowStatuses().Select(SimpleFilterModelHelper.ParseEnumToString));
            // bool.ToString gives "True"; it is lowercased to "true", which IsTrue accepts.
            OnlyWithDiscrepancy = src.OnlyWithDiscrepancy.ToString().ToLowerInvariant();
            HideInterco = src.HideInterco.ToString().ToLowerInvariant();
            ShowAllRows = src.ShowAllRows.ToString().ToLowerInvariant();
            ExpandAllRows = src.ExpandAll.ToString().ToLowerInvariant();
            FromDate = src.FromDate;
            ToDate = src.ToDate;
        }

        protected override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // Today is taken in the user's time zone and formatted with the C# date format and
            // current culture, the form ParseDate converts back.
            var today = DateTimeHelper.CurrentUserNow.ToString(BaseLocalizationHelper.CSharpDateFormat, Cult.Cur());
            FromDate = today;
            ToDate = today;
        }

        /// <summary>
        /// Choosing companies, banks or branches narrows the accounts offered; choosing banks narrows the branches.
        /// </summary>
        protected override Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> GetDependencies()
        {
            // Keys are the dependent fields; each tuple names the driving field, the path on the
            // dependent entity compared to its values, and In. Bank narrows accounts through
            // Master as Account, then Branch.Bank.Id.
            return new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
            {
                { nameof(AccId), new List<Tuple<string, PropertyPathInfo, FilterOperator>> {
                    Tuple.Create(nameof(CompanyId), new PropertyPathInfo((Expression<Func<Account2Cash, int>>)(e => e.Master.AccOwner.Id)), FilterOperator.In),
                    Tuple.Create(nameof(BankId), PropertyPathInfo.Create<Account2Cash, long, Account, long>(x => x.Master, x => x.Branch.Bank.Id), FilterOperator.In) } },
                { nameof(BranchId), new List<Tuple<string, PropertyPathInfo, FilterOperator>> {
                    Tuple.Create(nameof(BankId), new PropertyPathInfo((Expression<Func<BankBranch, int>>)(e => e.Bank.Id)), FilterOperator.In) } }
            };
        }

        /// <summary>
        /// JSON lists of group ids from CashBalancePrefilterHelper, offered when the group lookups
        /// open.
        /// </summary>
        protected string GetPrefilteredAccountGroupIds() => CashBalancePrefilterHelper.GetPrefilteredAccountGroupIdsJSON();
        protected string GetPrefilteredCompanyGroupIds() => CashBalancePrefilterHelper.GetPrefilteredCompanyGroupIdsJSON();
        protected string GetPrefilteredBankGroupIds() => CashBalancePrefilterHelper.GetPrefilteredBankGroupIdsJSON();

        /// <summary>
        /// Virtual so a derived filter can make the currency optional.
        /// </summary>
        public virtual bool IsCurrencyRequired() => true;

        /// <summary>
        /// Blank means Classic; any other value must be a CashViewType name or the parse throws.
        /// </summary>
        public virtual CashViewType GetViewTypeImpl() =>
            string.IsNullOrWhiteSpace(ViewType) ? CashViewType.Classic : FastEnum.Parse<CashViewType>(ViewType);

        /// <summary>
        /// The cash accounts the filter selects: the chosen accounts, narrowed by the chosen companies,
        /// banks, branches, currencies and groups; no choice of a kind leaves that kind open.
        /// </summary>
        public IReadOnlyCollection<Account2Cash> GetAccounts()
        {
            // Returns the cached result; the filter is not read again.
            if (_accounts != null)
                return _accounts;
            // Groups widen the choice: company groups add their companies to cmpIds, bank groups
            // add their banks to bankIds, and account groups give master account ids.
            var f = GetFilterEntity();
            var accIds = f.Accounts.Select(x => x.Id).ToList();
            var cmpIds = f.Companies.Select(x => x.Id).Concat(f.CompanyGroups.SelectMany(g => g.Entities).Select(x => x.Id)).ToList();
            var bankIds = f.Banks.Select(x => x.Id).Concat(f.BankGroups.SelectMany(g => g.Entities).Select(x => x.Id)).ToList();
            var branchIds = f.Branches.Select(x => x.Id).ToList();
            var ccyIds = f.Currencies.Select(x => x.Id).ToList();
            var masterIds = f.AccountGroups.SelectMany(g => g.Entities).Select(x => x.Id).ToList();
            // Loads every Account2Cash into memory, then keeps those passing each test; an empty
            // id list makes its test true. For example, company 5 and nothing else keeps all
            // accounts owned by company 5. The cast to Account runs only when bank or branch ids
            // exist, because || stops at the empty-list check.
            _accounts = IocContainer.Get<IRepository<Account2Cash, long>>().Queryable.ToList()
                .Where(a => (accIds.Count == 0 || accIds.Contains(a.Id))
                    && (cmpIds.Count == 0 || cmpIds.Contains(a.Master.AccOwner.Id))
                    && (bankIds.Count == 0 || bankIds.Contains(((Account)a.Master).Branch.Bank.Id))
                    && (branchIds.Count == 0 || branchIds.Contains(((Account)a.Master).Branch.Id))
                    && (ccyIds.Count == 0 || ccyIds.Contains(a.Master.Currency.Id))
                    && (masterIds.Count == 0 || masterIds.Contains(a.Master.Id)))
                .ToArray();
            return _accounts;
        }

        /// <summary>
        /// True when the selection above has at least one account; this runs GetAccounts and so
        /// fills the cache.
        /// </summary>
        public bool HasAnyEntities() => GetAccounts().Count > 0;

        /// <summary>
        /// These typed values come from GetFilterEntity, not from parsing the strings here.
        /// </summary>
        public Currency GetCurrency() => GetFilterEntity().Ccy;
        public Currency GetRefCurrency() => GetFilterEntity().RefCcy;
        public QuotationPlace GetQP() => GetFilterEntity().QuotationPlace;
        /// <summary>
        /// Parsed on each call; a blank date becomes the user's today with no time.
        /// </summary>
        public DateTime GetFromDateImpl() => ParseDate(FromDate);
        public DateTime GetToDateImpl() => ParseDate(ToDate);
        /// <summary>The day of a day position: its one date, the "to" date.</summary>
        public DateTime GetDateImpl() => GetToDateImpl();
        public CashDateType GetDateTypeImpl() => GetFilterEntity().DateType;
        public CashDateStep GetTimeStepImpl() => GetFilterEntity().TimeStep;
        public RateTypeOptions GetRateTypeImpl() => GetFilterEntity().RateType;
        public DateTime GetRateDateImpl() => GetFilterEntity().RateDate;
        public IList<CashFlowStatus> GetFlowStatusImpl() => GetFilterEntity().GetFlowStatuses();
        public bool IsShowAllRows() => IsTrue(ShowAllRows);
        public bool ExpandAll() => IsTrue(ExpandAllRows);

        /// <summary>Kendo number format with the decimals of the display currency (the user's when none or not stored).</summary>
        public string GetAmountFormatByCurrency()
        {
            // Looks the currency up by id to read DecimalsNumber; no currency, no stored currency
            // or no decimals falls back to the culture's digits. DecimalsNumber 2 gives "n2".
            var ccy = GetCurrency();
            var decimals = (ccy?.Id != null ? IocContainer.Get<IRepository<Currency, string>>().Get(ccy.Id)?.DecimalsNumber : null)
                ?? UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;
            return "n" + decimals.ToStringInvariant();
        }

        /// <summary>
        /// bool.TryParse ignores case, so "True" and "true" are both true; null, empty or other
        /// text gives false.
        /// </summary>
        private static bool IsTrue(string value) => bool.TryParse(value, out var b) && b;

        /// <summary>
        /// Non-blank text is converted by FilterParameterConverter as a DateTime; text it cannot
        /// read is not caught here.
        /// </summary>
        private static DateTime ParseDate(string value) =>
            string.IsNullOrWhiteSpace(value) ? DateTimeHelper.CurrentUserNow.Date : (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(value, null);

        /// <summary>
        /// The id is trimmed before the proxy lookup, so " 7 " and "7" give the same entity.
        /// </summary>
        private TEntity GetProxy<TEntity, TId>(string id) where TEntity : class, IEntity<TId> where TId : IEquatable<TId> =>
            string.IsNullOrWhiteSpace(id) ? null : GetEntityProxyById<TEntity, TId>(id.Trim());
    }
}
