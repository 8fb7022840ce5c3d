namespace BRADEREX.Cash.BL.Setup
{
    using MiroLin.BL.Security;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;

    /// <summary>
    /// BRADEREX.Setup class which represents CashBalance portlet rights functional.
    /// </summary>
    [ClassId("B02B37E4-0431-4E79-A26C-D2B457950383")]
    public class CashBalancePortletRights : BasePortletRights<CashBalanceChartStructure>
    {
        /// <inheritdoc />
        public override string NodeName => SR.CashBalancePortletRights;
    }
}
