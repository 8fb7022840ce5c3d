/*
 * Runs during JSON import of cash flows, replacing each entity a freshly read flow refers to with
 * the stored entity found through the import context, matched by code or, for the transaction
 * currency, by id. Accounts are matched through their master's code.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowJSONImportExportProcessor: JSONImportExportProcessor<CashFlow, long>
    {
        /// <inheritdoc />
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<CashFlow, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // The context is required because every reference is resolved through it.
            if (importContext == null) { throw new ArgumentNullException(nameof(importContext)); }
            var cashFlow = entityWithExtenders?.MasterEntity as CashFlow;
            // Thrown both when the wrapper is null and when its master entity is not a CashFlow.
            if(cashFlow == null){throw new ArgumentException("entityWithExtenders has wrong MasterEntity", nameof(entityWithExtenders));}

            cashFlow.Account = importContext.ResolveEntity(cashFlow.Account, p => p.Master.Code, p => p.MasterCode);
            // If the import context is active, the FlowCode setter keeps the IsDebit value read
            // from the file.
            cashFlow.FlowCode = importContext.ResolveEntity(cashFlow.FlowCode, p => p.Code, true);
            // Reading IAcc, ICntpAcc, ICntpCmp, ICrCode and IDbCode here goes through their
            // getters, so a value missing from the file is derived from Fees before resolution;
            // assigning the result then fixes the cached value.
            cashFlow.IAcc = importContext.ResolveEntity(cashFlow.IAcc, p => p.Master.Code, p => p.MasterCode);
            cashFlow.ICntpAcc = importContext.ResolveEntity(cashFlow.ICntpAcc, p => p.Master.Code, p => p.MasterCode);
            cashFlow.ICntpCmp = importContext.ResolveEntity(cashFlow.ICntpCmp, p => p.Code, true);
            cashFlow.ICrCode = importContext.ResolveEntity(cashFlow.ICrCode, p => p.Code, true);
            cashFlow.IDbCode = importContext.ResolveEntity(cashFlow.IDbCode, p => p.Code, true);
            cashFlow.QuotationPlace = importContext.ResolveEntity(cashFlow.QuotationPlace, p => p.Code, true);
            cashFlow.BudgetCode = importContext.ResolveEntity(cashFlow.BudgetCode, p => p.Code, true);
            // The transaction currency is matched by id instead of by code.
            cashFlow.TrnCurrency = importContext.ResolveEntity(cashFlow.TrnCurrency, p => p.Id, true);
        }
    }



}
