/*
 * JSON import step for bank-statement-to-flow-code correspondence tables. Before saving, every
 * imported row has its Id cleared, and its currency and both maps are resolved through the import
 * context. The currency is matched by Id, while the statement types and flow codes are matched by
 * Code. A missing entity makes the step do nothing, but a null context throws.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;
using System;
using System.ComponentModel.Design;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public class Btc2FlowCorrespondenceJSONImportExportProcessor
        : JSONImportExportProcessor<Btc2FlowCorrespondence, long>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(MiroLin.BL.EntityWithExtenders<Btc2FlowCorrespondence, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, MiroLin.BL.Serialization.JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            if (importContext == null)
            {
                throw new ArgumentNullException(nameof(importContext));
            }
            var operation = entityWithExtenders?.Entity;
            if (operation == null)
            {
                return;
            }

            operation.Correspondences.ForEach(i =>
            {
                // The Id is cleared so the id carried in the JSON is not reused for the row.
                i.Id = 0;
                i.DiscrCurrency = importContext.ResolveEntity<Currency>(i.DiscrCurrency, cc => cc.Id);
                importContext.ResolveCollection<Btc2FlowCorrespondenceRow, BnkStatementType>(i, cc => cc.LeftMap, cc => cc.Code);
                importContext.ResolveCollection<Btc2FlowCorrespondenceRow, FlowCode>(i, cc => cc.RightMap, cc => cc.Code);
            });
        }
    }
}
