/*
 * Wraps four lazily resolved repositories for account authorisation delegations and exposes
 * lookups, a read-only check and approve, disapprove and cancel calls. Letters for a delegation
 * are fetched by GetLettersFor and cached for the last delegation id asked for.
 * GetNoneDraftLettersFor and IsAccAuthReadOnly filter that cached list. Each approve or disapprove
 * call first resolves CurrentUser, which is taken once from the IoC session and then kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;

using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
  public class AccAuthControllerHelper : IAccAuthControllerHelper
  {
    private Lazy<IAccAuthRepository> _accAuthRepo;
    private Lazy<IRepository<AccAuthLetter, long>> _letterRepo;
    private Lazy<IRepository<AccountOperationType, short>> _operationTypeRepo;
    private Lazy<IRepository<PeriodType, short>> _periodTypesRepo;

    /// <summary>
    /// Holds letters for one delegation only: a call for another id replaces the list, while repeat
    /// calls for the same id return the list loaded first without querying again.
    /// </summary>
    private long _cachedAccAuthId;
    private IReadOnlyCollection<AccAuthLetter> _cachedAccAuthLetters;

    private User _currentUser;

    protected IAccAuthRepository AccAuthRepository => _accAuthRepo.Value;
    protected IRepository<AccAuthLetter, long> LetterRepo => _letterRepo.Value;
    protected IRepository<AccountOperationType, short> OperationTypeRepo => _operationTypeRepo.Value;
    protected IRepository<PeriodType, short> PeriodTypesRepo => _periodTypesRepo.Value;

    public AccAuthControllerHelper(Lazy<IAccAuthRepository> accAuthRepository, 
      Lazy<IRepository<AccAuthLetter, long>> letterRepository, 
      Lazy<IRepository<AccountOperationType, short>> operationTypeRepository, 
      Lazy<IRepository<PeriodType, short>> periodTypesRepository)
    {
      _accAuthRepo = accAuthRepository;
      _letterRepo = letterRepository;
      _operationTypeRepo = operationTypeRepository;
      _periodTypesRepo = periodTypesRepository;
    }

    public void Dispose()
    {
      // Only the lazy wrappers are dropped, so any repository property read after Dispose throws
      // NullReferenceException.
      _accAuthRepo = null;
      _letterRepo = null;
      _operationTypeRepo = null;
      _periodTypesRepo = null;
    }

    public IReadOnlyCollection<object> GetOperationTypes()
    {
      // Each type is projected to an anonymous object whose Name is the Code, and ToList runs the
      // query now, so callers get a fixed list rather than a live query.
      return OperationTypeRepo.Queryable.Select(opertype => new { Id = opertype.Id, Name = opertype.Code }).ToList();
    }

    public IReadOnlyCollection<object> GetPeriods()
    {
      return PeriodTypesRepo.Queryable.Select(periodtype => new { Id = periodtype.Id, Name = periodtype.Code }).ToList();

    }

    public IReadOnlyCollection<AccAuthLetter> GetLettersFor(AccAuth delegation)
    {
      // A null or unsaved delegation (Id 0) gets an empty result without a query and leaves the
      // cache untouched.
      if (delegation == null || delegation.Id == 0)
        return Array.Empty<AccAuthLetter>();

      if (_cachedAccAuthLetters != null && _cachedAccAuthId == delegation.Id)
        return _cachedAccAuthLetters;

      _cachedAccAuthLetters = LetterRepo.Queryable.Where(x => x.Authorisations.Contains(delegation)).ToList();
      _cachedAccAuthId = delegation.Id;

      return _cachedAccAuthLetters;
    }

    public IReadOnlyCollection<AccAuthLetter> GetNoneDraftLettersFor(AccAuth delegation, bool includeLapsed = true)
    {
      var letters = GetLettersFor(delegation);
      // Without lapsed letters, a letter whose only non-draft flag is Inconsistent is dropped; for
      // example, Sent, ConfirmedByBank and Archived false with Inconsistent true counts only when
      // includeLapsed is true.
      if (!includeLapsed)
        return letters.Where(l => l.Sent || l.ConfirmedByBank || l.Archived).ToList();

      return letters.Where(l => l.Sent || l.ConfirmedByBank || l.Inconsistent || l.Archived).ToList();
    }

    public bool IsAccAuthReadOnly(AccAuth delegation)
    {
      // A saved delegation is locked when its status is not Submitted, or when it has at least one
      // sent, bank-confirmed or archived letter; letters are loaded only in the Submitted case
      // because of short-circuiting, and inconsistent letters alone never lock it.
      return delegation != null && delegation.Id != 0 && (delegation.Status != AccAuthStatus.Submitted || GetNoneDraftLettersFor(delegation, includeLapsed: false).Count > 0);
    }

    public void CancelDelegation(long[] ids)
    {
      AccAuthRepository.CancelDelegation(ids);
    }

    public User CurrentUser
    {
      get
      {
        if (_currentUser != null)
          return _currentUser;

        var sess = IocContainer.Get<IUserSession>();

        // A missing session user is not cached, so a later read asks the session again.
        if (sess.CurrentUser?.Entity != null)
          _currentUser = sess.CurrentUser.Entity;

        return _currentUser;
      }
    }

    public string ApproveForUser(long[] ids)
    {
      var user = CurrentUser;

      // Without a resolved user the repository is not called and null is returned; the other three
      // approve and disapprove methods behave the same way.
      if (user != null)
        return AccAuthRepository.ApproveForUser(user, ids);

      return null;
    }

    public string ApproveForUser(long id)
    {
      var user = CurrentUser;

      if (user != null)
        return AccAuthRepository.ApproveForUser(user, id);

      return null;
    }

    public string DisapproveForUser(long[] ids)
    {
      var user = CurrentUser;

      if (user != null)
        return AccAuthRepository.DisapproveForUser(user, ids);

      return null;
    }

    public string DisapproveForUser(long id)
    {
      var user = CurrentUser;

      if (user != null)
        return AccAuthRepository.DisapproveForUser(user, id);

      return null;
    }
  }
}
