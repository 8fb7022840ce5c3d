/*
 * CRUD rights on alert definitions, shown under the alert definition's localized name.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Alerts
{
    [MiroLin.Tools.ClassId("54816213-BC82-411F-8BC5-0F2021B05D97")]
    public class AlertDefinitionRights : CrudRights<AlertDefinition>
    {
        public override string NodeName => SR.AlertDefinition;
    }
}
