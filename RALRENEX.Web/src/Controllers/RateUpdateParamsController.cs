using System;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Web.Models.CardModel;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace RALRENEX.Web.Controllers
{
    /// <summary>The rate update parameters' list and card; its card action applies the parameters to the transactions they select.</summary>
    public class RateUpdateParamsController : BaseEditController<RateUpdateParams, RateUpdateParamsVM, long, RateUpdateParamsIndexModel,
        ConfiguredCardModel<RateUpdateParamsViewModelConfigurator>, RateUpdateParamsRights>
    {
        public RateUpdateParamsController(Lazy<IBaseEditControllerHelper<RateUpdateParams, RateUpdateParamsVM, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        [DisplayEntityName("RunRatesUpdate", typeof(SR))]
        public virtual ActionResult RunRatesUpdateSingle(long id)
        {
            var entity = ControllerHelper.GetDBEntityWithExtenders(id);
            if (entity == null)
                throw new HttpException(404, MiroLin.BL.SR.EntityNotFound);

            ControllerHelper.DoInTransaction(() => RateUpdateParamsBL.ApplyRateUpdateParams(entity.Entity));
            return RedirectTo(GetRedirect());
        }

        /// <summary>
        /// The rates update dialog's content, as the transaction card's: the option (under the given label) to update the fees
        /// too, the checkbox the client's onUpdateRates handler reads.
        /// </summary>
        [NonAction]
        public string UpdateRatesDialog(HttpContextBase httpContext, ControllerContext controllerContext, string optionLabel) =>
            "<table><tr><td><span class=\"dialog-label\">" + HttpUtility.HtmlEncode(optionLabel) + "</span><input type=\"checkbox\" id=\"updateRatesFlag\" checked></td></tr></table>";
    }
}
