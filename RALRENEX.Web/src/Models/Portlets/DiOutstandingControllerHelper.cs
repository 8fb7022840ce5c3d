/*
 * A filter controller helper for payment schedules keyed by long: it adds no members, only fixing
 * the base class's four type arguments and passing both lazy services to the base.
 */
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace RALRENEX.Web.Models.Portlets
{
    public class DiOutstandingControllerHelper : BaseFilterControllerHelper<PaymentScheduleBase, long, DiOutstandingFilter, DiOustandingFilterModel>
    {
        public DiOutstandingControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage) :
            base(sessionHelper, mvcSessionStorage)
        {
        }
    }
}
