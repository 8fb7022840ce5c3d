/*
 * Declares CRUD rights for X-eye policies, process definitions and tickets, each naming its
 * rights-tree node by a localized string; the ticket rights carry no ClassId.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.XEye
{
    [MiroLin.Tools.ClassId("6BCC7D4A-59DF-4BB9-9256-7A5316BB0015")]
    public class XEyePolicyRights : CrudRights<XEyePolicy>
    {
        public override string NodeName => SR.XEyePolicy;
    }

    [MiroLin.Tools.ClassId("19D10169-832F-41EE-B521-12A2612C4624")]
    public class XEyeProcessDefinitionRights : CrudRights<XEyeProcessDefinition>
    {
        public override string NodeName => SR.XEyeProcessDefinition;
    }

    public class XEyeTicketRights : CrudRights<XEyeTicket>
    {
        public override string NodeName => SR.XEye;
    }
}
