/*
 * Declares portlet rights for DiTreasuryFilter under a fixed ClassId, with the node name taken
 * from SR.DiTreasuryFilter.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    [ClassId("F30625B3-9A06-4ECA-A514-3740058084D5")]
    public class DiTreasuryRights : BasePortletRights<DiTreasuryFilter>
    {
        public override string NodeName => SR.DiTreasuryFilter;
    }
}
