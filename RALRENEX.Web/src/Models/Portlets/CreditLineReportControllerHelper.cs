/*
 * Specialises the generic filter controller helper for the credit line report: payment schedules
 * keyed by long, filtered with CreditLineReportFilter and edited through
 * CreditLineReportFilterModel.
 */
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace RALRENEX.Web.Models.Portlets
{
    /// <summary>
    /// Класc, для обработки фильтра, выбранного в портлете на главной странице
    /// </summary>
    public class CreditLineReportControllerHelper : BaseFilterControllerHelper<PaymentScheduleBase, long, CreditLineReportFilter, CreditLineReportFilterModel>
    {
        /// <summary>
        /// Passes both lazily resolved dependencies unchanged to the base class and adds no
        /// behaviour of its own.
        /// </summary>
        public CreditLineReportControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage) : base(sessionHelper, mvcSessionStorage)
        {
        }
    }

}
