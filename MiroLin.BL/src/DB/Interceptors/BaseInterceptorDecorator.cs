/*
 * Base for a chain of NHibernate interceptors: each decorator wraps an inner interceptor and, by
 * default, passes every callback to it unchanged. A subclass overrides only the callbacks it needs
 * and calls the base method to keep the chain going. Without an inner interceptor the chain ends
 * in NHibernate's EmptyInterceptor. SetSession also records the session in CurrentSession for
 * subclasses before handing it inward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Type;

namespace MiroLin.BL.DB.Interceptors
{
  public class BaseInterceptorDecorator : IInterceptor
  {
    /// <summary>
    /// Never null once the public constructor has run, because a missing inner interceptor is
    /// replaced by an EmptyInterceptor.
    /// </summary>
    private readonly IInterceptor _innerInterceptor;
    /// <summary>
    /// Null until SetSession runs, unless a subclass sets it.
    /// </summary>
    public ISession CurrentSession { get; protected set; }

    /// <summary>
    /// Private, so a decorator can only be built through the constructor that takes an inner
    /// interceptor.
    /// </summary>
    private BaseInterceptorDecorator()
    { }

    public BaseInterceptorDecorator(
      IInterceptor innerInterceptor)
    {
      _innerInterceptor = innerInterceptor ?? new EmptyInterceptor();
    }

    public virtual void AfterTransactionBegin(ITransaction tx)
    {
      _innerInterceptor.AfterTransactionBegin(tx);
    }

    public virtual void AfterTransactionCompletion(ITransaction tx)
    {
      _innerInterceptor.AfterTransactionCompletion(tx);
    }

    public virtual void BeforeTransactionCompletion(ITransaction tx)
    {
      _innerInterceptor.BeforeTransactionCompletion(tx);
    }

    /// <summary>
    /// A null result from the inner chain leaves the dirty check to NHibernate.
    /// </summary>
    public virtual int[] FindDirty(object entity, object id, object[] currentState, object[] previousState,
      string[] propertyNames, IType[] types)
    {
      return _innerInterceptor.FindDirty(entity, id, currentState, previousState, propertyNames, types);
    }

    public virtual object GetEntity(string entityName, object id)
    {
      return _innerInterceptor.GetEntity(entityName, id);
    }

    public virtual string GetEntityName(object entity)
    {
      return _innerInterceptor.GetEntityName(entity);
    }

    public virtual object Instantiate(string entityName, object id)
    {
      return _innerInterceptor.Instantiate(entityName, id);
    }

    /// <summary>
    /// A null result lets NHibernate decide transience itself.
    /// </summary>
    public virtual bool? IsTransient(object entity)
    {
      return _innerInterceptor.IsTransient(entity);
    }

    public virtual void OnCollectionRecreate(object collection, object key)
    {
      _innerInterceptor.OnCollectionRecreate(collection, key);
    }

    public virtual void OnCollectionRemove(object collection, object key)
    {
      _innerInterceptor.OnCollectionRemove(collection, key);
    }

    public virtual void OnCollectionUpdate(object collection, object key)
    {
      _innerInterceptor.OnCollectionUpdate(collection, key);
    }

    public virtual void OnDelete(
      object entity,
      object id,
      object[] state,
      string[] propertyNames,
      IType[] types)
    {
      _innerInterceptor.OnDelete(entity, id, state, propertyNames, types);
    }

    /// <summary>
    /// Returns whether the inner chain changed currentState, which tells NHibernate to use the
    /// modified values.
    /// </summary>
    public virtual bool OnFlushDirty(object entity, object id, object[] currentState, object[] previousState,
      string[] propertyNames, IType[] types)
    {
      return _innerInterceptor.OnFlushDirty(entity, id, currentState, previousState, propertyNames, types);
    }

    /// <summary>
    /// Returns whether the inner chain changed the loaded state array.
    /// </summary>
    public virtual bool OnLoad(
      object entity,
      object id,
      object[] state,
      string[] propertyNames,
      IType[] types)
    {
      return _innerInterceptor.OnLoad(entity, id, state, propertyNames, types);
    }

    /// <summary>
    /// The inner chain's result is the SQL that is run, so a decorator may rewrite it here.
    /// </summary>
    public virtual SqlString OnPrepareStatement(SqlString sql)
    {
      return _innerInterceptor.OnPrepareStatement(sql);
    }

    public virtual bool OnSave(
      object entity,
      object id,
      object[] state,
      string[] propertyNames,
      IType[] types)
    {
      return _innerInterceptor.OnSave(entity, id, state, propertyNames, types);
    }

    public virtual void PostFlush(ICollection entities)
    {
      _innerInterceptor.PostFlush(entities);
    }

    public virtual void PreFlush(ICollection entities)
    {
      _innerInterceptor.PreFlush(entities);
    }

    /// <summary>
    /// The session is kept here before it is passed inward, so subclasses can read it through
    /// CurrentSession.
    /// </summary>
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public virtual void SetSession(ISession session)
    {
      CurrentSession = session;
      _innerInterceptor.SetSession(session);
    }
  }
}
