/*
 * Prepares an Account read from JSON by linking its references to existing entities. Identifier
 * ids are reset to zero. Single references are resolved by Code or Id, and the Groups collection
 * is resolved by Code. Then, for each extender type, the cached entity tree is walked, and each
 * many-to-one or one-to-many relation of that extender is resolved by Code when its target type
 * implements IEntityWithCode and by Id otherwise.
 */
#region using

using System;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountJSONImportExportProcessor : JSONImportExportProcessor<Account, long>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<Account, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // A null import context throws, while a null entity wrapper is simply skipped.
            if (importContext == null)
                throw new ArgumentNullException("importContext");

            if (entityWithExtenders == null)
                return;
            var entity = entityWithExtenders.Entity;
            // Clearing every identifier Id drops any identity the identifiers carried in from the
            // JSON data.
            entity.Identifiers.ForEach(i => i.Id = 0);
            // Format, Branch and AccOwner are matched by Code, while Currency and Contact are
            // matched by Id.
            entity.Format = importContext.ResolveEntity(entity.Format, x => x.Code, true);
            entity.Currency = importContext.ResolveEntity(entity.Currency, f => f.Id, true);
            entity.Branch = importContext.ResolveEntity(entity.Branch, x => x.Code, true);
            entity.Contact = importContext.ResolveEntity(entity.Contact, f => f.Id, true);
            entity.AccOwner = importContext.ResolveEntity(entity.AccOwner, x => x.Code, true);
            importContext.ResolveCollection(entity, e => e.Groups, r => r.Code);

            foreach (var itemType in entityWithExtenders.Extenders.Keys)
            {
                // The tree list is looked up under the root key of the extender type, so only
                // relations rooted at that type are visited.
                var tree = EntityTreeBuilder.GetEntityTreeListItemsCached(itemType)[new EntityTreeRoot(itemType).GetTreeRootKey()];
                foreach (var ti in tree)
                {
                    if (ti.RelationType == EntityTreeItemRelationType.ManyToOne || ti.RelationType == EntityTreeItemRelationType.OneToMany)
                    {
                        // For example, a relation to a type implementing IEntityWithCode resolves
                        // by its Code property, and any other type resolves by Id.
                        var valueCode = ti.Type.IsImplementInterface(typeof(IEntityWithCode)) ? "Code" : "Id";
                        importContext.ResolveCollection(entityWithExtenders.Extenders[itemType], ti.HieroglyphName.NonHieroglyphName, valueCode);
                    }
                }
            }
        }
    }
}
