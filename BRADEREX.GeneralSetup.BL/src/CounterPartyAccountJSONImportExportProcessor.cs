/*
 * Prepares each counterparty account read from JSON before it is stored. It resets the ids of the
 * account's identifier rows and replaces each referenced entity with one resolved through the
 * import context, matched on code or on id.
 */
using System;

using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public class CounterPartyAccountJSONImportExportProcessor : JSONImportExportProcessor<CounterPartyAccount, long>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<CounterPartyAccount, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // The context is checked before the entity, so a null context throws even when there
            // is no entity to process; a missing entity just returns.
            if (importContext == null)
                throw new ArgumentNullException("importContext");
            var entity = entityWithExtenders?.Entity;
            if (entity == null)
                return;
            // Setting every identifier Id to 0 keeps ids from the exported data off the imported
            // rows.
            entity.Identifiers.ForEach(i => i.Id = 0);
            // Format, Branch and AccOwner are matched on Code, while Currency, Contact and
            // BranchCountry are matched on Id.
            entity.Format = importContext.ResolveEntity(entity.Format, f => f.Code, true);
            entity.Currency = importContext.ResolveEntity(entity.Currency, f => f.Id, true);
            entity.Branch = importContext.ResolveEntity(entity.Branch, f => f.Code, true);
            entity.Contact = importContext.ResolveEntity(entity.Contact, f => f.Id, true);
            entity.AccOwner = importContext.ResolveEntity(entity.AccOwner, f => f.Code, true);
            entity.BranchCountry = importContext.ResolveEntity(entity.BranchCountry, f => f.Id, true);
        }
    }
}
