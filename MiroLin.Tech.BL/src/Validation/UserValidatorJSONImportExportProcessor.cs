/*
 * When a UserValidator is imported from JSON, relinks its conditions, target users and target
 * roles to existing or created entities, matching them by Code through the import context.
 */
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using System;

namespace MiroLin.Tech.BL.Validation
{
    public class UserValidatorJSONImportExportProcessor : JSONImportExportProcessor<UserValidator, long>
    {
        /// <inheritdoc />
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<UserValidator, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem,
            JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // The context is checked first, so a null context fails before any collection is
            // touched.
            if (importContext == null)
            {
                throw new ArgumentNullException(nameof(importContext));
            }
            // A null wrapper, a null master entity or a master of another type all raise
            // ArgumentException.
            var validator = (entityWithExtenders?.MasterEntity as UserValidator) ?? throw new ArgumentException($"{nameof(entityWithExtenders)} has wrong MasterEntity", nameof(entityWithExtenders));

            // Each collection is resolved with the same rule, using Code as the matching key for
            // conditions, users and roles alike.
            importContext.ResolveCollection<UserValidator, EntityCondition>(validator, e => e.Conds, p => p.Code);
            importContext.ResolveCollection<UserValidator, User>(validator, e => e.TargetUsers, p => p.Code);
            importContext.ResolveCollection<UserValidator, UserRole>(validator, e => e.TargetUserRoles, p => p.Code);
        }
    }
}
