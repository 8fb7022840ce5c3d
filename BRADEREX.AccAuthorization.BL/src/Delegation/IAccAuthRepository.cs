/*
 * Declares the storage contract for delegations keyed by long. It extends the shared extended
 * repository with lookups for the letters tied to one or many delegations, batch creation,
 * approval and disapproval on behalf of a user, and cancellation or update of delegation sets.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.BL.Letters;
using NHibernate;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    public interface IAccAuthRepository : IRepositoryExtended<AccAuth, long>
    {
        IReadOnlyCollection<AccAuthLetter> GetLettersBasedOnDelegation(AccAuth entity);
        IReadOnlyCollection<AccAuthLetter> GetLettersBasedOnDelegations(IEnumerable<AccAuth> entity);
        AccAuthBatchResult DelegationsBatchCreate(IEnumerable<AccAuth> entities);
        /// <summary>
        /// Each approval and disapproval method returns a string. The params overload takes any
        /// number of ids, and the other overload takes a single id.
        /// </summary>
        string ApproveForUser(User user, params long[] ids);
        string ApproveForUser(User user, long id);
        bool NoApprovalNeeded(AccAuth accAuth);
        bool BankInformedOnCancellation(AccAuth entity);
        string DisapproveForUser(User user, params long[] ids);
        string DisapproveForUser(User user, long id);
        /// <summary>
        /// The letters list and both callbacks default to null, so callers pass them only when
        /// needed.
        /// </summary>
        void CancelOrUpdateDelegations(IReadOnlyCollection<AccAuth> delegations
            , IList<AccAuthLetter> letters = null, Action<AccAuthLetter> letterAction = null
            , Action<AccAuth> accAuthAction = null);
        void CancelDelegation(long[] ids);
        void CancelDelegations(IReadOnlyCollection<AccAuth> delegations, IList<AccAuthLetter> letters = null, Action<AccAuthLetter> letterAction = null);
    }
}
