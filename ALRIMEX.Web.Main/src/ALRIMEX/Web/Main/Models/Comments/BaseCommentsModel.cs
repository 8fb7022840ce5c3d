/*
 * Holds what a comments view needs for one entity: class id, id, caption, comment count and
 * comment action URLs. The base constructor resolves the entity type from the class id. Links come
 * from ControllerTools.GetLink through a memoized cache keyed by entity type name, URL prefix and
 * action. CommentsModel builds add, delete and update URLs for a single entity.
 * MultipleCommentsModel builds delete and update URLs for batches, with no entity id appended.
 */
using Newtonsoft.Json;

using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.ExtentionController;

using System;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.BL.Localization;

namespace ALRIMEX.Web.Main.Models.Comments
{
	public abstract class BaseCommentsModel<TId> : IBaseCommentsModel<TId>
		where TId : IEquatable<TId>
	{
		/// <summary>
		/// Memoized for each closed TId type; repeated calls with the same three strings reuse the
		/// first computed link.
		/// </summary>
		private static readonly Func<string, string, string, string> _getLink =
			CacheHelper.MemoizeGlobal<string, string, string, string>(ControllerTools.GetLink, $"BaseCommentsModelEx<{typeof(TId).Name}>#_getLink");

		public string EntityName { get; set; }

		public Guid ClassId { get; set; }

		object IBaseCommentsModel.EntityId
		{
			get { return EntityId; }
			// Setting through the non-generic interface casts the object to TId, so a value of
			// another type throws InvalidCastException, and null throws when TId is a value type.
			set { EntityId = (TId)value; }
		}

		public TId EntityId { get; set; }

		public int CommentsCount { get; set; }

		[JsonIgnore]
		protected Type EntityType { get; set; }

		public string AddCommentUrl { get; protected set; }

		public string DeleteCommentUrl { get; protected set; }

		public string UpdateCommentUrl { get; protected set; }

		private string UrlPrefix { get; }

		protected BaseCommentsModel(Guid classId, TId entityId, int commentsCount, string urlPrefix)
		{
			ClassId = classId;
			EntityId = entityId;
			CommentsCount = commentsCount;
			UrlPrefix = urlPrefix;

			// EntityType must resolve here, because GetLink reads EntityType.FullName on every
			// call.
			EntityType = ClassesByIdRegistry.GetTypeById(ClassId);
			EntityName = LocalizationHelper.GetEntityCaption(EntityType);
		}

		protected string GetLink(string actionName) => _getLink(EntityType.FullName, UrlPrefix, actionName);

		/// <summary>
		/// The id text is appended directly, with no separator, and only when GetLink returns a
		/// non-empty link. A link ending in a slash and id 42 becomes that link followed by 42, and
		/// a null id adds nothing.
		/// </summary>
		protected string GetLinkWithEntityId(string actionName)
		{
			var result = GetLink(actionName);
			if (!result.IsNullOrEmpty())
			{
				var link = result;
				var id = EntityId;
				result = link + (id != null ? id.ToString() : null);
			}
			return result;
		}
	}

	public class CommentsModel<TId> : BaseCommentsModel<TId>
		where TId : IEquatable<TId>
	{
		public System.Collections.Generic.IReadOnlyCollection<CommentItem> Comments { get; set; }

		/// <summary>
		/// comments must not be null, since its Count is read in the base constructor call before
		/// this body runs.
		/// </summary>
		public CommentsModel(Guid classId, TId entityId, System.Collections.Generic.IReadOnlyCollection<CommentItem> comments, string urlPrefix) :
			base(classId, entityId, comments.Count, urlPrefix)
		{
			Comments = comments;

			// Each URL comes from an expression tree that calls a controller method found by its
			// exact parameter types. The tree is only passed to TypeReflection.GetMethodName and
			// is not compiled or invoked here, so its constant arguments only satisfy the
			// signature.
			var c = Expression.Parameter(typeof(ICommentsController<TId>), "c");

			AddCommentUrl = GetLinkWithEntityId(TypeReflection.GetMethodName<ICommentsController<TId>>(
				Expression.Lambda<Action<ICommentsController<TId>>>(
					Expression.Call(c, typeof(IBaseCommentsController<TId>).GetMethod("AddComment",
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
						new[] { typeof(TId), typeof(string) }, null),
						Expression.Constant(default(TId), typeof(TId)), Expression.Constant(null, typeof(string))), c)));

			c = Expression.Parameter(typeof(ICommentsController<TId>), "c");
			DeleteCommentUrl = GetLinkWithEntityId(TypeReflection.GetMethodName<ICommentsController<TId>>(
				Expression.Lambda<Action<ICommentsController<TId>>>(
					Expression.Call(c, typeof(IBaseCommentsController<TId>).GetMethod("DeleteComment",
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
						new[] { typeof(TId), typeof(long) }, null),
						Expression.Constant(default(TId), typeof(TId)), Expression.Constant(0L)), c)));

			c = Expression.Parameter(typeof(ICommentsController<TId>), "c");
			UpdateCommentUrl = GetLinkWithEntityId(TypeReflection.GetMethodName<ICommentsController<TId>>(
				Expression.Lambda<Action<ICommentsController<TId>>>(
					Expression.Call(c, typeof(IBaseCommentsController<TId>).GetMethod("UpdateComment",
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
						new[] { typeof(TId), typeof(long), typeof(string) }, null),
						Expression.Constant(default(TId), typeof(TId)), Expression.Constant(0L), Expression.Constant(null, typeof(string))), c)));
		}
	}

	public class MultipleCommentsModel<TId> : BaseCommentsModel<TId>
		where TId : IEquatable<TId>
	{
		public CommentItem Comment { get; set; }

		public MultipleCommentsModel(Guid classId, TId entityId, int commentsCount, CommentItem comment, string urlPrefix) :
			base(classId, entityId, commentsCount, urlPrefix)
		{
			// A null comment leaves Comment and both URLs unset; this class never sets
			// AddCommentUrl.
			if (comment == null)
			{
				return;
			}
			Comment = comment;

			var c = Expression.Parameter(typeof(ICommentsController<TId>), "c");
			// These links carry no entity id because the actions take MultipleCommentDTO arrays;
			// the lookup here searches only public methods of ICommentsController<TId>.
			DeleteCommentUrl = GetLink(TypeReflection.GetMethodName<ICommentsController<TId>>(
				Expression.Lambda<Action<ICommentsController<TId>>>(
					Expression.Call(c, typeof(ICommentsController<TId>).GetMethod("DeleteMultipleComments", new[] { typeof(MultipleCommentDTO[]) }),
						Expression.Constant(null, typeof(MultipleCommentDTO[]))), c)));

			c = Expression.Parameter(typeof(ICommentsController<TId>), "c");
			UpdateCommentUrl = GetLink(TypeReflection.GetMethodName<ICommentsController<TId>>(
				Expression.Lambda<Action<ICommentsController<TId>>>(
					Expression.Call(c, typeof(ICommentsController<TId>).GetMethod("UpdateMultipleComments",
							new[] { typeof(MultipleCommentDTO[]), typeof(string) }),
						Expression.Constant(null, typeof(MultipleCommentDTO[])), Expression.Constant(null, typeof(string))), c)));
		}
	}
}
