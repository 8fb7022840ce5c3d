using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Tickets
{
    public class TicketTemplateRights : CrudRights<TicketTemplate>
    {
        public override string NodeName => SR.TicketTemplate;
    }
}
