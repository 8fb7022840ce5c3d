/*
 * Ties the generic filter controller helper to payment-schedule rows keyed by long, filtered
 * through BalanceSheetNotesFilter and DiOustandingFilterModel; the constructor only forwards both
 * lazy services to the base.
 */
using System;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace RALRENEX.Web.Models.Portlets
{
    public class BalanceSheetNotesControllerHelper: BaseFilterControllerHelper<BL.Schedule.PaymentScheduleBase, long, BalanceSheetNotesFilter, DiOustandingFilterModel>
    {
        public BalanceSheetNotesControllerHelper(Lazy<MiroLin.BL.ISessionHelper> sessionHelper, Lazy<MiroLin.BL.WindsorTools.IMvcSessionStorage> mvcSessionStorage):base(sessionHelper,mvcSessionStorage)
        {
        }
    }
}
