/*
 * During JSON import of a currency rate, replaces its referenced currencies and quotation place
 * with entities resolved through the import context.
 */
using MiroLin.BL;
using MiroLin.BL.Serialization;
using System;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.ExportImport.Excel;


namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateJSONImportExportProcessor : JSONImportExportProcessor<CurrencyRate, int>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<CurrencyRate, int> entityWithExtenders,
            JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // The null checks run before any resolving, so a missing argument throws before the
            // entity is touched.
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));
            if (importConfigItem == null)
                throw new ArgumentNullException(nameof(importConfigItem));
            if (importContext == null)
                throw new ArgumentNullException(nameof(importContext));

            // Currencies are resolved by their Id and the quotation place by its Code, and each
            // result overwrites the reference that came from the JSON.
            entityWithExtenders.Entity.CurrFrom = importContext.ResolveEntity(entityWithExtenders.Entity.CurrFrom, e => e.Id, true);
            entityWithExtenders.Entity.CurrTo = importContext.ResolveEntity(entityWithExtenders.Entity.CurrTo, e => e.Id, true);
            entityWithExtenders.Entity.QuotationPlace = importContext.ResolveEntity(entityWithExtenders.Entity.QuotationPlace, e => e.Code, true);
        }
    }
}
