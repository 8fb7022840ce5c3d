/*
 * Renders a comments cell: an icon, a comment count, and data attributes holding the URLs for a
 * row's comments and its last comment. Both URLs are resolved from the extension comments
 * controller for the entity type. They end with a "#=field#" client template placeholder, so each
 * row's id is filled in on the client.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Controllers.ExtentionController;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder
{
	public class IndirectCommentColumnBuilder<TIndirectEntity> : BaseIndirectColumnBuilder<TIndirectEntity> where TIndirectEntity : CommentBase
	{
		public IndirectCommentColumnBuilder() : base("glyphicon-comments")
		{
		}

		public override string GenerateColummnTemplate(Type entityType, string value, string oneItemLink,
			FilterGridModel.ColumnLink columnLink, BaseModelContext modelContext)
		{
			if (entityType == null)
			{
				throw new ArgumentNullException("entityType");
			}
			// The 0 passed to GetComments and GetLastComment only names the action; the row id
			// comes from the appended placeholder.
			var commentsUrl = GetLinkOnExtensionControllerAction<ICommentsController<int>>(entityType, modelContext,
				c => c.GetComments(0));
			var lastCommentUrl = GetLinkOnExtensionControllerAction<ICommentsController<int>>(entityType, modelContext,
				c => c.GetLastComment(0));
			var fieldName = "#=" + new PropertyPathInfo(entityType).PropertyPath_AsFieldName + "#";
			string cssClasses = null;
			string title = null;
			// If the comments URL cannot be resolved, the span gets no "comment-link" class or
			// title, and both attributes render empty.
			if (!string.IsNullOrEmpty(commentsUrl))
			{
				commentsUrl += fieldName;
				cssClasses = "comment-link";
				title = SR.ShowComments;
			}

			if (!string.IsNullOrEmpty(lastCommentUrl))
			{
				lastCommentUrl += fieldName;
			}

			// The count span's class joins the entity type's registry id with the field
			// placeholder, so each type and row gets its own class that can be targeted when the
			// count changes.
			return string.Format(@"
                <span class='{0}' data-comments-url='{1}' data-last-comment-url='{2}' title='{3}'>
                    <span class='comments-count-{5}-{6}'>{4}</span>
                    <span class='glyphicon {7}'></span>
                </span>",
				cssClasses,
				commentsUrl,
				lastCommentUrl,
				title,
				value,
				ClassesByIdRegistry.GetIdByTypeAsStr(entityType),
				fieldName,
				Glyphicon
				);
		}
	}
}
