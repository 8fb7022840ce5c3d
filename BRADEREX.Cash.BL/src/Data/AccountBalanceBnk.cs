/*
 * Defines the bank-account balance entity and its repository, NHibernate mapping and validator.
 * The repository closes the cash base repository over BankTransaction statements and
 * BalTypeCashBnk balance types. It supplies the reconciled statuses, watermark placement for bank
 * transactions, and the SQL fragments and column names the base uses to build balance queries for
 * each date dimension.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	/// <summary>
	/// Bank-account balance record; every field comes from AccountBalanceBaseCash over
	/// Account2Cash.
	/// </summary>
	[DisplayResource(typeof(MiroLin.Tech.BL.SR), typeof(SR))]
	[DisplayEntityName("AccountBalanceBnk", typeof(SR))]
	[ClassId("E262B397-4A1C-46F0-AD7F-DAC715591DDB")]
    [EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 21)]
    public class AccountBalanceBnk : AccountBalanceBaseCash<Account2Cash> { }

    public class AccountBalanceBnkFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<AccountBalanceBnk>
    {
    }

    #region Repository

    /// <summary>
    /// This class should be sealed,
    /// but we cannot annotate sealed classes as virtual
    /// in our resolution framework. 
    /// Other contract implementors can extend this repository with compatible contracts.
    /// </summary>
    public class AccountBalanceBnkRepository :
        AccountBalanceBaseCashRepository<AccountBalanceBnk, BalanceWatermarkBnkC, CashBnkBalanceImpact,
            BankTransaction, long, BankTransactionBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeCashBnk>, IAccountBnkBalanceRepository
    {
        /// <summary>
        /// Status values the base uses to tell reconciled statements from not reconciled ones.
        /// </summary>
        protected override ReconciledEntityDefStatus ReconciledStatus => ReconciledEntityDefStatus.Reconciled;
        protected override ReconciledEntityDefStatus NotReconciledStatus => ReconciledEntityDefStatus.NotReconciled;

        static AccountBalanceBnkRepository()
        {
            // Replaces the list of statement properties whose original values are collected; the
            // names must match those looked up in SetWaterMarkData.
            _propsGetImpactFromOriginalStatement = new[] { "Account", "ValueDate", "TrnDate" };
        }

        protected override void SetWaterMarkData(BalanceWatermarkBnkC wm, BankTransaction stmt, bool isOriginal,
                                                 (string, object)[] originalProps)
        {
            if (wm == null) throw new ArgumentNullException(nameof(wm));
            if (stmt == null) throw new ArgumentNullException(nameof(stmt));
            
            // Both dates are unboxed to non-nullable DateTime, so a null original value throws
            // NullReferenceException; the watermark takes the earlier date, e.g. value date 10th
            // and transaction date 8th give the 8th.
            if (isOriginal)
            {
                wm.Acc = (Account2Cash)originalProps.First(x => x.Item1 == "Account").Item2;
                var dt0 = (DateTime)originalProps.First(x => x.Item1 == "ValueDate").Item2;
                var dt1 = (DateTime)originalProps.First(x => x.Item1 == "TrnDate").Item2;
                
                wm.Date = dt0 < dt1 ? dt0 : dt1;
            }
            else
            {
                wm.Acc = stmt.Account;
                wm.Date = stmt.ValueDate < stmt.TrnDate ? stmt.ValueDate : stmt.TrnDate;
            
            }
        }
        protected override BalTypeCashBnk GetTypeForBalance(bool byTransDate)
        {
            return byTransDate ? BalTypeCashBnk.TransTp : BalTypeCashBnk.ValueTp;
        }

        /// <summary>
        /// Ignores both arguments: a transaction whose matched group has RESTP 0 or 1 gets status
        /// 2, and any other, including one without a match, gets 0 because a NULL RESTP fails the
        /// IN test.
        /// </summary>
        protected override string GetStatusFromStatementSQLExpr(DateTime dateTo, string dateDimCol)
        {
            return "CASE WHEN BG.RESTP IN (0, 1) THEN 2 ELSE 0 END STATUS";
        }

        protected override string GetStatusSourceFromStatementSQLExpr()
        {
            // Joins at most one match entry per transaction, the highest id among entries whose
            // group has ResTp 0 or 1, so several entries cannot multiply the transaction's rows;
            // the alias B must come from the outer query.
            return @"LEFT JOIN CS_STMBNK2FL_E1 E
ON STMBNK2FL_E1_ID = (SELECT MAX(EE.STMBNK2FL_E1_ID) -- join only 1 rec result. Ignore all propositions
                      FROM CS_STMBNK2FL_E1 EE LEFT JOIN CS_STMBNK2FL BG1 ON EE.STMBNK2FL_ID = BG1.STMBNK2FL_ID
                      WHERE EE.BKTRN_ID = B.BKTRN_ID AND BG1.ResTp IN (0, 1))
LEFT JOIN CS_STMBNK2FL BG
ON E.STMBNK2FL_ID = BG.STMBNK2FL_ID";
        }

        /// <summary>
        /// The same statement-type subquery serves both balance types.
        /// </summary>
        protected override string GetStatementForInitialCorrectionTypeSLExpr(BalTypeCashBnk balTp)
        {
            return "(SELECT BNKSTTP_ID FROM GS_BNKSTTP WHERE CODE = 'SYSTECH')";
        }

        /// <summary>
        /// TransTp gets TRNDATE as the date column, VALUEDATE as the other date and the
        /// UseInBalanceTrn flag; any other type gets the reverse, while the type column is always
        /// the BnkStatementType key and never nullable.
        /// </summary>
        protected override void GetMetadataByBalType(BalTypeCashBnk balTp, out string dateDimCol, out string typeDimCol,
                                                     out bool isTypeDimNullable, out string dateDimNullCol,
                                                     out string balanceFlagCol)
        {
            isTypeDimNullable = false;
            if (balTp == BalTypeCashBnk.TransTp)
            {
                dateDimCol = nameof(BankTransaction.TrnDate).ToUpperInvariant();
                dateDimNullCol = nameof(BankTransaction.ValueDate).ToUpperInvariant();
                typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(BnkStatementType)).PKName;
                balanceFlagCol = nameof(BankTransaction.UseInBalanceTrn).ToUpperInvariant();
            }
            else
            {
                dateDimCol = nameof(BankTransaction.ValueDate).ToUpperInvariant();
                dateDimNullCol = nameof(BankTransaction.TrnDate).ToUpperInvariant();
                typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(BnkStatementType)).PKName;
                balanceFlagCol = nameof(BankTransaction.UseInBalanceVal).ToUpperInvariant();
            }
        }
    }
    public class AccountBalanceBnkNhibMap : ClassMapping<AccountBalanceBnk>
    {
        public AccountBalanceBnkNhibMap()
        {
            // Each date has its own index, and the account and balance type columns take part in
            // both.
            this.TableName("BAL_ACC_BNK");

            //Only specific Columns need to be specified.
            Property(x => x.TrnDate, m => m.Index("I_TD_ACC_TP"));
            Property(x => x.ValueDate, m => m.Index("I_VD_ACC_TP"));
            ManyToOne(x => x.Acc, m => m.Index("I_TD_ACC_TP, I_VD_ACC_TP"));
            Property(x => x.BalTp, m => m.Index("I_TD_ACC_TP, I_VD_ACC_TP"));
            // Balances use the read-write second-level cache.
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    /// <summary>
    /// Adds no rules of its own to the cash balance validator for bank transactions.
    /// </summary>
    public class AccountBalanceBnkValidator : AccountBalanceBaseCashValidator <AccountBalanceBnk, Account2Cash, BankTransaction>
    {
        
    }

    #endregion
}
