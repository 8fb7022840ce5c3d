/*
 * Stores, approves, rejects, cancels and deletes account delegations (AccAuth) and looks up the
 * bank letters that reference them. Approval and rejection move a delegation's Status between
 * Submitted, PreValidated and Validated inside a session transaction, and turn each outcome into a
 * localized message. Cancellation sets Status to Cancelled, closes EndDate, and can collect the
 * letters that cite each delegation so a callback can flag them before both sets are saved.
 * Deleting a delegation first removes the letters about it that have not gone further than draft.
 * Employee, letter and session services are held lazily and resolved on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    public class AccAuthRepository : RepositorySecured<AccAuth, long>, IAccAuthRepository
    {
        /// <summary>
        /// Lazy dependencies; the properties below call Value, so nothing is resolved until a
        /// method actually needs it.
        /// </summary>
        private readonly Lazy<IRepositoryExtended<Employee2Auth, int>> _employeeRepository;
        private readonly Lazy<IRepository<AccAuthLetter, long>> _letterRepository;
        private readonly Lazy<ISessionHelper> _sessionHelper;

        private IRepositoryExtended<Employee2Auth, int> EmployeeRepository => _employeeRepository.Value;
        private IRepository<AccAuthLetter, long> LetterRepository => _letterRepository.Value;
        private ISessionHelper SessionHelper => _sessionHelper.Value;

        /// <summary>
        /// Outcome of one approval attempt; the public ApproveForUser maps each value to a message.
        /// </summary>
        private enum ApprovalActionResult : byte
        {
            ValidationPerformed,
            AlreadyValidated,
            AlreadyValidatedByUser,
            ShouldBeValidatedByOthersFirst,
            UserHasNoRights,
            CancelledDelegation,
            LockedByXEye
        }

        /// <summary>
        /// Outcome of one rejection attempt; the public DisapproveForUser maps each value to a
        /// message.
        /// </summary>
        private enum DisapprovalActionResult
        {
            Rejected,
            NothingToReject,
            AlreadyValidated,
            UserHasNoRights,
            CancelledDelegation,
            WrongState
        }

        /// <summary>
        /// Only stores the lazy wrappers; none of them is resolved here.
        /// </summary>
        public AccAuthRepository(Lazy<IRepositoryExtended<Employee2Auth, int>> empRepo, Lazy<IRepository<AccAuthLetter, long>> letterRepo, Lazy<ISessionHelper> session)
        {
            _employeeRepository = empRepo;
            _letterRepository = letterRepo;
            _sessionHelper = session;
        }

        /// <summary>
        /// Saves each delegation on its own through Update and sorts it into completed or failed; a
        /// ValidationException records only its first invalid entity and message, and any other
        /// exception stops the loop and propagates.
        /// </summary>
        public AccAuthBatchResult DelegationsBatchCreate(IEnumerable<AccAuth> entities)
        {
            if (entities == null) throw new ArgumentNullException(nameof(entities));

            var batchResult = new AccAuthBatchResult();

            foreach (var tmpAccAuth in entities)
            {
                try
                {
                    Update(tmpAccAuth);
                    batchResult.DelegationsCompleted.Add(tmpAccAuth);
                }
                catch (ValidationException tmpValidationException)
                {
                    batchResult.DelegationsFailed.Add((AccAuth)tmpValidationException.InvalidEntities.First().Key, tmpValidationException.InvalidEntities.First().Value);
                }
            }
            return batchResult;
        }

        /// <summary>
        /// Builds a new Submitted delegation from template, falling back to target for each
        /// reference field that template leaves null.
        /// </summary>
        protected AccAuth CreateDelegatioInsteadOfCancelled(AccAuth template, AccAuth target)
        {
            if (template == null) throw new ArgumentNullException(nameof(template));
            if (target == null) throw new ArgumentNullException(nameof(target));
            var ret = new AccAuth();
            var filter = new EntityFilterParameters();
            // Delegators are reloaded through the employee repository with an Id IN filter built
            // from a comma list, e.g. ids 3 and 7 give "3,7"; template's delegators win when it
            // has any, otherwise target's are used.
            if (template.Delegators?.Count > 0)
            {
                filter.AddFilter<Employee2Auth, int>(flt => flt.Id, FilterOperator.In, string.Join(",", template.Delegators.Select(ent => ent.Id).ToList()));
                ret.Delegators.UnionWith(EmployeeRepository.GetByFilter(filter));
            }
            else
            {
                filter.AddFilter<Employee2Auth, int>(flt => flt.Id, FilterOperator.In, string.Join(",", target.Delegators.Select(ent => ent.Id).ToList()));
                ret.Delegators.UnionWith(EmployeeRepository.GetByFilter(filter));
            }
            ret.Currency = template.Currency ?? target.Currency;
            ret.Signature = template.Signature ?? target.Signature;
            ret.Account = template.Account ?? target.Account;
            ret.Delegatee = template.Delegatee ?? target.Delegatee;
            ret.OperationType = template.OperationType ?? target.OperationType;
            // Dates, period and limits come only from template, even when null; notes come only
            // from target.
            ret.StartDate = template.StartDate;
            ret.EndDate = template.EndDate;
            ret.Period = template.Period;
            ret.LimitMax = template.LimitMax;
            ret.LimitMin = template.LimitMin;
            ret.Notes = target.Notes;
            ret.Status = AccAuthStatus.Submitted;
            ret.CreationDate = DateTimeHelper.UtcNow;

            return ret;
        }

        /// <summary>
        /// Copies template into target in place: delegators and reference fields only when template
        /// supplies them, dates, period and limits always, so a null in template clears the target
        /// value; Signature and Notes are left alone.
        /// </summary>
        protected static void MergeDelegations(AccAuth template, AccAuth target)
        {
            if (template == null) throw new ArgumentNullException(nameof(template));
            if (target == null) throw new ArgumentNullException(nameof(target));

            if (template.Delegators?.Count > 0)
            {
                target.Delegators = template.Delegators;
            }
            if (template.Currency != null)
            {
                target.Currency = template.Currency;
            }
            if (template.Account != null)
            {
                target.Account = template.Account;
            }
            if (template.Delegatee != null)
            {
                target.Delegatee = template.Delegatee;
            }
            if (template.OperationType != null)
            {
                target.OperationType = template.OperationType;
            }
            target.StartDate = template.StartDate;
            target.EndDate = template.EndDate;
            target.Period = template.Period;
            target.LimitMax = template.LimitMax;
            target.LimitMin = template.LimitMin;
        }

        /// <summary>
        /// True when at least one sent letter lists the delegation among its authorisations.
        /// </summary>
        protected bool LetterSentExist(AccAuth entity)
        {
            return LetterRepository.Queryable.Any(letter => letter.Authorisations.Contains(entity) && letter.Sent);
        }

        /// <summary>
        /// True only if a sent letter granted the delegation and a sent letter also lists it among
        /// its cancellations; without a sent granting letter the second query is not run and the
        /// result is false.
        /// </summary>
        public bool BankInformedOnCancellation(AccAuth entity)
        {
            if (LetterRepository.Queryable.Any(letter => letter.Authorisations.Contains(entity) && letter.Sent))
            {
                return LetterRepository.Queryable.Any(letter => letter.CncAuthorisations.Contains(entity) && letter.Sent);
            }

            return false;
        }

        public IReadOnlyCollection<AccAuthLetter> GetLettersBasedOnDelegation(AccAuth entity)
        {
            return LetterRepository.Queryable.Where(letter => letter.Authorisations.Contains(entity)).ToList();
        }
        /// <summary>
        /// Returns every letter that shares at least one delegation with the given set.
        /// </summary>
        public IReadOnlyCollection<AccAuthLetter> GetLettersBasedOnDelegations(IEnumerable<AccAuth> entity)
        {
            return LetterRepository.Queryable.Where(letter => letter.Authorisations.Overlaps(entity)).ToList();
        }

        /// <summary>
        /// Rejects a null entity with ArgumentNullException before the base save.
        /// </summary>
        protected override AccAuth SaveOrUpdateImpl(AccAuth entity)
        {
            if (entity != null)
            {
                return base.SaveOrUpdateImpl(entity);
            }

            throw new ArgumentNullException(nameof(entity));
        }


        /// <summary>
        /// Persists a status change by calling the base save directly, skipping the null check
        /// above; it is virtual, so a subclass can change how approval state is written.
        /// </summary>
        protected virtual void ApdateState(AccAuth accAuth)
        {
            base.SaveOrUpdateImpl(accAuth);
        }

        /// <summary>
        /// Sets Status to Validated in memory and returns true, or returns false if it already was;
        /// any other status, including PreValidated and Submitted, is promoted in one step.
        /// </summary>
        private static bool ApproveWhenNoState(AccAuth accAuth)
        {
            if (accAuth.Status == AccAuthStatus.Validated)
                return false;
            accAuth.Status = AccAuthStatus.Validated;
            return true;
        }
        /// <summary>
        /// Checks run in order: an XEye edit lock, then cancellation, then the status change, so a
        /// locked or cancelled delegation is never modified; only a real change is saved, inside a
        /// transaction.
        /// </summary>
        private ApprovalActionResult ApproveForUser(User user, AccAuth accAuth)
        {
            if (XEyeStateHlp.IsEditLocked(accAuth.XEyeState)) return ApprovalActionResult.LockedByXEye;
            if (!IsNotCancelled(accAuth))
            {
                return ApprovalActionResult.CancelledDelegation;
            }

            if (!ApproveWhenNoState(accAuth))
                return ApprovalActionResult.AlreadyValidated;

            base.Ses.DoInTransaction(() =>
            {
                ApdateState(accAuth);
            });
            return ApprovalActionResult.ValidationPerformed;
        }


        /// <summary>
        /// PreValidated or Validated drops back to Submitted and is saved through Update; Submitted
        /// has nothing to undo, Cancelled is reported as such, and any other status gives
        /// UserHasNoRights.
        /// </summary>
        private DisapprovalActionResult DisapproveForUser(User user, AccAuth accAuth)
        {
            switch (accAuth.Status)
            {
                case AccAuthStatus.PreValidated:
                case AccAuthStatus.Validated:
                    {
                        accAuth.Status = AccAuthStatus.Submitted;
                        Update(accAuth);
                        return DisapprovalActionResult.Rejected;
                    }
                case AccAuthStatus.Submitted:
                    return DisapprovalActionResult.NothingToReject;
                case AccAuthStatus.Cancelled:
                    return DisapprovalActionResult.CancelledDelegation;
                default:
                    return DisapprovalActionResult.UserHasNoRights;
            }
        }

        /// <summary>
        /// Loads the delegations with an Id IN filter and approves them in one transaction; the
        /// message is built inside the lambda and returned after the transaction ends.
        /// </summary>
        public string ApproveForUser(User user, long[] ids)
        {
            var filterAccauth = new EntityFilterParameters();
            filterAccauth.AddFilter<AccAuth, long>(ent => ent.Id, FilterOperator.In, string.Join(",", ids));
            var resultMessage = string.Empty;
            var validatedCount = 0;
            Action aprove = () => {
                // The filtered entities are evicted from the session before being reloaded by the
                // same filter.
                SessionHelper.Evict(filterAccauth);
                var entities = GetByFilter(filterAccauth).ToArray();
                var total = entities.Length;
                // For several ids the message only gives counts, e.g. 2 of 3 validated; the
                // per-item reasons are not reported.
                if (total > 1)
                {
                    validatedCount += entities.Count(dlg => ApproveForUser(user, dlg) == ApprovalActionResult.ValidationPerformed);
                    resultMessage = string.Format(Cult.Inv(), SR.MultipleValidationResultMessage, validatedCount.ToStringInvariant(), total.ToStringInvariant());
                    return;
                }
                // No matching delegation, e.g. unknown ids, gives the plain "not validated"
                // message.
                if (total == 0)
                {
                    resultMessage = SR.ValidationResultNotValidated;
                    return;
                }
                var accAuth = entities[0];
                switch (ApproveForUser(user, accAuth))
                {
                    case ApprovalActionResult.ValidationPerformed:
                        // The wording follows the Status left on the entity after approval.
                        resultMessage = accAuth.Status == AccAuthStatus.Validated ? SR.ValidationResultValidated : SR.ValidationResultPreValidated;
                        break;
                    case ApprovalActionResult.AlreadyValidated:
                        resultMessage = $"{SR.ValidationResultNotValidated}: {SR.ValidationResultAlreadyValidated}.";
                        break;
                    case ApprovalActionResult.AlreadyValidatedByUser:
                        resultMessage = $"{SR.ValidationResultNotValidated}: {SR.ValidationResultAlreadyValidatedByUser}.";
                        break;
                    case ApprovalActionResult.ShouldBeValidatedByOthersFirst:
                        resultMessage = $"{SR.ValidationResultNotValidated}: {SR.ValidationResultShouldBeValidatedByOthersFirst}.";
                        break;
                    case ApprovalActionResult.UserHasNoRights:
                        resultMessage = $"{SR.ValidationResultNotValidated}: {SR.ValidationResultUserHasNoRights}.";
                        break;
                    case ApprovalActionResult.CancelledDelegation:
                        resultMessage = $"{SR.ValidationResultNotValidated}: {SR.ValidationResultCancelledDelegation}.";
                        break;
                    case ApprovalActionResult.LockedByXEye:
                        resultMessage = $"{SR.ValidationResultNotValidated}: {SR.ValidationResultLockedByXEye}";
                        break;
                    default:
                        resultMessage = SR.ValidationResultNotValidated;
                        break;
                }
            };
            base.Ses.DoInTransaction(aprove);

            return resultMessage;
        }

        /// <summary>
        /// Single-id convenience that goes through the array overload and its transaction.
        /// </summary>
        public string ApproveForUser(User user, long id)
        {
            return ApproveForUser(user, new[] { id });
        }

        /// <summary>
        /// Mirrors the approval flow: reload by Id IN inside a transaction, count rejections for
        /// several ids, or explain the single outcome; validatedCount here counts rejected
        /// delegations.
        /// </summary>
        public string DisapproveForUser(User user, long[] ids)
        {
            var resultMessage = string.Empty;
            var validatedCount = 0;
            var filterAccauth = new EntityFilterParameters();
            filterAccauth.AddFilter<AccAuth, long>(ent => ent.Id, FilterOperator.In, string.Join(",", ids));
            Action disapprove = () => {
                SessionHelper.Evict(filterAccauth);
                var entities = GetByFilter(filterAccauth).ToArray();
                var total = entities.Length;
                if (total > 1)
                {
                    validatedCount += entities.Count(dlg => DisapproveForUser(user, dlg) == DisapprovalActionResult.Rejected);
                    resultMessage = string.Format(Cult.Inv(), SR.MultipleRejectResultMessage, validatedCount.ToStringInvariant(), total.ToStringInvariant());
                    return;
                }
                
                if (total == 0)
                {
                    resultMessage = SR.ValidationResultNotRejected;
                    return;
                }
                var accAuth = entities[0];
                switch (DisapproveForUser(user, accAuth))
                {
                    case DisapprovalActionResult.Rejected:
                        resultMessage = SR.ValidationResultRejected;
                        break;
                    case DisapprovalActionResult.NothingToReject:
                        resultMessage = $"{SR.ValidationResultNotRejected}: {SR.ValidationResultNothingToReject}";
                        break;
                    case DisapprovalActionResult.AlreadyValidated:
                        resultMessage = $"{SR.ValidationResultNotRejected}: {SR.ValidationResultAlreadyValidated}";
                        break;
                    case DisapprovalActionResult.UserHasNoRights:
                        resultMessage = $"{SR.ValidationResultNotRejected}: {SR.ValidationResultUserHasNoRights}";
                        break;
                    case DisapprovalActionResult.CancelledDelegation:
                        resultMessage = $"{SR.ValidationResultNotRejected}: {SR.ValidationResultCancelledDelegation}";
                        break;
                    default:
                        resultMessage = SR.ValidationResultNotValidated;
                        break;
                }
            };
            base.Ses.DoInTransaction(disapprove);
            return resultMessage;
        }

        /// <summary>
        /// Single-id convenience that goes through the array overload.
        /// </summary>
        public string DisapproveForUser(User user, long id)
        {
            return DisapproveForUser(user, new[] { id});
            
        }


        /// <summary>
        /// True for Submitted or Validated; a null delegation gives false, since both tests fail,
        /// and PreValidated or Cancelled also give false.
        /// </summary>
        public bool NoApprovalNeeded(AccAuth accAuth)
        {
            return (accAuth != null && accAuth.Status == AccAuthStatus.Submitted) 
                   || accAuth?.Status == AccAuthStatus.Validated;
        }


        private static bool IsNotCancelled(AccAuth accAuth) => !(accAuth.Status == AccAuthStatus.Cancelled);


        /// <summary>
        /// A copy always starts as Submitted, whatever the status of the source.
        /// </summary>
        protected override AccAuth CloneImpl(AccAuth entity)
        {
            var clone = base.CloneImpl(entity);
            if (clone != null)
            {
                clone.Status = AccAuthStatus.Submitted;
            }
            return clone;
        }

        /// <summary>
        /// Deletes only letters citing the delegation that are unsent, unconfirmed by the bank,
        /// consistent and not archived, and does so before deleting the delegation; letters past
        /// any of those stages are kept.
        /// </summary>
        protected override void DoDelete(AccAuth entity)
        {
            var deletedLetters = LetterRepository.Queryable.Where(dl =>
                dl.Authorisations.Contains(entity) &&
                !dl.Sent &&
                !dl.ConfirmedByBank &&
                !dl.Inconsistent &&
                !dl.Archived);
            LetterRepository.Delete(deletedLetters);
            base.DoDelete(entity);
        }

        /// <summary>
        /// Marks the delegation Cancelled and, unless told not to, closes it: one already started
        /// ends now, while one starting later ends at its own StartDate, e.g. a start tomorrow
        /// gives EndDate equal to that start.
        /// </summary>
        private static void CancelDelegation(AccAuth delegation, bool setEndDate = true)
        {
            delegation.Status = AccAuthStatus.Cancelled;
            if (setEndDate)
                delegation.EndDate = delegation.StartDate <= DateTimeHelper.UtcNow ?
                    DateTimeHelper.UtcNow : (DateTime?)delegation.StartDate;
        }

        /// <summary>
        /// Отменяет праввики. Плюс ставит отправленным письмам признак неконсистентности и ставит им примечания.
        /// </summary>
        /// <param name="delegations">Доверенности для отмены</param>
        /// <param name="letters"></param>
        /// <param name="letterAction"></param>
        /// <param name="accAuthAction"></param>
        public virtual void CancelOrUpdateDelegations(IReadOnlyCollection<AccAuth> delegations, IList<AccAuthLetter> letters = null, Action<AccAuthLetter> letterAction = null, Action<AccAuth> accAuthAction = null)
        {
            // Works on a copied list, so the caller's collection is never modified.
            var loadedDelegs = delegations.ToList();
            // Отмена или операция
            if(accAuthAction != null)
                loadedDelegs.ForEach(accAuthAction);
            else // Отменяем
            {
                // Выгружаем буквы
                if(letters != null)
                {
                    foreach (var deleg in loadedDelegs)
                    {
                        // For each delegation, letters citing it that are not yet in the list are
                        // appended, so a letter citing several delegations appears once; the list
                        // is filled before any letterAction runs.
                        letters.AddRange(LetterRepository.Queryable.Where(l => l.Authorisations.Contains(deleg) && !letters.Contains(l)).ToList());

                        CancelDelegation(deleg);
                    }
                    // Обрабатываем буквы
                    if (letterAction != null)
                        letters.ForEach(letterAction);
                } else
                {
                    foreach(var deleg in loadedDelegs)
                    {
                        CancelDelegation(deleg);
                    }
                }
            }
            // Сохраняем
            Update(loadedDelegs);
            // Letters are saved whenever a list was passed, even when accAuthAction was used and
            // no letters were loaded.
            if(letters != null)
                LetterRepository.Update(letters);
        }

        /// <summary>
        /// Отменяет праввики. Плюс ставит отправленным письмам признак неконсистентности и ставит им примечания.
        /// </summary>
        /// <param name="delegations">Доверенности для отмены</param>
        /// <param name="letters"></param>
        /// <param name="letterAction"></param>
        public virtual void CancelDelegations(IReadOnlyCollection<AccAuth> delegations, IList<AccAuthLetter> letters = null, Action<AccAuthLetter> letterAction = null)
        {
            CancelOrUpdateDelegations(delegations, letters, letterAction);
        }

        /// <summary>
        /// Cancels the given ids in one transaction; delegations already cancelled are skipped, and
        /// if none remain nothing is written.
        /// </summary>
        public void CancelDelegation(long[] ids)
        {
            Ses.DoInTransaction(() =>
            {
                var delegations = Queryable.Where(x => ids.Contains(x.Id) && x.Status != AccAuthStatus.Cancelled).ToArray();
                if (delegations.Length == 0) return;
                var addedLetters = new List<AccAuthLetter>();
                // Every letter citing a cancelled delegation is flagged Inconsistent; a sent one
                // gets a note to inform the bank, an unsent one a note that it can be deleted.
                CancelDelegations(delegations, addedLetters, letter =>
                {
                    letter.Inconsistent = true;
                    letter.Notes = letter.Sent ? SR.InformBank : SR.CanDeleteLetter;
                });
            });
        }
    }
}
