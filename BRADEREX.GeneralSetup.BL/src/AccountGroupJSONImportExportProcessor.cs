/*
 * Exports and imports account groups as JSON, with members represented by their Code alone. On
 * export, both member sets of the entity are refilled with empty entities that carry only Code. On
 * import, ImportContext resolves each member back to an existing entity by that Code.
 */
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL.Intercompany;
using System;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountGroupJSONImportExportProcessor : JSONImportExportProcessor<AccountGroup, Int64>
    {
        /// <summary>
        /// Each member is first copied into a list as an empty entity holding its Code, then the
        /// set is cleared and refilled from that list. Clearing before copying would lose the
        /// codes. This changes the passed entity itself, which is then returned, and a null entity,
        /// inner entity or set is passed through with nothing done to it.
        /// </summary>
        protected override MiroLin.BL.EntityWithExtenders<AccountGroup, Int64> PrepareEntityWithExtendersForJsonExport(MiroLin.BL.EntityWithExtenders<AccountGroup, Int64> entity)
        {
            var accRep = MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<Account, Int64>>();
            var accRepInterco = MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<IntercoAccount, Int64>>();
            List<Account> accsProj = new List<Account>();
            List <IntercoAccount> accsProjInterco = new List<IntercoAccount>();
            entity?.Entity?.Entities?.ForEach(e =>
            {
                Account acc = accRep.CreateEmptyEntity();
                acc.Code = e.Code;
                accsProj.Add(acc);
            });
            entity?.Entity?.EntitiesInterco?.ForEach(e =>
            {
                IntercoAccount acc = accRepInterco.CreateEmptyEntity();
                acc.Code = e.Code;
                accsProjInterco.Add(acc);
            });

            entity?.Entity?.Entities?.Clear();
            entity?.Entity?.EntitiesInterco?.Clear();
            accsProj.ForEach(a =>
            {
                entity?.Entity?.Entities?.Add(a);
            });
            accsProjInterco.ForEach(a =>
            {
                entity?.Entity?.EntitiesInterco?.Add(a);
            });
            return entity;
        }

        /// <summary>
        /// A null importContext throws, while a null entity returns without resolving anything.
        /// Both member collections are matched on Code, in line with what the export writes.
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<AccountGroup, Int64> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            if (importContext == null) throw new ArgumentNullException(nameof(importContext));
            if (entityWithExtenders == null) return;
            importContext.ResolveCollection<AccountGroup, Account>(entityWithExtenders.Entity, e => e.Entities, r => r.Code);
            importContext.ResolveCollection<AccountGroup, IntercoAccount>(entityWithExtenders.Entity, e => e.EntitiesInterco, r => r.Code);
        }
    }
}
