/*
 * Declares the single balance type used by reconciliation and the account-balance repository
 * contracts. IAccountBalanceRepository fixes the generic base contract to AccountBalance,
 * Account2Rec, BnkStatement, long ids and BalTypeRec, and adds a GL-totalized balance lookup per
 * bank account and date. The generic contract fixes the status type to ReconciledEntityDefStatus
 * and adds theoretical-balance queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Backed by a byte, and BookTp is 0, so it is also the default value of an unset field.
    /// </summary>
    public enum BalTypeRec : byte
    {
        BookTp = 0
    }

    public interface IAccountBalanceRepository : IAccountBalanceBaseRepositoryRec<AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>
    {
        IList<BalanceResult> GetGLsTotalizedBalanceByBnkAccForDate(IEnumerable<long> accIds, DateTime date, bool useCache = true);
    }

    public interface IAccountBalanceBaseRepositoryRec<TAccBal, TAcc, TSt, TStId, TBalType> 
        : IAccountBalanceBaseRepository<TAccBal, TAcc, TSt, TStId, ReconciledEntityDefStatus, TBalType>
        where TAccBal : AccountBalanceBaseRec<TAcc>
        where TAcc : IEntity<long>
        where TSt : EntityVersioned<TStId>
        where TStId : IEquatable<TStId>
        where TBalType : struct, Enum
    {
        TheoreticalBalanceResult GetLastTheoreticalBalance(long accId, bool basedOnReconciled = false);

        /// <summary>
        /// basedOnReconciled and useCache default to false and true, as in the single-account and
        /// GL lookups.
        /// </summary>
        IReadOnlyCollection<TheoreticalBalanceResult> GetTheoreticalBalancesForDate(IEnumerable<long> accIds, DateTime date, bool basedOnReconciled = false,
            bool useCache = true);
    }
}
