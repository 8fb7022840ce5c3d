/*
 * Base grid model for reconciliation result grids, keeping the two entity types and the result
 * type, and taking routing names and URL prefix from a BaseModelContext. It renders server-side
 * cell HTML. Comment cells go to IndirectCommentColumnBuilder; other cells get a formatted value
 * wrapped with a link to the entity's detail task.
 */
using System;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder;

namespace ALRIMEX.Web.Main.Models.ManualReconciliation
{
	public abstract class RcnResultBaseGridModel : BaseGridModel
	{
		protected RcnResultBaseGridModel(string entityPathSuffix, bool isFromResCard, BaseModelContext modelContext, Type entityTypeA, Type entityTypeB, Type rcnResultType) : base(entityPathSuffix)
		{
			IsFromResCard = isFromResCard;
			EntityTypeA = entityTypeA;
			EntityTypeB = entityTypeB;
			RcnResultType = rcnResultType;
			MModelContext = modelContext;
		}
		public bool IsFromResCard { get; }
		public Type EntityTypeA { get; }
		public Type EntityTypeB { get; }
		public Type RcnResultType { get; }
		protected BaseModelContext MModelContext { get; }

		public string GetUrlPrefix()
		{
			return MModelContext.UrlPrefix;
		}
		public override string GetAreaName()
		{
			return MModelContext.AreaName;
		}
		public override string GetControllerName()
		{
			return MModelContext.ControllerName;
		}
		public override string GetActionName()
		{
			return MModelContext.ActionName;
		}
		/// <summary>
		/// When fieldValue is null and isComment is false, the cell renders as an empty string,
		/// though the link is still computed.
		/// </summary>
		public string GetColumnServerTemplate(object fieldValue, object fieldIdValue, Type entityType, bool isComment = false)
		{
			if (isComment)
			{
				return new IndirectCommentColumnBuilder<EntityComment>().GenerateColummnTemplate(entityType,
					fieldValue?.ToString(),
					fieldIdValue?.ToString(),
					default(ColumnLink),
					MModelContext);
			}
			var linkToEntity = GetLinkToEntity(fieldIdValue, entityType);
			var val = FormatGridValueServer(fieldValue, null);
			return fieldValue != null ? GetGridColumnTemplate(fieldValue.GetType(), val, linkToEntity, string.Empty) : "";
		}
		public string GetViewCommandTemplate(object fieldIdValue, Type entityType)
		{
			var linkToEntity = GetLinkToEntity(fieldIdValue, entityType);
			// The view icon carries the detail link in data-card-link; with no id or type, the
			// attribute is empty.
			return string.Format(Cult.Inv(), "<span class='card-link glyphicon glyphicon-zoom-in grid-details-link' data-card-link='{0}' title='{1}'></span>", linkToEntity, SR.Details);
		}

		/// <summary>
		/// Returns empty when either the id or the type is missing. Otherwise the detail task link
		/// is resolved by the type's full name and the current area and controller, and the id is
		/// appended, so id 42 gives a link ending in "42".
		/// </summary>
		private string GetLinkToEntity(object fieldIdValue, Type entityType)
		{
			if (fieldIdValue == null || entityType == null)
			{
				return string.Empty;
			}
			return ControllerTools.GetDetailTaskLink(entityType.FullName, MModelContext.UrlPrefix, new LinkResolveConstraintByPrincipalByBaseTypeByRoute(entityType.FullName,
				typeof(Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<,,,,>), GetAreaName(), GetControllerName())) + fieldIdValue;
		}
	}
}
