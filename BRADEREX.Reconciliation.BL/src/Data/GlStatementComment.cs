/*
 * Connects general-ledger statement comments to the shared entity-comment framework: the entity,
 * its NHibernate map, its validator and its rights definition all take their behaviour from
 * generic bases typed on GlStatement.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Comments;

namespace BRADEREX.Reconciliation.BL.Data
{
	[ClassId("FEFAAACE-6155-49B2-9E89-635BB80DF635")]
	[DisplayEntityName("EntityName_EntityComment", typeof(MiroLin.Tech.BL.SR))]
	public class GlStatementComment : EntityCommentBase<GlStatement>
	{
	}

	public class GlStatementCommentNhibMap : EntityCommentBaseNhibMap<GlStatementComment, GlStatement>
	{
		/// <summary>
		/// The prefix matches the STMGL table name used for statements.
		/// </summary>
		public GlStatementCommentNhibMap() : base("STMGL_")
		{
		}
	}

	public class GLStatementCommentValidator : EntityCommentBaseValidator<GlStatementComment, GlStatement>
	{
	}

	public class GLStatementCommentRightDef : EntityCommentBaseRightDef<GlStatementComment, GlStatement, long, MiroLin.Tech.BL.Comments.EntityCommentRepository<GlStatementComment, GlStatement, long>>
	{
	}
}
