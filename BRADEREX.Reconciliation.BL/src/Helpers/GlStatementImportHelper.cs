/*
 * Import hooks for GL statements. The statement's account is locked before an update is written.
 * Undoing the posting and unreconciling are both allowed exactly when the import itself can be
 * undone. Undoing first deletes every reconciliation result the entry takes part in and detaches
 * those results from all linked entries. New imports are stamped with an Imported origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Helpers
{
    public class GlStatementImportHelper : ImportHelperBase<GlStatement>
    {
        public override bool BeforeUpdateEntityInDB(IEntityWithExtenders<GlStatement> entity)
        {
            // Returns whatever TryLock reports for the statement's account; a null entity or
            // statement passes null to it.
            return TryLock(entity?.Entity?.Account);
        }

        public override ModuleID CanUndoPosting(IncomingFile file)
        {
            // Reports the Rec module when the import can be undone and ModuleID.None otherwise.
            return CanUndoImport(file) ? ModuleID.Rec : ModuleID.None;
        }

        public override bool CanUnreconcile(IncomingFile file)
        {
            return CanUndoImport(file);
        }

        protected override void OnUndoImport(GlStatement entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // Iterates over a copy because the loop below removes links from entity.Results too,
            // which would break a live enumeration.
            foreach (RcnBnkGl2Gl ent2Res in entity.Results.ToList())
            {
                RcnBnkGlResult res = ent2Res.Result;
                if (res != null)
                {
                    // After deleting the result, each linked bank and GL entry drops its own link
                    // to it. Single throws if an entry holds no link, or more than one link, to
                    // that result.
                    IocContainer.Get<IRepository<RcnBnkGlResult, long>>().Delete(res);
                    foreach (var bnkEnt2Res in res.Entities1)
                        bnkEnt2Res.Ent.Results.Remove(bnkEnt2Res.Ent.Results.Single(t => t.Result.Id == res.Id));
                    foreach (var glEnt2Res in res.Entities2)
                        glEnt2Res.Ent.Results.Remove(glEnt2Res.Ent.Results.Single(t => t.Result.Id == res.Id));

                    res.Entities1.Clear();
                    res.Entities2.Clear();
                }
            }
            // Runs only after all results are detached, so the base undo sees the entry with no
            // result links left.
            base.OnUndoImport(entity);
        }


        protected override IRcnEngineStatistics CreateStatistics()
        {
            return new RcnEngineStat();
        }


        public override void BeforeEntityImport(IEntityWithExtenders<GlStatement> entity)
        {
            if (entity?.Entity != null)
            {
                // Marks the statement as imported before it is saved; entities or wrappers that
                // are null are left alone.
                entity.Entity.Origin = new GlStatementOrigin(StatementOriginRec.Imported);
            }
        }
    }
}
