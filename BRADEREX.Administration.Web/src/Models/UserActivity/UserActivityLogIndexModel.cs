/*
 * Read-only grid settings for the user activity log. They set which columns appear, sort by event
 * time with the newest first, and give the server date format. The base model calls these
 * overrides. The date format is read once from UserCultureLocalizationHelper and cached in a field
 * for later calls. No predefined quick filters are added.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Logging.UserActivity;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.UserActivity
{
	/// <summary>
	/// Модель для настройки представления просмотра журнала действий пользователей
	/// </summary>
	public class UserActivityLogIndexModel : BaseReadOnlyModel<UserActivityLog, int>
	{
		/// <summary>
		/// Cached format string; null until GetDateFormatServer first assigns it.
		/// </summary>
		private string _dateFormat;

		/// <summary>
		/// Конструктор
		/// </summary>
		public UserActivityLogIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Переопределяет метод GetDateFormatServer класса BaseReadOnlyModel<T1,T2>
		/// </summary>
		protected override string GetDateFormatServer()
		{
			// The assignment inside ?? fills the cache on the first call and reuses it afterwards;
			// if the helper yields null, it is read again on the next call.
			return this._dateFormat ?? (this._dateFormat = UserCultureLocalizationHelper.ShortDateWithTimeFormat);
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new System.ArgumentNullException("parametersView");
			}
			parametersView.ColumnsWidthBestFit = true;
			parametersView.AllowFrozenColumns = true;
			// These first five columns pass explicit flags (false, true), while the three added
			// after them use the AddColumn defaults.
			parametersView.AddColumn<UserActivityLog>(entity => entity.EventDateTime, null, AggregateFunction.None, false, true);
			parametersView.AddColumn<UserActivityLog>(entity => entity.User.Code, null, AggregateFunction.None, false, true);
			parametersView.AddColumn<UserActivityLog>(entity => entity.UserIP, null, AggregateFunction.None, false, true);
			parametersView.AddColumn<UserActivityLog>(entity => entity.ActionType, null, AggregateFunction.None, false, true);
			parametersView.AddColumn<UserActivityLog>(entity => entity.Status, null, AggregateFunction.None, false, true);

			parametersView.AddColumn<UserActivityLog>(entity => entity.EventDuration);
			parametersView.AddColumn<UserActivityLog>(entity => entity.Event);
			parametersView.AddColumn<UserActivityLog>(entity => entity.AdditionalData);

			// Descending order puts the latest events at the top.
			parametersView.AddSorting<UserActivityLog>(entity => entity.EventDateTime, OrderDirection.Desc);
		}

		/// <summary>
		/// Empty, so no quick filter fields are predefined.
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
		}
	}
}
