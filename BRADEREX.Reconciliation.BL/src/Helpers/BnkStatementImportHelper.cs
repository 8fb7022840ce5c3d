/*
 * Adapts the generic import workflow to bank statements: it locks the statement's account before
 * each database update and stamps every imported statement with a zero origin. Undo and
 * unreconcile are allowed only when the import itself can be undone, and the work of unreconciling
 * is handed to an entry helper held by this object.
 */
using BRADEREX.Reconciliation.BL.Data;
using System;

namespace BRADEREX.Reconciliation.BL.Helpers
{
    public class BnkStatementImportHelper : MiroLin.Tech.BL.ExportImport.ImportHelperBase<BnkStatement>
    {
        readonly BnkFileEntry2RecImportHelper _bnkHelper = new BnkFileEntry2RecImportHelper();

        #region [— Overrides —]
        public override bool BeforeUpdateEntityInDB(MiroLin.BL.IEntityWithExtenders<BnkStatement> entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");

            // A null Entity passes a null account to TryLock, and its result is returned
            // unchanged.
            return TryLock(entity.Entity?.Account);
        }

        public override MiroLin.Tech.BL.ExportImport.ModuleID CanUndoPosting(MiroLin.Tech.BL.ExportImport.IncomingFile file)
        {
            // When undo is not allowed, Failed is returned instead of the entry helper's module
            // ID.
            if (!CanUndoImport(file))
            {
                return MiroLin.Tech.BL.ExportImport.ModuleID.Failed;
            }

            return _bnkHelper.ModuleID;
        }

        public override bool CanUnreconcile(MiroLin.Tech.BL.ExportImport.IncomingFile file)
        {
            return CanUndoImport(file);
        }

        protected override void OnUndoImport(BnkStatement entity)
        {
            // The statement is unreconciled first, and only then does the base undo logic run.
            _bnkHelper.UnreconcileEntry(entity);

            base.OnUndoImport(entity);
        }

        protected override MiroLin.Tech.BL.RecEngine.IRcnEngineStatistics CreateStatistics()
        {
            var stat = new BRADEREX.Reconciliation.BL.Setup.RcnEngineStat();

            return stat;
        }

        public override void BeforeEntityImport(MiroLin.BL.IEntityWithExtenders<BnkStatement> entity)
        {
            if (entity?.Entity != null)
            {
                // This runs only when both the wrapper and its entity exist, and it overwrites any
                // origin already set.
                entity.Entity.Origin = new BnkStatementOrigin((byte)0);
            }
        }
        #endregion
    }
}
