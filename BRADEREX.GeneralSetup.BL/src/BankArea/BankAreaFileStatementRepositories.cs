/*
 * Supplies repositories for bank file statements, billing statement groups, billing statements and
 * billing statement services. The two file-statement repositories share a base class. On both
 * delete paths it first removes the EntityFileLink whose EntityId matches the statement id written
 * as text, and then runs the secured base delete. The other two repositories add nothing to their
 * extended base.
 */
namespace BRADEREX.GeneralSetup.BL.BankArea
{
    using System;
    using System.Linq;

    using BRADEREX.GeneralSetup.BL;

    using MiroLin;
    using MiroLin.BL;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tools;

using MiroLin.Tech.BL;
    public abstract class FileStatementRepository<TFileStatement> : RepositorySecured<TFileStatement, long>
        where TFileStatement : EntityVersioned<long>, IFileStatementBase, new()
    {
        protected override void DeleteEntityImpl(TFileStatement entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            // EntityId is compared as a string, so the long id is turned into an invariant-culture
            // string before the query.
            var entityId = entity.Id.ToStringInvariant();
            var repo = IocContainer.Get<IRepository<EntityFileLink, long>>();
            // Only the first matching link is removed, and it is removed before the statement
            // itself is deleted.
            var entityFileLink = repo.Queryable.FirstOrDefault(l => l.EntityId == entityId);
            if (entityFileLink != null) repo.Delete(entityFileLink);
            base.DeleteEntityImpl(entity);
        }

        protected override void DeleteEntityImpl(EntityWithExtenders<TFileStatement, long> entityWithExtenders)
        {
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException(nameof(entityWithExtenders));
            }
            // This is the same cleanup as the single-entity overload, with the id read from the
            // wrapped entity.
            var entityId = entityWithExtenders.Entity.Id.ToStringInvariant();
            var repo = IocContainer.Get<IRepository<EntityFileLink, long>>();
            var entityFileLink = repo.Queryable.FirstOrDefault(l => l.EntityId == entityId);
            if (entityFileLink != null) repo.Delete(entityFileLink);
            base.DeleteEntityImpl(entityWithExtenders);
        }
    }

    public class BnkFileStatementRepository : FileStatementRepository<BnkFileStatement>
    {
    }

    public class BillingStatementGroupRepository : FileStatementRepository<BillingStatementGroup>
    {
    }

    public class BillingStatementRepository : RepositoryExtended<BillingStatement, long>
    {
    }

    public class BillingStatementServiceRepository : RepositoryExtended<BillingStatementService, long>
    {
    }
}
