/*
 * Exposes credit lines through the shared finance-line controller, which supplies the actions;
 * this class adds only how a credit line becomes a payment schedule model.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using MiroLin.Web.Models.CardModel;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models.CreditLines;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace RALRENEX.Web.Controllers
{
    #region Using


    #endregion

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CreditLineController :FinLineController<CreditLine, CreditLineVM,
        CreditLineSchedule, CreditLineIndexModel, ConfiguredCardModel<CreditLineViewModelConfigurator>, CreditLineRights>
    {
        /// <summary>
        /// The Lazy helper passes straight to the base, deferring its creation until first use.
        /// </summary>
        public CreditLineController(Lazy<IBaseEditControllerHelper<CreditLine, CreditLineVM, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Overrides the base schedule hook, returning ToScheduleModel applied to the credit line.
        /// </summary>
        protected override IBasePaymentScheduleModel GetScheduleModel(CreditLine entity)
        {
            return entity.ToScheduleModel();
        }
    }
}
