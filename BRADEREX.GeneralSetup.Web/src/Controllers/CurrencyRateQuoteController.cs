/*
 * Serves lookups and rate calculations for currency rate quotes; Index returns 404, so the
 * controller is used only through these calls. GetFilterLookupValuesList resolves an account from
 * dependent filters and builds one quote per quotation place. It puts the rule-matched place first
 * and writes the list by hand as JSON shaped like a Kendo DataSourceResult.
 * _ListLookupAutocomplete forwards to it with the qpId/qpCode paths. _ListLookup rewrites date
 * filter values into an invariant format before calling the base. GetCalcQuote and
 * GetConversionDataByQuote read form fields, call CurrencyRateQuoteHelper.GetQuote for a single
 * place and return the rates as JSON.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.RateQuote;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using Newtonsoft.Json;
using ExpressionExtentions = MiroLin.Web.Controllers.Tools.ControllerTools;
using Newtonsoft.Json.Linq;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory))]
    public class CurrencyRateQuoteController : BaseGridController<CurrencyRateQuote, int, CurrencyRateQuoteIndexModel, CurrencyRateQuoteRights>
    {
        #region Fields

        /// <summary>
        /// Key matched against dependent-filter paths in _ListLookup: the lower-cased class id plus
        /// "#CurrRateDate". Lazy, so the registry is consulted only on first use.
        /// </summary>
        private static readonly Lazy<string> _datePropertyPath = new Lazy<string>(() => ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CurrencyRateQuote)).ToLowerInvariant() + "#CurrRateDate");

        #endregion

        #region Constructors
        public CurrencyRateQuoteController(Lazy<ALRIMEX.Web.Main.Controllers.ReadOnlyController.IBaseGridControllerHelper<CurrencyRateQuote, int>> controllerHelper) : base(controllerHelper)
        {
        }
        #endregion
        #region Methods

        #region AutoComplete
        [HttpGet]
        [ReadOnlyContext]
        public override ContentResult GetFilterLookupValuesList(string fieldPath, string fieldDisplayPath, string query, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, bool isEditMode, bool takeAll = false, bool filterByFieldPath = false)
        {
            if (fieldPath == null) throw new ArgumentNullException(nameof(fieldPath));

            var accRep = IocContainer.Get<IRepository<AccountBaseCompany, long>>();
            // Defaults used when a filter is absent: date stays DateTime.MinValue, currFrom stays
            // empty, and defaultRate true means Debit.
            var date = DateTime.MinValue;
            var currFrom = string.Empty;
            var defaultRate = true;
            AccountBaseCompany acc = null;

            // Each item goes through an explicit conversion to FilterParameter; items that convert
            // to null are dropped on the next line.
            var filters = dependantFilters.Select(x => (FilterParameter)x).ToList();

            int? selectedQpId = null;
            filters = filters.Where(f => f != null).ToList();
            // The account filter is the first one whose property type derives from AccountBase, or
            // is an EntityExtender whose Master property derives from AccountBase.
            var accountFilter = filters.Find(f =>
                f.PropertyType.IsSubclassOf(typeof(AccountBase)) ||
                (f.PropertyType.IsSubclassOfRawGeneric(typeof(EntityExtender<,>)) &&
                f.PropertyType.GetPropertyOrRaise("Master").PropertyType.IsSubclassOf(typeof(AccountBase))));

            if (accountFilter != null)
            {
                acc = accRep.Get(Convert.ToInt64(accountFilter.PropertyValue));
            }
            // With no account the response is an empty body, not an empty Data array.
            if (acc == null)
            {
                return Content(string.Empty);
            }

            var dateFilterField = filters.Find(f => f.PropertyPath == "CurrRateDate");
            if (dateFilterField != null)
            {
                // The date must match the user culture's short date pattern exactly; ParseExact
                // throws on any mismatch, including an empty value.
                var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
                var cultureShortDateFormat = culture?.DateTimeFormat.ShortDatePattern;
                date = DateTime.ParseExact(dateFilterField.PropertyValue ?? string.Empty, cultureShortDateFormat, culture, System.Globalization.DateTimeStyles.None);
            }
            var currencyFromFilterField = filters.Find(f => f.PropertyPath == "CurrFromId");
            if (currencyFromFilterField != null)
            {
                currFrom = currencyFromFilterField.PropertyValue;
            }
            var currencyToFilterField = filters.Find(f => f.PropertyPath == "CurrToId");
            // With no to-currency filter the account's own currency is used.
            var currTo = currencyToFilterField != null ? currencyToFilterField.PropertyValue : acc.Currency.Id;

            var directionFilterField = filters.Find(f => f.PropertyPath == "Direction");

            // "true" means Debit and "false" means Credit; an unparsable value leaves the default
            // Debit.
            if (directionFilterField != null && Boolean.TryParse(directionFilterField.PropertyValue, out var defRate))
            {
                defaultRate = defRate;
            }
            var idFilterField = filters.Find(f => f.PropertyPath == "Id");
            if (idFilterField != null && int.TryParse(idFilterField.PropertyValue, out var selectedId))
            {
                selectedQpId = selectedId;
            }
            var quotes = new List<CurrencyRateQuote>();

            var qps = CurrencyRateQuoteHelper.GetQuotationPlaces(acc);

            // The place chosen in the Id filter moves to the front of the list. The rule match at
            // 228 is moved afterwards, so it ends up first and the selected place second. Example:
            // [A,B,C] with C selected and B matched becomes [C,A,B], then [B,C,A].
            if (selectedQpId.HasValue)
            {
                var selectedQp = qps.FirstOrDefault(qp => qp.Id == selectedQpId);
                if (selectedQp != null)
                {
                    qps.Remove(selectedQp);
                    qps.Insert(0, selectedQp);
                }
                else
                {
                    // Quotation place from filter is no longer present here so
                    //  its better to reset the filter so that user will no longer be stuck 
                    selectedQpId = null;
                }
            }

            var bestMatchQuote = IocContainer.Get<IQuotationPlaceIdentificationRuleRepository>().GetQuotationPlaceFromRules(acc)?.QuotationPlace;
            var priorityQp = qps.FirstOrDefault(qp => string.CompareOrdinal(qp.Code, bestMatchQuote?.Code) == 0);
            if (priorityQp != null)
            {
                qps.Remove(priorityQp);
                qps.Insert(0, priorityQp);
            }

            foreach (var qp in qps)
            {
                // The direction does not depend on the place; every quote uses the same direction.
                var qt = defaultRate ? RateDirection.Debit : RateDirection.Credit;
                var quote = CurrencyRateQuoteHelper.GetQuote(acc, currFrom, currTo, qt, date, qp);
                quotes.Add(quote);
            }
            if (fieldDisplayPath == null) throw new ArgumentNullException(nameof(fieldDisplayPath));
            var fieldDisplay = new PropertyPathInfo(fieldDisplayPath);
            // The "#Id" field name keeps the part of fieldPath before the position of the first
            // '#' in fieldDisplayPath. Example: "x#qpId" with "x#qpCode" gives "x#Id". If
            // fieldDisplayPath has no '#', IndexOf returns -1 and Remove throws.
            var fieldName = new PropertyPathInfo(fieldPath.Remove(fieldDisplayPath.IndexOf('#')) + "#Id");

            // The payload mimics a Kendo DataSourceResult. Values are appended as they are, with
            // no escaping.
            var result = PooledStringBuilder.Get().Append("{\"Data\":[");
            if (quotes.Count > 0)
            {
                foreach (var row in quotes)
                {
                    result.Append('{');
                    result.Append('"').Append(fieldDisplay.PropertyPath_AsFieldName).Append("\": \"").Append(row.qpCode).Append("\",");
                    // The id field is written as null; the real id travels in qpId, which MetaData
                    // names as Id_FieldName.
                    result.Append('"').Append(fieldName.PropertyPath_AsFieldName).Append("\": null,");
                    result.Append("\"qpId\": \"").Append((row.qpId).ToStringInvariant()).Append("\",");
                    result.Append("\"CalcRate\": \"").Append((row.CalcRate).ToStringInvariant()).Append("\",");
                    result.Append("\"RateDate\": \"").Append((row.CurrRateDate).ToString()).Append("\",");

                    var originalDirectRate = row.OriginalDirectRate;
                    if (originalDirectRate != null)
                    {
                        // Picks Bid or Ask from the stored direct rate. If that rate's
                        // from-currency matches the quote's, the quote's direction is kept;
                        // otherwise it is flipped. Debit then takes Bid and Credit takes Ask.
                        // Example: stored USD-EUR, quote from EUR as Debit → flipped to Credit →
                        // Ask.
                        var oppositeDirection = (row.Direction == RateDirection.Debit ? RateDirection.Credit : RateDirection.Debit);
                        var direct = (originalDirectRate.CurrFrom.Id == row.CurrFromId ? row.Direction : oppositeDirection) == RateDirection.Debit;
                        var originalSpotRate = direct ? originalDirectRate.Bid : originalDirectRate.Ask;

                        result.Append("\"RateDirection\": \"").Append((originalDirectRate.CurrFrom).Id).Append('-').Append(originalDirectRate.CurrTo.Id).Append("\",");
                        // Formatted in the user's culture with 6 decimals.
                        result.Append("\"SpotRate\": \"").Append(
                            UserCultureLocalizationHelper.GetDecimalString(originalSpotRate, 6)).Append("\",");
                    }

                    result.Append('"').Append("MetaData").Append("\":");
                    result.Append('{');
                    result.Append("\"Id_FieldName\": \"qpId\",");
                    result.Append("\"DisplayCode_FieldName\": \"qpId\",");
                    result.Append("\"DisplayText\": \"").Append(row.qpCode).Append("\",");
                    result.Append("\"AutocompleteText\": \"").Append(row.qpCode).Append("\",");
                    result.Append("\"AdditionalData\": { ");
                    result.Append('"').Append(fieldDisplay.PropertyPath_AsFieldName).Append("\": \"").Append(row.qpCode).Append('"');
                    result.Append('}');
                    result.Append('}');
                    result.Append("},");
                }
                // Removes the trailing comma after the last row; this only runs when at least one
                // row was written.
                result.Remove(result.ToString().LastIndexOf(",", StringComparison.InvariantCulture), 1);
            }
            // Total is always 0, whatever the number of rows.
            result.Append("],\"Total\":0,\"AggregateResults\":null,\"Errors\":null}");

            return Content(result.GetStringAndRelease(), "application/json");
        }

        #endregion

        #region ListLookup
        #region Methods

        /// <summary>
        /// Routes autocomplete to the filter lookup with paths built from CurrencyRateQuote's qpId
        /// and qpCode, forcing takeAll.
        /// </summary>
        public override ContentResult _ListLookupAutocomplete(string query, IList<ConfigurationFilterItem> autocompleteFilters, ConfigurationFilterItem dependantFilter, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, string lookupPropertyPath, bool? isEditMode, string autocompleteProperty = null)
        {
            return GetFilterLookupValuesList((string)new PropertyPathInfo(typeof(CurrencyRateQuote), "qpId"),
                    (string)new PropertyPathInfo(typeof(CurrencyRateQuote), "qpCode"),
                    query,
                    dependantFilters,
                    preFiltersJSON,
                    isEditMode.GetValueOrDefault(),
                    takeAll: true,
                    filterByFieldPath: false);
        }

        [MiroLin.Web.Modularity.GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Post | HttpVerbs.Get)]
        public override ContentResult _ListLookup([DataSourceRequest] DataSourceRequest request, string filterId, string viewId, ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, int[] ids, string lookupPropertyPath, bool isEditMode = false, bool takeAll = false)
        {
            // Date filter values are parsed in the user's culture and rewritten in place as
            // invariant "d/M/yyyy" (day, then month, no leading zeros) before the base lookup sees
            // them. DateTime.Parse throws on an unparsable value.
            foreach (var df in dependantFilters.Where(f => f.PropertyPath == _datePropertyPath.Value))
            {
                foreach (var fl in df.FilterList)
                {
                    var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
                    fl.FilterValue = DateTime.Parse(fl.FilterValue, culture).ToString("d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return base._ListLookup(request, filterId, viewId, dependantFilters, preFiltersJSON, ids, lookupPropertyPath, isEditMode, takeAll);
        }

        #endregion
        #endregion

        /// <summary>
        /// Reads accCode, currFrom, currTo, trxDate, qp and isDebit from the posted form. A blank
        /// currFrom or trxDate, or an isDebit that is not a bool, yields JSON null.
        /// </summary>
        [HttpPost]
        public JsonResult GetCalcQuote()
        {
            var form = Request.Form;
            var accCode = form["accCode"];
            var currFrom = form["currFrom"];
            var currTo = form["currTo"];
            var trxDate = form["trxDate"];
            var qpCode = form["qp"];
            if (string.IsNullOrWhiteSpace(currFrom) || string.IsNullOrWhiteSpace(trxDate)) return Json(null);
            var direction = false;
            if (!bool.TryParse(form["isDebit"], out direction)) return Json(null);
            AccountBaseCompany acc;
            // A numeric accCode is taken as the account id; otherwise the account is looked up by
            // trimmed code. Either way acc may end up null.
            if (long.TryParse(accCode, out var id))
            {
                acc = IocContainer.Get<IRepository<AccountBaseCompany, long>>().Get(id);
            }
            else
            {
                var accRep = IocContainer.Get<IRepository<AccountBaseCompany, long>>();
                acc = accRep.Queryable.FirstOrDefault(a => a.Code == accCode.Trim());
            }

            if (string.IsNullOrWhiteSpace(currTo) && acc != null)
            {
                currTo = acc.Currency.Id;
            }
            // Identical currencies need no conversion and return an empty JSON string.
            if (currFrom == currTo)
            {
                return Json("");
            }
            
            var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
            var cultureShortDateFormat = culture?.DateTimeFormat.ShortDatePattern;
            // The parse result is ignored; an unparsable trxDate leaves date as DateTime.MinValue.
            DateTime.TryParseExact(trxDate, cultureShortDateFormat, culture, System.Globalization.DateTimeStyles.None, out var date);

            QuotationPlace qp = null;
            // The quotation place is found by code; without a code, or with an unknown one, qp
            // stays null.
            if (!String.IsNullOrEmpty(qpCode))
            {
                var qpRepo = IocContainer.Get<IRepository<QuotationPlace, int>>();
                qp = (from q in qpRepo.Queryable
                      where q.Code == qpCode
                      select q).FirstOrDefault();
            }

            var quote = CurrencyRateQuoteHelper.GetQuote(acc, currFrom, currTo, direction ? RateDirection.Debit : RateDirection.Credit, date, qp);

            // Returns the quote's fields plus a nested OriginalDirectRate, which is null when the
            // quote has none.
            return Json(new {
                          CalcRate = quote.CalcRate,
                          CalcRateOpposite = quote.CalcRateOpposite,
                          qpCode = quote.qpCode,
                          RateDate = quote.CurrRateDate,
                          qpId = quote.qpId,
                          CurrFromId = quote.CurrFromId,
                          CurrToId = quote.CurrToId,
                          Direction = quote.Direction,
                          OriginalDirectRate = (quote.OriginalDirectRate == null) ? null : new {
                            CurrFromId = quote.OriginalDirectRate.CurrFrom.Id,
                            CurrToId = quote.OriginalDirectRate.CurrTo.Id,
                            Ask = quote.OriginalDirectRate.Ask,
                            Bid = quote.OriginalDirectRate.Bid
                          }
                        });
        }
        public override ActionResult Index(string filterId, string viewId, GridShowMode showMode = GridShowMode.Auto, int page = 1, int pageSize = -1, string filterValue = null, string filterPropertyPath = null, string filterOperator = null, bool filterEncoded = false, GridFilterModel filterModel = null, string filter = null)
        {
            return new HttpNotFoundResult();
        }

        /// <summary>
        /// Like GetCalcQuote, but there is no account, the place comes by id, and the current UTC
        /// time is used instead of a posted date. Both currencies, an int qpId and a bool isDebit
        /// are required, or the result is JSON null. The result omits qpCode.
        /// </summary>
        [HttpPost]
        public JsonResult GetConversionDataByQuote()
        {
            var form = Request.Form;
            string currFrom = form["currFrom"];
            string currTo = form["currTo"];
            if (string.IsNullOrWhiteSpace(currFrom) || string.IsNullOrWhiteSpace(currTo)) return Json(null);
            int qpId;
            if (!int.TryParse(form["qpId"], out qpId)) return Json(null);
            var direction = false;
            if (!bool.TryParse(form["isDebit"], out direction)) return Json(null);

            if (currFrom == currTo)
            {
                return Json("");
            }

            var currrpRep = IocContainer.Get<IRepository<QuotationPlace, int>>();
            var qp= currrpRep.Get(qpId);

            var quote = CurrencyRateQuoteHelper.GetQuote(null, currFrom, currTo, direction ? RateDirection.Debit : RateDirection.Credit, DateTimeHelper.UtcNow, qp);

            return Json(new
                        {
                          CalcRate = quote.CalcRate,
                          CalcRateOpposite = quote.CalcRateOpposite,
                          RateDate = quote.CurrRateDate,
                          qpId = quote.qpId,
                          CurrFromId = quote.CurrFromId,
                          CurrToId = quote.CurrToId,
                          Direction = quote.Direction,
                          OriginalDirectRate = (quote.OriginalDirectRate == null) ? null : new {
                            CurrFromId = quote.OriginalDirectRate.CurrFrom.Id,
                            CurrToId = quote.OriginalDirectRate.CurrTo.Id,
                            Ask = quote.OriginalDirectRate.Ask,
                            Bid = quote.OriginalDirectRate.Bid
                          }
                        });
        }
        #endregion
    }
}
