/*
 * Binds the shared filter controller logic to this portlet's types: payment schedule entities
 * keyed by long, filtered through DiTreasuryFilter and DiTreasuryFilterModel, with both session
 * services handed to the base unchanged.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace RALRENEX.Web.Models.Portlets
{
    public class DiTreasuryControllerHelper : BaseFilterControllerHelper<PaymentScheduleBase, long, DiTreasuryFilter, DiTreasuryFilterModel>
    {
        #region constructors
        public DiTreasuryControllerHelper( Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage )
            : base( sessionHelper, mvcSessionStorage )
        { }
        #endregion
    }
}
