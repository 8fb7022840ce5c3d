/*
 * Prepares an imported CashGridStructure so it can be saved into the target database. The profile
 * is re-resolved by its Code, and every child record gets its Id reset to 0 so it is stored as
 * new. A row is dropped when the entity named by its Value does not exist in the target. Which
 * entity is looked up depends on both the row Type and the structure Type. Dropped rows are
 * collected first and removed in a second pass, so ent.Rows is not changed while it is being
 * iterated.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    public class CashGridStructureJSONImportExportProcessor : JSONImportExportProcessor<CashGridStructure, long>
    {
        protected override void ResolveOrCreateReferencedEntitiesForImport(
            EntityWithExtenders<CashGridStructure, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem,
            JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // A missing context is an error, but a missing wrapper or entity is quietly skipped.
            if (importContext == null)
            {
                throw new ArgumentNullException(nameof(importContext));
            }

            var ent = entityWithExtenders?.Entity;
            if (ent == null)
            {
                return;
            }

            var cashGridCodeRepository = IocContainer.Get<IRepository<CashGridCode, string>>();
            var budgetCodeRepository = IocContainer.Get<IRepository<BudgetCode, int>>();
            var flowCodeRepository = IocContainer.Get<IRepository<FlowCode, int>>();
            
            // The imported profile reference is replaced by the target system's profile with the
            // same Code.
            ent.Profile = importContext.ResolveEntity<MiroLin.Tech.BL.Users.UserProfile>(ent.Profile, f => f.Code, true);

            var rowsToRemove = new List<CashGridRow>();
            ent.Rows.ForEach(r =>
            {
                // Zero is the unsaved value for a long identifier, so the row is inserted instead
                // of matched to a source Id.
                r.Id = 0;
                switch (r.Type)
                {
                    case CashGridRowType.Category:
                        
                        // There is no default branch here, so for any other structure type a
                        // Category row is kept without a check.
                        switch (ent.Type)
                        {
                            case CashGridType.Flow:
                                if (!importContext.CheckEntityExists<FlowCategory>(c => c.Code, r.Value))
                                {
                                    rowsToRemove.Add(r);
                                    // This return leaves only the lambda for this row, and the
                                    // loop moves on to the next row.
                                    return;
                                }
                                break;
                            case CashGridType.Budget:
                                // A row whose Value is the literal CPW_BCCAT_EMPTY skips the
                                // lookup and is always kept.
                                if (r.Value!="CPW_BCCAT_EMPTY")
                                {
                                    if (!importContext.CheckEntityExists<BudgetCategory>(c => c.Code, r.Value))
                                    {
                                        rowsToRemove.Add(r);
                                        return;
                                    }
                                }

                                break;
                        }
                        break;
                    case CashGridRowType.Code:
                        
                        switch (ent.Type)
                        {
                            case CashGridType.Flow:
                                if (!importContext.CheckEntityExists<FlowCode>(c => c.Code, r.Value))
                                {
                                    rowsToRemove.Add(r);
                                    return;
                                }
                                break;
                            case CashGridType.Budget:
                                // The literal CPW_BC_EMPTY likewise skips the BudgetCode lookup
                                // and keeps the row.
                                if (r.Value!="CPW_BC_EMPTY")
                                {
                                    if (!importContext.CheckEntityExists<BudgetCode>(c => c.Code, r.Value))
                                    {
                                        rowsToRemove.Add(r);
                                        return;
                                    }
                                }

                                break;
                        }

                        break;
                    case CashGridRowType.System:
                        // For System rows, Value is matched against CashGridCode Id rather than a
                        // Code. For example, a row with Value X is removed when no CashGridCode
                        // has Id X.
                        if (!importContext.CheckEntityExists<CashGridCode>(c => c.Id, r.Value))
                        {
                            rowsToRemove.Add(r);
                            return;
                        }
                        
                        // A null SystemCode stays null; only a set reference is swapped for the
                        // target's instance.
                        if (r.SystemCode != null)
                        {
                            r.SystemCode = importContext.ResolveEntity<CashGridCode>(r.SystemCode, f => f.Id, true);
                        }
                        break;
                }
            });
            rowsToRemove.ForEach(r =>
            {
                ent.Rows.Remove(r);
            });
            
            // Balance rows and both kinds of grouping are not checked against the target; only
            // their Ids are reset.
            ent.BalanceRows.ForEach(r =>
            {
                r.Id = 0;
            });
            
            ent.Groupings.ForEach(r =>
            {
                r.Id = 0;
            });

            ent.AccountsGroupings.ForEach(r =>
            {
                r.Id = 0;
            });
        }
    }
}
