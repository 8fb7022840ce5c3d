/*
 * Runs during JSON import of a cash pooling term and replaces each reference the imported term
 * carries with the matching entity from the import context. Currency is matched by Id. Bank
 * branch, bank, company and bank accounts pool are matched by Code, and the account is matched by
 * its master's code. The ordered check options are then trimmed.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

using Newtonsoft.Json;

using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tools;

using FastEnumUtility;


namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermJSONImportExportProcessor
       : JSONImportExportProcessor<AutomaticCashPoolingTerm, Int64>
    {

        #region Protected methods
        protected override void ResolveOrCreateReferencedEntitiesForImport(
            EntityWithExtenders<AutomaticCashPoolingTerm, Int64> entityWithExtenders,
            JsonImportDetailsModelItem importConfigItem,
            JSONStorage storage,
            JsonImportDetailsModel importModel,
            MiroLin.Tech.BL.ExportImport.Excel.ImportContext importContext)
        {
            // The context is checked before the entity, so a null context throws even when there
            // is nothing to resolve.
            if (importContext == null)
                throw new ArgumentNullException(nameof(importContext));

            // A null wrapper or a null entity ends the method without changes.
            var accPoolingPlan = entityWithExtenders?.Entity;
            if (accPoolingPlan == null)
                return;

            accPoolingPlan.Currency = importContext.ResolveEntity<Currency>(accPoolingPlan.Currency, f => f.Id);
            accPoolingPlan.BankBranch = importContext.ResolveEntity<BankBranch>(accPoolingPlan.BankBranch, f => f.Code);
            accPoolingPlan.Bank = importContext.ResolveEntity<Bank>(accPoolingPlan.Bank, f => f.Code);
            accPoolingPlan.Company = importContext.ResolveEntity<Company>(accPoolingPlan.Company, f => f.Code);
            // The account is resolved with two key expressions, Master.Code and MasterCode,
            // instead of the single key used for the other references.
            accPoolingPlan.Account = importContext.ResolveEntity(accPoolingPlan.Account, a => a.Master.Code, a => a.MasterCode);
            accPoolingPlan.BankAccountsPool = importContext.ResolveEntity(accPoolingPlan.BankAccountsPool, f => f.Code);

            // remove duplicates. Remove the old default values, which were previously saved in the database
            accPoolingPlan.CheckOptionsOrdered = accPoolingPlan.CheckOptionsOrdered.Skip(3).ToList();
        }
        #endregion Protected methods

    }

}
