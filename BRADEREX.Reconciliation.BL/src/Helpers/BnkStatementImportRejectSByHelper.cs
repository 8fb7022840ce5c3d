/*
 * Fills in the account and company on an import reject raised for a bank statement row. It looks
 * up the Account whose Code equals the statement's account master code through the import context.
 * It copies that account and its owner onto the reject's ImportReject2SBy extender.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace BRADEREX.Reconciliation.BL.Helpers
{
    public class BnkStatementImportRejectSByHelper : ImportRejectHelperBase<BnkStatement>
    {
        public override void ProcessReject(
            EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            // A null reject, or one without this extender, makes imp2sBy null, and the method then
            // returns without changing anything.
            var imp2sBy = reject?.Extenders[typeof(ImportReject2SBy)] as ImportReject2SBy;
            var stmntWrapper = entity as EntityWithExtenders<BnkStatement, long>;
            if (imp2sBy == null || stmntWrapper == null)
                return;
            var pp = PropertyPathInfo.Create<Account, string>(acc => acc.Code);
            // If the lookup finds nothing or returns something that is not an AccountBaseCompany,
            // account is null and both reject fields are set to null.
            var account = context.LookForEntityInDB(typeof(Account), pp,
                stmntWrapper.Entity?.Account?.Master?.Code, true) as AccountBaseCompany;

            imp2sBy.Account = account;
            imp2sBy.Company = account?.AccOwner;
        }
    }
}
