/*
 * Configures the cash module when Configure runs. It registers the module code as a table prefix
 * and turns on auditing, both keyed on this class's namespace. It then subscribes two rollback
 * handlers that clear balance watermark caches: one for bank-transaction balances and one for
 * cash-flow balances.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Modularity
{
    public class BLConfigure : IBLModuleConfigure
    {
        /// <summary>
        /// The module code, passed as the table prefix for every mapped type in this class's
        /// namespace.
        /// </summary>
        public const string MODULE_CODE = "CS";

        public void Configure()
        {
            // Namespace-based registration, so every entity in this namespace gets the "CS" prefix
            // without being listed one by one.
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);
            MappingConvention.ModuleRegisterToAuditByNamespace(typeof(BLConfigure), true);

            // Each closed generic type has its own static members, so the bank balance repository
            // (AccountBalanceBnk, BalanceWatermarkBnkC, BankTransaction) needs its own
            // subscription to clear its watermark cache on rollback.
            TransactionEvents.OnRollback += AccountBalanceBaseRepository<AccountBalanceBnk, Account2Cash, AccountBaseCompany,
                                                    BalanceWatermarkBnkC, CashBnkBalanceImpact, BankTransaction, long,
                                                    BankTransactionBalanceImpactOrigin,
                                                              ReconciledEntityDefStatus, BalTypeCashBnk,
                                                              CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting,
                                                              CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>.ClearWatermarkCacheOnRollback;

            // The cash-flow closing of the same repository (AccountBalanceCf, BalanceWatermarkCF,
            // CashFlow) is a separate type, so it is subscribed separately to clear its own cache.
            TransactionEvents.OnRollback += AccountBalanceBaseRepository<AccountBalanceCf, Account2Cash, AccountBaseCompany,
                                                    BalanceWatermarkCF, CashFlowBalanceImpact, CashFlow, long,
                                                    CashFlowBalanceImpactOrigin,
                                                              CashFlowStatus, BalTypeCashCf,
                                                              CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting,
                                                              CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>.ClearWatermarkCacheOnRollback;
        }


    }

}
