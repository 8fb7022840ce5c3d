/*
 * Builds the lists of filter and layout choices a grid portlet offers for one task. The main
 * constructor reads the current user's saved filter and view settings from repositories resolved
 * through IocContainer. It keeps the ones whose EntityPath equals the text after '#' in the task
 * id, then puts a built-in default entry first in each list. The predefined-config constructor
 * runs that and then adds extra named entries right after the built-in default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;

namespace ALRIMEX.Web.Main.Models.DashboardModels
{
	public class GridPortletConfigModel
	{
		public GridPortletConfigModel()
		{
		}

		/// <summary>
		/// The argument order differs from the chained constructor. Each insert goes to index 1, so
		/// predefined entries land after the built-in default and ahead of the user settings, in
		/// reverse order: keys A then B give [default, B, A, user entries...]. They are never
		/// marked default.
		/// </summary>
		public GridPortletConfigModel(Type entityType, string entityPathSuffix, string taskId, IDictionary<long, string> predefinedLayouts, IDictionary<long, string> predefinedFilters) : this(taskId, entityType, entityPathSuffix)
		{
			// These checks run only after the chained constructor has already queried both
			// repositories.
			if (predefinedLayouts == null) throw new ArgumentNullException(nameof(predefinedLayouts));
			if (predefinedFilters == null) throw new ArgumentNullException(nameof(predefinedFilters));

			foreach (var predefinedLayout in predefinedLayouts)
			{
				Layouts.Insert(1, new GridPortletConfigInfo()
				{
					Id = predefinedLayout.Key,
					Name = predefinedLayout.Value,
					Value = "",
				});
			}

			foreach (var predefinedFilter in predefinedFilters)
			{
				Filters.Insert(1, new GridPortletConfigInfo()
				{
					Id = predefinedFilter.Key,
					Name = predefinedFilter.Value,
					Value = "",
				});
			}
		}

		private IList<GridPortletConfigInfo> _filters;
		private IList<GridPortletConfigInfo> _layouts;

		public GridPortletConfigModel(string taskId) : this(taskId, null, null)
		{
		}

		/// <summary>
		/// taskId must not be null. When a repository returns any settings, it must also contain
		/// '#', or Split('#')[1] throws IndexOutOfRangeException.
		/// </summary>
		public GridPortletConfigModel(string taskId, Type entityType, string entityPathSuffix)
		{
			RefTaskId = taskId;
			var filters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
			var views = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
			var defaultFilter = filters.GetSettingsForCurrentUser(entityType, entityPathSuffix)
				.Where(filter => filter.EntityPath == taskId.Split('#')[1])
				.Select(filter => new GridPortletConfigInfo()
				{
					Id = filter.Id,
					Name = filter.Code,
					Value = filter.Code,
					IsDefault = filter.IsDefault
				}).ToList();
			Filters = defaultFilter;

			// The built-in entry (Id 0, empty Value) is default only when no saved filter is, so a
			// user's saved default wins over it.
			bool IsFiltersDefaultSet = Filters.Any(set => set.IsDefault);
			this.Filters.Insert(0, new GridPortletConfigInfo()
			{
				Id = 0,
				Name = "DEFFLTR",
				Value = "",
				IsDefault = !IsFiltersDefaultSet
			});

			var data = views.GetSettingsForCurrentUser(entityType, entityPathSuffix).Where(
				taskParameters => taskParameters.EntityPath == taskId.Split('#')[1]).Select(taskParameters =>
				new GridPortletConfigInfo()
				{
					Id = taskParameters.Id,
					Name = taskParameters.Code,
					Value = taskParameters.Code,
					IsDefault = taskParameters.IsDefault
				}).ToList();
			Layouts = data;

			bool IsLayoutDefaultSet = Layouts.Any(set => set.IsDefault);
			// Layouts follow the same rule: DEFVIEW is default only when no saved view is.
			this.Layouts.Insert(0, new GridPortletConfigInfo()
			{
				Id = 0,
				Name = "DEFVIEW",
				Value = "",
				IsDefault = !IsLayoutDefaultSet
			});
		}

		public string RefTaskId { get; set; }

		/// <summary>
		/// Creates an empty list on first read; assigning null makes the next read create a fresh
		/// one.
		/// </summary>
		public IList<GridPortletConfigInfo> Filters
		{
			get => _filters ?? (_filters = new List<GridPortletConfigInfo>());
			set => _filters = value;
		}

		public IList<GridPortletConfigInfo> Layouts
		{
			get => _layouts ?? (_layouts = new List<GridPortletConfigInfo>());
			set => _layouts = value;
		}
	}

	public class GridPortletConfigInfo
	{
		public string Name { get; set; }
		public string Value { get; set; }
		public bool IsDefault { get; set; }
		public long Id { get; set; }
		public string GetDisplayName ()
		{
			// Default entries get a leading star: Name "X" with IsDefault true shows "*X".
			return (IsDefault ? "*" : "")+ Name;
		}
	}
}
