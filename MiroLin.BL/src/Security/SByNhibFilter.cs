/*
 * Builds, for each mapped entity, an NHibernate filter whose SQL condition keeps only rows
 * reachable through reference columns from a security-table row (the SecuredBy metadata) whose
 * SByToken equals :SBy. ConfigureSByImpl walks Ref relations depth-first and fills a tree of
 * SByTree nodes with FROM, JOIN and WHERE fragments. MergeChildren combines sibling leaves,
 * GetSBys turns each leaf path into one EXISTS subquery, and GenerateSql joins these with AND. The
 * definitions go into the static _sbyFilters, which SecurityManager copies after configuration.
 */
using NHibernate;
using NHibernate.Engine;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using NHibernate.Type;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MiroLin.BL.Security
{
    public class SByNhibFilter : INhibFilterDefiner
    {
        public const string SBY_FILTER_PARAM_NAME = "SBy";
        public const string SBY_FILTER_BASE_NAME = "SBy";
        public static FilterDefinition TenantFilter;
        /// <summary>
        /// Keyed by entity type name; each filter is named "SBy" plus that name and takes one Int32
        /// parameter named "SBy", and Dictionary.Add throws on a repeated name.
        /// </summary>
        internal static Dictionary<string, FilterDefinition> _sbyFilters = new Dictionary<string, FilterDefinition>();
        // Unsecured entities on the current reference path of ConfigureSByImpl.
        private static readonly HashSet<EntityMapMetaData> _sbyPath = new HashSet<EntityMapMetaData>();

        public IEnumerable<FilterDefinition> GetFilters()
        {
            return _sbyFilters.Values;
        }
        internal static void Clear()
        {
            _sbyFilters = null;
        }
        internal static void ConfigureSBy(EntityMapMetaData md, NHibernate.Cfg.Configuration cfg)
        {
            // Entities with the SecurityEfective or SecurityDef role, and UDF types, get no
            // filter.
            if (md.Role == EntityRole.SecurityEfective || md.Role == EntityRole.SecurityDef || MappingConvention.IsUDF(md.EntityType))
                return;

            var allCondSBuilder = PooledStringBuilder.GetLazy(512);
            // The root call passes the entity's own PK as the reference field at level 0, so an
            // entity that is itself secured compares its security table's PK column with its own
            // PK.
            ConfigureSByImpl(allCondSBuilder, md, md.PKName, false, 0, true, cfg);
            // An empty builder means no path reached a secured entity, so the builder is freed and
            // no filter is defined.
            if (allCondSBuilder.IsValueCreated == false || allCondSBuilder.Value.Length == 0)
            {
                PooledStringBuilder.Free(allCondSBuilder);
                return;
            }

            string filterStr = PooledStringBuilder.GetStringAndRelease(allCondSBuilder);
            if (md.EntityType.Name == "Company")
            {
                filterStr = filterStr.Replace("=CMP_ID", "=PARTY_ID");
            }

            // Unmapped entities, and mappers of any other kind, stop here after the condition has
            // been built, and get neither a filter nor an entry in _sbyFilters.
            if (md.Mapped == false)
                return;

            // ТРЕТЕЙ версии ISubclassAttributesMapper или IJoinedSubclassAttributesMapper не существует
            if ((md.Mapper is IClassAttributesMapper
                || md.Mapper is ISubclassAttributesMapper
                || md.Mapper is IJoinedSubclassAttributesMapper) == false)
                return;

            var sbyFlt = new FilterDefinition(SByNhibFilter.SBY_FILTER_BASE_NAME + md.EntityType.Name, null, new Dictionary<string, IType> { { SBY_FILTER_PARAM_NAME, NHibernateUtil.Int32 } }, false);
            _sbyFilters.Add(md.EntityType.Name, sbyFlt);

            if (md.Mapper is IClassAttributesMapper)
            {
                ((IClassAttributesMapper)md.Mapper).Filter(sbyFlt.FilterName, flt => flt.Condition(filterStr));
            }
            else if (md.Mapper is ISubclassAttributesMapper)
            {
                ((ISubclassAttributesMapper)md.Mapper).Filter(sbyFlt.FilterName, flt => flt.Condition(filterStr));
            }
            else if (md.Mapper is IJoinedSubclassAttributesMapper)
            {
                ((IJoinedSubclassAttributesMapper)md.Mapper).Filter(sbyFlt.FilterName, flt => flt.Condition(filterStr));
            }
        }

        /// <summary>
        /// Fills sByTree for md, which is reached through refField: a bare column at level 0, or a
        /// qualified column deeper down. A secured md fills the node it was given and marks it as a
        /// leaf. An unsecured md creates one child for each followed Ref relation and recurses into
        /// it. With firstCall, the referenced entity starts at level 0 with the root's bare column.
        /// Only the first call renders SQL.
        /// </summary>
        private static void ConfigureSByImpl(Lazy<StringBuilder> filter, EntityMapMetaData md, string refField, bool refFieldNullable, int level, bool firstCall, NHibernate.Cfg.Configuration cfg, SByTree sByTree = null)
        {
            if (sByTree == null)
                sByTree = new SByTree();

            if (md.SecuredBy != null)
            {
                FillSByNode(level, md.SecuredBy.TableName, md.PKName, refField, refFieldNullable, sByTree);
                // The alias is built from the same arguments as the JOIN alias in FillSByNode, so
                // the SByToken test names the joined security table; at level 0 the quoted name
                // matches the FROM.
                string sByWhereCond = (level == 0 ? PrepareTableName(md.SecuredBy.TableName) : PrepareTableNameAlias(md.SecuredBy.TableName, refField))
                    + ".SByToken = :" + SBY_FILTER_PARAM_NAME;
                // At level 0 a nullable reference is handled by the outer IS NULL OR in
                // GenerateSql instead, so only deeper hops are wrapped here.
                if ((level > 0) & refFieldNullable)
                    sByWhereCond = "(" + refField + " IS NULL OR " + sByWhereCond + ")";

                sByTree.SByWhere.Add(sByWhereCond);
                sByTree.IsLastNode = true;
            }
            else
            {
                // На кажом уровне(классе), так как разные рефренсы продолжают условие в разных направлениях.
                _sbyPath.Add(md);
                foreach (var rf in md.Relations)
                {
                    if (rf.Value.Role == EntityRelRole.Ref)
                    {
                        var md2 = rf.Value.MetaData;

                        if (md != md2)
                        {
                            var newChild = new SByTree();
                            // Properties listed for md's type in
                            // MappingConvention._typesPropertiesToExcludeFromSBy are skipped and
                            // add no child.
                            if (!MappingConvention._typesPropertiesToExcludeFromSBy.TryGetValue(md.EntityType, out var propertiesToExclude) ||
                                !propertiesToExclude.Contains(rf.Value.PropertyName))
                            {
                                // A joined subclass without its own security table is followed as
                                // its base class metadata.
                                if (MappingConvention.IsJoinedSubClass(md2.EntityType) && md2.SecuredBy == null)
                                    md2 = MappingConvention.GetBaseClassMetaDataForJoinedSubclass(md2.EntityType);

                                if (MappingConvention.IsExtender(md2.EntityType))
                                {
                                    // An extender with exactly one Ref relation is passed over:
                                    // the walk continues at that relation's target, normalised the
                                    // same way, so the reference column is compared with the
                                    // target's PK.
                                    if (md2.Relations.Count(x => x.Value.Role == EntityRelRole.Ref) == 1)
                                    {
                                        md2 = md2.Relations.First(x => x.Value.Role == EntityRelRole.Ref).Value.MetaData;
                                        if (MappingConvention.IsJoinedSubClass(md2.EntityType) && md2.SecuredBy == null)
                                            md2 = MappingConvention.GetBaseClassMetaDataForJoinedSubclass(md2.EntityType);
                                    }
                                }

                                // An entity already on the current path is not followed again.
                                if (_sbyPath.Contains(md2))
                                    continue;

                                // Nullability chooses LEFT versus INNER JOIN and whether IS NULL
                                // OR wrappers are added. When the property or column is missing
                                // from cfg's class mapping, rfColumn is null and the value stays
                                // true.
                                bool refPropertyNullable = true;
                                // Не подтягиваем Master для PartyExt
                                if (rf.Value.IsOne2One && rf.Value.PropertyName == "Master" && MappingConvention.IsExtender(md.EntityType))
                                {
                                    refPropertyNullable = false;
                                }
                                else
                                {
                                    var rfColumn = (Column)cfg.GetClassMapping(md.EntityType).PropertyIterator
                                        .FirstOrDefault(x => x.Name == rf.Value.PropertyName)?.ColumnIterator
                                        .FirstOrDefault(x => ((Column)x).Name == rf.Value.DBColName);

                                    refPropertyNullable = rfColumn?.IsNullable ?? refPropertyNullable;
                                }

                                // Example: root R has a nullable A_ID pointing to unsecured A, and
                                // A has a non-nullable B_ID pointing to B, which is secured by
                                // table BS. A's loop sets FROM "A" and the WHERE condition
                                // "A".APK=A_ID, where APK is A's PK name, then recurses with
                                // "A".B_ID at level 1. That call adds INNER JOIN "BS" AS alias ON
                                // alias.BPK="A".B_ID and alias.SByToken = :SBy. The result is
                                // (A_ID IS NULL OR EXISTS (SELECT 1 FROM "A" INNER JOIN ... WHERE
                                // ... AND ...)).
                                if (firstCall)
                                {
                                    ConfigureSByImpl(filter, md2, rf.Value.DBColName, refPropertyNullable, 0, false, cfg, newChild);
                                }
                                else
                                {
                                    FillSByNode(level, md.TableName, md.PKName, refField, refFieldNullable, newChild);
                                    // The column is qualified with the same name or alias that
                                    // FillSByNode has just given md's table.
                                    string condFieldName = level == 0 ? PrepareTableName(md.TableName) + "." + rf.Value.DBColName : (PrepareTableNameAlias(md.TableName, refField) + "." + rf.Value.DBColName);
                                    ConfigureSByImpl(filter, md2, condFieldName, refPropertyNullable, level + 1, false, cfg, newChild);
                                }

                                // присваиваем ребенка родителю 
                                newChild.Parent = sByTree;
                                // добавляем ребенка в детей 
                                sByTree.Children.Add(newChild);
                            }
                        }
                    }
                }
                // Коллапс всех детей с одинаковыми рефренсами логическим OR, что бы объединить условия детей с одним рефернсом и и устранить дубликаты SQL
                sByTree = MergeChildren(sByTree);
                // md leaves the path once its subtree is done, so the same entity can still be
                // reached through another branch; only cycles are cut.
                _sbyPath.Remove(md);
            }

            // The first call always reads filter.Value, which creates the builder even when
            // nothing is appended.
            if (firstCall)
            {
                GenerateSql(sByTree, filter.Value);
            }
        }

        private static string PrepareTableName(string tableName)
        {
            return "\"" + tableName + "\"";
        }
        /// <summary>
        /// Alias for a joined table: the unquoted, lower-case table name followed by the
        /// lower-cased LastPart('_') of the reference field.
        /// </summary>
        private static string PrepareTableNameAlias(string tableName, string refField)
        {
            tableName = tableName.ToLowerInvariant().Replace("\"", "");
            return tableName + refField.LastPart('_').ToLowerInvariant();
        }

        /// <summary>
        /// Each leaf path becomes one clause of the form (ref IS NULL OR EXISTS (SELECT 1 FROM
        /// table joins WHERE conditions joined by AND)), and clauses are joined by AND, so a row
        /// must pass every path. The IS NULL part appears only for a nullable first reference. With
        /// no leaves, nothing is appended.
        /// </summary>
        private static void GenerateSql(SByTree tree, StringBuilder filter)
        {
            foreach (var sby in GetSBys(tree))
            {
                if (filter.Length > 0)
                    filter.Append(" AND ");

                filter
                    .Append('(');

                // (MES_ID is null or 
                if (String.IsNullOrEmpty(sby.RefFieldIfNullable) == false)
                    filter.Append(sby.RefFieldIfNullable).Append(" IS NULL OR ");

                // exists ( select 1 
                filter
                    .AppendLine("EXISTS (");

                filter
                    .Append("SELECT 1 FROM ").Append(sby.SByFrom).AppendLine(" ");

                foreach (var la in sby.SByJoin)
                {
                    filter.AppendLine(la);
                }

                filter.AppendLine("WHERE");

                for (int lw = 0; lw < sby.SByWhere.Count; lw++)
                {
                    if (lw > 0)
                        filter.Append(" AND ");
                    filter.Append(sby.SByWhere[lw]);
                }

                filter
                    .AppendLine(" ))");
            }
        }

        /// <summary>
        /// For each leaf, walks up to the root and prepends each node's JOIN and WHERE lists, so
        /// ancestor fragments come first and deeper joins follow the tables they refer to. FROM and
        /// RefFieldIfNullable keep the topmost non-empty value. Paths with no FROM are dropped.
        /// </summary>
        private static List<SByTree> GetSBys(SByTree tree)
        {
            var sByNodeLast = MakeTreeLinear(tree).Where(n => n.IsLastNode);
            var result = new List<SByTree>();
            foreach (var sn in sByNodeLast)
            {
                var join = new List<string>();
                var where = new List<string>();
                string from = "";
                string refIsNull = "";

                var curTree = sn;
                while (curTree != null)
                {
                    join.InsertRange(0, curTree.SByJoin);
                    where.InsertRange(0, curTree.SByWhere);
                    if (!String.IsNullOrEmpty(curTree.SByFrom))
                        from = curTree.SByFrom;
                    if (!String.IsNullOrEmpty(curTree.RefFieldIfNullable))
                        refIsNull = curTree.RefFieldIfNullable;

                    curTree = curTree.Parent;
                }
                if (!String.IsNullOrEmpty(from))
                    result.Add(new SByTree { SByJoin = join, SByWhere = where, SByFrom = from, RefFieldIfNullable = refIsNull });
            }

            return result;
        }

        private static List<SByTree> MakeTreeLinear(SByTree tree)
        {
            var result = new List<SByTree>() { tree };
            foreach (var ch in tree.Children)
            {
                result.AddRange(MakeTreeLinear(ch));
            }
            return result;
        }

        /// <summary>
        /// Children with the same FROM and the same reference become one node, with their
        /// joins and conditions put together and duplicates removed. The originals are then removed
        /// because IsMerged is false on them.
        /// </summary>
        private static SByTree MergeChildren(SByTree tree)
        {
            var childFroms = new Dictionary<string, List<SByTree>>();
            // Only unmerged children are grouped, and these are always leaves filled by a secured
            // target. Every unsecured target's node has gone through MergeChildren itself, so it
            // is IsMerged and keeps its subtree.
            foreach (var ch in tree.Children.Where(ch => !ch.IsMerged))
            {
                var key = ch.SByFrom + "#" + ch.RefField + "#" + ch.RefFieldIfNullable;
                if (childFroms.ContainsKey(key))
                    childFroms[key].Add(ch);
                else
                    childFroms.Add(key, new List<SByTree> { ch });
            }

            foreach (var group in childFroms.Values)
            {
                // The merged node takes its FROM, reference fields and IsLastNode from the group's
                // last child. It keeps the joins and conditions of every member once each, and
                // GenerateSql later joins its conditions with AND inside one EXISTS.
                var merged = new SByTree();
                foreach (var ch in group)
                {
                    merged.IsMerged = true;
                    merged.SByJoin.AddRange(ch.SByJoin);
                    merged.SByWhere.AddRange(ch.SByWhere);
                    merged.SByFrom = ch.SByFrom;
                    merged.RefFieldIfNullable = ch.RefFieldIfNullable;
                    merged.RefField = ch.RefField;
                    merged.IsLastNode = ch.IsLastNode;
                }
                merged.SByJoin = merged.SByJoin.Distinct().ToList();
                merged.SByWhere = merged.SByWhere.Distinct().ToList();
                tree.Children.Add(merged);
                merged.Parent = tree;
            }

            tree.IsMerged = true;
            // The parent is marked merged so that its own parent later leaves it and its subtree
            // untouched.
            tree.Children.RemoveAll(ch => !ch.IsMerged);

            return tree;
        }

        /// <summary>
        /// At level 0 the table becomes the FROM, and refField is recorded for grouping and, if
        /// nullable, for the outer IS NULL test. At deeper levels refField is always qualified, so
        /// the JOIN branch applies. The JOIN is LEFT when the reference may be null, so the
        /// subquery row survives to reach the IS NULL test, and INNER otherwise.
        /// </summary>
        private static void FillSByNode(int level, string tableName, string pkName, string refField, bool refFieldNullable, SByTree sByTree)
        {
            var curTableName = PrepareTableName(tableName);

            if (level == 0)
            {
                sByTree.SByFrom = curTableName;
                sByTree.RefField = refField;
                if (refFieldNullable)
                    sByTree.RefFieldIfNullable = refField;
            }

            // Если колонка не в корневом объекте, то придется сделать join
            if (refField.Contains(".") && level > 0)
            {
                var curAlias = PrepareTableNameAlias(tableName, refField);
                var fromExpression = "JOIN " + curTableName + " AS " + curAlias;
                var condExpression = (refFieldNullable ? "LEFT " : "INNER ") + fromExpression + " ON " + curAlias + "." + pkName + "=" + refField;
                sByTree.SByJoin.Add(condExpression);
            }
            else
            {
                // иначе просто добавляем в WHERE
                var condExpression = curTableName + "." + pkName + "=" + refField;
                sByTree.SByWhere.Add((level > 0 & refFieldNullable) ? ("(" + condExpression + " OR " + refField + " IS NULL)") : condExpression);
            }
        }

        /// <summary>
        /// Node of the condition tree: Parent lets GetSBys walk from a leaf up to the root, and
        /// IsLastNode marks a node where a secured entity was reached.
        /// </summary>
        private class SByTree
        {
            public List<SByTree> Children { get; set; } = new List<SByTree>();
            public SByTree Parent { get; set; }
            public List<string> SByWhere { get; set; } = new List<string>();
            public List<string> SByJoin { get; set; } = new List<string>();
            public string SByFrom { get; set; }
            public bool IsMerged { get; set; }
            public string RefFieldIfNullable { get; set; }
            public string RefField { get; set; }
            public bool IsLastNode { get; set; }
        }
    }
}
