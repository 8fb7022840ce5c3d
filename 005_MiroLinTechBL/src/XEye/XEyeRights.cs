using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyePolicyRights : CrudRights<XEyePolicy>
    {
        public override string NodeName => SR.XEyePolicy;
    }

    public class XEyeProcessDefinitionRights : CrudRights<XEyeProcessDefinition>
    {
        public override string NodeName => SR.XEyeProcessDefinition;
    }

    public class XEyeTicketRights : CrudRights<XEyeTicket>
    {
        public override string NodeName => SR.XEye;
    }
}
