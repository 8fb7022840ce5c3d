/*
 * Holds what a grid needs to be rebuilt later: its context, view and filter configuration, show
 * mode, paging, saved view and filter ids, prefilter, grouping level and a mode flag. The private
 * constructor gives every instance a new GUID string as Key and a UTC creation time. The public
 * constructor chains to it and then copies its arguments through Init. Init can be called again on
 * an existing instance to overwrite those properties, and it leaves Key and Created unchanged.
 * FilterModelSessionStore reads Created to evict old entries and replaces Key with the grid key it
 * stores the model under.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	public class EntireGridModel : IGridInitializer
	{
		public const string FILTER_PARAM = "keepFilter";
		public const string GRID_ID = "gridId";
		public const string DEFERRED_LOAD = "deferredLoad";


		public string Key { get; set; }


		public DateTime Created { get; set; }

		public BaseModelContext ModelContext { get; set; }

		public EntityViewParameters ConfigurationView { get; set; }

		public EntityFilterParameters ConfigurationFilter { get; set; }

		public GridShowMode ShowMode { get; set; }

		public int PageNumber { get; set; }

		public int PageSize { get; set; }

		public bool LoadData { get; set; }

		public string ViewId { get; set; }

		public string FilterId { get; set; }

		public bool IsXEyeMode { get; set; } 

		public IReadOnlyCollection<FilterParameter> PreFilter { get; set; }

		public short GroupingLevel { get; set; }

		private EntireGridModel()
		{
			Created = DateTimeHelper.UtcNow;
			Key = Guid.NewGuid().ToString();
		}

		public EntireGridModel(
			BaseModelContext modelContext, 
			EntityViewParameters configurationView,
			EntityFilterParameters configurationFilter,
			GridShowMode showMode,
			int pageNumber = 1,
			int pageSize = -1,
			bool loadData = true,
			string viewId = null,
			string filterId = null,
			IReadOnlyCollection<FilterParameter> preFilter = null,
			short groupingLevel = 0,
			bool isXEyeMode = false
			) : this()
		{
			// groupingLevel and isXEyeMode are passed by name because Init puts allData and other
			// parameters between them, so positional arguments would land in the wrong slots.
			Init(modelContext, configurationView, configurationFilter, showMode, pageNumber, pageSize, loadData, viewId, filterId, preFilter, groupingLevel: groupingLevel, isXEyeMode:isXEyeMode);
		}

		public void Init(
			BaseModelContext modelContext,
			EntityViewParameters configurationView,
			EntityFilterParameters configurationFilter,
			GridShowMode showMode,
			int pageNumber = 1,
			int pageSize = -1,
			bool loadData = true,
			string viewId = null,
			string filterId = null,
			IReadOnlyCollection<FilterParameter> preFilter = null,
			bool allData = false,
			short groupingLevel = 0,
			string gridKey = null,
			long privateProfileId = -1,
			bool deferredLoad = false,
			bool isXEyeMode = false)
		{
			ModelContext = modelContext;
			ConfigurationView = configurationView;
			ConfigurationFilter = configurationFilter;
			ShowMode = showMode;
			PageNumber = pageNumber;
			PageSize = pageSize;
			LoadData = loadData;
			ViewId = viewId;
			FilterId = filterId;
			PreFilter = preFilter;
			GroupingLevel = groupingLevel;

			IsXEyeMode = isXEyeMode;
		}
	}

}
