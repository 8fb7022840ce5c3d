/*
 * Replaces the generic lookup of financial line details with one that finds the global-limit
 * details of financial lines that apply to a given transaction, but only when extra filters are
 * supplied. Each filter is found by a substring or exact match on its property path and parsed
 * into a category, start date, currency mode, currency, transaction type, company, counterparty
 * and optional account. These values feed one repository query. The counterparty's party type
 * decides whether a line must name that bank or cover the branch. The matches get extender
 * properties before being returned with their count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL
{
    public class FinancialLineDetailDataProcessing : DataProcessing<FinancialLineDetail, long>
    {
        public override (IReadOnlyList<object>, int) GetEntitiesByParameters(Type entityType,
            EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig,
            int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null,
            IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false,
            short groupingLevel = 0, bool includeVerIfPossible = false, bool isForLookup = false,
            string autocompletePath = null)
        {
            // This check runs before the delegation below, so a null viewParams throws even when
            // no extra filters are given.
            if (viewParams == null)
                throw new ArgumentNullException(nameof(viewParams));

            // A value of -1 means no account filter, and the query then skips the account
            // condition.
            var accountId = -1L;
            if (additionalFilters.IsNullOrEmpty())
                return base.GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum,
                    additionalFilters, colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup,
                    autocompletePath);
            // Null entries are dropped so the PropertyPath lookups cannot dereference null. The
            // filtered list is also what reaches the extender helper at the end.
            additionalFilters = additionalFilters.Where(f => f != null).ToList();
            // For each substring lookup, the first filter whose path contains the text is used,
            // and later matches are ignored.
            var trnCategoryFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("Category"));
            var startDateFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("StartDate"));
            var multiCcyFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("FinLineConversion"));
            var trnCcyFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("TrnCcy"));
            var trnTypeFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath == "GeneralInfo.Type.Id");
            var companyFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("Company"));
            var counterpartyFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("Counterparty"));
            var accountFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath.Contains("Account"));
            // Only the account filter is optional. If any other filter is absent, the result is
            // empty with a count of zero rather than the base query's result.
            if (trnCategoryFilter == null || startDateFilter == null || multiCcyFilter == null || trnCcyFilter == null ||
                trnTypeFilter == null || companyFilter == null || counterpartyFilter == null)
                return (null, 0);

            var cultureInfo = UserCultureLocalizationHelper.GetDateNumberCulture();
            // A value of "0" selects Financing, and any other value selects Investment.
            var dealCategory = trnCategoryFilter.PropertyValue == "0" ? DITransactionCategory.Financing
                : DITransactionCategory.Investment;
            // The date must be in day/month/year form with no leading zeros required, parsed with
            // the invariant culture. Any other layout throws a FormatException.
            var startDate = DateTime.ParseExact(startDateFilter.PropertyValue, "d/M/yyyy",
                System.Globalization.CultureInfo.InvariantCulture);
            // A true value turns off the currency match in the query below.
            var multiCcy = bool.Parse(multiCcyFilter.PropertyValue);
            var trnCcy = trnCcyFilter.PropertyValue;
            // The numeric ids are parsed with the user's date and number culture, not the
            // invariant one.
            var trnTypeId = int.Parse(trnTypeFilter.PropertyValue, cultureInfo);
            var companyId = int.Parse(companyFilter.PropertyValue, cultureInfo);
            var counterpartyId = int.Parse(counterpartyFilter.PropertyValue, cultureInfo);
            if (accountFilter != null) accountId = long.Parse(accountFilter.PropertyValue, cultureInfo);

            var trnCounterparty = IocContainer.Get<IRepository<PartyBase, int>>().Get(counterpartyId);
            int? trnBankOfBranchId = null;
            // For a branch, the parent bank's id is looked up so that lines covering all
            // counterparties of that bank also match.
            if (trnCounterparty.PartyType == PartyType.BankBranch)
                trnBankOfBranchId = IocContainer.Get<IRepository<BankBranch, int>>().Queryable
                    .Where(x => x.Id == counterpartyId).Select(x => x.Bank.Id).First();

            // A line is valid when ValidityFrom is on or before the start date and ValidityTo is
            // after it. A counterparty whose party type is neither Bank nor BankBranch fails the
            // counterparty clause, so no detail matches.
            var query = IocContainer.Get<IRepository<FinancialLineDetail, long>>().Queryable
                .Where(x => x.DetailType == FinLineDetailType.GlobalLimit
                            && (multiCcy || x.Currency.Id == trnCcy)
                            && x.FinancialLine.Category == dealCategory
                            && x.FinancialLine.ValidityFrom <= startDate
                            && x.FinancialLine.ValidityTo > startDate
                            && (x.FinancialLine.AllTrnTypes || x.FinancialLine.TrnTypes.Select(t => t.Id)
                                .Contains(trnTypeId))
                            && (x.FinancialLine.AllCompanies ||
                                x.FinancialLine.Companies.Select(t => t.Id).Contains(companyId))
                            && ((trnCounterparty.PartyType == PartyType.Bank &&
                                 x.FinancialLine.CounterpartyBank.Id == counterpartyId) ||
                                (trnCounterparty.PartyType == PartyType.BankBranch &&
                                 ((x.FinancialLine.AllCounterparties &&
                                   x.FinancialLine.CounterpartyBank.Id == trnBankOfBranchId) ||
                                  x.FinancialLine.CounterpartyBranches.Select(a => a.Id)
                                      .Contains(counterpartyId))))
                            && (accountId == -1L || x.FinancialLine.AllAccounts || x.FinancialLine.Accounts
                                .Select(a => a.Id).Contains(accountId)));

            // The whole query is loaded at once, and pageNum and takeAll are not applied here. The
            // returned count is therefore the size of the full match list.
            var resultingEntities = query.ToList();
            var resultingEntitiesWithExtendsProperties = EntityExtenderHelper.GetWithExtendersUsingOwnData(
                typeof(FinancialLineDetail), viewParams, resultingEntities, additionalFilters);
            return (resultingEntitiesWithExtendsProperties, resultingEntities.Count);
        }
    }
}
