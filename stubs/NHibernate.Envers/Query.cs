// Stand-in for NHibernate.Envers: the audit reader and its queries, run as HQL over the audit entities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Engine;
using NHibernate.Envers.Configuration.Metadata;
using NHibernate.Envers.Event;
using NHibernate.Envers.Query;
using NHibernate.Envers.Query.Criteria;
using NHibernate.Envers.Query.Criteria.Internal;
using NHibernate.Envers.Reader;
using NHibernate.Envers.Tools;

namespace NHibernate.Envers
{
    public interface IAuditReader
    {
        AuditQueryCreator CreateQuery();
        IEnumerable<long> GetRevisions(System.Type cls, object primaryKey);
        DateTime GetRevisionDate(long revision);
    }

    public static class AuditReaderFactory
    {
        public static IAuditReader Auditer(this ISession session) => new AuditReader(session);
    }
}

namespace NHibernate.Envers.Reader
{
    public class AuditReader : IAuditReader
    {
        internal readonly ISession Session;
        internal readonly AuditMetadata Metadata;

        public AuditReader(ISession session)
        {
            Session = session;
            Metadata = ((ISessionImplementor)session).Listeners.PostInsertEventListeners.OfType<AuditEventListener>()
                           .Select(l => l.Metadata).FirstOrDefault(m => m != null)
                       ?? throw new InvalidOperationException("Envers is not integrated with this session factory");
        }

        public AuditQueryCreator CreateQuery() => new AuditQueryCreator(this);

        public IEnumerable<long> GetRevisions(System.Type cls, object primaryKey)
        {
            var q = (AuditQuery)CreateQuery().ForRevisionsOfEntity(cls, false, true);
            q.Add(AuditEntity.Id().Eq(primaryKey)).AddProjection(AuditEntity.RevisionNumber()).AddOrder(AuditEntity.RevisionNumber().Asc());
            return q.GetResultList().Cast<object>().Select(Convert.ToInt64).ToList();
        }

        public DateTime GetRevisionDate(long revision)
        {
            var idType = Metadata.RevisionType.GetProperty(Metadata.RevisionNumberProperty).PropertyType;
            // A revision that does not exist gives ArgumentException in this stub, whereas Envers
            // throws its RevisionDoesNotExistException.
            var ts = Session.CreateQuery($"select r.{Metadata.RevisionTimestampProperty} from {Metadata.RevisionEntityName} r where r.{Metadata.RevisionNumberProperty} = :rev")
                            .SetParameter("rev", Convert.ChangeType(revision, idType)).UniqueResult()
                     ?? throw new ArgumentException("No revision " + revision);
            return ts is long ticks ? new DateTime(ticks) : (DateTime)ts;
        }
    }
}

namespace NHibernate.Envers.Query
{
    public class AuditQueryCreator
    {
        readonly AuditReader _reader;
        internal AuditQueryCreator(AuditReader reader) { _reader = reader; }

        /// <summary>Rows are the entity (selectEntitiesOnly) or [entity, revision entity, RevisionType].</summary>
        public IAuditQuery ForRevisionsOfEntity(System.Type c, bool selectEntitiesOnly, bool selectDeletedEntities) =>
            new AuditQuery(_reader, _reader.Metadata.For(c), selectEntitiesOnly, selectDeletedEntities);
    }

    public interface IAuditQuery
    {
        IAuditQuery Add(IAuditCriterion criterion);
        IAuditQuery AddProjection(IAuditProjection projection);
        IAuditQuery AddOrder(IAuditOrder order);
        IAuditQuery SetFirstResult(int firstResult);
        IAuditQuery SetMaxResults(int maxResults);
        IList GetResultList();
        object GetSingleResult();
    }

    public static class AuditEntity
    {
        public static AuditProperty Id() => new AuditProperty(q => q.Entity.IdColumns.Select(p => $"e.{EnversConstants.OriginalId}.{p}").First()) { IsId = true };

        public static AuditProperty Property(string name) => name == EnversConstants.OriginalId
            ? new AuditProperty(null) { IsOriginalId = true }
            : new AuditProperty(q => name == q.Entity.IdName || name.StartsWith(q.Entity.IdName + ".", StringComparison.Ordinal) && q.Entity.IdParts != null
                ? $"e.{EnversConstants.OriginalId}." + (q.Entity.IdParts == null ? name : name.Substring(q.Entity.IdName.Length + 1))
                : "e." + name);

        public static AuditProperty RevisionProperty(string name) => new AuditProperty(q => "r." + name);
        public static AuditProperty RevisionNumber() => new AuditProperty(q => "r." + q.Reader.Metadata.RevisionNumberProperty);
        public static AuditProperty RevisionType() => new AuditProperty(q => "e." + EnversConstants.RevType);
        public static AuditDisjunction Disjunction() => new AuditDisjunction();
    }

    public class AuditQuery : IAuditQuery
    {
        internal readonly AuditReader Reader;
        internal readonly AuditedEntity Entity;
        readonly bool _entitiesOnly, _withDeleted;
        readonly List<IAuditCriterion> _criteria = new List<IAuditCriterion>();
        readonly List<AuditProperty> _projections = new List<AuditProperty>();
        readonly List<AuditOrder> _orders = new List<AuditOrder>();
        int? _first, _max;

        internal AuditQuery(AuditReader reader, AuditedEntity entity, bool entitiesOnly, bool withDeleted)
        {
            Reader = reader; Entity = entity; _entitiesOnly = entitiesOnly; _withDeleted = withDeleted;
        }

        public IAuditQuery Add(IAuditCriterion criterion) { _criteria.Add(criterion); return this; }
        public IAuditQuery AddProjection(IAuditProjection projection) { _projections.Add((AuditProperty)projection); return this; }
        public IAuditQuery AddOrder(IAuditOrder order) { _orders.Add((AuditOrder)order); return this; }
        public IAuditQuery SetFirstResult(int firstResult) { _first = firstResult; return this; }
        public IAuditQuery SetMaxResults(int maxResults) { _max = maxResults; return this; }
        public object GetSingleResult() => Build(out var shape).UniqueResult() is object r ? Shape(r, shape) : null;

        public IList GetResultList()
        {
            var q = Build(out var shape);
            if (_first.HasValue) q.SetFirstResult(_first.Value);
            if (_max.HasValue) q.SetMaxResults(_max.Value);
            var list = new ArrayList();
            foreach (var r in q.List()) list.Add(Shape(r, shape));
            return list;
        }

        IQuery Build(out List<Func<object[], object>> shape)
        {
            var m = Reader.Metadata;
            var prms = new Dictionary<string, object>();
            var where = new List<string> { $"e.{EnversConstants.OriginalId}.{EnversConstants.Rev}.{m.RevisionNumberProperty} = r.{m.RevisionNumberProperty}" };
            if (!_withDeleted) { where.Add("e.REVTYPE <> :p0"); prms["p0"] = RevisionType.Deleted; }
            where.AddRange(_criteria.Select(c => c.ToHql(this, prms)));
            var cols = new List<string>();
            shape = new List<Func<object[], object>>();
            if (_projections.Count == 0)
            {
                cols.Add("e");
                if (!_entitiesOnly) cols.AddRange(new[] { "r", "e." + EnversConstants.RevType });
            }
            foreach (var p in _projections)
            {
                var start = cols.Count;
                if (!p.IsOriginalId)
                {
                    cols.Add(p.Hql(this));
                    shape.Add(row => row[start]);
                    continue;
                }
                var parts = Entity.IdColumns;
                cols.AddRange(parts.Select(x => $"e.{EnversConstants.OriginalId}.{x}"));
                cols.Add("r");
                shape.Add(row =>
                {
                    var h = new Hashtable { [EnversConstants.Rev] = row[start + parts.Length] };
                    for (var i = 0; i < parts.Length; i++) h[parts[i]] = row[start + i];
                    return h;
                });
            }
            var hql = "select " + (_projections.Any(p => p.IsDistinct) ? "distinct " : "") + string.Join(", ", cols) +
                      $" from {Entity.AuditEntityName} e, {m.RevisionEntityName} r where " + string.Join(" and ", where.Select(w => "(" + w + ")"));
            if (_orders.Count > 0) hql += " order by " + string.Join(", ", _orders.Select(o => o.Property.Hql(this) + (o.Ascending ? " asc" : " desc")));
            var q = Reader.Session.CreateQuery(hql);
            foreach (var kv in prms) q.SetParameter(kv.Key, kv.Value);
            return q;
        }

        object Shape(object raw, List<Func<object[], object>> shape)
        {
            var row = raw as object[] ?? new[] { raw };
            if (shape.Count == 0)
            {
                var entity = Entity.ToEntity((IDictionary)row[0]);
                return _entitiesOnly ? entity : new[] { entity, row[1], row[2] };
            }
            return shape.Count == 1 ? shape[0](row) : shape.Select(f => f(row)).ToArray();
        }
    }
}

namespace NHibernate.Envers.Query.Criteria
{
    public interface IAuditCriterion
    {
        string ToHql(AuditQuery query, IDictionary<string, object> parameters);
    }

    public interface IAuditProjection { }

    public interface IAuditOrder { }

    public class AuditOrder : IAuditOrder
    {
        public AuditProperty Property;
        public bool Ascending;
    }

    public class AuditProperty : IAuditProjection
    {
        readonly Func<AuditQuery, string> _path;
        string _function;
        internal bool IsId, IsOriginalId, IsDistinct;

        public AuditProperty(Func<AuditQuery, string> path) { _path = path; }

        internal string Hql(AuditQuery q) => _function == null ? _path(q) : $"{_function}({_path(q)})";

        /// <summary>
        /// Only Eq and Le comparisons exist in this stub; Envers's audit properties also offer
        /// others such as Ne, Gt, Ge, Lt, Like and In.
        /// </summary>
        public IAuditCriterion Eq(object value) => new SimpleAuditExpression(this, "=", value);
        public IAuditCriterion Le(object value) => new SimpleAuditExpression(this, "<=", value);
        public IAuditProjection Distinct() => new AuditProperty(_path) { _function = _function, IsId = IsId, IsDistinct = true };
        public IAuditProjection Max() => new AuditProperty(_path) { _function = "max" };
        public IAuditOrder Asc() => new AuditOrder { Property = this, Ascending = true };
        public IAuditOrder Desc() => new AuditOrder { Property = this };
    }

    public class AuditDisjunction : IAuditCriterion
    {
        readonly List<IAuditCriterion> _criteria = new List<IAuditCriterion>();

        public AuditDisjunction Add(IAuditCriterion criterion) { _criteria.Add(criterion); return this; }

        public string ToHql(AuditQuery query, IDictionary<string, object> parameters) =>
            _criteria.Count == 0 ? "1 = 0" : string.Join(" or ", _criteria.Select(c => "(" + c.ToHql(query, parameters) + ")"));
    }
}

namespace NHibernate.Envers.Query.Criteria.Internal
{
    public class SimpleAuditExpression : IAuditCriterion
    {
        readonly AuditProperty _property;
        readonly string _op;
        readonly object _value;

        public SimpleAuditExpression(AuditProperty property, string op, object value) { _property = property; _op = op; _value = value; }

        public string ToHql(AuditQuery query, IDictionary<string, object> parameters)
        {
            if (_property.IsId && _op == "=") return query.Entity.IdCondition(_value, parameters);
            if (_value == null) return _property.Hql(query) + " is null";
            var n = "p" + parameters.Count;
            parameters[n] = _value;
            return $"{_property.Hql(query)} {_op} :{n}";
        }
    }
}
