using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Alerts
{
    public class AlertDefinitionRights : CrudRights<AlertDefinition>
    {
        public override string NodeName => SR.AlertDefinition;
    }
}
