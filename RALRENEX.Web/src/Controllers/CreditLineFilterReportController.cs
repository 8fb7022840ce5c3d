/*
 * Provides edit actions for credit line report filters through the generic edit controller, with
 * the filter serving as both entity and view model.
 */
using System;

using MiroLin.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.Web.Models.Portlets;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace RALRENEX.Web.Controllers
{
    #region Using

    using MiroLin.Web.Models.CardModel;

    #endregion

    /// <summary>
    /// The display name key is the literal CreditLineFilter rather than the class name, and access
    /// uses DiCreditLineRights.
    /// </summary>
    [DisplayEntityName("CreditLineFilter", typeof(SR))]
    public class CreditLineFilterReportController : BaseEditController<CreditLineReportFilter, CreditLineReportFilter, long,
        CreditLineReportFilterIndexModel, ConfiguredCardModel<
        CreditLineReportFilterViewModel>, DiCreditLineRights>
    {
        public CreditLineFilterReportController(Lazy<IBaseEditControllerHelper<CreditLineReportFilter, CreditLineReportFilter, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}
