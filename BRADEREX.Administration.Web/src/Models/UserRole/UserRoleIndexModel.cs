/*
 * Read-only grid settings for user roles. The grid shows Code and Description columns, sorts by
 * Code ascending, and has quick filters on both fields. The column setup sits in an internal
 * static method, so it can be called without an instance. The override only forwards to it.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.UserRole
{
	/// <summary>
	/// Модель для настройки представления просмотра ролей пользователей
	/// </summary>
	public class UserRoleIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.Users.UserRole, int>
	{
		#region Constructors

		/// <summary>
		/// Конструктор
		/// </summary>
		public UserRoleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Метод, отвечающий за добавление колонок в представление ролей по-умолчанию 
		/// </summary>
		internal static void FillDefPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// Throws before any column is added, so a null argument never leaves a partly filled
			// view.
			if (parametersView == null)
			{
				throw new System.ArgumentNullException("parametersView");
			}
			parametersView.AddColumn<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Code);
			parametersView.AddColumn<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Description);
			parametersView.AddSorting<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Code, OrderDirection.Asc);
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Переопределияет метод FillPredefinedSettingsView
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// Forwarding keeps the instance's default view identical to what static callers of
			// FillDefPredefinedSettingsView get.
			FillDefPredefinedSettingsView(parametersView);
		}

		/// <summary>
		/// Переопределяет метод PredefinedQuickFilter
		/// </summary>
		/// <param name="parametersFilter"></param>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new System.ArgumentNullException("parametersFilter");
			}
			// Code is filtered without an explicit operator, unlike Description, which uses
			// Contains so a partial description matches.
			parametersFilter.AddFilter<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Code);
			parametersFilter.AddFilter<MiroLin.Tech.BL.Users.UserRole>(entity => entity.Description, FilterOperator.Contains);
		}
		#endregion
	}
}
