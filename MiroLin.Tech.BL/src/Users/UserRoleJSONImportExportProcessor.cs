using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.JSON;

namespace MiroLin.Tech.BL.Users
{
    /// <summary>A role's export holds its policies (links the export wrote only when loaded).</summary>
    public class UserRoleJSONImportExportProcessor : JSONImportExportProcessor<UserRole, int>
    {
        protected override EntityWithExtenders<UserRole, int> PrepareEntityWithExtendersForJsonExport(EntityWithExtenders<UserRole, int> entity)
        {
            NHibernate.NHibernateUtil.Initialize(entity.Entity.SecurityPolicies);
            return entity;
        }
    }
}
