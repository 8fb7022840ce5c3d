/*
 * Holds a grid's layout: columns, groupings, sortings, details and condition formats. It also
 * holds detail projection parameters keyed by entity type, a ready-made JSON string for the
 * condition drop-down, and a suffix for saved configurations.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel {
	public class GridLayoutModel : GridParametersModelBase<EntityViewParameters> {
		public List<ColumnListItem> Columns { get; set; }
		public List<GroupingListItem> Groupings { get; set; }
		public List<SortingListItem> Sortings { get; set; }
		public List<DetailListItem> Details { get; set; }
		public List<ConditionConfigurationListItem> ConditionConfigurations { get; set; }
		public Dictionary<Type, IReadOnlyCollection<EntityProjectionSettingParameters>> DetailsProjectionParameters { get; set; }
		public string EntityConditionDropDownJSON { get; set; }
		public string SavedConfigSuffix { get; set; }
	}
}
