/*
 * Grants the usual create, read, update and delete rights on OperationRegistry, the saved runs of
 * import and reconciliation jobs.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.RecEngine
{
    [MiroLin.Tools.ClassId("79148118-F13B-4BCC-B971-76EF56C8A166")]
    public class OperationRegistryRights : CrudRights<OperationRegistry>
    {
        public override string NodeName => SR.EntityName_OperationRegistry;
    }
}
