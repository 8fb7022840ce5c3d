/*
 * Rights over ticket templates derive from CrudRights, with the node named by the
 * SR.TicketTemplate resource.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Tickets
{
    [MiroLin.Tools.ClassId("A034E7D3-5A60-4C34-B51B-C60DD6194B05")]
    public class TicketTemplateRights : CrudRights<TicketTemplate>
    {
        public override string NodeName => SR.TicketTemplate;
    }
}
