/*
 * Turns comment entities into CommentItem view models for the client. LastCommentResult.GetLast
 * asks the ICommentRepository from IocContainer for an entity's latest comment and wraps the
 * result in a success flag and a message. The CommentItemExtensions methods map one or many
 * CommentBase instances through MapCommentImpl. Each call reads the current session user once, so
 * every item's IsEditable says whether that user created the comment. MultipleCommentDTO pairs an
 * entity id with an optional comment id.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.Comments
{
    public class CommentItem
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime EditDate { get; set; }
        public bool IsEdited { get; set; }
        public string Message { get; set; }

        public bool IsEditable { get; set; }
    }

    public class LastCommentResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public CommentItem Data { get; set; }

        public static LastCommentResult GetLast(Type entityType, string id)
        {
            var lastComment = IocContainer.Get<ICommentRepository>().GetLastComment(entityType, id);

            // Starts as a failure carrying SR.NoComments, so when the repository returns null this
            // object is returned unchanged with Data left null.
            var result = new LastCommentResult
            {
                Success = false,
                Message = SR.NoComments
            };

            if (lastComment != null)
            {
                result.Success = true;
                // Only Id, UserName and Message are filled here; the date, edit and editability
                // fields keep their default values.
                result.Data = new CommentItem
                {
                    Id = lastComment.Id.ToStringInvariant(),
                    UserName = lastComment.CreatedBy.Code,
                    Message = lastComment.Content
                };
            }

            return result;
        }
    }

    public class MultipleCommentDTO
    {
        public string EntityId { get; set; }

        public long? CommentId { get; set; }
    }

    public static class CommentItemExtensions
    {
        public static CommentItem
            MapToCommentItem<TComment>(this TComment comment)
            where TComment : CommentBase
        {
            if (comment == null) throw new ArgumentNullException(nameof(comment));

            var user = IocContainer.Get<IUserSession>().CurrentUser.Entity;
            return MapCommentImpl(comment, user);
        }

        public static System.Collections.Generic.IEnumerable<CommentItem>
            MapToCommentItems<TComment>(this System.Collections.Generic.IEnumerable<TComment> comments)
            where TComment : CommentBase
        {
            if (comments == null) throw new ArgumentNullException(nameof(comments));

            var curUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;

            // ToList runs the mapping at once, so every item is compared against the same user
            // read above.
            return comments.Select(e => MapCommentImpl(e, curUser)).ToList();
        }

        private static CommentItem MapCommentImpl<TComment>(TComment cmnt, User user) where TComment : CommentBase =>
            new CommentItem
            {
                Id = cmnt.Id.ToStringInvariant(),
                UserName = cmnt.CreatedBy.Code,
                IsEdited = cmnt.IsEdited,
                CreateDate = cmnt.CreatedDateTime,
                EditDate = cmnt.LastEditDateTime,
                Message = cmnt.Content,
                IsEditable = cmnt.CreatedBy.Id == user.Id
            };
    }
}
