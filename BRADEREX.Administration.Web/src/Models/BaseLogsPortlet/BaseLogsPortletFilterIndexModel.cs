/*
 * Defines the read-only index model for BaseLogsPortletFilter entities keyed by long. The
 * constructor takes an entity path suffix and a set of context-dependent filters and hands both
 * unchanged to BaseReadOnlyModel. Its one override fills the predefined view settings with nine
 * columns, from Code through LayoutId, and an ascending sort on Code.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
namespace BRADEREX.Administration.Web.Models.BaseLogsPortlet
{
	public class BaseLogsPortletFilterIndexModel : BaseReadOnlyModel<BaseLogsPortletFilter, long>
	{
		/// <summary>
		/// Adds no state of its own, since both arguments go straight to the base constructor.
		/// </summary>
		public BaseLogsPortletFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// A null view fails at once with ArgumentNullException, before any column is added, so
			// a half-filled view is never left behind.
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}
			// Every column passes the same settings: null for the second argument,
			// AggregateFunction.None and all three flags false. The columns differ only in the
			// property they read, including Profile.Code, which reaches through the related
			// profile.
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.Code, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.IsDefault, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.Profile.Code, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.LogStatus, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.LogType, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.FromDate, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.ToDate, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.DefaultView, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			parametersView.AddColumn<BaseLogsPortletFilter, long>(entity => entity.LayoutId, null, MiroLin.BL.AggregateFunction.None, false, false, false);
			// Once the columns are set, rows are sorted by Code in ascending order.
			parametersView.AddSorting<BaseLogsPortletFilter, long>(entity => entity.Code, MiroLin.BL.OrderDirection.Asc);
		}
	}
}
