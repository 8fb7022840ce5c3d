using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.NhibTune;

namespace MiroLin.Tech.BL.ExportImport.Excel
{
    /// <summary>
    /// State of one import: points references of imported entities at the entities of this database (by a key such
    /// as the code), caches what it found, and collects the invalid items found on the way.
    /// </summary>
    public partial class ImportContext
    {
        private readonly Dictionary<(Type, object), object> _resolved = new Dictionary<(Type, object), object>();
        private readonly Dictionary<Type, object> _custom = new Dictionary<Type, object>();

        public IList<(string Message, PropertyPathInfo Property)> Invalids { get; } = new List<(string, PropertyPathInfo)>();

        public void AddInvalid(string message, PropertyPathInfo property = null) => Invalids.Add((message, property));

        public T GetFromCustomCachOrCreate<T>(Func<T> create)
        {
            if (!_custom.TryGetValue(typeof(T), out var v)) _custom[typeof(T)] = v = create();
            return (T)v;
        }

        /// <summary>The entity of this database with the imported one's key; else the imported one when it may be created, else null.</summary>
        public T ResolveEntity<T>(T value, Expression<Func<T, object>> key, bool alwaysCostructWhenCannotFind = false) where T : class
        {
            if (value == null) return null;
            var keyValue = key.Compile()(value);
            if (_resolved.TryGetValue((typeof(T), keyValue), out var found)) return (T)found;
            var res = (T)FindInDb(value.GetNHibUnProxyType(), ((MemberExpression)(key.Body is UnaryExpression u ? u.Operand : key.Body)).Member.Name, keyValue)
                ?? (alwaysCostructWhenCannotFind ? value : null);
            _resolved[(typeof(T), keyValue)] = res;
            return res;
        }

        /// <summary>The entity of this database whose key (a property path, e.g. Master.Code) has the imported one's valueKey; else null.</summary>
        public T ResolveEntity<T>(T value, Expression<Func<T, object>> key, Expression<Func<T, object>> valueKey) where T : class
        {
            if (value == null) return null;
            var keyValue = valueKey.Compile()(value);
            if (_resolved.TryGetValue((typeof(T), keyValue), out var found)) return (T)found;
            var path = new List<string>();
            for (var e = key.Body is UnaryExpression u ? u.Operand : key.Body; e is MemberExpression m; e = m.Expression) path.Insert(0, m.Member.Name);
            return (T)(_resolved[(typeof(T), keyValue)] = FindInDb(value.GetNHibUnProxyType(), string.Join(".", path), keyValue));
        }

        /// <summary>The entity of the type whose property (path) has the value; useExtendedSearch: also from and into this import's cache.</summary>
        public object LookForEntityInDB(Type type, PropertyPathInfo property, object value, bool useExtendedSearch = false)
        {
            if (!useExtendedSearch) return FindInDb(type, property.PropertyPathFromRoot, value);
            if (_resolved.TryGetValue((type, value), out var found)) return found;
            return _resolved[(type, value)] = FindInDb(type, property.PropertyPathFromRoot, value);
        }

        /// <summary>The first entity of the type whose property (a dotted path) has the value.</summary>
        private static object FindInDb(Type type, string property, object value)
        {
            var q = RepositoryHelper.GetRepositoryByType(type).Queryable;
            var param = Expression.Parameter(type, "e");
            var prop = property.Split('.').Aggregate((Expression)param, Expression.Property);
            var pred = Expression.Lambda(Expression.Equal(prop, Expression.Constant(value, prop.Type)), param);
            var where = Expression.Call(typeof(Queryable), nameof(Queryable.Where), new[] { type }, q.Expression, Expression.Quote(pred));
            return q.Provider.CreateQuery(where).Cast<object>().FirstOrDefault();
        }

        /// <summary>Replaces the items of the collection by the entities of this database with their keys; unknown ones are dropped.</summary>
        public void ResolveCollection<TEntity, TRef>(TEntity entity, Expression<Func<TEntity, ISet<TRef>>> collection, Expression<Func<TRef, object>> key) where TRef : class
        {
            var set = collection.Compile()(entity);
            if (set == null) return;
            var resolved = set.Select(r => ResolveEntity(r, key)).Where(r => r != null).ToList();
            set.Clear();
            foreach (var r in resolved) set.Add(r);
        }

        /// <summary>As ResolveCollection, the stored entity's key (a property path) matched against the imported item's valueKey.</summary>
        public void ResolveCollection<TEntity, TRef>(TEntity entity, Expression<Func<TEntity, ISet<TRef>>> collection, Expression<Func<TRef, object>> key,
            Expression<Func<TRef, object>> valueKey) where TRef : class
        {
            var set = collection.Compile()(entity);
            if (set == null) return;
            var resolved = set.Select(r => ResolveEntity(r, key, valueKey)).Where(r => r != null).ToList();
            set.Clear();
            foreach (var r in resolved) set.Add(r);
        }

        /// <summary>Resolves every entity reference of the object: by code where the entity has one, else by id.</summary>
        public void ResolveEntityPropsForJsonImport(object entity)
        {
            if (entity == null) return;
            foreach (var p in entity.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && typeof(IEntity).IsAssignableFrom(p.PropertyType)))
            {
                var val = (IEntity)p.GetValue(entity);
                if (val == null || ReferenceEquals(val, entity)) continue;
                p.SetValue(entity, val is IEntityWithCode wc ? ResolveByCode(wc) : ResolveById(val));
            }
        }

        private object ResolveByCode(IEntityWithCode val) => ResolveEntity<IEntityWithCode>(val, e => e.Code);

        private object ResolveById(IEntity val)
        {
            if (_resolved.TryGetValue((val.GetTypeUnproxied(), val.Id), out var found)) return found;
            return _resolved[(val.GetTypeUnproxied(), val.Id)] = RepositoryHelper.GetRepositoryByType(val.GetTypeUnproxied()).Get(val.Id);
        }
    }
}
