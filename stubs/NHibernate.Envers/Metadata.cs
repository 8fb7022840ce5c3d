// Stand-in for NHibernate.Envers: audit entity mappings (dynamic-map entities "<Entity>_AUD" on "<table><suffix>").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using NHibernate.Envers.Configuration.Fluent;
using NHibernate.Envers.Entities.Mapper.Relation;
using NHibernate.Envers.Tools;
using NHibernate.Mapping;

namespace NHibernate.Envers.Tools
{
    public static class EnversConstants
    {
        public const string OriginalId = "originalId", Rev = "REV", RevType = "REVTYPE";
    }
}

namespace NHibernate.Envers.Entities.Mapper.Relation
{
    /// <summary>An audited property; Children is set for a component, whose values travel as maps.</summary>
    public class AuditedProperty
    {
        public string Name;
        public List<AuditedProperty> Children;

        public object ToMap(object value)
        {
            if (Children == null || value == null) return value;
            var h = new Hashtable();
            foreach (var c in Children) h[c.Name] = c.ToMap(Member.Get(value, c.Name));
            return h;
        }

        public object FromMap(object value, System.Type type)
        {
            if (Children == null || !(value is IDictionary map) || typeof(IDictionary).IsAssignableFrom(type)) return value;
            var o = Activator.CreateInstance(type, true);
            foreach (var c in Children) Member.Set(o, c.Name, c.FromMap(map[c.Name], Member.TypeOf(type, c.Name)));
            return o;
        }
    }

    internal static class Member
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static PropertyInfo Prop(System.Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }

        public static System.Type TypeOf(System.Type t, string name) => Prop(t, name)?.PropertyType ?? typeof(object);
        public static object Get(object o, string name) => Prop(o.GetType(), name)?.GetValue(o);

        public static void Set(object o, string name, object value)
        {
            var p = Prop(o.GetType(), name);
            var setter = p?.GetSetMethod(true);
            if (setter != null) setter.Invoke(o, new[] { value });
        }
    }
}

namespace NHibernate.Envers.Configuration.Metadata
{
    public class AuditedEntity
    {
        public System.Type Type;
        public string EntityName, AuditEntityName, IdName;
        /// <summary>Key parts of a composite id (null for a simple id).</summary>
        public string[] IdParts;
        public System.Type IdType;
        public readonly List<AuditedProperty> Properties = new List<AuditedProperty>();

        public string[] IdColumns => IdParts ?? new[] { IdName };

        public IDictionary IdToMap(object id)
        {
            var h = new Hashtable();
            if (IdParts == null) h[IdName] = id;
            else foreach (var p in IdParts) h[p] = Member.Get(id, p);
            return h;
        }

        /// <summary>HQL condition "the audited id equals id", its values added to prms.</summary>
        public string IdCondition(object id, IDictionary<string, object> prms)
        {
            var map = IdToMap(id);
            return string.Join(" and ", IdColumns.Select(p =>
            {
                var n = "p" + prms.Count;
                prms[n] = map[p];
                return $"e.{EnversConstants.OriginalId}.{p} = :{n}";
            }));
        }

        public object ToEntity(IDictionary map)
        {
            var o = Activator.CreateInstance(Type, true);
            var oid = (IDictionary)map[EnversConstants.OriginalId];
            if (IdParts == null) Member.Set(o, IdName, oid[IdName]);
            else
            {
                var id = IdType == Type ? o : Activator.CreateInstance(IdType, true);
                foreach (var p in IdParts) Member.Set(id, p, oid[p]);
                if (id != o) Member.Set(o, IdName, id);
            }
            foreach (var p in Properties) Member.Set(o, p.Name, p.FromMap(map[p.Name], Member.TypeOf(Type, p.Name)));
            return o;
        }
    }

    public class AuditMetadata
    {
        readonly Dictionary<string, AuditedEntity> _byEntityName = new Dictionary<string, AuditedEntity>();
        readonly Dictionary<System.Type, AuditedEntity> _byType = new Dictionary<System.Type, AuditedEntity>();
        public System.Type RevisionType;
        public string RevisionEntityName, RevisionNumberProperty, RevisionTimestampProperty;
        public IRevisionListener RevisionListener;
        public bool StoreDataAtDelete;

        /// <summary>The audited entity that records changes of entityName (itself or its nearest audited superclass).</summary>
        public AuditedEntity For(string entityName) => _byEntityName.TryGetValue(entityName, out var e) ? e : null;

        public AuditedEntity For(System.Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (_byType.TryGetValue(t, out var e)) return e;
            throw new ArgumentException(type + " is not audited");
        }

        public static AuditMetadata Build(NHibernate.Cfg.Configuration cfg, FluentConfiguration fluent, string suffix, bool storeDataAtDelete)
        {
            var revPc = fluent.RevisionEntity == null ? null : cfg.GetClassMapping(fluent.RevisionEntity);
            // When no revision entity is set, this stub throws, while NHibernate.Envers falls back
            // to its own default revision entity.
            if (revPc == null) throw new MappingException("Envers: the revision entity is not set or not mapped");
            var m = new AuditMetadata
            {
                RevisionType = fluent.RevisionEntity, RevisionEntityName = revPc.EntityName, StoreDataAtDelete = storeDataAtDelete,
                RevisionNumberProperty = fluent.RevisionNumberProperty, RevisionTimestampProperty = fluent.RevisionTimestampProperty,
                RevisionListener = fluent.RevisionListener
            };
            var xml = new StringBuilder("<hibernate-mapping xmlns=\"urn:nhibernate-mapping-2.2\">");
            KeyValuePair<System.Type, AuditEntry>[] entries;
            lock (fluent.Entries) entries = fluent.Entries.ToArray();
            foreach (var kv in entries)
            {
                var pc = cfg.GetClassMapping(kv.Key);
                if (pc == null) continue;
                // The audit entity name always ends in "_AUD" and ignores suffix, which only
                // reaches the table name. NHibernate.Envers applies its configured suffix to both
                // the audit entity name and the table name.
                var ae = new AuditedEntity { Type = kv.Key, EntityName = pc.EntityName, AuditEntityName = pc.EntityName + "_AUD" };
                xml.Append("<class entity-name=\"").Append(X(ae.AuditEntityName)).Append("\" table=\"")
                   .Append(X(Q(pc.Table.Name + suffix, pc.Table.IsQuoted))).Append('"');
                if (pc.Table.Schema != null) xml.Append(" schema=\"").Append(X(pc.Table.Schema)).Append('"');
                xml.Append("><composite-id name=\"").Append(EnversConstants.OriginalId).Append("\">");
                ae.IdName = pc.IdentifierProperty?.Name ?? "Id";
                if (pc.Identifier is Component comp)
                {
                    ae.IdType = comp.ComponentClass ?? kv.Key;
                    var parts = new List<string>();
                    foreach (var p in comp.PropertyIterator)
                    {
                        parts.Add(p.Name);
                        if (p.Value is ManyToOne mo) xml.Append("<key-many-to-one name=\"").Append(X(p.Name)).Append("\" entity-name=\"").Append(X(mo.ReferencedEntityName)).Append("\" foreign-key=\"none\">").Append(Columns(mo)).Append("</key-many-to-one>");
                        else xml.Append("<key-property name=\"").Append(X(p.Name)).Append("\" type=\"").Append(X(TypeName((SimpleValue)p.Value))).Append("\">").Append(Columns((SimpleValue)p.Value)).Append("</key-property>");
                    }
                    ae.IdParts = parts.ToArray();
                }
                else
                {
                    var sv = (SimpleValue)pc.Identifier;
                    xml.Append("<key-property name=\"").Append(X(ae.IdName)).Append("\" type=\"").Append(X(TypeName(sv))).Append("\">").Append(Columns(sv)).Append("</key-property>");
                }
                xml.Append("<key-many-to-one name=\"").Append(EnversConstants.Rev).Append("\" entity-name=\"").Append(X(revPc.EntityName))
                   .Append("\"><column name=\"").Append(EnversConstants.Rev).Append("\" /></key-many-to-one></composite-id>")
                   .Append("<property name=\"").Append(EnversConstants.RevType).Append("\" type=\"NHibernate.Envers.RevisionType, NHibernate.Envers\" />");
                foreach (var p in pc.PropertyClosureIterator)
                {
                    if (kv.Value.Excluded.Contains(p.Name) || p == pc.Version) continue; // the version is not audited (Envers' default)
                    var ap = Property(xml, p.Name, p.Value);
                    if (ap != null) ae.Properties.Add(ap);
                }
                xml.Append("</class>");
                m._byType[kv.Key] = ae;
            }
            cfg.AddXml(xml.Append("</hibernate-mapping>").ToString());
            foreach (var pc in cfg.ClassMappings)
                for (var c = pc; c != null; c = c.Superclass)
                    if (c.MappedClass != null && m._byType.TryGetValue(c.MappedClass, out var ae)) { m._byEntityName[pc.EntityName] = ae; break; }
            return m;
        }

        static AuditedProperty Property(StringBuilder xml, string name, IValue value)
        {
            if (value is Component c)
            {
                var sub = new StringBuilder();
                var ap = new AuditedProperty { Name = name, Children = new List<AuditedProperty>() };
                foreach (var p in c.PropertyIterator)
                {
                    var child = Property(sub, p.Name, p.Value);
                    if (child != null) ap.Children.Add(child);
                }
                if (ap.Children.Count == 0) return null;
                xml.Append("<component name=\"").Append(X(name)).Append("\">").Append(sub).Append("</component>");
                return ap;
            }
            // Collections, one-to-one values, formula columns and values without columns are
            // dropped here, so they get no audit mapping. NHibernate.Envers audits collections as
            // well, mapping a many-to-many through a middle audit table.
            if (!(value is SimpleValue sv) || value is OneToOne || sv.ColumnIterator.Any(s => s.IsFormula) || !sv.ColumnIterator.Any()) return null;
            if (value is ManyToOne mo)
                xml.Append("<many-to-one name=\"").Append(X(name)).Append("\" entity-name=\"").Append(X(mo.ReferencedEntityName))
                   .Append("\" foreign-key=\"none\">").Append(Columns(sv)).Append("</many-to-one>");
            else xml.Append("<property name=\"").Append(X(name)).Append("\">").Append(Columns(sv)).Append(TypeOf(sv)).Append("</property>");
            return new AuditedProperty { Name = name };
        }

        static string Columns(SimpleValue sv)
        {
            var sb = new StringBuilder();
            foreach (Column col in sv.ColumnIterator)
            {
                sb.Append("<column name=\"").Append(X(Q(col.Name, col.IsQuoted))).Append('"');
                if (col.IsLengthDefined()) sb.Append(" length=\"").Append(col.Length).Append('"');
                if (col.IsPrecisionDefined()) sb.Append(" precision=\"").Append(col.Precision).Append("\" scale=\"").Append(col.Scale).Append('"');
                if (col.SqlType != null) sb.Append(" sql-type=\"").Append(X(col.SqlType)).Append('"');
                sb.Append(" />");
            }
            return sb.ToString();
        }

        static string TypeName(SimpleValue sv) =>
            sv.TypeName ?? (sv.Type as NHibernate.Type.CustomType)?.UserType.GetType().AssemblyQualifiedName ?? sv.Type.ReturnedClass.AssemblyQualifiedName;

        static string TypeOf(SimpleValue sv)
        {
            var sb = new StringBuilder("<type name=\"").Append(X(TypeName(sv))).Append("\">");
            if (sv.TypeParameters != null)
                foreach (var p in sv.TypeParameters) sb.Append("<param name=\"").Append(X(p.Key)).Append("\">").Append(X(p.Value)).Append("</param>");
            return sb.Append("</type>").ToString();
        }

        static string Q(string name, bool quoted) => quoted ? "`" + name + "`" : name;
        static string X(string s) => SecurityElement.Escape(s);
    }
}
