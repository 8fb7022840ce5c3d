/*
 * A view model for grid filter settings: filter items, quick-filter settings, one configuration
 * for each of two grids when several grids are shown, and display flags. The operator list and the
 * alert route are left out of JSON serialization. HideGridAfterFilterChanged is read once from a
 * container-resolved setting and cached for the rest of the instance's life. The AutoMapper
 * profile maps the model onto its own type, so one instance's values can be copied into another.
 */
using System.Collections.Generic;
using System.Web.Routing;
using AutoMapper;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Settings;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel {
	public class GridFilterModel: GridParametersModelBase<EntityFilterParameters>, IGridFilterModel<EntityFilterParameters>, IGridParametersModelBase<EntityFilterParameters>, IFilterModel {
		public List<ConfigurationFilterItem> Filters { get; set; }
		[JsonIgnore]
		public IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> FilterOperatorList { get; set; }
		public string FilterValueChangedHandler { get; set; }
		public bool QuickFilterMode { get; set; }
		public QfConfiguration QfConfiguration { get; set; }
		[JsonIgnore]
		public RouteValueDictionary SaveFilterAsAlertPath { get; set; }
		public bool IsMultiGrid { get; set; }
		public OneGridConfiguration GridAConfiguration{ get; set; }
		public OneGridConfiguration GridBConfiguration { get; set; }
		public bool HideOneToMany { get; set; }
		public bool AddNewToOrGroup { get; set; }

		public Dictionary<string, string[]> FieldsToIgnore { get; set; }
		/// <summary>
		/// Null until the first read of HideGridAfterFilterChanged; after that it holds the
		/// setting's value, so the container is asked only once per instance.
		/// </summary>
		private bool? _hideGridAfterFilterChanged;
		public bool HideGridAfterFilterChanged {
			get{
				if (!_hideGridAfterFilterChanged.HasValue)
				{
					_hideGridAfterFilterChanged = IocContainer.Get<HideGridAfterFilterChangedSetting>().Value;
				}
				return _hideGridAfterFilterChanged.Value;
			}
		}
		public GridFilterModel() {
			GridAConfiguration = new OneGridConfiguration();
			GridBConfiguration = new OneGridConfiguration();
			// By default the "reload" key lists QfConfiguration as a field to ignore.
			FieldsToIgnore = new Dictionary<string, string[]>() { { "reload", new[] { "QfConfiguration" } } };
		}
	}

	public class GridFilterModelMapper : Profile {
		public GridFilterModelMapper() {
			CreateMap<GridFilterModel, GridFilterModel>();
		}
	}
}
