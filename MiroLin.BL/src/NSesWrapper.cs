/*
 * Two ISesWrapper implementations forward calls to NHibernate: NSesWrapper wraps a stateful
 * ISession, and NStateLessSesWrapper wraps an IStatelessSession. The stateless wrapper fills in
 * the parts a stateless session lacks. Cache and flush members do nothing or return fixed values,
 * Load falls back to Get, Save and Merge become direct Insert or Update calls, and the factory
 * comes from a separately assigned property. The creator must set Ses before any member is used;
 * Dispose nulls it again.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Common;
using NHibernate.Engine;
using NHibernate.Linq;
using NHibernate;
using NHibernate.Stat;


namespace MiroLin.BL
{
 internal class NSesWrapper : ISesWrapper
 {
   /// <summary>
   /// Every member forwards to this session, so it must be assigned before the first call.
   /// </summary>
   internal ISession Ses { get; set; }

   #region impl
  
   /// <summary>
   /// Clearing the reference makes any later call on this wrapper, including a second Dispose,
   /// throw a NullReferenceException.
   /// </summary>
   public void Dispose() { Ses.Dispose(); Ses = null;}

   public DbConnection Connection { get { return Ses.Connection; } }
   public bool IsConnected { get { return Ses.IsConnected; } }

   /// <summary>
   /// Callers can branch on this flag: it is true here and false in the stateless wrapper.
   /// </summary>
   public bool Is2dCashSupported { get { return true; } }

   public void Flush() { Ses.Flush(); }

   public ISessionFactory SessionFactory { get { return Ses.SessionFactory; } }

   public ISQLQuery CreateSQLQuery(string queryString) { return Ses.CreateSQLQuery(queryString); }

   public ITransaction BeginNhibTransaction() { return Ses.BeginTransaction(); }

   public ITransaction BeginNhibTransaction(System.Data.IsolationLevel isolationLevel)
   { return Ses.BeginTransaction(isolationLevel); }

   public ITransaction NhibTransaction { get { return Ses.Transaction; } }

   public IQueryable<TEntity> Query<TEntity>() { return Ses.Query<TEntity>(); }

   public  IQuery CreateQuery(string hqlQuery) { return Ses.CreateQuery(hqlQuery); }
   public IQuery GetNamedQuery(string queryName) { return Ses.GetNamedQuery(queryName); }

   public ICriteria CreateCriteria<T>() where T : class { return Ses.CreateCriteria<T>(); }

   public ICriteria CreateCriteria<T>(string alias) where T : class { return Ses.CreateCriteria<T>(alias); }

   public ICriteria CreateCriteria(Type persistentClass) { return Ses.CreateCriteria(persistentClass); }

   public ICriteria CreateCriteria(Type persistentClass, string alias) { return Ses.CreateCriteria(persistentClass, alias); }

   public ICriteria CreateCriteria(string entityName) { return Ses.CreateCriteria(entityName); }

   public ICriteria CreateCriteria(string entityName, string alias) { return Ses.CreateCriteria(entityName, alias); }

   public IQueryOver<T, T> QueryOver<T>() where T : class { return Ses.QueryOver<T>(); }

   public IQueryOver<T, T> QueryOver<T>(Expression<Func<T>> alias) where T : class { return Ses.QueryOver(alias); }

   /// <summary>
   /// Statistics are read from the session factory, so they cover every session that factory
   /// opened, not only this one.
   /// </summary>
   public IStatistics SessionStatistics { get { return Ses.SessionFactory.Statistics; } }

   public ISessionImplementor GetSessionImplementation() { return Ses.GetSessionImplementation(); }

   public void Evict(object obj) { Ses.Evict(obj); }

   public bool Contains(object obj) { return Ses.Contains(obj); }

   public void SetReadOnly(object entityOrProxy, bool readOnly) { Ses.SetReadOnly(entityOrProxy, readOnly); }

   public bool DefaultReadOnly { get { return Ses.DefaultReadOnly; } set { Ses.DefaultReadOnly = value; } }

   public void Clear() { Ses.Clear(); }
   public object Get(string entityName, object id) { return Ses.Get(entityName, id); }
   public T Get<T>(object id) { return Ses.Get<T>(id); }
   public T Get<T>(object id, LockMode lockMode) { return Ses.Get<T>(id, lockMode); }

   public T Load<T>(object id) { return Ses.Load<T>(id); }

   public void SaveOrUpdate(object obj) { Ses.SaveOrUpdate(obj); }
   public void Save(object obj) { Ses.Save(obj); }

   public void Delete(object obj) { Ses.Delete(obj); }

   public object Merge(object obj) { return Ses.Merge(obj); }
    
   public T Merge<T>(T entity) where T : class { return Ses.Merge<T>(entity); }

   public FlushMode FlushMode { get { return Ses.FlushMode; } set { Ses.FlushMode = value; } }
   #endregion

  }

 internal class NStateLessSesWrapper : ISesWrapper
 {
   /// <summary>
   /// An IStatelessSession is not asked for its factory here, so the creator must set this for
   /// SessionFactory and SessionStatistics to work.
   /// </summary>
   internal ISessionFactory Factory{ get; set; } 
   
   internal IStatelessSession Ses { get; set; }

   #region impl
  
   /// <summary>
   /// Both references are dropped, so the wrapper cannot be reused after disposal.
   /// </summary>
   public void Dispose() { Ses.Dispose(); Ses = null; Factory = null; }

   public DbConnection Connection { get { return Ses.Connection; } }
   public bool IsConnected { get { return Ses.IsConnected; } }

 public bool Is2dCashSupported { get { return false; } }

   /// <summary>
   /// A stateless session runs each insert, update and delete at once, so there is nothing queued
   /// to flush.
   /// </summary>
   public void Flush() { }

   public ISessionFactory SessionFactory { get { return Factory; } }

   public ISQLQuery CreateSQLQuery(string queryString) { return Ses.CreateSQLQuery(queryString); }

   public ITransaction BeginNhibTransaction() { return Ses.BeginTransaction(); }

   public ITransaction BeginNhibTransaction(System.Data.IsolationLevel isolationLevel)
   { return Ses.BeginTransaction(isolationLevel); }

   public ITransaction NhibTransaction { get { return Ses.Transaction; } }

   public IQueryable<TEntity> Query<TEntity>() { return Ses.Query<TEntity>(); }

   public IQuery CreateQuery(string hqlQuery) { return Ses.CreateQuery(hqlQuery); }
   public IQuery GetNamedQuery(string queryName) { return Ses.GetNamedQuery(queryName); }

   public ICriteria CreateCriteria<T>() where T : class { return Ses.CreateCriteria<T>(); }

   public ICriteria CreateCriteria<T>(string alias) where T : class { return Ses.CreateCriteria<T>(alias); }

   public ICriteria CreateCriteria(Type persistentClass) { return Ses.CreateCriteria(persistentClass); }

   public ICriteria CreateCriteria(Type persistentClass, string alias) { return Ses.CreateCriteria(persistentClass, alias); }

   public ICriteria CreateCriteria(string entityName) { return Ses.CreateCriteria(entityName); }

   public ICriteria CreateCriteria(string entityName, string alias) { return Ses.CreateCriteria(entityName, alias); }

   public IQueryOver<T, T> QueryOver<T>() where T : class { return Ses.QueryOver<T>(); }

   public IQueryOver<T, T> QueryOver<T>(Expression<Func<T>> alias) where T : class { return Ses.QueryOver(alias); }

   public IStatistics SessionStatistics { get { return Factory.Statistics; } }

   public ISessionImplementor GetSessionImplementation() { return Ses.GetSessionImplementation(); }

   /// <summary>
   /// A stateless session keeps no first-level cache, so Evict, Clear and SetReadOnly have nothing
   /// to act on, and Contains always answers false.
   /// </summary>
   public void Evict(object obj) {  }

   public bool Contains(object obj) { return false; }

   public void SetReadOnly(object entityOrProxy, bool readOnly) {  }

   /// <summary>
   /// Reads always return true, and assigned values are discarded.
   /// </summary>
   public bool DefaultReadOnly { get { return true; } set {  } }

   public void Clear() {  }
   public object Get(string entityName, object id) { return Ses.Get(entityName, id); }
   public T Get<T>(object id) { return Ses.Get<T>(id); }
   public T Get<T>(object id, LockMode lockMode) { return Ses.Get<T>(id, lockMode); }

   /// <summary>
   /// Load is mapped to Get, so a missing id gives null rather than a lazy proxy.
   /// </summary>
   public T Load<T>(object id) { return Ses.Get<T>(id); }

   /// <summary>
   /// Without a session cache, insert versus update is chosen from the entity itself: an IEntity
   /// whose IsTransient reports true is inserted, and any other IEntity is updated.
   /// </summary>
   public void SaveOrUpdate(object obj) 
   {
     IEntity ent = obj as IEntity;
     if (ent!= null)
     {
       if (ent.IsTransient())
         Ses.Insert(ent);
       else
         Ses.Update(ent);
     }

     else
       // Runs only when obj is not an IEntity, so each object reaches the session once.
       Ses.Update(obj);
   }
   /// <summary>
   /// This always issues an INSERT, even for an object that is already stored.
   /// </summary>
   public void Save(object obj) { Ses.Insert(obj); }

   public void Delete(object obj) { Ses.Delete(obj); }

   /// <summary>
   /// Unlike a session Merge, which returns a persistent copy, this updates the passed object and
   /// returns that same instance.
   /// </summary>
   public object Merge(object obj) { Ses.Update(obj); return obj; }
   /// <summary>
   /// Routing through the object overload means the caller gets back its own instance, cast back to
   /// T.
   /// </summary>
   public T Merge<T>(T entity) where T : class { return (T) Merge((object) entity); }   

   /// <summary>
   /// Reads always report Auto, and assigned values are ignored.
   /// </summary>
   public FlushMode FlushMode { get { return FlushMode.Auto; } set {  } }

   #endregion

 }  

}
