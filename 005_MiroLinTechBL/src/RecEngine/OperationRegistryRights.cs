/*
 * CRUD rights on OperationRegistry entries, listed under the entity's localized node name.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.RecEngine
{
    public class OperationRegistryRights : CrudRights<OperationRegistry>
    {
        public override string NodeName => SR.EntityName_OperationRegistry;
    }
}
