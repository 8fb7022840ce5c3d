// Stand-in for NHibernate.Envers: configuration (audited types, revision entity, settings, integration).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate.Envers;
using NHibernate.Envers.Configuration;
using NHibernate.Envers.Configuration.Fluent;
using NHibernate.Envers.Configuration.Metadata;
using NHibernate.Envers.Event;

namespace NHibernate.Envers
{
    public enum RevisionType { Added = 0, Modified = 1, Deleted = 2 }

    public interface IRevisionListener
    {
        void NewRevision(object revisionEntity);
    }
}

namespace NHibernate.Envers.Configuration
{
    public enum ConfigurationKey { AuditTableSuffix, StoreDataAtDelete, RevisionOnCollectionChange }

    public interface IMetaDataProvider
    {
        FluentConfiguration Fluent { get; }
    }
}

namespace NHibernate.Envers.Configuration.Attributes
{
    public enum RelationTargetAuditMode { Audited, NotAudited }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class AuditedAttribute : Attribute
    {
        public RelationTargetAuditMode TargetAuditMode { get; set; }
    }
}

namespace NHibernate.Envers.Configuration.Fluent
{
    public class TableInfo
    {
        public string TableName { get; set; }
    }

    public interface IFluentAudit<T>
    {
        IFluentAudit<T> Exclude(Expression<Func<T, object>> property);
        IFluentAudit<T> Exclude(string property);
        IFluentAudit<T> SetTableInfo(Expression<Func<T, object>> collection, Action<TableInfo> info);
    }

    public class AuditEntry
    {
        public readonly HashSet<string> Excluded = new HashSet<string>();
        public readonly Dictionary<string, TableInfo> Tables = new Dictionary<string, TableInfo>();
    }

    internal class FluentAudit<T> : AuditEntry, IFluentAudit<T>
    {
        public IFluentAudit<T> Exclude(Expression<Func<T, object>> property) => Exclude(MemberName(property.Body));
        public IFluentAudit<T> Exclude(string property) { Excluded.Add(property); return this; }

        public IFluentAudit<T> SetTableInfo(Expression<Func<T, object>> collection, Action<TableInfo> info)
        {
            var ti = new TableInfo();
            info(ti);
            Tables[MemberName(collection.Body)] = ti;
            return this;
        }

        static string MemberName(Expression e) => e is UnaryExpression u ? MemberName(u.Operand) : ((MemberExpression)e).Member.Name;
    }

    /// <summary>Collects the audited types and the revision entity; handed to IntegrateWithEnvers.</summary>
    public class FluentConfiguration : IMetaDataProvider
    {
        internal readonly Dictionary<System.Type, AuditEntry> Entries = new Dictionary<System.Type, AuditEntry>();
        internal System.Type RevisionEntity;
        internal string RevisionNumberProperty, RevisionTimestampProperty;
        internal IRevisionListener RevisionListener;

        FluentConfiguration IMetaDataProvider.Fluent => this;

        public IFluentAudit<T> Audit<T>()
        {
            lock (Entries)
            {
                if (!Entries.TryGetValue(typeof(T), out var e)) Entries[typeof(T)] = e = new FluentAudit<T>();
                return (IFluentAudit<T>)e;
            }
        }

        public void SetRevisionEntity<T>(Expression<Func<T, object>> revisionNumber, Expression<Func<T, object>> revisionTimestamp,
            IRevisionListener revisionListener = null)
        {
            RevisionEntity = typeof(T);
            RevisionNumberProperty = Name(revisionNumber.Body);
            RevisionTimestampProperty = Name(revisionTimestamp.Body);
            RevisionListener = revisionListener;
        }

        static string Name(Expression e) => e is UnaryExpression u ? Name(u.Operand) : ((MemberExpression)e).Member.Name;
    }
}

namespace NHibernate.Cfg
{
    public static class ConfigurationExtensions
    {
        const string Prefix = "nhibernate.envers.";

        public static Configuration SetEnversProperty(this Configuration cfg, ConfigurationKey key, object value)
        {
            cfg.SetProperty(Prefix + key, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            return cfg;
        }

        /// <summary>Adds the audit entity mappings (table + suffix, REV, REVTYPE) and the audit listener.</summary>
        public static Configuration IntegrateWithEnvers(this Configuration cfg, AuditEventListener listener, IMetaDataProvider metaDataProvider)
        {
            var suffix = cfg.GetProperty(Prefix + ConfigurationKey.AuditTableSuffix) ?? "_AUD";
            var storeAtDelete = string.Equals(cfg.GetProperty(Prefix + ConfigurationKey.StoreDataAtDelete), "true", StringComparison.OrdinalIgnoreCase);
            listener.Metadata = AuditMetadata.Build(cfg, metaDataProvider.Fluent, suffix, storeAtDelete);
            // Only the insert, update and delete listeners are appended, and
            // RevisionOnCollectionChange is never read. Envers also hooks collection recreate,
            // update and remove events, so collection-only changes are not audited here.
            cfg.AppendListeners(NHibernate.Event.ListenerType.PostInsert, new NHibernate.Event.IPostInsertEventListener[] { listener });
            cfg.AppendListeners(NHibernate.Event.ListenerType.PostUpdate, new NHibernate.Event.IPostUpdateEventListener[] { listener });
            cfg.AppendListeners(NHibernate.Event.ListenerType.PostDelete, new NHibernate.Event.IPostDeleteEventListener[] { listener });
            return cfg;
        }
    }
}
