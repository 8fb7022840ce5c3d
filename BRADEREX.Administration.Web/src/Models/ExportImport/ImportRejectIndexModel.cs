/*
 * Configures the read-only list of import rejects. Its view shows, per reject, a count of its
 * reasons, the line number, the state and both timestamps, lists the reasons as a detail, and
 * sorts rows by line number ascending. Its default filter is added after the base class's own
 * filters and keeps only rejects in the New state.
 */
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public class ImportRejectIndexModel : BaseReadOnlyModel<ImportReject, long>
	{
		public ImportRejectIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.ColumnsWidthBestFit = true;
			// Counts the Id of each related reason, so a reject with three reasons shows 3 under
			// the ReasonsCount caption.
			parametersView.AddColumnDetailAggregate<ImportReject, long, ImportRejectReason, long>(entity => entity.Reasons, reason => reason.Id, SR.ReasonsCount, AggregateFunction.Count);
			parametersView.AddColumn<ImportReject, long>(entity => entity.LineNumber);
			parametersView.AddColumn<ImportReject, long>(entity => entity.State);
			parametersView.AddColumn<ImportReject, long>(entity => entity.CreationDateTime);
			parametersView.AddColumn<ImportReject, long>(entity => entity.ModificationDateTime);
			// Reasons appear twice: once as the aggregate count above and once as a detail list of
			// the rows themselves.
			parametersView.AddDetail<ImportReject, long>(entity => entity.Reasons);
			parametersView.AddSorting<ImportReject, long>(entity => entity.LineNumber, OrderDirection.Asc);
		}

		protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException(nameof(parameters));
			}

			// The base filters are applied first, and the state filter is then added alongside
			// them.
			base.FillPredefinedSettingsFilter(parameters, viewParameters);

			// The In operator gets a single value, the string form of RejectState.New, so only
			// rejects in that state match.
			parameters.AddFilter<ImportReject, long>(
				entity => entity.State,
				FilterOperator.In,
				RejectState.New.ToStringEnumVal());

		}
	}
}
