using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Rights for cash grid portlet.
    /// </summary>
    [ClassId("E40CFD84-6262-4E24-9142-9AFD77FA2E22")]
    public class CashGridRights : BasePortletRights<CashFlow>
    {
        /// <inheritdoc />
        public override string NodeName => SR.CashGridRights;

        /// <inheritdoc />
        public override Type ParentNode => typeof(MiroLin.Tech.BL.RightsCategoryManagment);
    }   
}
