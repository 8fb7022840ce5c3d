/*
 * Handles term-transaction schedule requests by passing them to generic base-class methods, with
 * the term-transaction item, child, summary, term and insurance types and an annuity payment
 * service as type arguments. Index loads or generates the schedule page. OnTermTrnChanged
 * recomputes the schedule after edits and returns it as JSON.
 */
using MiroLin.Tools;
using MiroLin.Web.Models;
using RALRENEX.Web.Models.Schedule;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace RALRENEX.Web.Controllers
{
    public partial class TermTrnScheduleController : BaseScheduleController<TermTrnScheduleItem, TermTrnScheduleChild, TermTrnScheduleController>
    {
        public TermTrnScheduleController(IConversionProvider conversionProvider) : base(conversionProvider)
        {
        }

        public override ActionResult Index(ScheduleControllerParams scheduleControllerParams)
        {
            // Set before delegating so the rendered view can read the same parameters.
            ViewBag.scheduleControllerParams = scheduleControllerParams;

            return LoadOrGenerateSchedule<TermTrnScheduleItem, TermTrnScheduleChild, TermTrnScheduleSummary, TermTrnScheduleTerm, TermTrnScheduleInsurance,
               TermTrnScheduleController, TermTrnScheduleItemModel, AnnuitySchedulePaymentService>(scheduleControllerParams);
        }
    }

    public partial class TermTrnScheduleController : BaseScheduleController<TermTrnScheduleItem, TermTrnScheduleChild, TermTrnScheduleController>
    {
        #region Methods copied from BasePerDiemtScheduleController

        public JsonResult OnTermTrnChanged(TermTrnScheduleItem model, ScheduleControllerParams scheduleControllerParams, TermTrnScheduleTerm terms)
        {
            var result = new JsonResult();

            try
            {
                result.Data = GetScheduleUpdateResult<TermTrnScheduleItem, TermTrnScheduleChild, TermTrnScheduleSummary, TermTrnScheduleTerm, TermTrnScheduleInsurance,
                    TermTrnScheduleItemModel, AnnuitySchedulePaymentService>(model, scheduleControllerParams, terms);
            }
            catch (SystemException ex)
            {
                // Matching is exact and case-sensitive on the inner message, so any other wording
                // is rethrown rather than reported.
                if (ex.InnerException != null && (ex.InnerException.Message == "Wrong installment number(s)." || ex.InnerException.Message == "Classified account"))
                {
                    // The client then receives a plain string instead of update data and must tell
                    // the two apart.
                    result.Data = ex.InnerException.Message;
                }
                else
                {
                    // Bare throw keeps the original stack trace.
                    throw;
                }
            }

            return result;
        }

        #endregion
    }
}
