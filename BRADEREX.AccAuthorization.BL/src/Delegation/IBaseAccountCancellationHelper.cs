/*
 * Declares helpers that cancel the delegations tied to an entity being deactivated. The generic
 * contract works over any entity and id type. The employee contract fixes these to Employee2Auth
 * and int, and adds delegator lookups and re-creation with new delegators.
 */
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    /// <summary>
    /// Extends IDisposable, so each helper should be disposed once the caller is done with it.
    /// </summary>
    public interface IBaseCancellationHelper<TEntity, TId> : IDisposable
    {
        TEntity CancelledEntity { get; }
        void Initialize(TId id);

        /// <summary>
        /// The three flags are independent, choosing separately whether letters are deleted,
        /// whether delegations are deleted and whether new letters are generated.
        /// </summary>
        void CancelDelegationsAndDeactivateEntity(ISessionHelper ses, TId id, bool deleteLetters
            , bool deleteDelegations, bool generateNewLetters);
        ISet<AccAuth> GetDelegationsToCancel(TId id);
        ISet<AccAuth> GetDelegationsToDelete(TId id);
        ISet<AccAuth> GetImpactedDelegations(TId id);
        ISet<AccAuthLetter> GetInconsistentLetters(TId id);
        ISet<AccAuthLetter> GetDraftLetters(TId id);
    }

    public interface IEmployeeCancelationHelper : IBaseCancellationHelper<Employee2Auth, int>
    {
        ISet<AccAuth> GetDelegationsWhereEmpAsDelegator(int id);
        void CreateAuthWithNewDelegators(ISessionHelper ses, int id, bool isRecreatedWithNewDelegators,
            ISet<Employee2Auth> newDelegators);
    }
}
