/*
 * Sets up the read-only index table of UserNotification rows. The suffix and context-dependent
 * filters go unchanged to the base model. The predefined view then adds columns for the target
 * user's code and the shown, read and closed flags.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Notifications;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.UserNotifications
{
	/// <summary>
	/// Определяет модель индексной страницы таблица <see cref="UserNotification"/>
	/// </summary>
	public class UserNotificationIndexModel : BaseReadOnlyModel<UserNotification, long>
	{
		#region constructors

		/// <summary>
		/// Создает новый экземпляр <see cref="UserNotificationIndexModel"/>
		/// </summary>
		/// <param name="entityPathSuffix">Суффикс</param>
		/// <param name="contextDependentFilters">Зависимые фильтры</param>
		public UserNotificationIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region Protected

		/// <inheritdoc />
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// A null view fails at once and is not skipped, because the column calls below need an
			// instance.
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

			// Columns are added in this order: user code, shown, read, closed. The first column
			// follows TargetUser to its Code, so each row needs a loaded TargetUser to show it.
			parametersView.AddColumn<UserNotification, long>(entity => entity.TargetUser.Code);
			parametersView.AddColumn<UserNotification, long>(entity => entity.IsShowed);
			parametersView.AddColumn<UserNotification, long>(entity => entity.IsRead);
			parametersView.AddColumn<UserNotification, long>(entity => entity.IsClosed);
		}

		#endregion
	}
}
