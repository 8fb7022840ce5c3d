/*
 * Sets up an audit grid of revisions: EntitiesIds is a non-generic IList so ids of any type fit,
 * and the three column methods add to a Kendo column factory for RevisionModel.
 */
namespace ALRIMEX.Web.Main.Models.AuditModel
{
	using System.Collections;

	using Kendo.Mvc.UI.Fluent;

	using MiroLin.Tech.BL.Envers;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;

	public interface IAuditModel : IGridInitializer
	{
		string EntityIdKey { get; }

		IList EntitiesIds { get; set; }

		bool ShowDeletedOnly { get; set; }

		string RevisionsReadUrl { get; }

		void ConfigureViewRevisionCommandDynamic(GridColumnFactory<RevisionModel> columnFactory);

		void BindRevisionIdColumnDynamic(GridColumnFactory<RevisionModel> col);

		void BindRevisionColumnsDynamic(GridColumnFactory<RevisionModel> col);
	}
}
