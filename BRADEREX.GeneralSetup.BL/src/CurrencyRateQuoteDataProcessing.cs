/*
 * Builds one page of currency rate quotes, one per quotation place, from values carried in the
 * additional filters. It reads the account, rate date, source and target currency, direction and a
 * selected place id from those filters. It returns no rows when either currency is missing or both
 * are equal. The place list is reordered so the selected place comes first, then the place matched
 * by the account's rules. Because that second move runs last, the rule-matched place ends up ahead
 * of the selected one. Quotes are computed only for places inside the requested page, while the
 * total count covers every place.
 */
namespace BRADEREX.GeneralSetup.BL
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using MiroLin.BL;
    using EntityFilterParameters = MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters;
    using EntityViewParameters = MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters;
    using MiroLin.Tech.BL.Data;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tools;
    using MiroLin.Tech.BL.Localization;
    using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
    using NHibernate;
    using NHibernate.Criterion;
    using NHibernate.Linq;

    /// <inheritdoc />
    /// <summary>
    /// DataProcessing class for CurrencyRateQuote.
    /// </summary>
    public class CurrencyRateQuoteDataProcessing : DataProcessing<CurrencyRateQuote, int>
    {
        /// <inheritdoc />
        public override (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(
            Type entityType,
            EntityViewParameters viewParams,
            EntityFilterParameters filterParams,
            ICalcFieldsConfig calcFieldsConfig,
            int pageNum,
            IReadOnlyCollection<FilterParameter> additionalFilters = null,
            IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null,
            bool takeAll = false,
            short groupingLevel = 0,
            bool includeVerIfPossible = false,
            bool isForLookup = false,
            string autocompletePath = null)
        {
            if (viewParams == null)
            {
                throw new ArgumentNullException(nameof(viewParams));
            }

            // With no date filter the quote is requested with DateTime.MinValue.
            var date = DateTime.MinValue;
            var currFmId = string.Empty;
            var currToId = string.Empty;
            // True maps to RateDirection.Debit further down; false maps to Credit.
            var dir = true;
            AccountBaseCompany acc = null;
            int? selectedQpId = null;

            if (!additionalFilters.IsNullOrEmpty())
            {
                // Null entries are dropped so the lookups below never dereference null; this
                // cleaned list is also what is passed to the extender call at the end.
                additionalFilters = additionalFilters.Where(f => f != null).ToList();

                // Matches a filter whose property type derives from AccountBase, or an extender
                // type whose Master property derives from AccountBase.
                var accBaseFilter = additionalFilters.FirstOrDefault(f =>
                    f.PropertyType.IsSubclassOf(typeof(AccountBase)) || (f.PropertyType.IsSubclassOfRawGeneric(typeof(EntityExtender<,>)) && f.PropertyType.GetPropertyOrRaise("Master").PropertyType.IsSubclassOf(typeof(AccountBase))));

                if (accBaseFilter != null)
                {
                    acc = IocContainer.Get<IRepository<AccountBaseCompany, long>>().Get(Convert.ToInt64(accBaseFilter.PropertyValue), EagerLoadingMode.None);
                }

                var currRateDateFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath == nameof(CurrencyRateQuote.CurrRateDate));

                if (currRateDateFilter != null)
                {
                    // The value must be in day/month/year form under the invariant culture; any
                    // other shape makes ParseExact throw.
                    date = DateTime.ParseExact(currRateDateFilter.PropertyValue, "d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                }

                var currFromIdFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath == nameof(CurrencyRateQuote.CurrFromId));

                if (currFromIdFilter != null)
                {
                    currFmId = currFromIdFilter.PropertyValue;
                }

                var currToIdFiler = additionalFilters.FirstOrDefault(f => f.PropertyPath == nameof(CurrencyRateQuote.CurrToId));

                if (currToIdFiler != null)
                {
                    currToId = currToIdFiler.PropertyValue;
                }
                else if (acc != null)
                {
                    // The account's currency is used only when no explicit target currency filter
                    // is present.
                    currToId = acc.Currency.Id;
                }

                var dirFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath == nameof(CurrencyRateQuote.Direction));

                // A direction value that does not parse as a boolean keeps the Debit default.
                if (dirFilter != null && bool.TryParse(dirFilter.PropertyValue, out var flag))
                {
                    dir = flag;
                }

                var qpFilter = additionalFilters.FirstOrDefault(f => f.PropertyPath == nameof(CurrencyRateQuote.Id));

                if (qpFilter != null && int.TryParse(qpFilter.PropertyValue, out int qpId))
                {
                    selectedQpId = qpId;
                }
            }

            // The ordinal comparison is case-sensitive, so ids differing only in case count as
            // different currencies.
            if (string.IsNullOrEmpty(currFmId) || string.IsNullOrEmpty(currToId) || string.CompareOrdinal(currFmId, currToId) == 0)
            {
                return (null, 0);
            }

            var quotes = new List<CurrencyRateQuote>();
            var qps = CurrencyRateQuoteHelper.GetQuotationPlaces(acc);

            if (selectedQpId.HasValue)
            {
                var existingQp = qps.FirstOrDefault(qp => qp.Id == selectedQpId);
                if (existingQp != null)
                {
                    qps.Remove(existingQp);
                    qps.Insert(0, existingQp);
                }
                else
                {
                    // A selected id that matches no place is discarded, so no place is moved for
                    // it.
                    selectedQpId = null;
                }
            }

            QuotationPlace bestMatchQuote = null;

            if (acc != null)
            {
                bestMatchQuote = IocContainer.Get<IQuotationPlaceIdentificationRuleRepository>().GetQuotationPlaceFromRules(acc)?.QuotationPlace;
            }

            // With no account, bestMatchQuote is null and only a place whose Code is also null
            // would match.
            var matchedQuote = qps.FirstOrDefault(qp => string.CompareOrdinal(qp.Code, bestMatchQuote?.Code) == 0);

            if (matchedQuote != null)
            {
                qps.Remove(matchedQuote);
                qps.Insert(0, matchedQuote);
            }

            // For example, page 2 with PageSize 10 gives startIndex 10 and endIndex 19, so places
            // at positions 10 through 19 get quotes.
            var startIndex = (pageNum - 1) * viewParams.PageSize;
            var endIndex = startIndex + viewParams.PageSize - 1;
            var quoteIndex = 0;

            foreach (var qp in qps)
            {
                // Places after the page end are never quoted, because the loop stops here.
                if (quoteIndex > endIndex)
                {
                    break;
                }

                if (quoteIndex >= startIndex)
                {
                    var dirEnum = dir ? RateDirection.Debit : RateDirection.Credit;
                    var quote = CurrencyRateQuoteHelper.GetQuote(acc, currFmId, currToId, dirEnum, date, qp);
                    quotes.Add(quote);
                }

                // The index counts every place, including skipped ones, so that positions line up
                // with the page bounds.
                quoteIndex++;
            }

            // The total is the count of all places, not of the quotes on this page, which lets the
            // caller page through the rest.
            return (EntityExtenderHelper.GetWithExtendersUsingOwnData(typeof(CurrencyRateQuote), viewParams, quotes, additionalFilters, 0), qps.Count);
        }
    }
}
