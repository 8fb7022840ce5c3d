/*
 * Nested transactions are managed over a SessionHelper, and static TransactionEvents are raised at
 * commit, rollback and entity-change points. Begin and BeginLazy increase a nesting counter. Only
 * the outermost Commit commits the NHibernate transaction; a rollback at an inner level only marks
 * the transaction, so the outermost Commit then rolls everything back and throws. Changes reported
 * through AddChangedEntity are grouped by entity type and passed to the commit and rollback
 * handlers. A top-level commit asks OnCommitIsFlushNeeded for a behavior, may flush and raise
 * OnCommit, then commits, raises OnAfterCommit, resets state, runs queued after-transaction
 * actions and raises OnAfterTopTransactionEnd.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using NHibernate.Transaction;

namespace MiroLin.BL
{
 /// <summary> Информация об изменении сущности </summary>
 public class ChangedEntityDescr 
 {
   /// <summary> Cущность </summary>
   public IEntity Ent {get; internal set;}

   /// <summary> Тип изменений (вставка, изменение и т.д.) </summary>
   public EntityChangeType ChangeType {get; internal set;}
 }

/// <summary>
/// Filled in by OnCommitIsFlushNeeded handlers and then passed to the later commit events, so their
/// choice of flush behavior controls whether those events fire.
/// </summary>
public class OnCommitBehaviorEventArgs : EventArgs
{
  /// <summary> Режим автофлашинга сессии перед подтверждением транзакции </summary>
  public OnCommitBehavior FlushBehavior { get ; set; }


  /// <summary> Список методов, доступных для вызова при коммите </summary>
  public IList<string> ToCall { get { return _toCall ?? (_toCall = new List<string>());} }

  #region impl
  private IList<string> _toCall;
  #endregion

}

public static class TransactionEvents
{
  public static event OnTransactionEndIsFlashNeeded OnCommitIsFlushNeeded;

  /// <summary>
  /// With no subscribers, the shared NoOnCommit instance is returned, and Commit then skips the
  /// flush and the OnCommit and OnAfterCommit events.
  /// </summary>
  internal static OnCommitBehaviorEventArgs DoOnCommitIsFlashNeeded(
     IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
  {
    // Each raiser copies the event into a local first, so an unsubscribe between the null check
    // and the call cannot leave a null delegate.
    var handlers = OnCommitIsFlushNeeded;
    if (handlers==null) return NoOnCommit;
    var args = new OnCommitBehaviorEventArgs();
    handlers(args, changedEntities);
    return args; 
  }
  
  public static event OnTransactionEnd OnCommit;

  internal static void DoOnCommit(OnCommitBehaviorEventArgs args, 
   IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
  {
    var handlers = OnCommit;
    if (handlers != null ) handlers(args, changedEntities);
  }

  public static event OnTransactionEnd OnAfterCommit;

  internal static void DoAfterCommit(OnCommitBehaviorEventArgs args, 
   IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
  {
    var handlers = OnAfterCommit;
    if (handlers != null) handlers(args, changedEntities);
  }

  public static event OnAfterTransactionEnd OnAfterTopTransactionEnd;

  internal static void DoOnAfterTopTransactionEnd(OnCommitBehaviorEventArgs args)
  {
    var handlers = OnAfterTopTransactionEnd;
    if (handlers != null) handlers(args);
  }

  public static event OnTransactionEndSimple OnRollback;

  internal static void DoOnRollback(
    IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changedEntities)
  {
    var handlers = OnRollback;
    if (handlers != null) handlers(changedEntities);
  }

  public static event  OnModificationOperationSimple OnInserted;

  internal static void DoAfterInsert(IEntity changedEntity)
  {
    var handlers = OnInserted;
    if (handlers != null) handlers(changedEntity);
  } 

  public static event  OnModificationOperationSimple OnUpdated;

  internal static void DoAfterUpdate(IEntity changedEntity)
  {
    var handlers = OnUpdated;
    if (handlers != null) handlers(changedEntity);
  }

  public static  event OnModificationOperationSimple OnDeleting;

  internal static void DoBeforeDelete(IEntity changedEntity)
  {
    var handlers = OnDeleting;
    if (handlers != null) handlers(changedEntity);
  }

  public static readonly OnCommitBehaviorEventArgs NoOnCommit = new OnCommitBehaviorEventArgs
    {FlushBehavior = OnCommitBehavior.NoOnCommit};
}    

/// <summary> Реализация <see cref="ITransactionHelper"/>. </summary>
public sealed  class TransactionHelper : ITransactionHelper, IDisposable
{
  /// <summary>
  /// Once IsSessionBroken sets this, nothing in this class resets it.
  /// </summary>
  internal bool IsSesBroken {get; set;}

  internal TransactionHelper(SessionHelper sesHelper)
  {
    _sesHelper = sesHelper;
  }

  #region impl  
  public void Clear()
  {
    ClearLocals();
    _sesHelper.Clear();
  }

  /// <summary>
  /// Only the counters and flags are reset here; the session itself is left alone, unlike in Clear.
  /// </summary>
  internal void ClearLocals()
  {
    _doOnCommitInProgress = false;
    _commitInProgress = false;
    IsRolbackedByExceptionOnCommit = false;
    _transWasRollbacked = false;
    _active = false;
    _transNested = 0;
    _transNestedWasRollbacked = false;
    _changedEntities.Clear();
  }

  readonly Dictionary<Type , IReadOnlyCollection<ChangedEntityDescr>> _changedEntities =
             new Dictionary<Type, IReadOnlyCollection<ChangedEntityDescr>>();

  internal void AddChangedEntity(IEntity ent, EntityChangeType changeType)
  {
    // While OnCommit handlers run, their own changes are not recorded, so the dictionary they
    // receive does not change under them.
    if (_doOnCommitInProgress) return;
    // Entries are grouped by unproxied type, so proxies and plain objects share a key. For
    // example, two updated orders and one inserted customer give two keys, with two descriptors
    // under the order type.
    Type key = ent.GetTypeUnproxied();
    IReadOnlyCollection<ChangedEntityDescr> list;
    if (!_changedEntities.TryGetValue(key, out list))
    {
      list = new List<ChangedEntityDescr>();
      _changedEntities.Add(key, list);
    }
    ((List<ChangedEntityDescr>)list).Add(
      new ChangedEntityDescr {Ent = ent, ChangeType = changeType});
  }
  #endregion
  #region old model

  public void Begin() { DoBegin(false); }

  public void BeginLazy() { DoBegin(true); }

  /// <summary>
  /// A lazy begin raises the nesting counter without opening an NHibernate transaction. A later
  /// non-lazy Begin at any depth opens it: BeginLazy then Begin leaves the counter at 2, with one
  /// real transaction.
  /// </summary>
  private void DoBegin(bool lazy)
  {
    if (_transNested == 0)
    {
      // After a top-level rollback, the session is ended before a new outermost transaction
      // starts.
      if (_transWasRollbacked)
        _sesHelper.EndSession();

      if (!lazy)
      {
        _sesHelper.BeginNhibTransaction();
        _active = true;
      }
      _changedEntities.Clear();
      IsRolbackedByExceptionOnCommit = false;
    }
    else if ((!_active) && (!lazy))
    {
      _sesHelper.BeginNhibTransaction();
      _active = true;
    }
    _transNested++;
    _transNestedWasRollbacked = false;
    _transWasRollbacked = false;
  }

  /// <summary> Завершение транзакции с подтверждением 
  /// выполненных операций.</summary>
  /// <exception cref="NoActiveTransactionException"> Если транзакция 
  /// не построена </exception> 
  public void Commit()
  {
    if (_transNested == 0)
      throw new NoActiveTransactionException();

    if (_transNested == 1)
    {
      // DoRollback's ClearLocals resets this flag, so it is set again to keep showing why the
      // commit failed.
      if (_transNestedWasRollbacked)
      {
        DoRollback();
        _transNestedWasRollbacked = true;
        throw new NestedTransWasRollbackedException();
      }
      bool committed = false;
      try
      {
        _commitInProgress = true;

        OnCommitBehaviorEventArgs behavior = TransactionEvents.NoOnCommit;
        if (_changedEntities.Count>0)
        { 
          behavior  = TransactionEvents.DoOnCommitIsFlashNeeded(_changedEntities);
          DoDirectFlushAndOnCommitEvent(behavior);
        }


        // After only lazy begins, there is no NHibernate transaction to commit.
        if (_active)
          _sesHelper.NhibTransaction.Commit();
        committed = true;

        if (behavior.FlushBehavior != OnCommitBehavior.NoOnCommit)
          TransactionEvents.DoAfterCommit(behavior, _changedEntities);

        ClearLocals();

        // The queue is copied before being cleared, so the loop does not walk the collection it
        // clears. Anything added while the actions run is not run by this loop.
        var actions = _sesHelper.ActionsAfterTransactionEnds.ToDictionary(x => x.Key, x => x.Value);
        _sesHelper.ActionsAfterTransactionEnds.Clear();
        foreach (var action in actions)
        {
          // An exception from one action is caught here, so the remaining actions still run and
          // the finished commit stands.
          try
          {
            action.Value.Excecute();
          }
          catch (Exception)
          {

          }
        }


        TransactionEvents.DoOnAfterTopTransactionEnd(behavior);
      }
      catch
      {
        // Once the database commit has succeeded, a failure in a later event only resets state and
        // is rethrown; nothing is rolled back.
        if (committed)
        {
          ClearLocals();
          throw;
        }
        // With the counter at 1, this drops it to 0 and runs DoRollback. Setting the flag
        // afterwards makes a caller's own Rollback in its exception handler return quietly instead
        // of throwing NoActiveTransactionException.
        Rollback();
        _doOnCommitInProgress = false;
        IsRolbackedByExceptionOnCommit = true;
        _commitInProgress = false;  
        throw;
      }
      finally
      {
        // Actions queued for a transaction that did not commit are discarded.
        if (!committed)
          _sesHelper.ActionsAfterTransactionEnds.Clear();
      }

    }
    else
      _transNested--;
  }

  /// <summary>
  /// The flush and the OnCommit event only happen when a real NHibernate transaction exists and a
  /// handler asked for OnCommit behavior. FlashAndOnCommit adds a flush first; other non-NoOnCommit
  /// values only raise the event.
  /// </summary>
  private void DoDirectFlushAndOnCommitEvent(OnCommitBehaviorEventArgs behavior)
  {
    if (!_active) return;
    if (behavior.FlushBehavior == OnCommitBehavior.NoOnCommit) return;

    if (behavior.FlushBehavior == OnCommitBehavior.FlashAndOnCommit)
      _sesHelper.Flush();
    _doOnCommitInProgress = true;
    TransactionEvents.DoOnCommit(behavior, _changedEntities);
    _doOnCommitInProgress = false;
  }

  public bool IsRolbackedByExceptionOnCommit { get; private set; }

  public void Rollback()
  {
    if (IsRolbackedByExceptionOnCommit)
      return;

    if (_transNested == 0)
      throw new NoActiveTransactionException();

    _transNested--;

    // Begin, Begin, Rollback leaves the counter at 1 with the flag set, and the following Commit
    // then rolls back and throws NestedTransWasRollbackedException.
    if (_transNested == 0)
      DoRollback();
    else
      _transNestedWasRollbacked = true;
  }

  private void DoRollback()
  {
    TransactionEvents.DoOnRollback(_changedEntities);
    if (_active)
    {
      // Outside a commit, an active transaction is always rolled back. During a failed commit, the
      // rollback is skipped when the session is found broken.
      if (!_commitInProgress || !IsSessionBroken())
        _sesHelper.NhibTransaction.Rollback();
    }
    ClearLocals();
    _transWasRollbacked = true;
  }

  /// <summary>
  /// Returns false when there is no transaction. If the current transaction is not an
  /// AdoTransaction, the cast throws and the session is marked broken for good.
  /// </summary>
  private bool IsSessionBroken()
  {
    if (_sesHelper.NhibTransaction == null)
      return false;
    try
    {
      AdoTransaction transaction = (AdoTransaction)_sesHelper.NhibTransaction;
    }
    catch
    {
      IsSesBroken = true;
    }
    return IsSesBroken;
  }

  #endregion info


  bool ITransactionHelper.IsActive
  {
    get { return _transNested > 0; }      
  }
  #region IDisposable Members

  /// <summary>
  /// Commit ends only one level here, so with a counter above 1 disposal just decrements it.
  /// </summary>
  public void Dispose()
  {
    if (_transNested > 0)
      Commit();
  }
  #endregion
  #region impl

  readonly SessionHelper _sesHelper;

  bool _commitInProgress; 

  bool _doOnCommitInProgress;

  bool _transWasRollbacked;
  int _transNested;
  bool _transNestedWasRollbacked;

  /// <summary>
  /// True only while a real NHibernate transaction has been opened for the current outermost
  /// transaction.
  /// </summary>
  bool _active;

  #endregion

}
}
