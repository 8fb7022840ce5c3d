using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Condition
{
    public class EntityConditionRights : CrudRights<EntityCondition>
    {
        public override string NodeName => SR.EntityCondition;
    }
}
