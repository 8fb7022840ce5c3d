/*
 * Supplies the cash-flow details that the generic AccountBalanceBaseCashRepository needs to
 * compute account balances from CashFlow rows. It maps the reconciled and unreconciled statuses,
 * fills watermarks with the account and earliest affected date, and picks the transaction or value
 * flow balance type. It also returns raw SQL fragments, and for each balance type names the date,
 * null-fallback date, type-dimension and balance-flag columns. The only state is the static list
 * of CashFlow properties whose original values the watermark logic reads.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL.Extensions;
using MiroLin.BL.Direction;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Criterion;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Repository pro AccountBalanceCf
    /// </summary>
    /// <Project>MOD_MC_CASH</Project>
    /// <CreationTime>5.6.2017 17:36:16</CreationTime>
    public class AccountBalanceCfRepository : AccountBalanceBaseCashRepository<AccountBalanceCf, BalanceWatermarkCF, CashFlowBalanceImpact, CashFlow, long, CashFlowBalanceImpactOrigin, CashFlowStatus, BalTypeCashCf>, IAccountCfBalanceRepository
    {
        /// <summary>
        /// Rows in Actual status count as reconciled, and rows in Original status count as not
        /// reconciled.
        /// </summary>
        protected override CashFlowStatus ReconciledStatus => CashFlowStatus.Actual;
        protected override CashFlowStatus NotReconciledStatus => CashFlowStatus.Original;
        static AccountBalanceCfRepository()
        {
            // SetWaterMarkData looks up each of these three names with First when isOriginal is
            // true, so removing one makes it throw InvalidOperationException.
            _propsGetImpactFromOriginalStatement = new[]
            {
                nameof(CashFlow.Account), nameof(CashFlow.ValueDate), nameof(CashFlow.TrnDate)
            };
        }

        /// <summary>
        /// The watermark date is the earlier of ValueDate and TrnDate. For example, value date the
        /// 10th and transaction date the 8th gives the 8th, so recalculation covers both date
        /// dimensions. With isOriginal set, the pre-change account and dates are used, so the row's
        /// old position is recalculated too.
        /// </summary>
        protected override void SetWaterMarkData(BalanceWatermarkCF wm, CashFlow stmt, bool isOriginal, (string, object)[] originalProps)
        {
            if (wm == null) throw new ArgumentNullException(nameof(wm));
            if (stmt == null) throw new ArgumentNullException(nameof(stmt));

            if (isOriginal)
            {
                // The casts throw if the stored original values are not an Account2Cash and
                // DateTimes.
                wm.Acc = (Account2Cash)originalProps.First(x => x.Item1 == nameof(CashFlow.Account)).Item2;
                var vd = (DateTime)originalProps.First(x => x.Item1 == nameof(CashFlow.ValueDate)).Item2;
                var td = (DateTime)originalProps.First(x => x.Item1 == nameof(CashFlow.TrnDate)).Item2;
                wm.Date = vd < td ? vd : td;
                return;
            }

            wm.Acc = stmt.Account;
            wm.Date = stmt.ValueDate < stmt.TrnDate ? stmt.ValueDate : stmt.TrnDate;
        }


        protected override BalTypeCashCf GetTypeForBalance(bool byTransDate)
        {
            // Only the two flow types come out of here; the budget types are never chosen by this
            // method.
            return byTransDate ? BalTypeCashCf.TransFlow : BalTypeCashCf.ValueFlow;
        }

        protected override string GetStatusFromStatementSQLExpr(DateTime dateTo, string dateDimCol)
        {
            // The aliases B and BAL must exist in the surrounding query, and dateDimCol is
            // inserted unescaped. A row dated on or before the balance row's date gets the literal
            // status 2; any later row keeps its own STATUS.
            return $@"CASE WHEN B.{dateDimCol} <= BAL.{dateDimCol} THEN 2 ELSE B.STATUS END STATUS";

        }

        protected override string GetStatusSourceFromStatementSQLExpr()
        {
            // Returns only the SQL line-comment token instead of a status-source expression.
            return $@"--";

        }


        protected override string GetStatementForInitialCorrectionTypeSLExpr(BalTypeCashCf balTp)
        {
            // Both flow types look up the id in CS_FLOWCDS. Every other value, meaning the budget
            // types, looks it up in GS_BUDGCTS. Both lookups match CODE 'SYSTECH'.
            switch (balTp)
            {
                case BalTypeCashCf.ValueFlow:
                case BalTypeCashCf.TransFlow:
                    return "(SELECT  FLOWCDS_ID FROM CS_FLOWCDS WHERE CODE = 'SYSTECH')";

                default:
                    return "(SELECT  BUDGCTS_ID FROM GS_BUDGCTS WHERE CODE = 'SYSTECH')";
            }
        }

        protected override void GetMetadataByBalType(BalTypeCashCf balTp, out string dateDimCol, out string typeDimCol,
            out bool isTypeDimNullable, out string dateDimNullCol, out string balanceFlagCol)
        {
            // Defaults keep every out parameter assigned, so a balance type not listed below
            // yields empty strings and a non-nullable type dimension.
            dateDimCol = string.Empty;
            dateDimNullCol = string.Empty;
            typeDimCol = string.Empty;
            balanceFlagCol = string.Empty;
            isTypeDimNullable = false;
            switch (balTp)
            {
                // Column names are the property names upper-cased. For ValueFlow this gives date
                // VALUEDATE, fallback TRNDATE, FlowCode's primary key and flag USEINBALANCEVAL.
                // The budget cases swap in BudgetCode's key and allow a null type dimension.
                case BalTypeCashCf.ValueFlow:
                    dateDimCol = nameof(CashFlow.ValueDate).ToUpperInvariant();
                    dateDimNullCol = nameof(CashFlow.TrnDate).ToUpperInvariant();
                    typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(FlowCode)).PKName;
                    balanceFlagCol = nameof(CashFlow.UseInBalanceVal).ToUpperInvariant();
                    break;
                case BalTypeCashCf.ValueBudget:
                    dateDimCol = nameof(CashFlow.ValueDate).ToUpperInvariant();
                    dateDimNullCol = nameof(CashFlow.TrnDate).ToUpperInvariant();
                    typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(BudgetCode)).PKName;
                    balanceFlagCol = nameof(CashFlow.UseInBalanceVal).ToUpperInvariant();
                    isTypeDimNullable = true;
                    break;
                case BalTypeCashCf.TransFlow:
                    dateDimCol = nameof(CashFlow.TrnDate).ToUpperInvariant();
                    dateDimNullCol = nameof(CashFlow.ValueDate).ToUpperInvariant();
                    typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(FlowCode)).PKName;
                    balanceFlagCol = nameof(CashFlow.UseInBalanceTrn).ToUpperInvariant();
                    break;
                case BalTypeCashCf.TransBudget:
                    dateDimCol = nameof(CashFlow.TrnDate).ToUpperInvariant();
                    dateDimNullCol = nameof(CashFlow.ValueDate).ToUpperInvariant();
                    typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(BudgetCode)).PKName;
                    balanceFlagCol = nameof(CashFlow.UseInBalanceTrn).ToUpperInvariant();
                    isTypeDimNullable = true;
                    break;
            }
        }
    }
}
