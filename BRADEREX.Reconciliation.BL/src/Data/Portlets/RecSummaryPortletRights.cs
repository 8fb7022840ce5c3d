/*
 * Rights type for the summary portlet, tied to RecSummaryPortletFilter. Its node name is the
 * localized RecSummaryPortlet resource string.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;

    [ClassId("60545781-34AE-4F68-B44C-470B18E10F82")]
    public class RecSummaryPortletRights : BasePortletRights<RecSummaryPortletFilter>
    {
        public override string NodeName
        {
            get
            {
                return BRADEREX.Reconciliation.BL.SR.RecSummaryPortlet;
            }
        }
    }
}
