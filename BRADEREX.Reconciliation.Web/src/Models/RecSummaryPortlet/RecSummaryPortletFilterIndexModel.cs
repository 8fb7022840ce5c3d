/*
 * Describes the predefined grid for reconciliation summary portlet filters. The overridden
 * settings method checks its argument, adds seven columns to the view parameters it receives and
 * sets the default sort. The constructor only forwards the path suffix and the context-dependent
 * filters to the read-only base model.
 */
namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
	using BRADEREX.Reconciliation.BL.Data.Portlets;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Reconciliation summary portlet filter index model.
	/// </summary>
	public class RecSummaryPortletFilterIndexModel : BaseReadOnlyModel<RecSummaryPortletFilter, long>
	{
		public RecSummaryPortletFilterIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
			base(entityPathSuffix, contextDependentFilters)
		{ }

		/// <summary>
		/// Rejects a null parameters object before anything is added, so a partly built column set
		/// never results. Columns are appended in the order written, and the sort on Code is added
		/// last.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}

			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.Code);
			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.IsDefault);
			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.Profile.Code);
			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.SubtotalBy);
			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.Status);
			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.ReportDate);
			parametersView.AddColumn<RecSummaryPortletFilter, long>(entity => entity.Ccy);

			// default sorting by code
			parametersView.AddSorting<RecSummaryPortletFilter, long>(entity => entity.Code);
		}
	}
}
