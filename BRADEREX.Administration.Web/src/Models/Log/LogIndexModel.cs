/*
 * Sets up the read-only list of log entries by overriding two hooks of the base read-only model:
 * one builds the grid view and the other the quick filters. The view hook first applies the base
 * settings, then adds nine log columns and a default sort by event time. The filter hook adds
 * filters on three fields. Both hooks reject a null argument before changing it.
 */
using System.Collections.Generic;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Logging.UserActivity;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.Log
{
	/// <summary>
	/// Модель для настройки представления просмотра журнала
	/// </summary>
	public class LogIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.Logging.Log, int>
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public LogIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// The check runs before the base call, so the base implementation never receives a
			// null view.
			if (parametersView == null)
			{
				throw new System.ArgumentNullException("parametersView");
			}
			// The base settings are applied before the log columns are added.
			base.FillPredefinedSettingsView(parametersView);

			// Columns are added in the order written, from event time through to exception.
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.EventDateTime);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Domain);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Thread);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Level);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Location);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Logger);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.User);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Message);
			parametersView.AddColumn<MiroLin.Tech.BL.Logging.Log>(entity => entity.Exception);

			// Newest entries come first.
			parametersView.AddSorting<MiroLin.Tech.BL.Logging.Log>(entity => entity.EventDateTime, OrderDirection.Desc);
		}

		/// <summary>
		/// This hook does not call the base implementation, so it adds only the three filters
		/// below.
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				// The check runs before any filter is added, so a null argument leaves nothing
				// half configured.
				throw new System.ArgumentNullException("parametersFilter");
			}
			// Quick filters are offered only for time, level and user.
			parametersFilter.AddFilter<MiroLin.Tech.BL.Logging.Log>(entity => entity.EventDateTime);
			parametersFilter.AddFilter<MiroLin.Tech.BL.Logging.Log>(entity => entity.Level);
			parametersFilter.AddFilter<MiroLin.Tech.BL.Logging.Log>(entity => entity.User);
		}
	}
}
