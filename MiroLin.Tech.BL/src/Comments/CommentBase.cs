/*
 * Declares comment contracts at several levels of typing. ICommentRepository stores EntityComment
 * rows and addresses the commented entity by its Type plus a string id, so one repository serves
 * many entity types. IEntityCommentBaseRepository addresses entities by object id and returns
 * CommentBase. Its generic form adds TId overloads. IEntityCommentRepository then re-declares the
 * members to return the concrete TEntityComment. At every level, existing comments are updated or
 * deleted by their long comment id, and the update methods report problems through an out
 * errorMessage.
 */
using System;
using MiroLin.Tech.BL.Users;
using System.Web;
using Castle.Core;
using Castle.Core.Logging;
using System.Collections.Generic;
using MiroLin.Tech.BL.Notifications;

namespace MiroLin.Tech.BL.Comments
{

    /// <summary>
    /// Content, author, creation time, an edited flag and the last edit time.
    /// </summary>
    public interface ICommentBase
    {
        string Content { get; set; }
        User CreatedBy { get; set; }
        DateTime CreatedDateTime { get; set; }
        bool IsEdited { get; set; }
        DateTime LastEditDateTime { get; set; }
    }

    public interface ICommentRepository : IRepositoryExtended<EntityComment, long>
    {
        EntityComment GetLastComment(Type entityType, string id);

        IReadOnlyCollection<EntityComment> GetComments(Type entityType, string id);

        /// <summary>
        /// Results are keyed by the string entity id passed in.
        /// </summary>
        IReadOnlyDictionary<string, IReadOnlyCollection<EntityComment>> GetCommentsForEntities(Type entityType, IEnumerable<string> ids);

        EntityComment AddComment(Type entityType, string entityId, string content, User createdBy);

        IReadOnlyCollection<EntityComment> AddComments(Type entityType, IEnumerable<string> entityIds, string content, User createdBy);

        /// <summary>
        /// Besides the returned comment, this reports a message through the out parameter.
        /// </summary>
        EntityComment UpdateComment(long id, string content, User createdBy, out string errorMessage);

        /// <summary>
        /// Ids come as an ISet, so a duplicate id cannot be passed twice.
        /// </summary>
        IReadOnlyCollection<EntityComment> UpdateMultipleComments(ISet<long> ids, string content, User createdBy, out string errorMessage);

        EntityComment DeleteComment(long id, User createdBy);

        IReadOnlyCollection<EntityComment> DeleteMultipleComments(ISet<long> ids, User createdBy);

        /// <summary>
        /// Unlike the single and multiple deletes, this takes no User and works per entity id,
        /// returning the removed comments grouped by id.
        /// </summary>
        IReadOnlyDictionary<string, IReadOnlyCollection<EntityComment>> DeleteAllComments(Type entityType, IEnumerable<string> ids);
    }

    /// <summary>
    /// Untyped variant: entity ids are plain objects and the results are CommentBase.
    /// </summary>
    public interface IEntityCommentBaseRepository
    {
        CommentBase GetLastComment(object id);

        IReadOnlyCollection<CommentBase> GetComments(object id);

        IReadOnlyDictionary<object, IReadOnlyCollection<CommentBase>> GetCommentsForEntities(IEnumerable<object> ids);

        CommentBase AddComment(object id, string content, User createdBy);

        IReadOnlyCollection<CommentBase> AddComments(IEnumerable<object> ids, string content, User createdBy);

        CommentBase UpdateComment(long id, string content, User createdBy, out string errorMessage);

        IReadOnlyCollection<CommentBase> UpdateMultipleComments(ISet<long> ids, string content, User createdBy, out string errorMessage);

        CommentBase DeleteComment(long id, User createdBy);

        IReadOnlyCollection<CommentBase> DeleteMultipleComments(ISet<long> ids, User createdBy);

        IReadOnlyDictionary<object, IReadOnlyCollection<CommentBase>> DeleteAllComments(IEnumerable<object> ids);
    }

    /// <summary>
    /// Adds TId overloads for the id-based operations; the update and delete by long comment id are
    /// inherited unchanged.
    /// </summary>
    public interface IEntityCommentBaseRepository<TId> : IEntityCommentBaseRepository where TId : IEquatable<TId>
    {
        CommentBase GetLastComment(TId id);

        IReadOnlyCollection<CommentBase> GetComments(TId id);

        IReadOnlyDictionary<TId, IReadOnlyCollection<CommentBase>> GetCommentsForEntities(IEnumerable<TId> ids);

        CommentBase AddComment(TId id, string content, User createdBy);

        IReadOnlyCollection<CommentBase> AddComments(IEnumerable<TId> ids, string content, User createdBy);

        IReadOnlyDictionary<TId, IReadOnlyCollection<CommentBase>> DeleteAllComments(IEnumerable<TId> ids);
    }

    /// <summary>
    /// The comment entity itself has long ids, while TId is the id type of the entity the comments
    /// belong to.
    /// </summary>
    public interface IEntityCommentRepository<TEntityComment, TId> : IRepositoryExtended<TEntityComment, long>, IEntityCommentBaseRepository<TId>
        where TEntityComment : CommentBase
        where TId : IEquatable<TId>

    {
        /// <summary>
        /// new hides the inherited member so that callers get TEntityComment instead of
        /// CommentBase.
        /// </summary>
        new TEntityComment GetLastComment(TId id);

        new IReadOnlyCollection<TEntityComment> GetComments(TId id);

        new IReadOnlyDictionary<TId, IReadOnlyCollection<TEntityComment>> GetCommentsForEntities(IEnumerable<TId> ids);

        new TEntityComment AddComment(TId id, string content, User createdBy);

        new IReadOnlyCollection<TEntityComment> AddComments(IEnumerable<TId> ids, string content, User createdBy);

        /// <summary>
        /// The long-id operations are declared again here with TEntityComment results.
        /// </summary>
        TEntityComment UpdateComment(long id, string content, User createdBy, out string errorMessage);

        IReadOnlyCollection<TEntityComment> UpdateMultipleComments(ISet<long> ids, string content, User createdBy, out string errorMessage);

        TEntityComment DeleteComment(long id, User createdBy);

        IReadOnlyCollection<TEntityComment> DeleteMultipleComments(ISet<long> ids, User createdBy);

        new IReadOnlyDictionary<TId, IReadOnlyCollection<TEntityComment>> DeleteAllComments(IEnumerable<TId> ids);
    }
}
