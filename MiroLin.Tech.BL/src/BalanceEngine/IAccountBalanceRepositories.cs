/*
 * Declares contracts for account balances and for the way statement edits and reconciliation
 * affect them, plus a pooled SQL command store and two reconciliation status enums.
 * IAccountBalanceImpacts covers initial-balance lookups and a cache reset. Its generic form adds
 * the statement callbacks. IAccountBalanceBaseRepository joins those with IRepositoryExtended over
 * long ids and adds balance queries by date, latest, today and period. Its generic constraints
 * require statements to be EntityVersioned with equatable ids, and status and balance types to be
 * enums.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.DB;
using SR = MiroLin.Tech.BL.Resources.R;

namespace MiroLin.Tech.BL.BalanceEngine
{
    public interface IAccountBalanceImpacts
    {
        bool IsValueDateBalanceSupported { get; }
        /// <summary>
        /// Unlike the two lookups below, this one takes a nullable account id and a nullable
        /// byValueDate flag that defaults to false.
        /// </summary>
        bool IsInitialBalanceCreated(long? accId, bool? byValueDate = false);
        /// <summary>
        /// The DateTime? return lets an implementation report that no date exists, so callers must
        /// handle null.
        /// </summary>
        DateTime? GetInitialBalanceDate(long accId, bool byValueDate = false);
        DateTime? GetInitialBalanceCreationDate(long accId, bool byValueDate = false);
        void ResetInitialBalancesCache();
    }

    /// <summary>
    /// TSt is contravariant, so an impacts object for a base statement type can stand in where one
    /// for a derived statement type is expected.
    /// </summary>
    public interface IAccountBalanceImpacts<in TSt, TStId> : IAccountBalanceImpacts where TSt : EntityVersioned<TStId>
        where TStId : IEquatable<TStId>
    {
        /// <summary>
        /// One callback serves both edits and deletions; forDelete tells them apart.
        /// </summary>
        void DoImpactOnStatementEdit(TSt stmt, bool forDelete);
        void DoImpactOnReconcile(TSt stmt);
    }

    /// <summary>
    /// TSt, TStatusEnum and TBalType are declared in because they appear only as inputs here;
    /// TAccBal and TAcc stay invariant.
    /// </summary>
    public interface IAccountBalanceBaseRepository<TAccBal, TAcc, in TSt, TStId, in TStatusEnum, in TBalType> : IRepositoryExtended<TAccBal, long>,
        IAccountBalanceImpacts<TSt, TStId>
        where TAccBal : AccountBalanceBase<TAcc>
        where TAcc : IEntity<long>
        where TSt : EntityVersioned<TStId>
        where TStId : IEquatable<TStId>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        IReadOnlyCollection<BalanceResult> GetBalancesByDate(IEnumerable<long> accIds, DateTime dt, bool byTransDate, bool useCache = true);
        /// <summary>
        /// Same query as the overload above, but the accounts are given as SQL text instead of a
        /// list of ids; useCache defaults to true in both.
        /// </summary>
        IReadOnlyCollection<BalanceResult> GetBalancesByDate(string accIdListSQL, DateTime dt, bool byTransDate, bool useCache = true);

        BalanceResult GetLastBalance(long accId, bool byTransDate);
        IReadOnlyCollection<BalanceResult> GetLastBalances(IEnumerable<long> accIds, bool byTransDate);

        BalanceResult GetTodayBalance(long accId, bool byTransDate);
        IReadOnlyCollection<BalanceResult> GetTodayBalances(IEnumerable<long> accIds, bool byTransDate);

        /// <summary>
        /// The result is keyed first by account id, then by date: the balance at the period's first day and at each
        /// date with an impact; fillNoImpactDates asks for entries on the other dates as well.
        /// </summary>
        IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> GetBalancesForPeriod(TBalType balTp, IEnumerable<long> accIds, DateTime fromDate, DateTime toDate, IReadOnlyCollection<TStatusEnum> statuses = null,
            bool fillNoImpactDates = false);

        void PrepareImapactsForCube(TBalType balTp, IEnumerable<long> accid, DateTime d1, DateTime d2, bool isNotAccIds = false, IEnumerable<TStatusEnum> statusesForPeriod = null);

        /// <summary>
        /// Takes exactly the same parameters as PrepareImapactsForCube; isNotAccIds defaults to
        /// false in both.
        /// </summary>
        void PrepareImapactsForCube2(TBalType balTp, IEnumerable<long> accid, DateTime d1, DateTime d2, bool isNotAccIds = false, IEnumerable<TStatusEnum> statusesForPeriod = null);
        void AggregateBalancesByWaterMark();
    }

    /// <summary>
    /// Commands are grouped under a string key: InsertCommands registers query texts for a key,
    /// GetPooledCommands returns commands for it, and ReleaseCommands hands an array back under the
    /// same key.
    /// </summary>
    public interface ICachedSqlCommands
    {
        IReadOnlyList<DatabaseCommand> GetPooledCommands(string key);
        void InsertCommands(string key, string[] queries);
        void ReleaseCommands(DatabaseCommand[] commands, string key);
    }

    /// <summary>
    /// Values 0 and 2 match NotReconciled and Reconciled in ReconciledEntityState, so a byte cast
    /// between the two enums keeps their meaning; this enum has no value 1.
    /// </summary>
    public enum ReconciledEntityDefStatus : byte
    {
        [Display(Name = nameof(SR.ReconciledEntityDefStatus_NotReconciled), ResourceType = typeof(SR))]
        NotReconciled = 0,
        [Display(Name = nameof(SR.ReconciledEntityDefStatus_Reconciled), ResourceType = typeof(SR))]
        Reconciled = 2,
    }

    /// <summary>
    /// Byte-backed states numbered 0 to 4; the two proposal states sit at 1 and 3.
    /// </summary>
    public enum ReconciledEntityState : byte
    {
        [Display(Name = nameof(SR.ReconciledEntityState_NotReconciled), ResourceType = typeof(SR))]
        NotReconciled = 0,
        [Display(Name = nameof(SR.ReconciledEntityState_ReconciliationProposal), ResourceType = typeof(SR))]
        PreReconciled = 1,
        [Display(Name = nameof(SR.ReconciledEntityState_Reconciled), ResourceType = typeof(SR))]
        Reconciled = 2,
        [Display(Name = nameof(SR.ReconciledEntityState_CancellationProposal), ResourceType = typeof(SR))]
        PreCanceled = 3,
        [Display(Name = nameof(SR.ReconciledEntityState_Canceled), ResourceType = typeof(SR))]
        Canceled = 4,
    }
}
