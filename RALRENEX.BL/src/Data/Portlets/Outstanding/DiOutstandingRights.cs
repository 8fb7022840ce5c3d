/*
 * Portlet rights for DiOutstandingFilter; the node name shown comes from the
 * SR.DiOutstandingFilter resource.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    [ClassId("E09324DA-FFFB-46BA-AF8E-4E29BD3F307B")]
    public class DiOutstandingRights : BasePortletRights<DiOutstandingFilter>
    {
        public override string NodeName => SR.DiOutstandingFilter;
    }
}
