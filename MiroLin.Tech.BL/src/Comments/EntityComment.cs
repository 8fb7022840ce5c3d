/*
 * Stores and manages comments attached to entities in two ways: a shared EntityComment table keyed
 * by class id and string entity id, or a per-entity-type subclass of EntityCommentBase with a real
 * reference to its entity and a table of its own. CommentsHelper picks which kind an entity type
 * uses by scanning registered classes, and builds new comments with matching creation and edit
 * times. CommentRepositoryBase gives both repositories author-only update and delete. The typed
 * repository also exposes its methods through two non-generic interfaces that convert ids and
 * widen results to CommentBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using NH = NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Comments
{
    /// <summary>
    /// Fields shared by every comment kind, so helper and repository code can work on CommentBase
    /// whichever store holds the comment.
    /// </summary>
    public abstract class CommentBase : EntityVersioned<long>, ICommentBase
    {
        public virtual string Content { get; set; }
        public virtual User CreatedBy { get; set; }
        public virtual DateTime CreatedDateTime { get; set; }
        public virtual bool IsEdited { get; set; }
        /// <summary>
        /// Set to the creation time by CommentsHelper.New, then moved forward by each edit in
        /// TryEdit.
        /// </summary>
        public virtual DateTime LastEditDateTime { get; set; }
    }

    /// <summary>Shared comment store: a comment of any entity, named by class id and string id.</summary>
    [ClassId("C3A8E1F4-5B27-4D96-8E0C-7F1B2D4A6E93")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityName_EntityComment", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityComment : CommentBase, IEntityIndirectReference
    {
        /// <summary>
        /// The class id names the commented entity's class; EntityId keeps its id as a string, so
        /// one table serves entities with any id type.
        /// </summary>
        public virtual Guid ClassId { get; set; }
        public virtual string EntityId { get; set; }

        [SkipPropertyInMapping]
        public virtual Type EntityType
        {
            get => ClassesByIdRegistry.GetTypeById(ClassId);
            // Not mapped, only a view over ClassId. Setting null, or a type the registry has no id
            // for, stores Guid.Empty rather than throwing.
            set => ClassId = value == null || !ClassesByIdRegistry.IdByType.TryGetValue(value, out var info) ? Guid.Empty : info.Item1;
        }
    }

    /// <summary>Comment type of its own for the entities of TEntity (a list's comment count selects them by their Entity).</summary>
    public abstract class EntityCommentBase<TEntity> : CommentBase, ISpecificEntityIndirectReference<TEntity> where TEntity : class, IEntity
    {
        public virtual TEntity Entity { get; set; }
        /// <summary>
        /// Explicit member for untyped callers; the cast throws InvalidCastException when the value
        /// is not a TEntity, while null passes through.
        /// </summary>
        object ISpecificEntityIndirectReference.Entity { get => Entity; set => Entity = (TEntity)value; }
    }

    public class EntityCommentBaseNhibMap<TComment, TEntity> : NH.ClassMapping<TComment>
        where TComment : EntityCommentBase<TEntity> where TEntity : class, IEntity
    {
        public EntityCommentBaseNhibMap(string tablePrefix)
        {
            // With tablePrefix "XY_" the table is XY_CMNT and the entity index I_XY_CMNT_ENT. The
            // foreign key is non-nullable, so each such comment must reference an entity.
            Table(tablePrefix + "CMNT");
            ManyToOne(x => x.Entity, m => { m.NotNullable(true); m.Index("I_" + tablePrefix + "CMNT_ENT"); });
        }
    }

    public class EntityCommentBaseValidator<TComment, TEntity> : ValidationDefEx<TComment>
        where TComment : EntityCommentBase<TEntity> where TEntity : class, IEntity
    {
    }

    public class EntityCommentBaseRights<TComment> : CrudRights<TComment>
    {
        /// <summary>
        /// The rights node is captioned with the comment class's plain type name, not a localized
        /// string.
        /// </summary>
        public override string NodeName => typeof(TComment).Name;
    }

    public class EntityCommentBaseRightDef<TComment, TEntity, TId, TRepository>
        : RepositoryFunctionalRightDef<TComment, long, TRepository, EntityCommentBaseRights<TComment>>
        where TComment : EntityCommentBase<TEntity> where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        where TRepository : IRepository<TComment, long>
    {
    }

    public static class CommentsHelper
    {
        /// <summary>The comment type of the entity type: its own EntityCommentBase subclass, else EntityComment.</summary>
        public static Type GetCommentTypeByEntityType(Type entityType) => _commentTypes(entityType);

        /// <summary>
        /// Memoized globally per entity type, so the registry scan runs once per type. It takes the
        /// first concrete CommentBase type among the registered ids whose EntityCommentBase&lt;&gt;
        /// argument equals entityType exactly (a subclass of entityType does not match), and falls
        /// back to EntityComment otherwise.
        /// </summary>
        private static readonly Func<Type, Type> _commentTypes = CacheHelper.MemoizeGlobal<Type, Type>(entityType =>
            ClassesByIdRegistry.IdByType.Keys.FirstOrDefault(t => !t.IsAbstract && typeof(CommentBase).IsAssignableFrom(t) && GetCommentedType(t) == entityType)
            ?? typeof(EntityComment), "CommentsHelper.GetCommentTypeByEntityType");

        public static bool HasEntityOwnComments(Type entityType) => GetCommentTypeByEntityType(entityType) != typeof(EntityComment);

        public static bool IsComment(Type type) => type != null && typeof(CommentBase).IsAssignableFrom(type);

        /// <summary>
        /// IsComment also accepts EntityComment; IsCommentEntity accepts only types deriving from
        /// EntityCommentBase&lt;&gt;, since GetCommentedType returns null for the rest.
        /// </summary>
        public static bool IsCommentEntity(Type type) => IsComment(type) && GetCommentedType(type) != null;

        private static Type GetCommentedType(Type commentType)
        {
            // Walks up the base chain, so a comment class several levels below
            // EntityCommentBase<X> still yields X.
            for (var t = commentType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(EntityCommentBase<>)) return t.GetGenericArguments()[0];
            return null;
        }

        /// <summary>
        /// Both helpers always go to the shared ICommentRepository, whatever
        /// GetCommentTypeByEntityType reports for entityType.
        /// </summary>
        public static IReadOnlyDictionary<string, IReadOnlyCollection<EntityComment>> GetCommentsForEntities(Type entityType, IEnumerable<string> ids) =>
            IocContainer.Get<ICommentRepository>().GetCommentsForEntities(entityType, ids);

        public static EntityComment AddComment(Type entityType, string entityId, string content, User createdBy) =>
            IocContainer.Get<ICommentRepository>().AddComment(entityType, entityId, content, createdBy);

        /// <summary>Edits the comment when its author asks; else tells why in errorMessage.</summary>
        internal static bool TryEdit(CommentBase c, string content, User user, out string errorMessage)
        {
            // Checks run in order, so a missing comment is reported before the author is examined.
            // Ids are read with ?. so a null author or null user does not throw.
            errorMessage = c == null ? "Comment not found" : c.CreatedBy?.Id != user?.Id ? "Only the author may change a comment" : null;
            if (errorMessage != null) return false;
            c.Content = content;
            c.IsEdited = true;
            // Nothing is saved here; the caller persists the changed comment, as UpdateComment
            // does with Update.
            c.LastEditDateTime = DateTimeHelper.UtcNow;
            return true;
        }

        internal static T New<T>(string content, User createdBy) where T : CommentBase, new()
        {
            // One timestamp fills both fields, so a fresh comment has LastEditDateTime equal to
            // CreatedDateTime and IsEdited false.
            var now = DateTimeHelper.UtcNow;
            return new T { Content = content, CreatedBy = createdBy, CreatedDateTime = now, LastEditDateTime = now };
        }
    }

    /// <summary>Update and delete shared by the comment repositories: only the author may change or delete a comment.</summary>
    public abstract class CommentRepositoryBase<TComment> : RepositoryExtended<TComment, long> where TComment : CommentBase, new()
    {
        public TComment UpdateComment(long id, string content, User createdBy, out string errorMessage)
        {
            var c = Get(id);
            // Returns the comment passed back by Update on success; otherwise returns null with
            // errorMessage set.
            return CommentsHelper.TryEdit(c, content, createdBy, out errorMessage) ? Update(c) : null;
        }

        public IReadOnlyCollection<TComment> UpdateMultipleComments(ISet<long> ids, string content, User createdBy, out string errorMessage)
        {
            var res = new List<TComment>();
            errorMessage = null;
            // Keeps going past failures. errorMessage ends up holding only the last failure's
            // text, and the result lists only the changed comments. For example, ids {1,2,3} with
            // 2 unknown returns comments 1 and 3 plus "Comment not found".
            foreach (var id in ids)
            {
                var c = UpdateComment(id, content, createdBy, out var err);
                if (c != null) res.Add(c); else errorMessage = err;
            }
            return res;
        }

        public TComment DeleteComment(long id, User createdBy)
        {
            var c = Get(id);
            // Same author rule as TryEdit, but silent: a missing comment or another author's
            // comment returns null without deleting anything.
            if (c == null || c.CreatedBy?.Id != createdBy?.Id) return null;
            Delete(c);
            return c;
        }

        /// <summary>
        /// ToList runs the deletions before returning; only the deleted comments come back.
        /// </summary>
        public IReadOnlyCollection<TComment> DeleteMultipleComments(ISet<long> ids, User createdBy) =>
            ids.Select(id => DeleteComment(id, createdBy)).Where(c => c != null).ToList();

        /// <summary>
        /// Groups by key with each group ordered oldest first; keys that have no comments are
        /// absent from the dictionary.
        /// </summary>
        protected static IReadOnlyDictionary<TKey, IReadOnlyCollection<TComment>> Group<TKey>(IEnumerable<TComment> comments, Func<TComment, TKey> key) =>
            comments.GroupBy(key).ToDictionary(g => g.Key, g => (IReadOnlyCollection<TComment>)g.OrderBy(c => c.CreatedDateTime).ToList());
    }

    public class CommentRepository : CommentRepositoryBase<EntityComment>, ICommentRepository
    {
        private IQueryable<EntityComment> Of(Type entityType)
        {
            // Every query of this repository is narrowed to the comments whose ClassId matches
            // entityType.
            var cid = ClassesByIdRegistry.GetIdByTypeAsGuid(entityType);
            return Queryable.Where(c => c.ClassId == cid);
        }

        public EntityComment GetLastComment(Type entityType, string id) =>
            Of(entityType).Where(c => c.EntityId == id).OrderByDescending(c => c.CreatedDateTime).FirstOrDefault();

        public IReadOnlyCollection<EntityComment> GetComments(Type entityType, string id) =>
            Of(entityType).Where(c => c.EntityId == id).OrderBy(c => c.CreatedDateTime).ToList();

        public IReadOnlyDictionary<string, IReadOnlyCollection<EntityComment>> GetCommentsForEntities(Type entityType, IEnumerable<string> ids)
        {
            // Materialized first, so the input is enumerated once and the query's Contains works
            // on a list.
            var idList = ids.ToList();
            return Group(Of(entityType).Where(c => idList.Contains(c.EntityId)).ToList(), c => c.EntityId);
        }

        public EntityComment AddComment(Type entityType, string entityId, string content, User createdBy) =>
            AddComments(entityType, new[] { entityId }, content, createdBy).Single();

        public IReadOnlyCollection<EntityComment> AddComments(Type entityType, IEnumerable<string> entityIds, string content, User createdBy)
        {
            var res = entityIds.Select(id =>
            {
                var c = CommentsHelper.New<EntityComment>(content, createdBy);
                // Setting EntityType fills ClassId through the registry.
                c.EntityType = entityType;
                c.EntityId = id;
                return c;
            }).ToList();
            // The whole list is handed to Update at once, after all the comments are built.
            Update(res);
            return res;
        }

        public IReadOnlyDictionary<string, IReadOnlyCollection<EntityComment>> DeleteAllComments(Type entityType, IEnumerable<string> ids)
        {
            // Reads the comments first and returns them after deleting, so callers get what was
            // removed, grouped by entity id.
            var res = GetCommentsForEntities(entityType, ids);
            Delete(res.Values.SelectMany(c => c).ToList());
            return res;
        }
    }

    public class EntityCommentRepository<TComment, TEntity, TId> : CommentRepositoryBase<TComment>, IEntityCommentRepository<TComment, TId>
        where TComment : EntityCommentBase<TEntity>, new() where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
    {
        public TComment GetLastComment(TId id) => Queryable.Where(c => c.Entity.Id.Equals(id)).OrderByDescending(c => c.CreatedDateTime).FirstOrDefault();

        public IReadOnlyCollection<TComment> GetComments(TId id) => Queryable.Where(c => c.Entity.Id.Equals(id)).OrderBy(c => c.CreatedDateTime).ToList();

        public IReadOnlyDictionary<TId, IReadOnlyCollection<TComment>> GetCommentsForEntities(IEnumerable<TId> ids)
        {
            var idList = ids.ToList();
            return Group(Queryable.Where(c => idList.Contains(c.Entity.Id)).ToList(), c => c.Entity.Id);
        }

        public TComment AddComment(TId id, string content, User createdBy) => AddComments(new[] { id }, content, createdBy).Single();

        public IReadOnlyCollection<TComment> AddComments(IEnumerable<TId> ids, string content, User createdBy)
        {
            var repo = IocContainer.Get<IRepository<TEntity, TId>>();
            var res = ids.Select(id =>
            {
                var c = CommentsHelper.New<TComment>(content, createdBy);
                // Loads each entity through its own repository, so the comment holds a real
                // reference.
                c.Entity = repo.Get(id);
                return c;
            }).ToList();
            Update(res);
            return res;
        }

        public IReadOnlyDictionary<TId, IReadOnlyCollection<TComment>> DeleteAllComments(IEnumerable<TId> ids)
        {
            var res = GetCommentsForEntities(ids);
            Delete(res.Values.SelectMany(c => c).ToList());
            return res;
        }

        /// <summary>
        /// Converts an untyped id: a TId passes through unchanged, and anything else goes through
        /// Convert.ChangeType. For example, an int 5 becomes a long 5 when TId is long; a value
        /// that cannot be converted throws.
        /// </summary>
        private static TId Id(object id) => id is TId t ? t : (TId)Convert.ChangeType(id, typeof(TId));
        private static IReadOnlyCollection<CommentBase> Base(IReadOnlyCollection<TComment> c) => c;
        /// <summary>
        /// Dictionaries are not covariant, so the result is rebuilt with each key mapped by key and
        /// each list widened to CommentBase.
        /// </summary>
        private static IReadOnlyDictionary<TKey, IReadOnlyCollection<CommentBase>> Base<TKey>(IReadOnlyDictionary<TId, IReadOnlyCollection<TComment>> d, Func<TId, TKey> key) =>
            d.ToDictionary(kv => key(kv.Key), kv => (IReadOnlyCollection<CommentBase>)kv.Value);

        /// <summary>
        /// The typed interface members forward straight to the public methods above and widen their
        /// results.
        /// </summary>
        CommentBase IEntityCommentBaseRepository<TId>.GetLastComment(TId id) => GetLastComment(id);
        IReadOnlyCollection<CommentBase> IEntityCommentBaseRepository<TId>.GetComments(TId id) => GetComments(id);
        IReadOnlyDictionary<TId, IReadOnlyCollection<CommentBase>> IEntityCommentBaseRepository<TId>.GetCommentsForEntities(IEnumerable<TId> ids) => Base(GetCommentsForEntities(ids), k => k);
        CommentBase IEntityCommentBaseRepository<TId>.AddComment(TId id, string content, User createdBy) => AddComment(id, content, createdBy);
        IReadOnlyCollection<CommentBase> IEntityCommentBaseRepository<TId>.AddComments(IEnumerable<TId> ids, string content, User createdBy) => AddComments(ids, content, createdBy);
        IReadOnlyDictionary<TId, IReadOnlyCollection<CommentBase>> IEntityCommentBaseRepository<TId>.DeleteAllComments(IEnumerable<TId> ids) => Base(DeleteAllComments(ids), k => k);

        /// <summary>
        /// The untyped members convert each entity id with Id before forwarding; comment ids are
        /// already long, so update and delete forward unchanged.
        /// </summary>
        CommentBase IEntityCommentBaseRepository.GetLastComment(object id) => GetLastComment(Id(id));
        IReadOnlyCollection<CommentBase> IEntityCommentBaseRepository.GetComments(object id) => GetComments(Id(id));
        IReadOnlyDictionary<object, IReadOnlyCollection<CommentBase>> IEntityCommentBaseRepository.GetCommentsForEntities(IEnumerable<object> ids) => Base(GetCommentsForEntities(ids.Select(Id)), k => (object)k);
        CommentBase IEntityCommentBaseRepository.AddComment(object id, string content, User createdBy) => AddComment(Id(id), content, createdBy);
        IReadOnlyCollection<CommentBase> IEntityCommentBaseRepository.AddComments(IEnumerable<object> ids, string content, User createdBy) => AddComments(ids.Select(Id), content, createdBy);
        CommentBase IEntityCommentBaseRepository.UpdateComment(long id, string content, User createdBy, out string errorMessage) => UpdateComment(id, content, createdBy, out errorMessage);
        IReadOnlyCollection<CommentBase> IEntityCommentBaseRepository.UpdateMultipleComments(ISet<long> ids, string content, User createdBy, out string errorMessage) => Base(UpdateMultipleComments(ids, content, createdBy, out errorMessage));
        CommentBase IEntityCommentBaseRepository.DeleteComment(long id, User createdBy) => DeleteComment(id, createdBy);
        IReadOnlyCollection<CommentBase> IEntityCommentBaseRepository.DeleteMultipleComments(ISet<long> ids, User createdBy) => Base(DeleteMultipleComments(ids, createdBy));
        IReadOnlyDictionary<object, IReadOnlyCollection<CommentBase>> IEntityCommentBaseRepository.DeleteAllComments(IEnumerable<object> ids) => Base(DeleteAllComments(ids.Select(Id)), k => (object)k);
    }
}
