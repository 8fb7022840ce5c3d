/*
 * Exposes authorization lines through the shared finance-line controller, which provides the
 * actions; this class adds only the step that turns an authorization line into a payment schedule
 * model.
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
    public class AuthorizationLineController : FinLineController<AuthorizationLine, AuthorizationLineVM,
        AuthorizationLineSchedule, AuthorizationLineIndexModel,
        ConfiguredCardModel<AuthorizationLineViewModelConfigurator>, AuthorizationLineRights>
    {
        /// <summary>
        /// The helper reaches the base class as a Lazy, so it is created only when first used.
        /// </summary>
        public AuthorizationLineController(Lazy<IBaseEditControllerHelper<AuthorizationLine, AuthorizationLineVM, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Overrides the base hook for the schedule model and returns the line's own
        /// ToScheduleModel result.
        /// </summary>
        protected override IBasePaymentScheduleModel GetScheduleModel(AuthorizationLine entity)
        {
            return entity.ToScheduleModel();
        }
    }
}
