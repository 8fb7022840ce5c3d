/*
 * Serves the currency screens: it is an edit controller in which Currency is both entity type
 * arguments and the key is a string. It adds the currency card scripts to the edit view and four
 * GET endpoints that client scripts call. These return a currency's decimals count as text, a
 * quotation place's main, from and to currency ids as JSON, and the id and symbol of every
 * currency. It also sets a default property for lookup autocomplete. Each endpoint resolves its
 * repository from IocContainer on every call, and the class keeps no state of its own beyond what
 * the base holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Currency;
using Kendo.Mvc.UI;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models.CardModel;
using MiroLin.Tools;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// The controller for managing a Currency.
    /// </summary>
    public class CurrencyController : ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<BRADEREX.GeneralSetup.BL.Currency, BRADEREX.GeneralSetup.BL.Currency, string, BRADEREX.GeneralSetup.Web.Models.Currency.CurrencyIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Currency.CurrencyViewModelConfigurator>, BRADEREX.GeneralSetup.BL.CurrencyRights>
    {
        /// <summary>
        /// Only hands the lazy helper to the base; the Lazy wrapper means the helper is built only
        /// when its Value is first read.
        /// </summary>
        public CurrencyController(System.Lazy<IBaseEditControllerHelper<Currency, Currency, string>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            // The base call comes first so the base edit scripts are still added; the two lines
            // after it only add to ViewData.
            base.InitializeScriptsForEdit();
            MiroLin.Web.JavascriptHelper.AddCardScript(ViewData, "currencyCard");
            MiroLin.Web.JavascriptHelper.AddCardScript(ViewData, "kendoNumericTextBox");
        }

        [System.Web.Mvc.HttpGetAttribute()]
        public string GetDecimalsNumber(string id)
        {
            // Null, empty or whitespace ids return an empty string without touching the
            // repository; an unknown id gives the same empty result, so the caller cannot tell the
            // two cases apart.
            if (string.IsNullOrWhiteSpace(id))
                return string.Empty;

            // No eager loading is asked for because only the scalar DecimalsNumber is read.
            var currency = IocContainer.Get<MiroLin.BL.IRepository<BRADEREX.GeneralSetup.BL.Currency, string>>().Get((id), MiroLin.BL.EagerLoadingMode.None);

            if (currency == null)
                return string.Empty;

            // Invariant formatting keeps the text the same under any culture; for example, a
            // currency with 2 decimals returns "2".
            return currency.DecimalsNumber.ToStringInvariant();
        }

        [System.Web.Mvc.HttpGetAttribute()]
        public JsonResult GetPredefinedCurrencies(int? quotationPlaceId)
        {
            // A missing id returns JSON null rather than an error, and an id with no matching
            // quotation place does the same below.
            if (quotationPlaceId == null)
                return IxnedorBaseController.Json(null, JsonRequestBehavior.AllowGet);

            var quotationPlace = IocContainer.Get<MiroLin.BL.IRepository<BRADEREX.GeneralSetup.BL.QuotationPlace, int>>().Get(quotationPlaceId.Value, MiroLin.BL.EagerLoadingMode.None);

            if (quotationPlace == null)
                return IxnedorBaseController.Json(null, JsonRequestBehavior.AllowGet);

            // The ids are sent as comma-separated text: currencies with ids 3 and 7 give "3,7",
            // and an empty collection gives "".
            var currenciesFromIds = string.Join(",", quotationPlace.CurrenciesFrom.Select(e => e.Id));
            var currenciesToIds = string.Join(",", quotationPlace.CurrenciesTo.Select(e => e.Id));

            // The anonymous member names become the JSON keys the client reads, so renaming one
            // changes the response; a missing MainCurrency yields a null mainCurrencyId.
            var resultObj = new
            {
                mainCurrencyId = quotationPlace.MainCurrency?.Id,
                fromCurrenciesIds = currenciesFromIds,
                toCurrenciesIds = currenciesToIds
            };

            return IxnedorBaseController.Json(resultObj, JsonRequestBehavior.AllowGet);
        }

        [MiroLin.Web.Modularity.GridActionAttribute(EnableCustomBinding = true)]
        [System.Web.Mvc.AcceptVerbsAttribute(HttpVerbs.Get | HttpVerbs.Post)]
        public override System.Web.Mvc.ContentResult _ListLookupAutocomplete(string query, System.Collections.Generic.IList<ConfigurationFilterItem> autocompleteFilters = null, ConfigurationFilterItem dependantFilter = null, ConfigurationFilterItem[] dependantFilters = null, string preFiltersJSON = null, string lookupPropertyPath = null, bool? isEditMode = default(bool?), string autocompleteProperty = default(string))
        {
            // Only a null or empty value is replaced, so a property the caller sends is passed on
            // unchanged.
            if (string.IsNullOrEmpty(autocompleteProperty))
            {
                // The default is the registry id of the Currency type joined to "#Description" by
                // a hash sign.
                autocompleteProperty = $"{MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BRADEREX.GeneralSetup.BL.Currency))}#Description";
            }

            return base._ListLookupAutocomplete(query, autocompleteFilters, dependantFilter, dependantFilters, preFiltersJSON, lookupPropertyPath, isEditMode, autocompleteProperty);
        }

        [System.Web.Mvc.HttpGetAttribute()]
        public ActionResult GetCurrencySymbols()
        {
            // Every currency is returned, unfiltered, as Id and Symbol pairs only.
            var list = IocContainer.Get<MiroLin.BL.IRepository<BRADEREX.GeneralSetup.BL.Currency, string>>().GetAll().Select(c => new { Id = c.Id, Symbol = c.Symbol });

            // No JsonRequestBehavior is given here, unlike the other actions, so whether a GET
            // gets this JSON depends on IxnedorBaseController.Json.
            return IxnedorBaseController.Json(list);
        }
    }
}
