/*
 * Declares the rights container for EntityCondition, a CrudRights whose node shows the localized
 * EntityCondition caption.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Condition
{
    [MiroLin.Tools.ClassId("964751E4-3D15-4ED4-B8D2-B098FD503C4A")]
    public class EntityConditionRights : CrudRights<EntityCondition>
    {
        public override string NodeName => SR.EntityCondition;
    }
}
