/*
 * Builds a T-SQL query over an entity's audit table (its mapped table name plus "_A") for one
 * revision. For each entity added or deleted in that revision it returns the row stored at that
 * revision, and for each entity modified in it the row from the latest earlier revision.
 * FieldRestoreConfig ties an entity property to its first mapped column and to a setter.
 * GetRestoreQuery selects the key columns, the columns of configs marked IsFilledFromDb, and the
 * revision type under the alias held in REVTYPE_FIELD. ModificationStampsEditability registers
 * constant read-only rules for the timestamp fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate;
using NHibernate.Envers;
using NHibernate.Envers.Query.Criteria;
using NHibernate.Envers.Query.Criteria.Internal;
using NHibernate.Envers.Reader;
using NHibernate.Persister.Entity;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL.Envers
{
    /// <summary>
    /// Holds the constant outside the generic class, so it is reached as AuditLoader.REVTYPE_FIELD
    /// with no type arguments.
    /// </summary>
    public abstract class AuditLoader
    {
        /// <summary>
        /// Alias of the revision type column in the restore query result; the inner query uses it
        /// to label modified rows as Modified, while added and deleted rows keep their stored
        /// REVTYPE.
        /// </summary>
        public const string REVTYPE_FIELD = "R_REVTYPE";
    }

    /// <remarks>Потокобезопасный</remarks>
    public class AuditLoader<TEntity, TId, TReposContainer> : AuditLoader, IAuditLoader<TId>
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
        where TReposContainer : IReposContainer
    {
        /// <summary>
        /// Configs in the order given; GetFields, and hence the SELECT list, keeps this order.
        /// </summary>
        private readonly FieldRestoreConfig<TEntity, TReposContainer>[] _fields;

        public AuditLoader(FieldRestoreConfig<TEntity, TReposContainer>[] fields)
        {
            _fields = fields;
        }

        /// <summary>
        /// With forQuery set, keeps only configs whose column the query reads; the result is a lazy
        /// filter over the shared array, evaluated again on each enumeration.
        /// </summary>
        public IEnumerable<FieldRestoreConfig<TEntity, TReposContainer>> GetFields(bool forQuery)
        {
            IEnumerable<FieldRestoreConfig<TEntity, TReposContainer>> fieldRestoreConfigs = _fields;
            if (forQuery)
            {
                fieldRestoreConfigs = fieldRestoreConfigs.Where(t => t.IsFilledFromDb);
            }

            return fieldRestoreConfigs;
        }

        /// <summary>
        /// Returns query text only. filteredIds narrows the added and modified rows, while deleted
        /// rows of the revision are always returned; null or empty filteredIds means no id filter.
        /// </summary>
        public string GetRestoreQuery(long revisionNo, IReadOnlyCollection<TId> filteredIds)
        {
            var entityMetaData = EntityMetaDataManager.EntityMetaData(typeof(TEntity));
            var revTableName = entityMetaData.TableName + "_A";
            var entitiesIds = new Dictionary<Type, string>();
            // A single key maps its type to its column; a composite TId contributes one column per
            // property, each an entity reference whose column comes from the relation to that
            // entity type.
            if (!entityMetaData.IsCompositePK)
            {
                entitiesIds.Add(entityMetaData.PKType, entityMetaData.PKName);
            }
            else
            {
                foreach (var prop in typeof(TId).GetProperties())
                {
                    if (!TypeExts.IsImplementInterface(prop.PropertyType, typeof(IEntity)))
                    {
                        throw new NotSupportedException();
                    }
                    // First throws when no relation has that entity type, and Add throws when two
                    // TId properties share a type.
                    var name = entityMetaData.Relations.First(r => r.Value.MetaData.EntityType == prop.PropertyType).Value.DBColName;
                    entitiesIds.Add(prop.PropertyType, name);
                }
            }
            var returningFields = GetFields(true);
            // The pooled builder is handed back by GetStringAndRelease inside the query text
            // below, so it must not be used after that point.
            var whereSB = PooledStringBuilder.Get(512);
            if (!filteredIds.IsNullOrEmpty())
            {
                if (!entityMetaData.IsCompositePK)
                {
                    // Example: ids 5 and 7 give "<key column> IN ('5','7')".
                    whereSB
                        .Append(entitiesIds[entityMetaData.PKType])
                        .Append(" IN ('")
                        .Append(string.Join("','", filteredIds.Select(x => EscapeSqlLiteral(x))))
                        .Append("')");
                }
                else
                {
                    if (entityMetaData.PKType != typeof(TId))
                    {
                        throw new InvalidOperationException();
                    }
                    whereSB.Append($"( 1=1 ");
                    foreach (var prop in typeof(TId).GetProperties())
                    {
                        // The Id property is looked up on the runtime type of the first id's
                        // component, and every id's component is then read through that one
                        // property.
                        var firstId = filteredIds.ElementAt(0);
                        var propId = prop.GetValue(firstId).GetNHibUnProxyType().GetPropertyOrRaise("Id");
                        var ids = filteredIds.Select(x => EscapeSqlLiteral(propId.GetValue(prop.GetValue(x))));
                        // Each key column gets its own IN list, and the lists are joined with AND
                        // inside the parentheses opened by "1=1".
                        whereSB.Append($" AND {entitiesIds[prop.PropertyType]} in ('{string.Join("','", ids)}')");
                    }
                    whereSB.Append(')');
                }
            }
            else
            {
                // Without ids the clause is always true, so every added and modified row of the
                // revision is kept.
                whereSB.Append("1 = 1");
            }

            var returningFieldsCols = returningFields.Select(t => t.DbField);
            var returningFieldsColsStr = string.Join("," + Environment.NewLine, returningFieldsCols);
            // The first branch takes rows written at this revision as added or deleted, with r =
            // 0. The second joins each row modified at this revision to all earlier rows with the
            // same key and numbers them newest first. Example: an entity modified at revision 10
            // with earlier rows at 3 and 7 yields 7 as r = 1 and 3 as r = 2; only 7 passes the
            // outer r filter, labelled Modified.
            var query = $@"
SELECT
{string.Join(", ", entitiesIds.Values)},
{returningFieldsColsStr}, {AuditLoader.REVTYPE_FIELD} as {AuditLoader.REVTYPE_FIELD}
FROM (
    SELECT *, REVTYPE as {AuditLoader.REVTYPE_FIELD}, 0 as r -- deleted/created can get current revision
    FROM {revTableName}
    WHERE REV = {revisionNo.ToStringInvariant()}
          AND REVTYPE IN ({(int)RevisionType.Added}, {(int)RevisionType.Deleted})

    UNION

    SELECT a2.*, {(int)RevisionType.Modified} AS {AuditLoader.REVTYPE_FIELD}, r = row_number() OVER (PARTITION BY {string.Join(", ", entitiesIds.Values.Select(val => "a2." + val))} ORDER BY a2.Rev DESC) -- updated need to get previous record in table
    FROM {revTableName} a1
    JOIN {revTableName} a2
    ON {string.Join(" AND ", entitiesIds.Values.Select(val => "a1." + val + " = a2." + val))}
    WHERE a1.REV = {revisionNo.ToStringInvariant()}
          AND a2.REV < a1.REV
          AND a1.REVTYPE = {(int)RevisionType.Modified}
    ) a
    WHERE (REVTYPE = {(int)RevisionType.Deleted} OR {PooledStringBuilder.GetStringAndRelease(whereSB)}) -- restores ALL deleted in this REV entities. For update/Create filters by id
          AND (r = 0 OR r = 1) -- get all rows from first union and only first row for each ent_pk from second union
{Environment.NewLine}";
            return query;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside the quoted literals; a null value
        /// gives null, which string.Join writes as empty.
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            return value?.ToString().Replace("'", "''");
        }
    }
    /// <summary>
    /// Describes one restorable property: its name, its first mapped column, a setter and two
    /// flags.
    /// </summary>
    public sealed class FieldRestoreConfig<TEntity, TRepoContainer> where TEntity : IEntity where TRepoContainer : IReposContainer
    {
        /// <summary>
        /// Resolves the column at construction through the session factory taken from the IoC
        /// container, so that factory must be available and TEntity mapped; the member name comes
        /// from the field expression and only the first of its columns is kept.
        /// </summary>
        public FieldRestoreConfig(bool isForUpdate, bool isFilledFromDb, Expression<Func<TEntity, object>> field,
            Action<TEntity, TRepoContainer, object> setter)
        {
            var metadata = (AbstractEntityPersister)IocContainer.Get<ISessionHelper>().SessionFactory.GetClassMetadata(typeof(TEntity));
            IsForUpdate = isForUpdate;
            IsFilledFromDb = isFilledFromDb;
            Set = setter;
            FieldName = StaticReflection.GetMemberName(field);
            DbField = metadata.GetPropertyColumnNames(FieldName)[0];
        }

        public string FieldName { get; }

        public string DbField { get; }

        public Action<TEntity, TRepoContainer, object> Set { get; }

        /// <summary>
        /// Only configs with this flag put their column into the SELECT list of the restore query.
        /// </summary>
        public bool IsFilledFromDb { get; }

        public bool IsForUpdate { get; }
    }
    public class ModificationStampsEditability : MiroLin.BL.Validation.Editability.InterfaceEditabilityBuilder<IModificationTimeStamps>
    {
        protected override MiroLin.BL.Validation.Editability.IEntityEditabilityBuilderInitial<IModificationTimeStamps> Configure()
        {
            // Each Term ignores its argument, so the three rules are constant: false for every
            // field at int.MinValue, false for ModificationDateTime, and true for
            // CreationDateTime, the last two at int.MaxValue minus 100.
            return SetRule2BeReadOnly(Term((IModificationTimeStamps _) => false), int.MinValue)
                //Отбираем служебные поля. Для всех полей и правил - просто действовать всегда. Не нужно для каждого поля добавлять эти штуки
                .ApplyAlways()
                .ForAllFields()
                .WithExplainMessage("") //Специально убрано текстовое обьяснение. Ибо это "невидимые поля", для них не важно почему они невидимы

                .SetRule2BeReadOnly(Term((IModificationTimeStamps _) => false), 2147483547)
                .ApplyAlways()
                .ForFields(t => t.ModificationDateTime)
                .WithExplainMessage("") //Специально убрано текстовое обьяснение. Ибо это "невидимые поля", для них не важно почему они невидимы

                .SetRule2BeReadOnly(Term((IModificationTimeStamps _) => true), 2147483547)
                .ApplyAlways()
                .ForFields(t => t.CreationDateTime)
                .WithExplainMessage(""); //Специально убрано текстовое обьяснение. Ибо это "невидимые поля", для них не важно почему они невидимы
        }
    }
}
