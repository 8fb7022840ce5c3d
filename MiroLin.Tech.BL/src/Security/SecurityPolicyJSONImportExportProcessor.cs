using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A policy's export holds its rights: its rights tree (Rights) loads them only after the export has passed them by, unloaded.</summary>
    public class SecurityPolicyJSONImportExportProcessor : JSONImportExportProcessor<SecurityPolicy, long>
    {
        protected override EntityWithExtenders<SecurityPolicy, long> PrepareEntityWithExtendersForJsonExport(EntityWithExtenders<SecurityPolicy, long> entity)
        {
            NHibernate.NHibernateUtil.Initialize(entity.Entity.FunctionalRights);
            return entity;
        }

        /// <summary>The imported rights are this database's (their ids assigned: NHibernate took them for unsaved ones).</summary>
        protected override void ResolveOrCreateReferencedEntitiesForImportEntity(SecurityPolicy entity, ImportContext importContext) =>
            importContext.ResolveCollection(entity, p => p.FunctionalRights, r => r.Id);
    }
}
