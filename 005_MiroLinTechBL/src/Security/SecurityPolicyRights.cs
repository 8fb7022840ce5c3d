using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Security
{
    public class SecurityPolicyRights : CrudRights<SecurityPolicy>
    {
        public override string NodeName => SR.EntityName_SecurityPolicy;
    }
}
