// Stand-in for NHibernate.Envers: the listener that records each change of an audited entity and writes one
// revision (revision entity + audit rows) per transaction, before the transaction commits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Action;
using NHibernate.Engine;
using NHibernate.Envers.Configuration.Metadata;
using NHibernate.Envers.Tools;
using NHibernate.Event;
using NHibernate.Persister.Entity;

namespace NHibernate.Envers.Event
{
    public class AuditEventListener : IPostInsertEventListener, IPostUpdateEventListener, IPostDeleteEventListener
    {
        public AuditMetadata Metadata { get; set; }

        public virtual void OnPostInsert(PostInsertEvent evt) => Record(evt.Session, evt.Persister, evt.Id, evt.State, RevisionType.Added);
        public virtual void OnPostUpdate(PostUpdateEvent evt) => Record(evt.Session, evt.Persister, evt.Id, evt.State, RevisionType.Modified);
        public virtual void OnPostDelete(PostDeleteEvent evt) =>
            Record(evt.Session, evt.Persister, evt.Id, Metadata != null && Metadata.StoreDataAtDelete ? evt.DeletedState : null, RevisionType.Deleted);

        /// <summary>
        /// These run the synchronous handlers and ignore the cancellation token. Envers does the
        /// audit work asynchronously in its async listener methods.
        /// </summary>
        public Task OnPostInsertAsync(PostInsertEvent evt, CancellationToken cancellationToken) { OnPostInsert(evt); return Task.CompletedTask; }
        public Task OnPostUpdateAsync(PostUpdateEvent evt, CancellationToken cancellationToken) { OnPostUpdate(evt); return Task.CompletedTask; }
        public Task OnPostDeleteAsync(PostDeleteEvent evt, CancellationToken cancellationToken) { OnPostDelete(evt); return Task.CompletedTask; }

        void Record(IEventSource session, IEntityPersister persister, object id, object[] state, RevisionType type)
        {
            var ae = Metadata?.For(persister.EntityName);
            if (ae == null) return;
            var row = new Hashtable { [EnversConstants.OriginalId] = ae.IdToMap(id), [EnversConstants.RevType] = type };
            if (state != null)
                foreach (var p in ae.Properties)
                {
                    var i = Array.IndexOf(persister.PropertyNames, p.Name);
                    if (i >= 0) row[p.Name] = p.ToMap(state[i]);
                }
            AuditProcess.Add(session, Metadata, ae, id, row);
        }
    }

    /// <summary>The changes of one session's transaction; flushed as one revision before it completes.</summary>
    public class AuditProcess : IBeforeTransactionCompletionProcess
    {
        static readonly ConditionalWeakTable<ISessionImplementor, AuditProcess> Processes = new ConditionalWeakTable<ISessionImplementor, AuditProcess>();
        readonly IEventSource _session;
        readonly AuditMetadata _metadata;
        readonly Dictionary<System.Tuple<string, object>, (AuditedEntity Entity, Hashtable Row)> _rows = new Dictionary<System.Tuple<string, object>, (AuditedEntity, Hashtable)>();

        AuditProcess(IEventSource session, AuditMetadata metadata) { _session = session; _metadata = metadata; }

        internal static void Add(IEventSource session, AuditMetadata metadata, AuditedEntity ae, object id, Hashtable row)
        {
            AuditProcess p;
            lock (Processes)
                if (!Processes.TryGetValue(session, out p))
                {
                    p = new AuditProcess(session, metadata);
                    if (session.TransactionInProgress)
                    {
                        Processes.Add(session, p);
                        session.ActionQueue.RegisterProcess(p);
                    }
                }
            p.Merge(ae, id, row);
            if (!session.TransactionInProgress) p.ExecuteBeforeTransactionCompletion();
        }

        /// <summary>Several changes of one entity in one revision make one audit row.</summary>
        void Merge(AuditedEntity ae, object id, Hashtable row)
        {
            var key = System.Tuple.Create(ae.AuditEntityName, id);
            var type = (RevisionType)row[EnversConstants.RevType];
            if (_rows.TryGetValue(key, out var old))
            {
                var was = (RevisionType)old.Row[EnversConstants.RevType];
                if (was == RevisionType.Added && type == RevisionType.Deleted) { _rows.Remove(key); return; }
                if (was == RevisionType.Added) row[EnversConstants.RevType] = RevisionType.Added;
                else if (was == RevisionType.Deleted && type == RevisionType.Added) row[EnversConstants.RevType] = RevisionType.Modified;
            }
            _rows[key] = (ae, row);
        }

        public void ExecuteBeforeTransactionCompletion()
        {
            lock (Processes) Processes.Remove(_session);
            if (_rows.Count == 0) return;
            using (var s = _session.SessionWithOptions().Connection().OpenSession())
            {
                var rev = Activator.CreateInstance(_metadata.RevisionType, true);
                var ts = _metadata.RevisionType.GetProperty(_metadata.RevisionTimestampProperty);
                ts.SetValue(rev, ts.PropertyType == typeof(long) ? (object)DateTime.Now.Ticks : DateTime.Now);
                _metadata.RevisionListener?.NewRevision(rev);
                s.Save(_metadata.RevisionEntityName, rev);
                foreach (var r in _rows.Values)
                {
                    ((IDictionary)r.Row[EnversConstants.OriginalId])[EnversConstants.Rev] = rev;
                    s.Save(r.Entity.AuditEntityName, r.Row);
                }
                s.Flush();
            }
            _rows.Clear();
        }

        public Task ExecuteBeforeTransactionCompletionAsync(CancellationToken cancellationToken)
        {
            ExecuteBeforeTransactionCompletion();
            return Task.CompletedTask;
        }
    }
}
