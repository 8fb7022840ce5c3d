/*
 * Serves currency-rate editing and a batch-edit grid. On the edit card it adds a client script
 * that publishes the edit model's property paths and the predefined-currencies route under
 * window.currencyRate. Batch editing takes three calls in order: GetGridWithData renders the grid
 * for a quotation place and date, ReloadBatchGrid fills it with Kendo data-source results, and
 * EditByBatchConfirm saves the edited rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.CurrencyRate;
using BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit;
using AutoMapper.Internal;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Tech.BL;
using Newtonsoft.Json;
using ExpressionExtentions = MiroLin.Web.Controllers.Tools.ControllerTools;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
    public class CurrencyRateController : BaseRateController<CurrencyRate, CurrencyRateVM, int, CurrencyRateIndexModel, ConfiguredCardModel<CurrencyRateViewModelConfigurator>, CurrencyRateRights, CurrencyRateBatchEditFilterModel, CurrencyRateBatchEditFilterVmConfigurator>
    {
        #region Constructors
        public CurrencyRateController(Lazy<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<CurrencyRate, CurrencyRateVM, int>> controllerHelper) : base(controllerHelper)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calls the base first, then registers the card-init script and the currency-rate card
        /// script into ViewData.
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            var sb = PooledStringBuilder.Get();

            // The "x = x || {}" pattern keeps an existing object, so running the script again does
            // not wipe values set earlier.
            sb.Append("window.currencyRate = window.currencyRate || {};");

            // Paths come from expressions over CurrencyRateVM, so the client reads the same field
            // names the card binds to, and a renamed property changes the emitted path.
            sb.Append("window.currencyRate.depPropPaths = window.currencyRate.depPropPaths || {};")
              .Append("window.currencyRate.depPropPaths.quotationPlaceId = \"").Append(PropertyPathInfo.New<CurrencyRateVM, int>(e => e.QuotationPlace.Id).PropertyPathFromRoot).Append("\";")
              .Append("window.currencyRate.depPropPaths.currenciesFromFilter = \"").Append(PropertyPathInfo.New<CurrencyRateVM, string>(e => e.CurrenciesFromFilter).PropertyPathFromRoot).Append("\";")
              .Append("window.currencyRate.depPropPaths.currenciesToFilter= \"").Append(PropertyPathInfo.New<CurrencyRateVM, string>(e => e.CurrenciesToFilter).PropertyPathFromRoot).Append("\";")
              .Append("window.currencyRate.depPropPaths.currencyFromId = \"").Append(PropertyPathInfo.New<CurrencyRateVM, string>(e => e.CurrFrom.Id).PropertyPathFromRoot).Append("\";")
              .Append("window.currencyRate.depPropPaths.currencyToId = \"").Append(PropertyPathInfo.New<CurrencyRateVM, string>(e => e.CurrTo.Id).PropertyPathFromRoot).Append("\";");

            sb.Append("window.currencyRate.predefinedCurrenciesRoute = \"/").Append(ExpressionExtentions.GetActionLink<CurrencyController>(s => s.GetPredefinedCurrencies(null))).Append("\";");

            // GetStringAndRelease hands the builder back to the pool, so sb must not be touched
            // after this call.
            JavascriptHelper.AddCustomCardScript(ViewData, "currencyRateCardInit", sb.GetStringAndRelease());

            JavascriptHelper.AddCardScript(ViewData, "currencyRateCard");
        }

        #region batch edit

        /// <summary>
        /// Kendo batch posts rows under the "models" prefix. On a valid model each row's Owner is
        /// cast with "as" and the set goes to the repository's Update. On failure the response is
        /// 400 with the list of error messages; TrySkipIisCustomErrors stops IIS from replacing
        /// that body with its own error page.
        /// </summary>
        [HttpPost]
        public JsonResult EditByBatchConfirm([Bind(Prefix = "models")] IEnumerable<CurrencyRateBatchEditVM> currencyRates)
        {
            if (ModelState.IsValid)
            {
                // Select is lazy, so the casts run only when Update enumerates the sequence.
                var rates = currencyRates.Select(e => e.Owner as CurrencyRate);
                IocContainer.Get<IRepository<CurrencyRate, int>>().Update(rates);
            }
            else
            {
                Response.StatusCode = (int) HttpStatusCode.BadRequest;
                Response.TrySkipIisCustomErrors = true;
                return Json(ModelState.Values.SelectMany(state => state.Errors).Select(error => error.ErrorMessage));
            }

            // Success is signalled by an empty JSON string, not by null.
            return Json(string.Empty);
        }

        /// <summary>
        /// Both the quotation place and the date are required; if either is missing nothing is
        /// rendered.
        /// </summary>
        [HttpPost]
        public ActionResult GetGridWithData(int? QuotationPlaceId, DateTime? RateDate)
        {
            if (QuotationPlaceId.HasValue && RateDate.HasValue)
                return PartialView("CurrencyRateGrid", new CurrencyRateBatchEditGridModel(QuotationPlaceId.Value, RateDate.Value));
            return NoAction();
        }

        [HttpPost]
        public ActionResult ReloadBatchGrid([DataSourceRequest] DataSourceRequest request, int? QuotationPlaceId, DateTime? RateDate)
        {
            if (QuotationPlaceId.HasValue && RateDate.HasValue)
            {
                // Serialized with the MiroLin JSON serializer and sent as raw application/json
                // content, not through Json().
                return Content(
                    MiroLin.BL.Serialization.JSON.ToJson(
                        CurrencyRateBatchEditGridModel.GetData(QuotationPlaceId.Value, RateDate.Value).ToDataSourceResult(request)),
                    "application/json");
            }
            // Missing parameters yield a JSON null body instead of an empty data-source result.
            return Json(null);
        }
        #endregion
        #endregion
    }
}
