/*
 * Builds the rows of a credit line report portlet from financing credit lines and investment
 * authorization lines. ReadData loads both kinds of line through GetAuthorizationLine, then
 * CalculateCategory turns each requested category into a header row and one row per line, and
 * CalculateDetails adds detail rows beneath each line, all linked by Id and ParentId. Use amounts
 * come from each detail's transactions: FilterTransactionsDi picks one transaction per
 * renegotiation group, and GetUseForTransaction reads that transaction's schedule at the filter's
 * date. A single running Id counter is passed by reference through every category, so Ids stay
 * unique across the whole result.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Localization;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.Tools;
using SR = RALRENEX.BL.SR;

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
    /// <summary>
    /// Produces DiCreditLineDto rows for a CreditLineReportFilter; the work is done in ReadData and
    /// static helpers, and the only state passed between them is the Id counter.
    /// </summary>
    public class CreditLineReportLoader : BasePortletDataLoader<CreditLineReportFilter, DiCreditLineDto, CreditLineReportStructure>
    {
        public CreditLineReportLoader(ISessionHelper ses)
            : base(ses)
        {
        }

        /// <summary>
        /// Returns financing rows before investment rows when both categories are requested. A
        /// category absent from filter.Categories adds nothing, and filter.Categories must be
        /// non-null.
        /// </summary>
        protected override IReadOnlyCollection<DiCreditLineDto> ReadData(CreditLineReportFilter filter, CreditLineReportStructure structure, IReadOnlyCollection<Expression<Func<DiCreditLineDto, object>>> requiredFields, int page, int pageSize, out long count)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // Both kinds of line are loaded with the same filter, even when only one category is
            // requested.
            var financingLines = GetAuthorizationLine<CreditLine>(filter);
            var investmentLines = GetAuthorizationLine<AuthorizationLine>(filter);

            var result = new List<DiCreditLineDto>();
            var startIndex = 1;
            if (filter.Categories.Contains(DITransactionCategory.Financing))
            {
                result.AddRange(CalculateCategory(filter, financingLines, SR.Financing, ref startIndex));
            }

            if (filter.Categories.Contains(DITransactionCategory.Investment))
            {
                result.AddRange(CalculateCategory(filter, investmentLines, SR.Investment, ref startIndex));
            }

            // count takes the counter's final value, which is one past the last Id handed out and
            // so includes header Ids.
            count = startIndex;

            foreach (var r in result)
            {
                // Falls back from the row's own decimals to the report currency's, then to 2.
                r.DecimalNumbers = r.DecimalNumbers ?? filter.ReportCcy?.DecimalsNumber ?? 2;
            }

            return result;
        }

        /// <summary>
        /// Builds a repository query for lines of type T, narrows it only by the filter criteria
        /// that are set, then materializes it.
        /// </summary>
        private static IReadOnlyCollection<T> GetAuthorizationLine<T>(CreditLineReportFilter filter) where T : BaseFinancialLine
        {
            var query = IocContainer
                .Get<IRepository<T, long>>()
                .Queryable;

            // A line matches the as-at date when the date lies inside its validity period, both
            // ends inclusive.
            if (!string.IsNullOrEmpty(filter.ATDate))
            {
                var atDate = DiDataLoaderHelper.ParseDateFromFilter(filter.ATDate);
                query =
                    query.Where(
                        x =>
                        x.ValidityFrom <= atDate && atDate <= x.ValidityTo);
            }

            // Lines with no companies are treated as applying to every company, so they pass any
            // company filter; the same rule holds for transaction types below.
            if (filter.Companies?.Count > 0)
            {
                query =
                    query.Where(
                        x =>
                        x.Companies.Count == 0 ||
                        x.Companies.Any(y => filter.Companies.Contains(y)));
            }

            if (filter.TrxCodes?.Count > 0)
            {
                query =
                    query.Where(
                        x => x.TrnTypes.Count == 0 || x.TrnTypes.Any(y => filter.TrxCodes.Contains(y)));
            }

            if (filter.TrnCurrencies?.Count > 0)
            {
                query = query.Where(x => filter.TrnCurrencies.Contains(x.Currency));
            }

            // The four bounds below restrict the start and the end of validity independently, each
            // bound inclusive.
            if (!string.IsNullOrEmpty(filter.StartValidityPeriodFrom))
            {
                var startFromDate = DiDataLoaderHelper.ParseDateFromFilter(filter.StartValidityPeriodFrom);
                query = query.Where(x => x.ValidityFrom >= startFromDate);
            }

            if (!string.IsNullOrEmpty(filter.StartValidityPeriodTo))
            {
                var startToDate = DiDataLoaderHelper.ParseDateFromFilter(filter.StartValidityPeriodTo);
                query = query.Where(x => x.ValidityFrom <= startToDate);
            }

            if (!string.IsNullOrEmpty(filter.EndValidityPeriodFrom))
            {
                var endFromDate = DiDataLoaderHelper.ParseDateFromFilter(filter.EndValidityPeriodFrom);
                query = query.Where(x => x.ValidityTo >= endFromDate);
            }

            if (!string.IsNullOrEmpty(filter.EndValidityPeriodTo))
            {
                var endToDate = DiDataLoaderHelper.ParseDateFromFilter(filter.EndValidityPeriodTo);
                query = query.Where(x => x.ValidityTo <= endToDate);
            }

            // The query is materialized here, so the counterparty criterion below runs in memory
            // on the loaded lines.
            var creditLines = query.AsReadOnlyCollection();

            if (filter.ConterParties?.Count > 0)
            {
                var filterConterpartysCodes = filter.ConterParties.Select(y => y.MasterCode).ToList();
                // A line passes when it has no counterparty branches, when its counterparty bank's
                // master code is selected, or when any of its branches' master codes is selected.
                creditLines = creditLines.Where(x => x.CounterpartyBranches.Count == 0 || filterConterpartysCodes.Contains(x.CounterpartyBank.MasterCode) || x.CounterpartyBranches.Any(y => filterConterpartysCodes.Contains(y.MasterCode))).AsReadOnlyCollection();
            }

            return creditLines;
        }

        /// <summary>
        /// Sums the Use of one line's per-currency total rows. There is no conversion when every
        /// row already has diCreditLine.Currency. Otherwise treasury rates are applied (Bid for
        /// financing, Ask for investment) when the quotation place, reference currency and report
        /// currency are all set. Failing that, each currency's AppliedRate from creditLineRates is
        /// used.
        /// </summary>
        private static decimal CalculateGlobalUse(IReadOnlyList<DiCreditLineDto> details,
            DiCreditLineDto diCreditLine, CreditLineReportFilter filter,
            IReadOnlyDictionary<string, decimal> creditLineRates, bool isFinancing)
        {
            var currencyRepository = IocContainer.Get<IRepository<Currency, string>>();
            // Only rows without transaction code, company and counterparty, the per-currency
            // totals, are summed.
            var filtered = details.Where(x => x.TransactionCode == null && x.Company == null && x.Counterparty == null).ToList();

            // An empty list also satisfies All, which gives 0.
            if (filtered.All(x => x.Currency == diCreditLine.Currency))
            {
                return filtered.Sum(x => x?.Use ?? 0);
            }

            if (filter.QuotationPlace != null && filter.ReferenceCcy != null && filter.ReportCcy != null)
            {
                var rates = new DiTreasuryBalanceCalculation(filter.QuotationPlace,
                    filter.ReferenceCcy, filter.ReportCcy,
                    details.Select(x => currencyRepository.Get(x.Currency, EagerLoadingMode.None)).Distinct()
                        .ToList());

                // Rates are built once for the distinct currencies of all detail rows, and each
                // total row's Use is multiplied by its currency's rate.
                return filtered.Where(x => x != null).Sum(x => x.Use.Value * (isFinancing ? rates.GetRate(currencyRepository.Get(x.Currency, EagerLoadingMode.None)).Bid : rates.GetRate(currencyRepository.Get(x.Currency, EagerLoadingMode.None)).Ask));
            }

            // Each currency in filtered needs an entry in creditLineRates, otherwise the
            // dictionary indexer throws KeyNotFoundException.
            return filtered.Where(x => x != null).Sum(x => x.Use.Value * creditLineRates[x.Currency]);
        }

        /// <summary>
        /// Returns the line rows of one category, each followed by its details unless the view is
        /// Global, and then the category header row. The header carries totals only when every line
        /// shares one currency. startIndex advances by one for the header, each kept line and each
        /// detail.
        /// </summary>
        private IReadOnlyCollection<DiCreditLineDto> CalculateCategory<T>(CreditLineReportFilter filter, IReadOnlyCollection<T> creditLines, string categoryName, ref int startIndex) where T : BaseFinancialLine
        {
            // The header takes the next Id before any line, so its children can reference it, yet
            // it is appended after them.
            var financingLineDto = new DiCreditLineDto
            {
                Id = startIndex++,
                Code = categoryName
            };
            var result = new List<DiCreditLineDto>();

            // A non-null but empty SubCategories yields no rows for the category, though the
            // header's Id has already been consumed; a null SubCategories skips subcategory
            // filtering.
            if (filter.SubCategories?.Count == 0)
            {
                return result;
            }

            var culture = UserCultureLocalizationHelper.GetDateNumberCulture();

            foreach (var creditLine in creditLines)
            {
                // Caption rule: no transaction types gives All, types that share one subcategory
                // give that subcategory's caption, and anything else gives Multiple.
                string subCategory = creditLine.TrnTypes.Count == 0 ? SR.All : SR.Multiple;
                var subCategoryCollection = new List<DITransactionSubCategory>();
                if (creditLine.TrnTypes.Count > 0)
                {
                    if (creditLine.TrnTypes.Count == 1)
                    {
                        subCategory = creditLine.TrnTypes.First().SubCategory
                            .GetEnumElementCaption();
                        subCategoryCollection.Add(creditLine.TrnTypes.First().SubCategory);
                    }
                    else
                    {
                        var list = creditLine.TrnTypes.Select(x => x.SubCategory)
                            .Distinct().ToList();
                        subCategoryCollection.AddRange(list);
                        subCategory = list.Count == 1 ? list[0].GetEnumElementCaption() : list.Count == 0 ? SR.All : SR.Multiple;
                    }
                }

                // A line is skipped only when both the filter and the line name subcategories and
                // they share none; lines without transaction types always stay.
                if (filter.SubCategories?.Count > 0 && subCategoryCollection.Count > 0 && !filter.SubCategories.Intersect(subCategoryCollection).Any())
                {
                    continue;
                }

                // Dimension columns show the single value's code, All when empty and Multiple when
                // there are several, so they are never null on line rows, which the chart filter
                // below relies on.
                var creditLineDto = new DiCreditLineDto
                {
                    Id = startIndex++,
                    ParentId = financingLineDto.Id,
                    Code = creditLine.Code,
                    Group = creditLine.Code,
                    Description = creditLine.Description,
                    SubCategory = subCategory,
                    TransactionCode = creditLine.TrnTypes.Count == 1 ? creditLine.TrnTypes.First().Code : creditLine.TrnTypes.Count == 0 ? SR.All : SR.Multiple,
                    Company = creditLine.Companies.Count == 1 ? creditLine.Companies.First().MasterCode : creditLine.Companies.Count == 0 ? SR.All : SR.Multiple,
                    Counterparty = creditLine.CounterpartyBranches.Count == 1 ? creditLine.CounterpartyBranches.First().MasterCode : creditLine.CounterpartyBranches.Count == 0 ? SR.All : SR.Multiple,
                    ValidityPeriodFrom = creditLine.ValidityFrom.ToString(culture.DateTimeFormat.ShortDatePattern, culture),
                    ValidityPeriodTo = creditLine.ValidityTo.ToString(culture.DateTimeFormat.ShortDatePattern, culture),
                    Currency = creditLine.Currency.Name,
                    DecimalNumbers = creditLine.Currency.DecimalsNumber,
                    Authorization = creditLine.Amount
                };
                var details = new List<DiCreditLineDto>();
                // Detail Ids follow their line's Id, so a line with Id 7 and three details gives
                // details 8, 9 and 10, and the next line gets 11.
                foreach (var d in CalculateDetails(filter, creditLine, out var usedCurrencies))
                {
                    d.Id = startIndex++;
                    d.ParentId = creditLineDto.Id;
                    d.Group = creditLineDto.Group;
                    // Only the GlobalPerCurrency view gives details a Code, built from the line
                    // code, " DETAIL " and the currency id.
                    d.Code = filter.ViewType == CreditLinePortletViewType.GlobalPerCurrency
                        ? creditLineDto.Code + " DETAIL " + d.Currency
                        : null;
                    details.Add(d);
                }

                // Maps currency id to the AppliedRate of the line's per-currency total details;
                // ToDictionary throws if two such details share a currency.
                var creditLineRates = creditLine.Details
                    .Where(x => x.TrnType == null && x.Company == null && x.Counterparty == null)
                    .ToDictionary(x => x.Currency.Id, y => y.AppliedRate);
                // Financing is recognised by the runtime type CreditLine, and every other line
                // type is treated as investment.
                var globalUse = CalculateGlobalUse(details, creditLineDto, filter, creditLineRates, creditLine is CreditLine);

                creditLineDto.Use = globalUse;
                creditLineDto.Available = creditLineDto.Authorization - globalUse;

                // With all three conversion settings present, the authorization is converted to
                // the report currency, Available is recomputed from the converted authorization
                // and the Use computed above, and the row's currency becomes the report currency
                // id.
                if (filter.QuotationPlace != null && filter.ReferenceCcy != null && filter.ReportCcy != null)
                {
                    var currencyRepository = IocContainer.Get<IRepository<Currency, string>>();
                    var rates = new DiTreasuryBalanceCalculation(filter.QuotationPlace,
                        filter.ReferenceCcy, filter.ReportCcy,
                        new List<Currency> { currencyRepository.Get(creditLineDto.Currency, EagerLoadingMode.None) });

                    creditLineDto.Authorization *= creditLine is CreditLine ? rates.GetRate(currencyRepository.Get(creditLineDto.Currency, EagerLoadingMode.None)).Bid : rates.GetRate(currencyRepository.Get(creditLineDto.Currency, EagerLoadingMode.None)).Ask;

                    creditLineDto.Available =
                        creditLineDto.Authorization -
                        creditLineDto.Use;

                    creditLineDto.Currency = filter.ReportCcy.Id;
                }

                result.Add(creditLineDto);

                // The Global view shows only line rows; other views append each line's details
                // right after it.
                if (filter.ViewType != CreditLinePortletViewType.Global)
                {
                    result.AddRange(details);
                }
            }

            // Only line rows point at the header. When lines differ in currency, the header's
            // Authorization, Use and Available stay unset, and with no lines the sums are 0.
            var creditLineDetails = result.Where(y => y.ParentId == financingLineDto.Id).ToList();
            var notUnique = creditLineDetails.FirstOrDefault()?.Currency;
            if (creditLineDetails.All(x => x.Currency == notUnique))
            {
                financingLineDto.Authorization = creditLineDetails.Sum(x => x.Authorization);
                financingLineDto.Use = creditLineDetails.Sum(x => x.Use);
                financingLineDto.Available = creditLineDetails.Sum(x => x.Available);
            }

            // In chart mode with GlobalPerCurrency the header row is left out.
            if (!filter.SwitchToChart || filter.ViewType != CreditLinePortletViewType.GlobalPerCurrency)
            {
                result.Add(financingLineDto);
            }

            if (filter.SwitchToChart)
            {
                // Chart mode keeps rows whose three dimension columns are all null, such as the
                // header and per-currency totals, or all set, such as line rows; a detail with
                // only some dimensions set is dropped.
                result = result.Where(x => (x.Company == null && x.Counterparty == null && x.TransactionCode == null) || (x.Company != null && x.Counterparty != null && x.TransactionCode != null)).ToList();
            }

            return result;
        }

        /// <summary>
        /// Produces detail rows for one line from its Details after applying the filter's currency,
        /// company, type and counterparty criteria; a detail without a company, type or
        /// counterparty passes the matching criterion. With DisplayDetails every remaining detail
        /// becomes a row, otherwise only per-currency total details do. usedCurrencies receives
        /// each row's currency in order.
        /// </summary>
        private static IReadOnlyCollection<DiCreditLineDto> CalculateDetails<T>(CreditLineReportFilter filter,
            T creditLine, out List<Currency> usedCurrencies) where T : BaseFinancialLine
        {
            var result = new List<DiCreditLineDto>();
            var details = creditLine.Details.AsEnumerable();
            usedCurrencies = new List<Currency>();

            if (filter.TrnCurrencies?.Count > 0)
            {
                details = details.Where(x => filter.TrnCurrencies.Contains(x.Currency));
            }

            if (filter.Companies?.Count > 0)
            {
                details = details.Where(x => x.Company == null || filter.Companies.Contains(x.Company));
            }

            if (filter.TrxCodes?.Count > 0)
            {
                details = details.Where(x => x.TrnType == null || filter.TrxCodes.Contains(x.TrnType));
            }

            if (filter.ConterParties?.Count > 0)
            {
                details = details.Where(x => x.Counterparty == null || filter.ConterParties.Contains(x.Counterparty));
            }

            // Parsed even when ATDate is empty, and passed to every use calculation below.
            var atDate = DiDataLoaderHelper.ParseDateFromFilter(filter.ATDate);

            var filteredDetails = details.ToList();
            if (filter.DisplayDetails)
            {
                // Collects the raw transactions of every detail by currency id, for the
                // per-dimension recalculation below.
                var transactionsByCurrency = new Dictionary<string, List<BaseTransactionDI>>();
                foreach (var p in filteredDetails)
                {
                    var use = FilterTransactionsDi(p.Transactions, filter)
                        .Sum(x => GetUseForTransaction(x, atDate));
                    var item = new DiCreditLineDto
                    {
                        TransactionCode = p.TrnType?.Code,
                        Company = p.Company?.MasterCode,
                        Counterparty = p.Counterparty?.MasterCode,
                        Currency = p.Currency?.Id,
                        DecimalNumbers = p.Currency?.DecimalsNumber ?? 2,
                        Authorization = p.Amount,
                        Use = use,
                        Available = p.Amount - use
                    };
                    usedCurrencies.Add(p.Currency);
                    result.Add(item);
                    if (p.Currency != null)
                    {
                        if (p.Transactions?.Count > 0)
                        {
                            if (transactionsByCurrency.ContainsKey(p.Currency.Id))
                            {
                                transactionsByCurrency[p.Currency.Id].AddRange(p.Transactions);
                            }
                            else
                            {
                                transactionsByCurrency.Add(p.Currency.Id, new List<BaseTransactionDI>(p.Transactions));
                            }
                        }
                    }
                }

                // Rows with any dimension set get their Use recomputed from all collected
                // transactions of their currency, without FilterTransactionsDi. A transaction
                // counts when its company, counterparty or type code matches the row's value; one
                // match suffices, and null compares equal to null.
                foreach (var dto in result.Where(x => x.TransactionCode != null || x.Company != null || x.Counterparty != null))
                {
                    if (transactionsByCurrency.ContainsKey(dto.Currency))
                    {
                        var transactions = transactionsByCurrency[dto.Currency];
                        dto.Use = transactions
                            .Where(x => x.Participants.Company?.MasterCode == dto.Company ||
                                        x.Participants.Counterparty?.MasterCode == dto.Counterparty ||
                                        x.GeneralInfo.Type.Code == dto.TransactionCode)
                            .Sum(x => GetUseForTransaction(x, atDate));
                        dto.Available = dto.Authorization - dto.Use;
                    }
                }
            }
            else
            {
                // Only per-currency total details become rows. Their Use sums the transactions of
                // every filtered detail in the same currency, so a EUR total detail and a
                // company-specific EUR detail both feed the EUR row.
                foreach (var detail in filteredDetails.Where(x => x.TrnType == null && x.Company == null && x.Counterparty == null))
                {
                    var use = filteredDetails.Where(k => k.Currency == detail.Currency).Select(l => FilterTransactionsDi(l.Transactions, filter).Sum(x => GetUseForTransaction(x, atDate))).Sum();
                    var item = new DiCreditLineDto
                    {
                        Currency = detail.Currency?.Id,
                        DecimalNumbers = detail.Currency?.DecimalsNumber ?? 2,
                        Authorization = detail.Amount,
                        Use = use,
                        Available = detail.Amount - use
                    };
                    usedCurrencies.Add(detail.Currency);
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the amount of one transaction that counts against a line at atDate, scaled by
        /// the transaction's FinLineRate. Risk days from a short-term setup extend how long
        /// schedule dates keep counting. Any exception is swallowed and result is returned as it
        /// stood, which is 0 if the failure came before an amount was set.
        /// </summary>
        private static decimal GetUseForTransaction(BaseTransactionDI transaction, DateTime atDate)
        {
            decimal result = 0;
            try
            {
                var scheduleItems = GetScheduleItems(transaction);

                var riskDays = transaction is ITrnWithSetup<ShortTermTransactionSetup>
                    ? ((ITrnWithSetup<ShortTermTransactionSetup>)transaction).Setup?.RiskDays ?? 0
                    : 0;

                // While drawing is still in progress, meaning some Initial is positive and atDate
                // precedes the last positive Initial's date plus risk days, use is the sum of
                // Initials dated on or before atDate; e.g. Initials of 100 on day 10 and 50 on day
                // 20, riskDays 2 and atDate day 15 give 100.
                if (scheduleItems.Any(x => x.Initial > 0) && atDate < scheduleItems.Where(x => x.Initial > 0).Max(y => y.Date.AddDays(riskDays)))
                {
                    result = scheduleItems.Where(x => x.Date <= atDate).Sum(y => y.Initial);

                }
                else
                {
                    // The match uses exact DateTime equality, so a time component on either side
                    // prevents it.
                    var item = scheduleItems.Find(x => x.Date == atDate);
                    // An item on the final schedule date with no risk days returns 0 directly,
                    // without applying the rate.
                    if (item != null
                        && item.Date == scheduleItems.Max(x => x.Date)
                        && riskDays == 0)
                    {
                        return 0;
                    }

                    // Without an item on atDate, use is the Principal of the earliest item whose
                    // date plus risk days is after atDate, or 0 if there is none. With an item, it
                    // is Principal less Amortization when riskDays is 0, and the full Principal
                    // otherwise.
                    result = item == null
                        ? (scheduleItems
                               .Where(x => x.Date.AddDays(riskDays) > atDate)
                               .OrderBy(x => x.Date)
                               .FirstOrDefault()
                               ?.Principal ?? 0)
                        : (riskDays == 0 ? item.Principal - item.Amortization : item.Principal);
                }

                var rate = transaction.Properties.FinLineRate;
                result = result * rate;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Copies the transaction's Schedule entries through dynamic binding. The runtime type must
        /// expose Schedule, with items that have MaturityDate, Principal, Initial and Amortization;
        /// otherwise the runtime binder throws, and GetUseForTransaction catches that.
        /// </summary>
        private static List<ScheduleItem> GetScheduleItems(BaseTransactionDI transaction)
        {
            var result = new List<ScheduleItem>();

            foreach (dynamic item in ((dynamic)transaction).Schedule)
            {
                result.Add(new ScheduleItem
                {
                    Date = item.MaturityDate,
                    Principal = item.Principal,
                    Initial = item.Initial,
                    Amortization = item.Amortization
                });
            }

            return result;
        }

        /// <summary>
        /// Keeps transactions whose exact runtime type belongs to a selected subcategory and whose
        /// company, counterparty and transaction type codes match the filter, then keeps one
        /// transaction per renegotiation group.
        /// </summary>
        private static IEnumerable<BaseTransactionDI> FilterTransactionsDi(ISet<BaseTransactionDI> transactions,
            CreditLineReportFilter filter)
        {
            var trnTypes = GetAvailableTrmTypes(filter.SubCategories);

            // The GetType comparison is exact, so subclasses of the listed types do not match.
            var result = transactions.Where(y => trnTypes.Contains(y.GetType()));

            if (filter.Companies?.Count > 0)
            {
                var cmpCodes = filter.Companies.Select(x => x.MasterCode);
                result = result.Where(x =>
                    cmpCodes.Contains(x
                        .Participants.Company.MasterCode));
            }

            if (filter.ConterParties?.Count > 0)
            {
                var counterpartyCodes = filter.ConterParties.Select(x => x.MasterCode);
                result = result.Where(x => counterpartyCodes.Contains(x.Participants.Counterparty.MasterCode));
            }

            if (filter.TrxCodes?.Count > 0)
            {
                var trxCodes = filter.TrxCodes.Select(x => x.Code);
                result = result.Where(x => trxCodes.Contains(x.GeneralInfo.Type.Code));
            }

            // Only transactions with a non-empty RenegotiationGroup can appear in the result.
            var notGroupedTransactions = result.Where(y => !string.IsNullOrEmpty(y.RenegotiationGroup));

            var groups = notGroupedTransactions.GroupBy(x => x.RenegotiationGroup).ToList();

            var atDate = DiDataLoaderHelper.ParseDateFromFilter(filter.ATDate);
            var trnsIds = new List<long>();
            foreach (var transactionOfGroup in groups)
            {
                // In each group, among the members started on or before atDate, the one with the
                // earliest RenegotiationDate is chosen; a group in which none has started
                // contributes nothing.
                var transaction = transactionOfGroup.Where(x => x.Properties.StartDate <= atDate).OrderBy(y => y.RenegotiationDate).FirstOrDefault();
                if (transaction != null)
                {
                    trnsIds.Add(transaction.Id);
                }
            }

            // result is a lazy query, so the criteria above are evaluated again each time the
            // caller enumerates it.
            return result.Where(x => trnsIds.Contains(x.Id));
        }

        /// <summary>
        /// Maps each selected subcategory to its concrete transaction class; subcategories without
        /// a case add no type, so their transactions never pass FilterTransactionsDi.
        /// </summary>
        private static IReadOnlyList<Type> GetAvailableTrmTypes(ISet<DITransactionSubCategory> subCategorys)
        {
            var types = new List<Type>();
            foreach (var subCategory in subCategorys)
            {
                switch (subCategory)
                {
                    case DITransactionSubCategory.BondCredit:
                        types.Add(typeof(BondCredit));
                        break;
                    case DITransactionSubCategory.Discount:
                        types.Add(typeof(Discount));
                        break;
                    case DITransactionSubCategory.StraightLoan:
                        types.Add(typeof(StraightLoan));
                        break;
                    case DITransactionSubCategory.TermBorrowing:
                        types.Add(typeof(RALRENEX.BL.Data.Transactions.Term.Financing.TermBorrowing));
                        break;
                    case DITransactionSubCategory.TermDeposit:
                        types.Add(typeof(TermDeposit));
                        break;
                    case DITransactionSubCategory.TermLoan:
                        types.Add(typeof(RALRENEX.BL.Data.Transactions.Term.Investment.TermLoan));
                        break;
                }
            }
            return types;
        }

        /// <summary>
        /// A flat, typed copy of one schedule entry, so the date and amount logic needs no dynamic
        /// calls.
        /// </summary>
        private class ScheduleItem
        {
            public DateTime Date { get; set; }

            public decimal Principal { get; set; }

            public decimal Initial { get; set; }

            public decimal Amortization { get; set; }
        }
    }
}
