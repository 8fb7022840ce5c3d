/*
 * Runs at module startup: it registers the module code as the table prefix and turns on auditing
 * for types found by this class's namespace. It then subscribes the bank and GL balance
 * repositories to transaction rollback.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class BLConfigure : IBLModuleConfigure
    {
        /// <summary>
        /// Passed to the mapping convention as the table prefix. It differs from the "reconm" code
        /// that the entity-usage categories return.
        /// </summary>
        public const string MODULE_CODE = "RC";

        public void Configure()
        {
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);
            MappingConvention.ModuleRegisterToAuditByNamespace(typeof(BLConfigure), true);

			// Clears the cached balance watermarks when a transaction rolls back. The line below
			// does the same for the GL variant of the generic repository.
			TransactionEvents.OnRollback += AccountBalanceBaseRepository<AccountBalance, Account2Rec, Account, BalanceWatermarkBnkR, BnkBalanceImpact, BnkStatement, long, BnkStatementBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeRec, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>.ClearWatermarkCacheOnRollback;
			TransactionEvents.OnRollback += AccountBalanceBaseRepository<AccountBalanceGl, GlAccount2Rec, GlAccount, BalanceWatermarkGl, GlBalanceImpact, GlStatement, long, GlStatementBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeRec, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>.ClearWatermarkCacheOnRollback;
        }
    }
}
